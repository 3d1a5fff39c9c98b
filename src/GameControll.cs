/*
 * Runs one match for the mode subclasses: the caller sets currentLevel, then LoadPlayer must come
 * before LoadMap, because RescueControll hands the player transform that LoadPlayer stores to each
 * hostage. GameUpdate is called each frame to add up the match time. Each enemy death goes through
 * EnemyDie, which asks the overridable CheckWin whether the match is won. The first call to
 * GameOver, from a win or from PlayDie, freezes input and the HUD, pays out coins, and opens the
 * over panel; any later call does nothing.
 */
using UnityEngine;

/// <summary>
/// Base of the mode controllers: places the player, counts the dead enemies and ends the match.
/// </summary>
public abstract class GameControll
{
    /// <summary>
    /// Set once by GameOver and never cleared; soldiers stop and time stops counting once it is
    /// true.
    /// </summary>
    public bool gameover;
    public Level currentLevel;
    /// <summary>
    /// Enemies to spawn in this match, one wave after another.
    /// </summary>
    public int enemyNum;
    /// <summary>
    /// CanSpawn only compares this count with enemyNum: with enemyNum 10, spawning stops once
    /// spawnNum reaches 10.
    /// </summary>
    public int spawnNum;
    public GameObject[] enemys;
    /// <summary>
    /// Counts only kills credited to the player; deadNum below counts every enemy death, allies'
    /// kills included.
    /// </summary>
    public int killedNum;
    public int headShootNum;

    protected GameObject playerObject;
    protected Transform player;
    protected int deadNum;
    protected float time;

    protected GameControll(GameObject playerObject, GameObject[] enemys)
    {
        this.playerObject = playerObject;
        this.enemys = enemys;
        // TeamControll replaces this value with GameRoot.teamEnemyNum in its own constructor.
        enemyNum = MapProxy.Instance.currentMap.killTarget;
    }

    public void LoadPlayer()
    {
        GameObject go = Object.Instantiate(playerObject, currentLevel.playerPoint.position, currentLevel.playerPoint.rotation);
        player = go.transform;
        GameMgr.Instance.healthController = go.GetComponent<HealthController>();
        GameMgr.Instance.playerCol = go.GetComponent<Collider>();
        // The body turns left and right, the head up and down.
        MouseController[] mouse = go.transform.GetComponentsInChildren<MouseController>();
        // Indexes 0 and 1 assume the player prefab holds at least two MouseController components.
        TouchRotate.Instance.PlayerBady = mouse[0];
        TouchRotate.Instance.PlayerHealth = mouse[1];
    }

    /// <summary>
    /// Places the mode's objects; Kill and Life have none.
    /// </summary>
    public virtual void LoadMap()
    {
    }

    public virtual void GameUpdate()
    {
        if (!gameover)
        {
            // Only time before the end counts, so the time in OverArgs and the mode time limits
            // stop at the moment of GameOver.
            time += Time.deltaTime;
        }
    }

    public virtual bool CanSpawn()
    {
        return spawnNum < enemyNum;
    }

    public void EnemyDie(bool isPlayer)
    {
        deadNum++;
        if (isPlayer)
        {
            killedNum++;
        }
        GameMgr.Instance.EnemyDie();
        // Runs the mode's own rule: LifeTimeControll never wins here, while bomb and rescue modes
        // also need their objective done.
        CheckWin();
    }

    protected virtual void CheckWin()
    {
        if (deadNum >= enemyNum)
        {
            GameOver(true);
        }
    }

    public void PlayDie()
    {
        GameOver(false);
    }

    protected void GameOver(bool isWin)
    {
        // This guard lets only the first result stand, e.g. a win followed by the player's death
        // in the same frame still reports a win.
        if (gameover)
        {
            return;
        }
        gameover = true;
        TouchMove.Instance.Close();
        TouchRotate.Instance.Close();
        PlayControll.Instance.gameObject.SetActive(false);
        PanelBase<GamePanel>.Instance.Hide();

        OverArgs oa = new OverArgs();
        oa.isWin = isWin;
        oa.killedNum = killedNum;
        // Coins scale by count: 3 kills and 1 head shot pay 3 × Data.killOneCoins plus 1 ×
        // Data.headShootNumCoins.
        oa.killedCoins = killedNum * Data.killOneCoins;
        oa.headShootNum = headShootNum;
        oa.headShootCoins = headShootNum * Data.headShootNumCoins;
        // The cast drops the fraction, so 59.9 seconds is reported as 59.
        oa.time = (int)time;
        oa.RewardCoins = oa.killedCoins + oa.headShootCoins;
        PlayerProxy.Instance.AddCoins(oa.RewardCoins);
        if (isWin)
        {
            // Only a win moves the map on to its next level; a loss replays the same one.
            MapProxy.Instance.currentMap.CurrentLevel += 1;
        }
        PanelBase<OverPanel>.Instance.ShowOverPanel(oa);
    }
}
