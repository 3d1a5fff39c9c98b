/*
 * Tests of the title, main menu and its panels, driven through typed clicks and presses and
 * checked by the on-screen text, panel states and the save. Most tests start from a wiped save at
 * the menu; those that check persistence write the save or change settings and then call Restart,
 * which boots again on the same save. Purchases are checked by their coin arithmetic against the
 * 3000 starting coins.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TitleFillsItsBarThenPlayOpensTheMenuWithTheSave()
    {
        using Game game = new Game();
        // The coins are written before Restart so the boot loads them from the save.
        PlayerPrefs.SetInt(Player.CONST_COINS, 1234);
        game.Restart();
        // Play stays hidden until the title bar fills, which it has by 1.1 s.
        Assert.False(game.Active("StartPanel/btnPlay"));
        game.Do("wait 1.1");
        Assert.Equal(1, StartPanel.Instance.imgProgress.fillAmount);
        game.Do("click StartPanel/btnPlay");
        Assert.True(MenuPanel.Instance.UIGameObject.activeSelf);
        Assert.Equal("1234", game.Text("txtPlayerCoins"));
    }

    [Fact]
    public void FirstRunShowsTheDefaultsAndTheSignInGrantsOnceADay()
    {
        using Game game = new Game();
        // Bare btnPlay here is the title's Play, since only that one is active.
        game.Do("wait 1.2", "click btnPlay");
        Assert.Equal("3000", game.Text("txtPlayerCoins"));
        Assert.Equal("5", game.Text("txtPlayerMedikit"));
        Assert.Equal("4", game.Text("txtPlayerGrenade"));
        Assert.Equal("Day 1", game.Text("txtDay"));
        // The first day's award is 500 coins; a second click finds no active button and changes
        // nothing, and the save holds 3500.
        game.Do("click btnGetAward");
        Assert.Equal("3500", game.Text("txtPlayerCoins"));
        Assert.Equal("no active button btnGetAward", game.Do("click btnGetAward")[0]);
        Assert.Equal("3500", game.Text("txtPlayerCoins"));
        Assert.False(game.Active("btnGetAward"));
        Assert.Equal(3500, PlayerPrefs.GetInt(Player.CONST_COINS));

        // The next day the second award, a medikit, can be claimed.
        PlayerPrefs.SetInt(Sign.CONST_SIGNDATE, 20000101);
        // The rewound sign date makes the next boot a new day, whose award is a medikit with no
        // coins.
        game.Restart();
        game.Do("wait 1.2", "click btnPlay");
        Assert.Equal("Day 2", game.Text("txtDay"));
        game.Do("click btnGetAward");
        Assert.Equal("6", game.Text("txtPlayerMedikit"));
        Assert.Equal("3500", game.Text("txtPlayerCoins"));
    }

    [Fact]
    public void SettingsMuteAndSaveTheSensitivityAcrossARestart()
    {
        using Game game = new Game().Menu();
        // Sound and music are turned off and the sensitivity slider pressed at x 100, which gives
        // sensitivity 1.
        game.Do("click MenuPanel/btnSet", "click btnSound", "click btnMusic", "down SensitivitySlider 100 0", "click btnSetClose");
        Assert.False(SetPanel.Instance.imgSound.gameObject.activeSelf);
        Assert.True(AudioSourceManager.Instance.ButtonAudioSoure.mute);
        Assert.True(AudioSourceManager.Instance.BgmAudioSource.mute);
        Assert.Equal(1f, SetProxy.Instance.Sensitivity, 3);
        // After the restart the slider shows 5, music is still muted and its icon hidden, so the
        // settings were saved.
        game.Restart();
        game.Menu().Do("click MenuPanel/btnSet");
        Assert.Equal(5, SetPanel.Instance.SensitivitySlider.value, 3);
        Assert.True(AudioSourceManager.Instance.BgmAudioSource.mute);
        Assert.False(SetPanel.Instance.imgMusic.gameObject.activeSelf);
    }

    [Fact]
    public void ShopSellsByTheUnitAndRefusesWithoutCoins()
    {
        using Game game = new Game().Menu();
        game.Do("click MenuPanel/btnShop", "click btnSubMeditit", "click btnAddMeditit", "click btnAddMeditit");
        Assert.Equal("3", game.Text("txtMedititNum"));
        // Three medikits cost 900, 300 each.
        Assert.Equal("900", game.Text("txtCoinMedikits"));
        // Buying them and one 300-coin grenade takes the counts to 8 and 5 and the coins from 3000
        // to 1800.
        game.Do("click btnShopMeditit", "click btnShopGrenade");
        Assert.Equal("8", game.Text("txtPlayerMedikit"));
        Assert.Equal("5", game.Text("txtPlayerGrenade"));
        Assert.Equal("1800", game.Text("txtPlayerCoins"));

        // Plus stops at what the coins pay for: 1800 pays for six.
        for (int i = 0; i < 6; i++)
            game.Do("click btnAddGrenade");
        Assert.Equal("6", game.Text("txtGrenadeNum"));
        // At six the plus button is hidden.
        Assert.False(game.Active("btnAddGrenade"));
        // The first purchase spends all 1800; the second is refused with the message.
        game.Do("click btnShopGrenade", "click btnShopGrenade");
        Assert.Equal("There's not enough coins", game.Text("txtMessage"));
        Assert.Equal("0", game.Text("txtPlayerCoins"));
        // The message is gone after 2.1 s.
        game.Do("wait 2.1");
        Assert.Null(game.Text("txtMessage"));
    }

    [Fact]
    public void WeaponsBrowseBuyAndEquipTwoAtMost()
    {
        using Game game = new Game().Menu();
        game.Do("click MenuPanel/btnWeapon");
        // The weapon panel opens on the equipped M24.
        Assert.Equal("M24", game.Text("txtWeaponName"));
        Assert.True(WeaponPanel.Instance.imgEqu.gameObject.activeSelf);
        game.Do("click btnNextWeapon");
        Assert.Equal("M1911", game.Text("txtWeaponName"));
        // The next weapon costs 3500 and shows its stat bars at 0.4 and 0.24.
        Assert.Equal("3500", game.Text("txtPrice"));
        Assert.Equal(0.4f, WeaponPanel.Instance.imgDamage.fillAmount, 3);
        Assert.Equal(0.24f, WeaponPanel.Instance.imgClipsize.fillAmount, 3);

        // Short of coins, buying opens the shop with the message.
        game.Do("click btnBuyWeapon");
        Assert.Equal("There's not enough coins", game.Text("txtMessage"));
        Assert.True(ShopPanel.Instance.UIGameObject.activeSelf);
        PlayerProxy.Instance.AddCoins(1000);
        // With 4000 coins the purchase leaves 500; equipping it replaces the AK, so only M24 and
        // M1911 are equipped.
        game.Do("click btnShopClose", "click btnBuyWeapon", "click btnEqu");
        Assert.Equal("500", game.Text("txtPlayerCoins"));
        Assert.Equal(new[] { "M24", "M1911" }, WeaponProxy.Instance.equWeapons.ToArray().Select(w => w.WeaponName));
        Assert.False(WeaponProxy.Instance.weaponDict["AK"].Equ);
        game.Do("click btnPreWeapon", "click btnPreWeapon");
        Assert.Equal("M1187", game.Text("txtWeaponName"));
    }

    [Fact]
    public void LevelPickerSelectsMapModeAndPageThenLoadsTheMap()
    {
        using Game game = new Game().Menu();
        MapProxy.Instance.MapList[2].Locked = true;
        // Unlocking map 2 costs 2500 of the 3000 coins.
        game.Do("click MenuPanel/btnPlay", "click btnMapLocekd2");
        Assert.Equal("500", game.Text("txtPlayerCoins"));
        Assert.False(MapProxy.Instance.MapList[2].Locked);
        game.Do("click btnMap1");
        // Selecting a map moves its highlight onto that map's button.
        Assert.Equal(LevelPanel.Instance.btnMap1.transform.position, LevelPanel.Instance.imgCurrentMapBG.transform.position);

        game.Do("click btnSceneNext", "click btnMode2");
        // Mode button 2 selects the bomb mode and moves its highlight.
        Assert.Equal(GameMode.Bomb, MapProxy.Instance.currentMap.Mode);
        Assert.Equal(LevelPanel.Instance.btnMode2.transform.position, LevelPanel.Instance.imgCurrentModeBG.transform.position);

        // With ten levels a page, level 10 is the last of the first page and 11 the first of the second.
        string[] reopen = { "click LevelPanel/btnBack", "click MenuPanel/btnPlay", "click btnSceneNext" };
        MapProxy.Instance.currentMap.CurrentLevel = 10;
        game.Do(reopen);
        Assert.Equal("1", game.Text("txtLevel1"));
        Assert.True(game.Active("btnLevel10"));
        MapProxy.Instance.currentMap.CurrentLevel = 11;
        game.Do(reopen);
        Assert.Equal("11", game.Text("txtLevel1"));
        // On the second page only level 11 is open.
        Assert.False(game.Active("btnLevel2"));
        // Going back a page and picking level 4 makes it the current level.
        game.Do("click btnLevelPre", "click btnLevel4");
        Assert.Equal(4, MapProxy.Instance.currentMap.CurrentLevel);
        // An earlier level chosen keeps the levels up to the best, 11, open.
        game.Do(reopen);
        Assert.True(game.Active("btnLevel10"));
        // The next page again has only its first level open.
        game.Do("click btnLevelNext");
        Assert.True(game.Active("btnLevel1"));
        Assert.False(game.Active("btnLevel2"));

        // One minus and one plus move the team setup from 16 and 120 to 15 enemies in 125 s.
        game.Do("click btnMode1", "click btnSubEnemyNum", "click btnAddTime");
        Assert.Equal("Destroy 15 enemies in 125 sec", game.Text("txtTeamDes"));
        // Eight more of each would reach 7 enemies but stop at 10, while time falls by 40 to 85 s.
        for (int i = 0; i < 8; i++)
            game.Do("click btnSubEnemyNum", "click btnSubTime");
        Assert.Equal("10", game.Text("txtTeamEnemyNum"));
        Assert.Equal("85s", game.Text("txtTeamTime"));

        // The map scene named "1" has not loaded after 0.1 s but has by 0.25 s.
        game.Do("click LevelPanel/btnPlay", "wait 0.1");
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        game.Do("wait 0.15");
        Assert.Equal("1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BackAsksBeforeQuitting()
    {
        using Game game = new Game().Menu();
        // Back shows the quit dialog after 0.25 s; No closes it and Yes quits.
        game.Do("click MenuPanel/btnBack", "wait 0.25");
        Assert.Equal("QUIT", game.Text("txtTitle"));
        game.Do("click btnNo");
        Assert.Null(game.Text("txtTitle"));
        game.Do("click MenuPanel/btnBack", "wait 0.25", "click btnYes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LinksReachTheSdkAndNoRewardedAdIsGranted()
    {
        using Game game = new Game().Menu();
        game.Do("click MenuPanel/btnRate", "click MenuPanel/btnShare", "click MenuPanel/btnMore", "click MenuPanel/btnAchv",
            "click MenuPanel/btnGame1", "click MenuPanel/btnOpenWeb", "click MenuPanel/btnPlay", "click btnSceneNext", "click LevelPanel/btnRank",
            "click LevelPanel/btnBack", "click MenuPanel/btnPlay", "click btnMap1", "click btnSceneNext", "click btnMode2", "click LevelPanel/btnRank",
            "click LevelPanel/btnShop", "click btnGetCoins");
        // Each link and SDK call is checked in the console output the Game captures.
        string said = game.console.ToString();
        Assert.Contains("OpenURL market://details?id=com.example.sniper.game", said);
        Assert.Contains("SDK ShareOther", said);
        Assert.Contains("SDK MoreGame", said);
        Assert.Contains("SDK ShowAchievementsRequested score 1", said);
        Assert.Contains("SDK OpenDownload ", said);
        Assert.Contains("OpenURL https://studio.example/", said);
        Assert.Contains("SDK ShowLeaderboardsRequested score 1 board 1", said);
        Assert.Contains("SDK ShowLeaderboardsRequested score 1 board 6", said);
        // With no rewarded ad ready the free-coins button grants nothing.
        Assert.Contains("SDK GetFreeCoint: no ad available", said);
        Assert.Equal(3000, PlayerProxy.Instance.Coins);

        // Once an ad is ready the same button adds 3000 coins.
        GameManager.rewardedAdReady = true;
        game.Do("click btnGetCoins");
        Assert.Equal(6000, PlayerProxy.Instance.Coins);
    }

    [Fact]
    public void AwardsWindowOpensAndCloses()
    {
        using Game game = new Game().Menu();
        // The awards window opens and its close button hides it.
        game.Do("click btnAwards");
        Assert.True(MenuPanel.Instance.bonus.gameObject.activeSelf);
        game.Do("click bonus/btnClose");
        Assert.False(MenuPanel.Instance.bonus.gameObject.activeSelf);
    }
}
