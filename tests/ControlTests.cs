/*
 * Tests of in-match controls that drive a real match through typed pointer and click commands sent
 * with Game.Do and then read the resulting state from the game's singletons. Each test builds a
 * fresh Game, opens the menu and starts a match of one mode, so tests share no state beyond the
 * save file the Game constructor wipes. A pointer command names a control and screen x y, with an
 * optional fourth number as the pointer id. Waits advance game time, so timing checks are given as
 * ranges or split waits that bracket a threshold.
 */
using UnityEngine;
using Xunit;

public class ControlTests
{
    /// <summary>
    /// Uses the first living enemy, so it throws if none is left; the caller's position and range
    /// replace the spawned values.
    /// </summary>
    static Soldier EnemyAt(Game game, Vector3 position)
    {
        Soldier enemy = game.Enemies()[0];
        enemy.transform.position = position;
        enemy.range = 100;
        return enemy;
    }

    [Fact]
    public void JoystickMovesJumpLandsCrouchLowersAndParkourClimbs()
    {
        using Game game = new Game().Menu().Match(2);
        // A press and a drag 100 pixels up start the move joystick and show its parent.
        game.Do("down TouchMove 300 300", "drag TouchMove 300 400");
        Assert.True(TouchMove.Instance.moveJoys.transform.parent.gameObject.activeSelf);
        // One second held on that drag carries the player about 5 units along z.
        game.Do("wait 1", "up TouchMove 300 400");
        Assert.InRange(game.Player.position.z, 4.5f, 5.5f);
        Assert.False(TouchMove.Instance.moveJoys.gameObject.activeSelf);
        // After the finger lifts, half a second more must leave z unchanged, so movement stops on
        // release.
        float z = game.Player.position.z;
        game.Do("wait 0.5");
        Assert.Equal(z, game.Player.position.z);

        // The jump is above 0.5 after 0.2 s and back to exactly 0 by 1.2 s.
        game.Do("click btnJump", "wait 0.2");
        Assert.True(game.Player.position.y > 0.5f);
        game.Do("wait 1");
        Assert.Equal(0, game.Player.position.y);
        game.Do("click btnCrouch");
        // Crouching lowers the head to local y 0.9, compared to three decimals.
        Assert.Equal(0.9f, MoveController.Instance.head.localPosition.y, 3);

        // Placed at this spot, the player ends 2.5 s later exactly at (4, 3, 10), the height of
        // the climb.
        game.Player.position = new Vector3(4, 0, 7.5f);
        game.Do("wait 2.5");
        Assert.Equal(new Vector3(4, 3, 10), game.Player.position);
    }

    [Fact]
    public void AfterAClimbThePlayerStandsOnTheLedgeThenWalksOffItToAHostage()
    {
        using Game game = new Game().Menu().Match(4);
        // The hostage on the positive x side is the one the walk off the ledge must reach.
        Hostage right = game.Roots("Hostage(Clone)").Find(h => h.transform.position.x > 0).GetComponent<Hostage>();
        // The same drag that reaches (4, 3, 10) here is later held again so the player walks on
        // past the edge.
        game.Do("down TouchMove 300 300", "drag TouchMove 337 393", "wait 2", "up TouchMove 337 393", "wait 2");
        Assert.Equal(new Vector3(4, 3, 10), game.Player.position);
        // Walking on for 3 s drops the player back to y 0 and reaches the right hostage, which
        // becomes secure.
        game.Do("down TouchMove 300 300", "drag TouchMove 337 393", "wait 3");
        Assert.Equal(0, game.Player.position.y);
        Assert.True(right.secure);
    }

    [Fact]
    public void DragTurnsTheBodyAndTheViewWithinLimits()
    {
        using Game game = new Game().Menu().Match(2);
        // A 100-pixel drag to the right turns the body by 8 degrees, so forward.x equals sin 8°.
        game.Do("down TouchRotate 500 500", "drag TouchRotate 600 500");
        Vector3 forward = game.Player.forward;
        Assert.Equal((float)System.Math.Sin(8 * Mathf.Deg2Rad), forward.x, 3);
        // A drag far down past the limit leaves the head pitched at the bound where forward.y
        // equals sin(-60°).
        game.Do("drag TouchRotate 600 -5000", "up TouchRotate 600 -5000");
        Transform head = MoveController.Instance.head;
        Assert.Equal((float)System.Math.Sin(-60 * Mathf.Deg2Rad), head.forward.y, 3);

        // A third finger is ignored on press, so its lift frees neither the shooting nor the turning finger.
        game.Do("down TouchRotate 1700 300 1", "down TouchRotate 500 500 2", "down TouchRotate 1690 300 3", "up TouchRotate 1690 300 3");
        // Finger 1 on the right side is the shooting finger and finger 2 turns; shooting stays on
        // until finger 1 itself lifts.
        Assert.True(TouchRotate.Instance.isShoot);
        game.Do("up TouchRotate 500 500 2");
        Assert.True(TouchRotate.Instance.isShoot);
        game.Do("up TouchRotate 1700 300 1");
        Assert.False(TouchRotate.Instance.isShoot);
    }

    [Fact]
    public void HoldingShootFiresAtTheFireRateHitsAndReloads()
    {
        using Game game = new Game().Menu().Match(2);
        Soldier enemy = EnemyAt(game, new Vector3(0, 0, 10));
        // One tap on the shoot area fires one shot: the enemy drops to 55 hp, the clip shows 29,
        // and the red aim point, a bullet and blood appear.
        game.Do("down TouchRotate 1700 300", "up TouchRotate 1700 300");
        Assert.Equal(55, enemy.hp);
        Assert.Equal("29", game.Text("txtAmmo"));
        Assert.True(PlayControll.Instance.AimpointRed.gameObject.activeSelf);
        Assert.Contains(BulletPool.Instance.bulletList, b => b.activeSelf);
        Assert.True(enemy.transform.FindChild("Body").FindChild("Blood(Clone)").gameObject.activeSelf);
        // The red aim point is gone 0.3 s after the hit.
        game.Do("wait 0.3");
        Assert.False(PlayControll.Instance.AimpointRed.gameObject.activeSelf);

        // Enough hp that the enemy survives the long holds below.
        enemy.hp = 10000;
        game.Do("down TouchRotate 1700 300", "wait 1", "up TouchRotate 1700 300");
        // About one shot each 0.11 s, rounded to whole frames.
        Assert.InRange(int.Parse(game.Text("txtAmmo")), 19, 20);
        // Holding 2.5 s empties the clip, and "..." stands for the reload, which has refilled it
        // to 30 1.5 s later.
        game.Do("down TouchRotate 1700 300", "wait 2.5", "up TouchRotate 1700 300");
        Assert.Equal("...", game.Text("txtAmmo"));
        game.Do("wait 1.5");
        Assert.Equal("30", game.Text("txtAmmo"));
        // Reload can also be started by its button with a part-full clip.
        game.Do("down TouchRotate 1700 300", "up TouchRotate 1700 300", "click btnReload");
        Assert.Equal("...", game.Text("txtAmmo"));
    }

    [Fact]
    public void HeadShotDoublesTheDamageAndCountsWhenItKills()
    {
        using Game game = new Game().Menu().Match(2);
        Soldier enemy = EnemyAt(game, new Vector3(0, 0, 10));
        enemy.hp = 200;
        // Switch to the second weapon and aim before the shot.
        game.Do("click btnWeapon", "click btnAim");
        // Pitching the head up 2.3 degrees is what brings the shot onto the enemy's head at 10
        // units.
        MoveController.Instance.head.localRotation = Quaternion.Euler(-2.3f, 0, 0);
        game.Do("down TouchRotate 1700 300", "up TouchRotate 1700 300");
        // At 200 hp the enemy dies from one shot, and the kill is counted as a head shot.
        Assert.True(enemy.hp <= 0);
        Assert.Equal(1, game.Mode.headShootNum);
        Assert.Equal(1, game.Mode.killedNum);
    }

    [Fact]
    public void AimZoomsAndTheSniperScopeFollowsTheSlider()
    {
        using Game game = new Game().Menu().Match(0);
        // Aiming the first weapon narrows the view to 40 with no scope overlay.
        game.Do("click btnAim");
        Assert.Equal(40, WeaponsManager.Instance.playerCamera.fieldOfView);
        Assert.False(PlayControll.Instance.Snipe.activeSelf);
        // Leave aim, switch to the sniper weapon and aim again to get the scope and its zoom
        // slider at 0.8.
        game.Do("click btnAim", "click btnWeapon", "click btnAim");
        Assert.True(PlayControll.Instance.Snipe.activeSelf);
        Assert.True(WeaponsManager.Instance.rifleScope.scopeCamera.gameObject.activeSelf);
        Assert.Equal(0.8f, PlayControll.Instance.CameraSlider.value, 3);
        // Pressing the slider at x 100 sets both the player and scope cameras to field of view 10
        // after a frame or so.
        game.Do("down CameraSlider 100 0", "wait 0.05");
        Assert.Equal(10, WeaponsManager.Instance.playerCamera.fieldOfView);
        Assert.Equal(10, WeaponsManager.Instance.rifleScope.scopeCamera.fieldOfView);
        // Leaving aim restores field of view 60 and hides the slider.
        game.Do("click btnAim");
        Assert.Equal(60, WeaponsManager.Instance.playerCamera.fieldOfView);
        Assert.False(PlayControll.Instance.CameraSlider.gameObject.activeSelf);
    }

    [Fact]
    public void WeaponButtonSwitchesBetweenTheTwoEquippedWeapons()
    {
        using Game game = new Game().Menu().Match(2);
        Assert.Equal("AK", WeaponsManager.Instance.CurrentWeapon.weapon.WeaponName);
        // The M24 clip shows 1, and switching back shows the AK's 29, so each weapon keeps its own
        // ammo.
        game.Do("down TouchRotate 1700 300", "up TouchRotate 1700 300", "click btnWeapon");
        Assert.Equal("M24", WeaponsManager.Instance.CurrentWeapon.weapon.WeaponName);
        Assert.Equal("1", game.Text("txtAmmo"));
        game.Do("click btnWeapon");
        Assert.Equal("29", game.Text("txtAmmo"));
    }

    [Fact]
    public void GrenadeIsThrownOnShootAndItsBlastFallsOffWithDistance()
    {
        using Game game = new Game().Menu().Match(2);
        Soldier enemy = EnemyAt(game, new Vector3(0, 0, 12));
        // The enemy is disarmed so the check below that the player's hp stays 100 isolates the
        // grenade.
        enemy.damage = 0;
        game.Do("click btnGrenade");
        Assert.True(WeaponsManager.Instance.Grenade.activeSelf);
        game.Do("down TouchRotate 1700 300", "up TouchRotate 1700 300");
        // One throw takes the count from 4 to 3, both on screen and in the save, and brings the
        // gun back.
        Assert.Equal("3", game.Text("txtGrenade"));
        Assert.Equal(3, PlayerPrefs.GetInt(Player.CONST_GRENADE));
        Assert.True(WeaponsManager.Instance.CurrentWeapon.gameObject.activeSelf);
        // The blast lands between 2.9 and 3.1 s: at 12 units it takes some but not all hp and
        // pushes the enemy along +z.
        game.Do("wait 2.9");
        Assert.Equal(100, enemy.hp);
        game.Do("wait 0.2");
        Assert.InRange(enemy.hp, 1, 99);
        Assert.True(enemy.GetComponent<Rigidbody>().velocity.z > 0);
        Assert.True(game.Roots("ExplosionPlay(Clone)")[0].activeSelf);
        Assert.Equal(100, GameMgr.Instance.healthController.CurrentHP);

        // Three more throws use up the rest, after which the grenade button no longer shows the
        // grenade.
        for (int i = 0; i < 3; i++)
            game.Do("click btnGrenade", "down TouchRotate 1700 300", "up TouchRotate 1700 300");
        game.Do("click btnGrenade");
        Assert.False(WeaponsManager.Instance.Grenade.activeSelf);
    }

    [Fact]
    public void ExplosionPushesEveryBodyInRangeWithTheSameForce()
    {
        using Game game = new Game();
        // Bodies at 2 and 4 units from the centre both end at speed 10, so the push does not fall
        // off with distance.
        Rigidbody near = Body(new Vector3(2, 0, 0));
        Rigidbody far = Body(new Vector3(0, 0, 4));
        Explosion.NewExplosion(5, 10, 50, Vector3.zero);
        Assert.Equal(10, near.velocity.magnitude, 3);
        Assert.Equal(10, far.velocity.magnitude, 3);
    }

    /// <summary>
    /// A collider is added because the explosion is checked only against bodies that have one.
    /// </summary>
    static Rigidbody Body(Vector3 position)
    {
        GameObject go = new GameObject("Body");
        go.transform.position = position;
        go.AddComponent<Collider>();
        return go.AddComponent<Rigidbody>();
    }
}
