/*
 * Main menu: shows the player's coin, medikit and grenade counts and sends each button to another
 * panel or to a GameManager call. Sign and bonus are initialised in Awake before any button is
 * wired. Show opens the sign-in view by itself when GameRoot.fristShowSign is set, and clears that
 * flag first. Play swaps this panel for PopuPanel and LevelPanel. Back calls GameManager.ExitGame
 * and opens SharePanel 0.2 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPanel : PanelBase<MenuPanel> {

	#region UIReferences
	public Bonus bonus;
	public Sign sign;
	public Button btnSet;
	public Button btnBack;
	public Button btnPlay;
	public Button btnMore;
	public Button btnRate;
	public Button btnShare;
	public Button btnGetFreeCoins;
	public Button btnGetFreeBullect;
	public Button btnGetMedikit;
	public Button btnGetGrenade;
	public Button btnWeapon;
	public Button btnShop;
	public Button btnSign;
	public Button btnAwards;
	public Button btnAchv;
	public Button btnGame1;
	public Button btnGame2;
	public Button btnOpenWeb;
	public Text txtPlayerCoins;	
	public Text txtPlayerMedikit;	
	public Text txtPlayerGrenade;	
	#endregion

	private bool firstShow = true;

	public override void Awake()
	{
		base.Awake();
		// Runs before the buttons are wired, so btnSign can be bound directly to sign.ShowSign.
		sign.Init();
		bonus.Init();
		RegisterBtn(btnPlay,OnBtnPlayClick);
		RegisterBtn(btnSet, OnBtnSetClick);
		RegisterBtn(btnMore,OnBtnMoreClick);
		RegisterBtn(btnRate,OnBtnRateClick);
		RegisterBtn(btnShare,OnBtnShareClick);
		RegisterBtn(btnGetFreeCoins, OnBtnGetFreeCoinsClick);
		RegisterBtn(btnWeapon, OnBtnWeaponClick);
		RegisterBtn(btnBack, OnBtnBackClick);
		RegisterBtn(btnShop, OnBtnShopClick);
		RegisterBtn(btnGetMedikit,OnBtnGetMedikitClick);
		RegisterBtn(btnGetGrenade,OnBtnGetGrenadeClick);
		RegisterBtn(btnSign,sign.ShowSign);
		RegisterBtn(btnAchv,OnBtnAchvClick);

		RegisterBtn(btnGame1, OnBtnGameClick,1);
		RegisterBtn(btnGame2, OnBtnGameClick,2);
		RegisterBtn(btnOpenWeb,OnBtnOpenWeb);
		// The awards button shows the bonus object directly rather than going through a panel.
		btnAwards.onClick.AddListener(delegate()
			{
				bonus.gameObject.SetActive(true);
			});
	}

	private void OnBtnOpenWeb()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		// Opens an external page in the system browser through Application.OpenURL.
		Application.OpenURL("https://studio.example/");
	}

	private void OnBtnPlayClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		Hide();
		// PopuPanel is shown before LevelPanel. LevelPanel.Show rebuilds its map strip and opens
		// in its map view.
		PanelBase<PopuPanel>.Instance.Show();
		PanelBase<LevelPanel>.Instance.Show();
	}

	private void OnBtnBackClick()
	{
		GameManager.ExitGame();
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		// ShowSharePanel is found by name through Invoke, so renaming it would stop the share
		// panel from appearing.
		Invoke("ShowSharePanel",0.2f);
	}

	private void ShowSharePanel()
	{
		PanelBase<SharePanel>.Instance.Show(false);
	}

	private void OnBtnSetClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		PanelBase<SetPanel>.Instance.Show();
	}

	private void OnBtnMoreClick()
	{
		PanelBase<SharePanel>.Instance.Show(true);
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
	}

	private void OnBtnRateClick()
	{
		GameManager.RateGame();
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
	}


	private void OnBtnGetMedikitClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		PanelBase<ShopPanel>.Instance.Show(true);
	}

	private void OnBtnGetGrenadeClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		PanelBase<ShopPanel>.Instance.Show(true);
	}

	private void OnBtnShareClick()
	{
		GameManager.ShareOther();
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
	}

	private void OnBtnGetFreeCoinsClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		PanelBase<ShopPanel>.Instance.Show(true);	
	}

	private void OnBtnWeaponClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		Hide();
		PanelBase<WeaponPanel>.Instance.Show();
	}


	private void OnBtnShopClick()
	{
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		PanelBase<ShopPanel>.Instance.Show(true);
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

	public override void Show()
	{
		base.Show();
		txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
		txtPlayerMedikit.text = PlayerProxy.Instance.Medikit.ToString();
		txtPlayerGrenade.text = PlayerProxy.Instance.Grenade.ToString();
		// The flag is cleared before ShowSign, so later Shows skip the automatic sign-in while it
		// stays false.
		if (GameRoot.Instance.fristShowSign)
		{
			GameRoot.Instance.fristShowSign = false;
			sign.ShowSign();
		}

	}

	/// <summary>
	/// Sets the coin label from a given value without rereading PlayerProxy or redrawing the rest
	/// of the menu.
	/// </summary>
	public void UpdatePlayerCoins(int coins)
	{
		txtPlayerCoins.text = coins.ToString();
	}
}
