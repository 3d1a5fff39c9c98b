/*
 * Runs one match scene. Start picks a mode controller for the current map's game mode and
 * activates the level chosen by the current level number. It then lets the controller load the
 * player and map and spawns the first wave; Update hands each frame to the controller. Enemy
 * deaths report back through EnemyDie to refill the field one at a time. The pause, resume,
 * medikit and hide helpers are entry points for other scripts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// 游戏模式
/// </summary>
public enum GameMode
{
    /// <summary>
    /// 无上限杀死敌人
    /// </summary>
    Kill, 
    /// <summary>
    /// 团队模式
    /// </summary>
    Team, 
    /// <summary>
    /// 安放炸弹
    /// </summary>
    Bomb, 
    /// <summary>
    /// 时间内杀死敌人
    /// </summary>
    Life, 
    /// <summary>
    /// 解救人质
    /// </summary>
    Rescue
}

public class GameMgr : MonoBehaviour
{
    public static GameMgr Instance;
    
    public static GameMode gameMode;

    public GameControll gameControll;

    [HideInInspector]
    public HealthController healthController;

    [HideInInspector]
    public Collider playerCol;

    public Level[] levels;

    [SerializeField] int currentLiveEnemy;

    public int onceSpawnNum = 4;

    private void Awake()
    {
        Instance = this;
    }


    void Start()
    {
        // Restores normal time speed at match start, whatever value it held before.
        Time.timeScale = 1;

        // The list is rebuilt so that SetProxy mutes only this scene's sources together, starting
        // with the button source.
        AudioSourceManager.Instance.audioSources.Clear();
        AudioSourceManager.Instance.AddSource(AudioSourceManager.Instance.ButtonAudioSoure);

        gameMode = MapProxy.Instance.currentMap.Mode;
        switch (gameMode)
        {
            case GameMode.Bomb:
                gameControll = new BombModeControll(GameRoot.Instance.PlayerGameObject, GameRoot.Instance.AIteam2,
                    GameRoot.Instance.bombGameObject);
                break;
            case GameMode.Kill:
                gameControll = new AnnihilateControll(GameRoot.Instance.PlayerGameObjectJuji, GameRoot.Instance.AIteam2);
                break;
            case GameMode.Team:
                gameControll = new TeamControll(GameRoot.Instance.PlayerGameObject, GameRoot.Instance.AIteam1, GameRoot.Instance.AIteam2);
                break;
            case GameMode.Life:
                gameControll = new LifeTimeControll(GameRoot.Instance.PlayerGameObject, GameRoot.Instance.AIteam2);
                break;
            case GameMode.Rescue:
                gameControll = new RescueControll(GameRoot.Instance.PlayerGameObject, GameRoot.Instance.AIteam2,GameRoot.Instance.hostageObject);
                break;
        }

        gameControll.gameover = false;

        // Inactive children are included, since only the chosen level is switched on.
        levels = transform.GetComponentsInChildren<Level>(true);

        // Level numbers cycle through the levels: with 3 levels, level 4 gives 4 % 3 = 1 and picks
        // levels[0], while level 3 gives 0, which becomes 3 and picks levels[2].
        int index = MapProxy.Instance.currentMap.CurrentLevel% levels.Length;
        if (index == 0)
        {
            index = levels.Length;
        }

        gameControll.currentLevel = levels[index - 1];
        gameControll.currentLevel.gameObject.SetActive(true);

        gameControll.LoadPlayer();
        gameControll.LoadMap();
        // The first wave is capped at onceSpawnNum; later enemies come one per death through
        // EnemyDie.
        if (gameControll.enemyNum > onceSpawnNum)
        {
            SpawnEnemy(onceSpawnNum);
        }
        else
        {
            SpawnEnemy(gameControll.enemyNum);
        }
    }

    void Update()
    {
        gameControll.GameUpdate();
    }

    void SpawnEnemy(int num)
    {
        // Points are drawn from a copy without replacement, so no two enemies share a point. num
        // must not exceed the point count, or the draw indexes an empty list and throws.
        List<Transform> pointList = new List<Transform>();

        List<Transform> spawnList = new List<Transform>();

        for (int i = 0; i < gameControll.currentLevel.spawnEnemyPoint.Count; i++)
        {
            pointList.Add(gameControll.currentLevel.spawnEnemyPoint[i]);
        }

        for (int i = 0; i < num; i++)
        {
            int index = Random.Range(0, pointList.Count);
            spawnList.Add(pointList[index]);
            pointList.RemoveAt(index);
        }

        for (int i = 0; i < spawnList.Count; i++)
        {
            Vector3 vec = Vector3.zero;
            // Only the yaw is random, so enemies stand upright facing any direction.
            vec.y = Random.Range(0f, 360f);
            Instantiate(gameControll.enemys[Random.Range(0, gameControll.enemys.Length)], spawnList[i].position, Quaternion.Euler(vec.x, vec.y, vec.z));
            gameControll.spawnNum++;
            currentLiveEnemy++;
        }
    }

    /// <summary>
    /// A dead enemy makes room for the next one while the mode still has enemies to send.
    /// </summary>
    public void EnemyDie()
    {
        currentLiveEnemy--;
        if (!gameControll.gameover && gameControll.CanSpawn())
        {
            SpawnEnemy(1);
        }
    }

    public void GamePause()
    {
        GameManager.GamePause();

        PlayControll.Instance.gameObject.SetActive(false);

        PanelBase<GamePanel>.Instance.Hide();
    }

    public void ResumeGame()
    {
        // Only outside the Menu scene does this restore time and show the player controls and game
        // panel that GamePause hid.
        if (SceneManager.GetActiveScene().name != "Menu")
        {
            Time.timeScale = 1;
            PlayControll.Instance.gameObject.SetActive(true);

            PanelBase<GamePanel>.Instance.Show();
        }
    }
    
    public void PlayDie()
    {
        gameControll.PlayDie();
    }

    public void PlayerUseMedikit()
    {
        // Heals only if a medikit was taken from the stock; the bar then shows CurrentHP / maxHP,
        // which is full after the heal.
        if (PlayerProxy.Instance.GetOneMedikit())
        {
            healthController.CurrentHP = healthController.maxHP;

            float hp = healthController.CurrentHP / healthController.maxHP;

            GamePanel.Instance.imgHp.fillAmount = hp;
            GamePanel.Instance.txtMedikit.text = PlayerProxy.Instance.Medikit.ToString();
            GamePanel.Instance.HPBar(false);
        }
    }

    public void HideGameObject(GameObject go,float time)
    {
        Destroy(go, time);
    }

    public void HideGameObject(GameObject go)
    {
        Destroy(go);
    }
}
