/*
 * Tests of whole matches in each game mode, driven through the Game helper from the menu to the
 * results screen. Each test starts from a wiped save, opens a match of one mode, then moves the
 * player, deals damage directly or lets time pass, and checks the end title, the saved progress
 * per mode and the panels shown. Some tests change static or map settings between Menu() and
 * Match() because the Game constructor resets the static ones and the match reads them when it
 * starts. Results are read back through the on-screen text lines that Game.Text parses.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void EachModeStartsWithThePlayerPlacedAndTheFirstWave(int mode)
    {
        using Game game = new Game().Menu().Match(mode);
        // Every mode loads the match scene named "0" and the first level object.
        Assert.Equal("0", game.Scene);
        Level level = GameMgr.Instance.levels[0];
        Assert.True(level.gameObject.activeSelf);
        Assert.Equal(level.playerPoint.position, game.Player.position);
        Assert.Same(game.Player, TouchRotate.Instance.PlayerBady.transform);
        // Only mode 0 spawns the sniper player.
        Assert.Equal(mode == 0 ? "SniperPlayer(Clone)" : "Player(Clone)", game.Player.name);
        Assert.Equal(4, game.Enemies().Count);
        // The four first enemies stand at four different x positions.
        Assert.Equal(4, game.Enemies().Select(e => e.transform.position.x).Distinct().Count());
        // Mode-specific setup: a bomb only in mode 2, two hostages tied to this player only in
        // mode 4, and two teammates only in mode 1.
        Assert.Equal(mode == 2 ? 1 : 0, game.Roots("Bomb(Clone)").Count);
        Assert.Equal(mode == 4 ? 2 : 0, game.Roots("Hostage(Clone)").Count(h => h.GetComponent<Hostage>().player == game.Player));
        Assert.Equal(mode == 1 ? 2 : 0, Soldier.soldiers.Count(s => s.team == 1));
    }

    [Fact]
    public void KillWinsWhenTheTargetIsKilledAndPaysTheKills()
    {
        using Game game = new Game().Menu().Match(0);
        // Four kills leave one enemy standing and the match running; the fifth kill wins.
        game.KillEnemies(4);
        Assert.False(game.Mode.gameover);
        Assert.Single(game.Enemies());
        game.KillEnemies();
        Assert.Equal("YOU WIN", game.Text("txtTitle"));
        // Five kills pay 125 coins, which added to the starting 3000 gives 3125, and the best kill
        // level moves to 2.
        Assert.Equal("5", game.Text("txtKilled"));
        Assert.Equal("125", game.Text("txtKilledCoins"));
        Assert.Equal("125", game.Text("txtReward"));
        Assert.Equal(3125, PlayerProxy.Instance.Coins);
        Assert.Equal(2, MapProxy.Instance.currentMap.MaxKillLevel);
        // Both touch controls are off once the match is over.
        Assert.False(TouchRotate.Instance.enabled);
        Assert.False(TouchMove.Instance.enabled);
    }

    [Fact]
    public void KillLosesWhenTheEnemiesShootThePlayerDown()
    {
        using Game game = new Game().Menu().Match(0);
        // Left alone, the player has lost hp by 8 s, shown by the hp bar, and has lost by 20 s.
        game.Do("wait 8");
        Assert.True(GameMgr.Instance.healthController.CurrentHP < 100);
        Assert.True(GamePanel.Instance.imgHp.fillAmount < 1);
        game.Do("wait 12");
        Assert.Equal("YOU LOSE", game.Text("txtTitle"));
        // A loss keeps the best kill level at 1 and offers no Next button.
        Assert.Equal(1, MapProxy.Instance.currentMap.MaxKillLevel);
        Assert.False(game.Active("btnNext"));
    }

    [Fact]
    public void BombWinsWhenDefusedInThreeSecondsInTheZoneAndAllAreKilled()
    {
        using Game game = new Game().Menu().Match(2);
        Transform bomb = game.Roots("Bomb(Clone)")[0].transform;
        GameObject progress = GamePanel.Instance.imgBombProgress.transform.parent.gameObject;
        // With every enemy dead the bomb match still runs until the bomb is defused.
        game.KillEnemies(5);
        Assert.Empty(game.Enemies());
        Assert.False(game.Mode.gameover);
        game.Player.position = bomb.position;
        game.Do("wait 1");
        Assert.True(progress.activeSelf);
        // Walking 10 units away hides the progress bar but keeps about a third of it, so progress
        // is not reset.
        game.Player.position = bomb.position + new Vector3(10, 0, 0);
        game.Do("wait 0.1");
        Assert.False(progress.activeSelf);
        Assert.InRange(GamePanel.Instance.imgBombProgress.fillAmount, 0.3f, 0.4f);
        game.Player.position = bomb.position;
        // Back on the bomb, roughly 1 s plus 1.9 s is still short of 3 s; the next 0.2 s crosses
        // it and wins.
        game.Do("wait 1.9");
        Assert.False(game.Mode.gameover);
        game.Do("wait 0.2");
        Assert.Equal("YOU WIN", game.Text("txtTitle"));
        Assert.False(progress.activeSelf);
        Assert.Equal(2, MapProxy.Instance.currentMap.MaxBombLevel);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public void BombAndLifeLoseWhenThePlayerDies(int mode)
    {
        using Game game = new Game().Menu().Match(mode);
        // 100 damage kills the player outright, which ends bomb and life matches as a loss.
        GameMgr.Instance.healthController.ApplyDamage(100);
        Assert.Equal("YOU LOSE", game.Text("txtTitle"));
    }

    [Fact]
    public void TeamWinsWhenItsSideKillsTheCountInTime()
    {
        GameRoot.teamEnemyNum = 10;
        using Game game = new Game().Menu();
        // Set again here because the Game constructor resets it to 16, and Match(1) reads it when
        // the team match starts.
        GameRoot.teamEnemyNum = 10;
        game.Match(1);
        Assert.Equal(10, game.Mode.enemyNum);
        game.Do("wait 8");
        // Within 8 s the teammates have hurt at least one enemy.
        Assert.Contains(game.Enemies(), e => e.hp < 100);
        // Nine kills of the ten are not enough; the tenth wins, and the team win leaves the
        // current level at 1.
        game.KillEnemies(9);
        Assert.False(game.Mode.gameover);
        game.KillEnemies();
        Assert.Equal("YOU WIN", game.Text("txtTitle"));
        Assert.Equal(1, MapProxy.Instance.currentMap.CurrentLevel);
    }

    [Fact]
    public void TeamLosesWhenTimeRunsOut()
    {
        using Game game = new Game().Menu();
        // Set after construction, which resets it to 120; the match ends between 1.5 and 2.1 s.
        GameRoot.teamTime = 2;
        game.Match(1).Do("wait 1.5");
        Assert.False(game.Mode.gameover);
        game.Do("wait 0.6");
        Assert.Equal("YOU LOSE", game.Text("txtTitle"));
        Assert.Equal("2", game.Text("txtTime"));
    }

    [Fact]
    public void LifeReplacesEveryDeadEnemyAndWinsWhenTimeIsUp()
    {
        using Game game = new Game().Menu();
        // Set on the map before the match starts so the life match lasts 3 s.
        MapProxy.Instance.currentMap.passTime = 3;
        game.Match(3);
        // After eight kills there are still four enemies, and 12 spawns is the four first placed
        // plus one for each kill.
        game.KillEnemies(8);
        Assert.Equal(4, game.Enemies().Count);
        Assert.Equal(12, game.Mode.spawnNum);
        game.Do("wait 3");
        Assert.Equal("YOU WIN", game.Text("txtTitle"));
        // The win counts the eight kills and raises the best life level to 2.
        Assert.Equal("8", game.Text("txtKilled"));
        Assert.Equal(2, MapProxy.Instance.currentMap.MaxLifeLevel);
    }

    [Fact]
    public void RescueWinsWhenEveryHostageIsTouchedAndAllAreKilled()
    {
        using Game game = new Game().Menu().Match(4);
        foreach (GameObject hostage in game.Roots("Hostage(Clone)"))
        {
            // Standing on a hostage for 0.1 s secures it.
            game.Player.position = hostage.transform.position;
            game.Do("wait 0.1");
            Assert.True(hostage.GetComponent<Hostage>().secure);
        }
        // A second after the player moves to the origin, the first hostage is within 20 units of
        // it, so secured hostages follow.
        game.Player.position = Vector3.zero;
        game.Do("wait 1");
        Transform follower = game.Roots("Hostage(Clone)")[0].transform;
        Assert.True(follower.position.magnitude < 20);
        game.KillEnemies();
        Assert.Equal("YOU WIN", game.Text("txtTitle"));
    }

    [Fact]
    public void RescueLosesWhenAHostageDiesAtExactlyZeroHp()
    {
        using Game game = new Game().Menu().Match(4);
        // 100 damage brings the hostage to exactly 0 hp, which already counts as a death and
        // loses.
        game.Roots("Hostage(Clone)")[0].GetComponent<Hostage>().ApplyDamage(100, Vector3.forward, Vector3.zero, null, true, false);
        Assert.Equal("YOU LOSE", game.Text("txtTitle"));
    }

    [Fact]
    public void PauseStopsTimeAndResumesReplaysOrReturnsToTheMenu()
    {
        using Game game = new Game().Menu().Match(2);
        game.Do("click btnPause");
        // Pausing stops time and hides the in-match controls.
        Assert.Equal(0, Time.timeScale);
        Assert.False(PlayControll.Instance.gameObject.activeSelf);
        // The sensitivity slider is pressed by its panel path and then by bare name, and the x 50
        // press gives sensitivity 0.5.
        game.Do("click PausePanel/btnSound", "down PausePanel/SensitivitySlider 50 0");
        game.Do("down SensitivitySlider 50 0", "click btnResume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(GamePanel.Instance.UIGameObject.activeSelf);
        Assert.True(AudioSourceManager.Instance.ButtonAudioSoure.mute);
        Assert.Equal(0.5f, SetProxy.Instance.Sensitivity, 3);
        GameMgr first = GameMgr.Instance;
        // Replay builds a new GameMgr and restores normal time.
        game.Do("click btnPause", "click btnReplay", "wait 0.1");
        Assert.NotSame(first, GameMgr.Instance);
        Assert.Equal(1, Time.timeScale);
        // Going to the menu from pause leaves a single GameRoot, unchanged coins and the title
        // panel hidden.
        game.Do("click btnPause", "click PausePanel/btnMenu", "wait 0.1");
        Assert.Equal("Menu", game.Scene);
        Assert.Single(game.Roots("GameRoot"));
        Assert.Equal("3000", game.Text("txtPlayerCoins"));
        Assert.False(StartPanel.Instance.UIGameObject.activeSelf);
    }

    [Fact]
    public void MedikitRestoresHpWhileAnyAreLeft()
    {
        using Game game = new Game().Menu().Match(2);
        // At 20 hp the low-hp warning shows; one medikit restores 100 and leaves 4.
        GameMgr.Instance.healthController.ApplyDamage(80);
        Assert.True(GamePanel.Instance.imgHpLow.gameObject.activeSelf);
        game.Do("click btnMedikit");
        Assert.Equal(100, GameMgr.Instance.healthController.CurrentHP);
        Assert.Equal("4", game.Text("txtMedikit"));
        Assert.False(GamePanel.Instance.imgHpLow.gameObject.activeSelf);
        // These four calls take the count from 4 to 0, so the next click finds none and hp stays
        // at 50.
        for (int i = 0; i < 4; i++)
            PlayerProxy.Instance.GetOneMedikit();
        GameMgr.Instance.healthController.ApplyDamage(50);
        game.Do("click btnMedikit");
        Assert.Equal(50, GameMgr.Instance.healthController.CurrentHP);
        Assert.Equal(0, PlayerProxy.Instance.Medikit);
    }

    [Fact]
    public void ResultsLeadToTheNextLevelReplayOrMenuAndAskForARatingTwice()
    {
        using Game game = new Game().Menu().Match(0);
        game.KillEnemies();
        // The first win asks for a rating, and Next moves to level 2 and shows its level object.
        Assert.True(OverPanel.Instance.imgRate.gameObject.activeSelf);
        game.Do("click btnNext", "wait 0.1");
        Assert.Equal(2, MapProxy.Instance.currentMap.CurrentLevel);
        Assert.True(GameMgr.Instance.levels[1].gameObject.activeSelf);
        // The second ending asks again; after closing it, a replay's ending no longer asks.
        GameMgr.Instance.healthController.ApplyDamage(100);
        Assert.True(OverPanel.Instance.imgRate.gameObject.activeSelf);
        game.Do("click OverPanel/btnClose", "click OverPanel/btnReplay", "wait 0.1");
        Assert.False(game.Mode.gameover);
        GameMgr.Instance.healthController.ApplyDamage(100);
        Assert.False(OverPanel.Instance.imgRate.gameObject.activeSelf);
        // The results Menu button returns to the Menu scene with the main menu shown.
        game.Do("click OverPanel/btnMenu", "wait 0.1");
        Assert.Equal("Menu", game.Scene);
        Assert.True(MenuPanel.Instance.UIGameObject.activeSelf);
    }
}
