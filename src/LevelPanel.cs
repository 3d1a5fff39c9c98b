/*
 * Drives the level-select screen. The player first picks one of the maps, and can buy a locked map
 * with coins. A second view then offers a game mode, plus either a level from a paged grid or, for
 * the team mode, an enemy count and a time limit. The last step loads the scene named after the
 * chosen map's Id. Each choice is written straight into MapProxy.Instance.currentMap or into
 * GameRoot's static team settings, and the Update methods read those values back to move highlight
 * images and refresh labels. The page size used by every paging calculation is length, which Awake
 * takes from txtLevels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// Map and mode picker. Level buttons show one page of length levels at a time.
/// </summary>
public class LevelPanel : PanelBase<LevelPanel> {

	#region UIReferences

	public Button btnGetFreeCoins;
	public Button btnGetFreeBullect;
	public Button btnGetMedikit;
	public Button btnGetGrenade;
	public Button btnWeapon;
	public Button btnSet;
	public Button btnBack;
	public Button btnSceneNext;
	public Button btnPlay;
	public Button btnShop;
	public Button btnMore;
	public Button btnMode0;
	public Button btnMode1;
	public Button btnMode2;
	public Button btnMode3;
	public Button btnMode4;
	public Button btnMap0;
	public Button btnMapLocekd0;
	public Button btnMap1;
	public Button btnMapLocekd1;
	public Button btnMap2;
	public Button btnMapLocekd2;
	public Button btnMap3;
	public Button btnMapLocekd3;
	public Button btnLevelPre;
	public Button btnLevelNext;
	public Button btnSubEnemyNum;
	public Button btnAddEnemyNum;
	public Button btnSubTime;
	public Button btnAddTime;
	public Button btnRank;
	public Button btnAchv;
	public Button btnGame1;
	public Button btnGame2;

	public Image mapContainer;
	public Image imgGameScene;
	public Image imgGamePlay;
	public Image imgCurrentMapBG;
	public Image imgCurrentModeBG;
	public Image imgCurrentMap;
	public Image imgCurrentLevel;
	public Image imgGameLevel;
	public Image imgGameTeam;

	public Text txtPlayerCoins;
	public Text txtPlayerMedikit;
	public Text txtPlayerGrenade;

	public Text txtTeamEnemyNum;
	public Text txtTeamTime;
	public Text txtTeamDes;

	public Text txtLevelDes;

	public Text txtMapName0;
	public Text txtMapName1;
	public Text txtMapName2;
	public Text txtMapName3;

	public Text txtMapPrice0;
	public Text txtMapPrice1;
	public Text txtMapPrice2;
	public Text txtMapPrice3;

	public Text txtCurrentMapName;

	public Text[] txtLevels;
	public Button[] btnLevels;
	public Image[] imgLockeds;
	/// <summary>
	/// Zero-based page index into the level list; level numbers on the page run from
	/// page*length+1 to page*length+length.
	/// </summary>
	private int page;
	/// <summary>
	/// Page size, copied from txtLevels.Length in Awake. btnLevels and imgLockeds are indexed by
	/// the same slots 0 to length-1, so all three arrays need at least this many entries. It also
	/// divides level numbers, so it must not be zero.
	/// </summary>
	private int length;

	public GameObject load;
	#endregion



	/// <summary>
	/// Wires every button once. The int or bool given to RegisterBtn is the value the handler is
	/// written to take, so the five mode buttons share one handler, as do the four map buttons. The
	/// locked-map buttons use delegates so that each one also hands over itself and can be hidden
	/// after a purchase.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		RegisterBtn(btnPlay,OnBtnPlayClick);
		RegisterBtn(btnSceneNext,OnBtnSceneNextClick);
		RegisterBtn(btnBack, OnBtnBackClick);
		RegisterBtn(btnGetFreeCoins, OnBtnGetFreeCoinsClick);
		RegisterBtn(btnWeapon,OnBtnWeaponClick);
		RegisterBtn(btnSet, OnBtnSetClick);
		RegisterBtn(btnLevelPre, OnBtnLevelPreClick);
		RegisterBtn(btnLevelNext, OnBtnLevelNextClick);
		RegisterBtn(btnShop, OnBtnShopClick);
		RegisterBtn(btnGetMedikit,OnBtnGetMedikitClick);
		RegisterBtn(btnGetGrenade,OnBtnGetGrenadeClick);
		RegisterBtn(btnMode0, OnBtnModeClick,0);
		RegisterBtn(btnMode1, OnBtnModeClick,1);
		RegisterBtn(btnMode2, OnBtnModeClick,2);
		RegisterBtn(btnMode3, OnBtnModeClick,3);
		RegisterBtn(btnMode4, OnBtnModeClick,4);
		RegisterBtn(btnAddEnemyNum,OnBtnAddOrSubEnemyNum,true);
		RegisterBtn(btnSubEnemyNum,OnBtnAddOrSubEnemyNum,false);
		RegisterBtn(btnAddTime,OnBtnAddOrSubTime,true);
		RegisterBtn(btnSubTime,OnBtnAddOrSubTime,false);
		RegisterBtn(btnMore,OnBtnMoreClick);
		RegisterBtn(btnMap0, OnBtnMapClick, 0);
		RegisterBtn(btnMap1, OnBtnMapClick, 1);
		RegisterBtn(btnMap2, OnBtnMapClick, 2);
		RegisterBtn(btnMap3, OnBtnMapClick, 3);
		RegisterBtn(btnRank,OnBtnRankClick);
		RegisterBtn(btnAchv,OnBtnAchvClick);
		RegisterBtn(btnGame1, OnBtnGameClick,1);
		RegisterBtn(btnGame2, OnBtnGameClick,2);
		btnMapLocekd0.onClick.AddListener(delegate()
			{
				OnBtnMapLockedClick(0,btnMapLocekd0);
			});
		btnMapLocekd1.onClick.AddListener(delegate()
			{
				OnBtnMapLockedClick(1,btnMapLocekd1);
			});
		btnMapLocekd2.onClick.AddListener(delegate()
			{
				OnBtnMapLockedClick(2,btnMapLocekd2);
			});
		btnMapLocekd3.onClick.AddListener(delegate()
			{
				OnBtnMapLockedClick(3,btnMapLocekd3);
			});
		// Each level button is registered with its own GameObject, which OnBtnLevelClick matches
		// back to a slot index.
		foreach(var l in btnLevels)
			RegisterBtn(l, OnBtnLevelClick, l.gameObject);
		length = txtLevels.Length;
	}

	private void OnBtnSetClick()
	{  
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick); 
		PanelBase<SetPanel>.Instance.Show();
	}

	private void OnBtnWeaponClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick); 
		Hide();
		PanelBase<WeaponPanel>.Instance.Show();
	}

	private void OnBtnGetFreeCoinsClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick); 
		PanelBase<ShopPanel>.Instance.Show(true);	
	}

	private void OnBtnGetGrenadeClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick); 
		PanelBase<ShopPanel>.Instance.Show(true);
	}

	private void OnBtnGetMedikitClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick); 
		PanelBase<ShopPanel>.Instance.Show(true);
	}

	private void OnBtnBackClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick); 
		Hide();
		PanelBase<MenuPanel>.Instance.Show();
	}

	/// <summary>
	/// Only switches the selected map and moves the map highlight. mapid indexes MapList directly,
	/// so buttons 0-3 select list entries 0-3.
	/// </summary>
	private void OnBtnMapClick(int mapid)
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick); 
		MapProxy.Instance.currentMap = MapProxy.Instance.MapList[mapid];
		UpdateCurrentMapBGAndInfo();
	}

	/// <summary>
	/// PlayerProxy.GetCoins is asked for the map's Price, and its bool result decides the branch.
	/// On success the map becomes current and is marked unlocked, its lock button is hidden and the
	/// coin label is reread from PlayerProxy. On failure a message is shown and the shop opens with
	/// Show(false).
	/// </summary>
	private void OnBtnMapLockedClick(int mapid,Button btn)
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick); 
		if(PlayerProxy.Instance.GetCoins(MapProxy.Instance.MapList[mapid].Price))
		{
			MapProxy.Instance.currentMap = MapProxy.Instance.MapList[mapid];
			MapProxy.Instance.currentMap.Locked = false;
			txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
			btn.gameObject.SetActive(false);
			MessageWindow.Instance.ShowMessage("The map has been unlocked");
		}
		else
		{
			MessageWindow.Instance.ShowMessage("There's not enough coins");
			PanelBase<ShopPanel>.Instance.Show(false);
		}
	}

	/// <summary>
	/// Finds the tapped button's slot and turns it into a 1-based level number on the current page,
	/// e.g. length 10, page 2, slot 3 gives level 24.
	/// </summary>
	private void OnBtnLevelClick(GameObject go)
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick); 
		// A GameObject that matches no slot leaves the current level and the highlight unchanged.
		for (int i =0;i<length;i++)
		{
			if (go == btnLevels[i].gameObject)
			{
				MapProxy.Instance.currentMap.CurrentLevel = page * length + i+1;
				// Only the highlight moves here; locks do not depend on the current level, so the
				// grid is not redrawn.
				imgCurrentLevel.transform.position = go.transform.position;
				imgCurrentLevel.gameObject.SetActive(true);
				break;
			}
		}
	}

	private void OnBtnLevelNextClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick); 
		// There is no upper bound here. UpdateCurrentMapLevel draws any page past the best level's
		// page as fully locked.
		page += 1;
		UpdateCurrentMapLevel();
	}

	private void OnBtnLevelPreClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick); 
		// The page is clamped at 0, and a clamped press skips the redraw.
		page -= 1;
		if (page < 0)
		{
			page = 0;
		}
		else
		{
			UpdateCurrentMapLevel();
		}
	}

	private void OnBtnSceneNextClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick); 
		ShowGameLevel();
	}

	private void OnBtnPlayClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick); 
		// GameManager.LoadGame runs at once, but the scene switch happens 0.2 s later in LoadGame.
		// That method is called by name through Invoke, so renaming it would stop Play from
		// loading anything.
		GameManager.LoadGame();
		Invoke("LoadGame",0.2f);

	}

	private void OnBtnModeClick(int mode)
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick); 
		MapProxy.Instance.currentMap.SetGameMode(mode);
		// The highlight follows whatever mode currentMap reports after SetGameMode, not the button
		// index.
		UpdateCurrentModeAndInfo();
	}

	/// <summary>
	/// The enemy count has a floor of 10 and no ceiling. For example, 10 minus one is clamped back
	/// to 10.
	/// </summary>
	private void OnBtnAddOrSubEnemyNum(bool isAdd)
	{
		if (isAdd)
		{
			GameRoot.teamEnemyNum += 1;
		}
		else
		{
			GameRoot.teamEnemyNum -= 1;
			if (GameRoot.teamEnemyNum <10)
				GameRoot.teamEnemyNum = 10;
		}
		UpdateCurrentMapTeamInfo();
	}

	/// <summary>
	/// Time moves in 5-second steps with a floor of 60. For example, 62 minus 5 gives 57, which is
	/// clamped to 60.
	/// </summary>
	private void OnBtnAddOrSubTime(bool isAdd)
	{
		if (isAdd)
		{
			GameRoot.teamTime += 5;
		}
		else
		{
			GameRoot.teamTime -= 5;
			if (GameRoot.teamTime < 60)
				GameRoot.teamTime = 60;
		}
		UpdateCurrentMapTeamInfo();
	}

	private void OnBtnMoreClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		PanelBase<SharePanel>.Instance.Show(true);
	}

	private void OnBtnShopClick()
	{ 
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		PanelBase<ShopPanel>.Instance.Show(true);
	}

	private void OnBtnRankClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		// The board id is Id*4 plus 1 to 4 by mode, and the first argument is the best level in
		// that mode. For example, map 2 in Bomb mode sends board 2*4+2 = 10.
		switch (MapProxy.Instance.currentMap.Mode)
		{
			case GameMode.Kill:
				// Each map has four boards, one for each mode with levels, so no two map and mode pairs share one.
				GameManager.ShowLeaderboardsRequested(MapProxy.Instance.currentMap.MaxKillLevel,MapProxy.Instance.currentMap.Id*4+1);
				break;
			case GameMode.Bomb:
				GameManager.ShowLeaderboardsRequested(MapProxy.Instance.currentMap.MaxBombLevel,MapProxy.Instance.currentMap.Id*4+2);
				break;
			case GameMode.Life:
				GameManager.ShowLeaderboardsRequested(MapProxy.Instance.currentMap.MaxLifeLevel,MapProxy.Instance.currentMap.Id*4+3);
				break;
			case GameMode.Rescue:
				GameManager.ShowLeaderboardsRequested(MapProxy.Instance.currentMap.MaxRescueLevel,MapProxy.Instance.currentMap.Id*4+4);
				break;
		}
	}

	private void OnBtnAchvClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		GameManager.ShowAchievementsRequested(MapProxy.Instance.MaxAllLevel);
	}

	private void OnBtnGameClick(int id)
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		if (id == 1)
		{
			GameManager.OpenDownload("com.call.sniper.mountain.shoot.bridalin");
		}
		else
		{
			GameManager.OpenDownload("com.call.sniper.mountain.shoot.bridalin");
		}
	}

	/// <summary>
	/// Rebuilds the map strip each time the panel opens, reading MapList entries 0-3, so MapList
	/// needs at least four maps. Each lock button is active exactly when its map is Locked. Show
	/// then ends in the map view.
	/// </summary>
	public override void Show()
	{
		base.Show();
		txtMapName0.text = MapProxy.Instance.MapList[0].MapName;
		txtMapName1.text = MapProxy.Instance.MapList[1].MapName;
		txtMapName2.text = MapProxy.Instance.MapList[2].MapName;
		txtMapName3.text = MapProxy.Instance.MapList[3].MapName;
		txtMapPrice0.text = MapProxy.Instance.MapList[0].Price.ToString();
		txtMapPrice1.text = MapProxy.Instance.MapList[1].Price.ToString();
		txtMapPrice2.text = MapProxy.Instance.MapList[2].Price.ToString();
		txtMapPrice3.text = MapProxy.Instance.MapList[3].Price.ToString();
		btnMapLocekd0.gameObject.SetActive(MapProxy.Instance.MapList[0].Locked);
		btnMapLocekd1.gameObject.SetActive(MapProxy.Instance.MapList[1].Locked);
		btnMapLocekd2.gameObject.SetActive(MapProxy.Instance.MapList[2].Locked);
		btnMapLocekd3.gameObject.SetActive(MapProxy.Instance.MapList[3].Locked);
		txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
		txtPlayerMedikit.text = PlayerProxy.Instance.Medikit.ToString();
		txtPlayerGrenade.text = PlayerProxy.Instance.Grenade.ToString();
		ShowGameScene();
	}


	/// <summary>
	/// Map view: hides the mode and level view and moves the map highlight onto the current map's
	/// button.
	/// </summary>
	public void ShowGameScene()
	{
		imgGamePlay.gameObject.SetActive(false);
		imgGameScene.gameObject.SetActive(true);
		UpdateCurrentMapBGAndInfo();
	}

	/// <summary>
	/// Mode and level view. The map picture comes from GameRoot.mapSprites, indexed by
	/// currentMap.Id.
	/// </summary>
	public void ShowGameLevel()
	{
		imgGamePlay.gameObject.SetActive(true);
		imgGameScene.gameObject.SetActive(false);
		imgCurrentMap.sprite = GameRoot.Instance.mapSprites[MapProxy.Instance.currentMap.Id];
		txtCurrentMapName.text = MapProxy.Instance.currentMap.MapName;
		// Opens on the page that holds the current level, e.g. length 10 and level 24 gives page
		// 2, and level 20 gives page 1.
		page = (MapProxy.Instance.currentMap.CurrentLevel - 1) / length;
		// page has to be set before this call, because UpdateCurrentMapLevel draws whichever page
		// is held in page.
		UpdateCurrentModeAndInfo();

	}


	/// <summary>
	/// Hides both sub-views and then reopens one. Team mode shows the team settings; each of the
	/// other listed modes sets its objective text and redraws the level grid. The mode highlight
	/// moves onto the matching mode button.
	/// </summary>
	private void UpdateCurrentModeAndInfo()
	{
		imgGameTeam.gameObject.SetActive(false);
		imgGameLevel.gameObject.SetActive(false);
		switch (MapProxy.Instance.currentMap.Mode)
		{
			case GameMode.Kill:
				txtLevelDes.text = "Destroy all enemies";
				imgCurrentModeBG.transform.position = btnMode0.transform.position;
				UpdateCurrentMapLevel();
				break;
			case GameMode.Team:
				imgCurrentModeBG.transform.position = btnMode1.transform.position;
				UpdateCurrentMapTeamInfo();
				break;
			case GameMode.Bomb:
				txtLevelDes.text = "Dismantle the bomb and destroy all enemies";
				imgCurrentModeBG.transform.position = btnMode2.transform.position;
				UpdateCurrentMapLevel();
				break;
			case GameMode.Life:
				txtLevelDes.text = "Live to the end";
				imgCurrentModeBG.transform.position = btnMode3.transform.position;
				UpdateCurrentMapLevel();
				break;
			case GameMode.Rescue:
				txtLevelDes.text = "Save hostages and destroy all enemies";
				imgCurrentModeBG.transform.position = btnMode4.transform.position;
				UpdateCurrentMapLevel();
				break;
		}
	}

	/// <summary>
	/// An Id outside 0-3 leaves the map highlight where it was.
	/// </summary>
	private void UpdateCurrentMapBGAndInfo()
	{
		switch (MapProxy.Instance.currentMap.Id)
		{
			case 0:
				imgCurrentMapBG.transform.position = btnMap0.transform.position;
				break;
			case 1:
				imgCurrentMapBG.transform.position = btnMap1.transform.position;
				break;
			case 2:
				imgCurrentMapBG.transform.position = btnMap2.transform.position;
				break;
			case 3:
				imgCurrentMapBG.transform.position = btnMap3.transform.position;
				break;
		}

	}

	/// <summary>
	/// Redraws the level page. Pages below the best level's page are all open, pages above are
	/// all locked, and on that page slots up to maxlevel are open.
	/// </summary>
	private void UpdateCurrentMapLevel()
	{
		imgGameLevel.gameObject.SetActive(true);
		int maxlevel = 0;
		switch (MapProxy.Instance.currentMap.Mode)
		{
			case GameMode.Kill:
				maxlevel = MapProxy.Instance.currentMap.MaxKillLevel;
				break;
			case GameMode.Bomb:
				maxlevel = MapProxy.Instance.currentMap.MaxBombLevel;
				break;
			case GameMode.Life:
				maxlevel = MapProxy.Instance.currentMap.MaxLifeLevel;
				break;
			case GameMode.Rescue:
				maxlevel = MapProxy.Instance.currentMap.MaxRescueLevel;
				break;
		}
		// Splits the best level into its page and its slot on that page; for example, with length
		// 10, a best level of 23 gives page 2 and slot 3.
		int maxPage = (maxlevel - 1) / length;
		maxlevel -= maxPage * length;
		// The current level is split the same way. Level 20 with length 10 gives page 1 and a
		// remainder of 0, which the next check turns into slot 10.
		int currentPage = (MapProxy.Instance.currentMap.CurrentLevel - 1) / length;
		int currentlevel = MapProxy.Instance.currentMap.CurrentLevel - currentPage * length;
		if (currentlevel == 0)
		{
			currentlevel = length;
		}
		// A best level of 0 opens the whole page.
		if (maxlevel == 0)
		{
			// An exact multiple lands here too: a best level of 20 with length 10 gives maxPage 1
			// and opens all of page 1. A best level of 0 gives maxPage 0, because (0-1)/10
			// truncates toward zero.
			maxlevel = length;
		}
		// Locks follow the best level's page; the highlight is shown only on the page that holds
		// the current level.
		if (maxPage == page)
		{
			for (int i = 0; i < length; i++)
			{
				txtLevels[i].text = (page * length + i + 1)+ "";
				// A slot is open when its index is below maxlevel. For a best level of 23,
				// maxlevel is 3, so indexes 0-2 are open and index 3 is locked.
				if (i <= maxlevel - 1)
				{
					btnLevels[i].interactable = true;
					imgLockeds[i].gameObject.SetActive(false);
				}
				else
				{
					btnLevels[i].interactable = false;
					imgLockeds[i].gameObject.SetActive(true);
				}
			}
			imgCurrentLevel.gameObject.SetActive(currentPage == page);
		}
		else if (maxPage > page)
		{
			for (int i = 0; i < length; i++)
			{
				txtLevels[i].text = (page * length + i + 1) + "";
				btnLevels[i].interactable = true;
				imgLockeds[i].gameObject.SetActive(false);
				imgCurrentLevel.gameObject.SetActive(currentPage == page);
			}
		}
		else
		{
			for (int i = 0; i < length; i++)
			{
				txtLevels[i].text = (page * length + i + 1) + "";
				btnLevels[i].interactable = false ;
				imgLockeds[i].gameObject.SetActive(true);
				imgCurrentLevel.gameObject.SetActive(currentPage == page);
			}
		}
		// The highlight is placed on the current level's slot even when it is hidden. currentlevel
		// is 1-based (1 to length), hence the minus one.
		imgCurrentLevel.transform.position = btnLevels[currentlevel-1].transform.position; 
	}

	/// <summary>
	/// Shows the team view and writes GameRoot's static enemy count and time, in seconds, into its
	/// three labels.
	/// </summary>
	private void UpdateCurrentMapTeamInfo()
	{
		imgGameTeam.gameObject.SetActive(true);
		txtTeamEnemyNum.text = GameRoot.teamEnemyNum.ToString();
		txtTeamTime.text = GameRoot.teamTime + "s";
		txtTeamDes.text = "Destroy " + GameRoot.teamEnemyNum +" enemies in "+GameRoot.teamTime+" sec";
	}

	/// <summary>
	/// Runs 0.2 s after Play and shows the loading object before loading. The scene is named by the
	/// map Id as a string, so map 2 loads the scene "2".
	/// </summary>
	private void LoadGame()
	{
		Hide();
		load.SetActive(true);
		SceneManager.LoadScene(MapProxy.Instance.currentMap.Id.ToString());
	}
}
