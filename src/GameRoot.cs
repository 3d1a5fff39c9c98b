/*
 * Persistent root object. The first instance sets itself as Instance, creates the player,
 * settings, map and weapon services, and survives scene loads; any later copy destroys itself. Its
 * inspector fields hold the player, team and objective objects that GameMgr hands to the mode
 * controllers.
 */
using System;
using UnityEngine;

public class GameRoot : MonoBehaviour {
    public String[] MapName = new string[4];//地图名字
    public Sprite[] mapSprites = new Sprite[4];//地图图片  
    public bool startRegPlayer = true;//开始时注册玩家
    [Header("move")]
    public GameObject PlayerGameObject;//对应go
    [Header("position")]
    public GameObject PlayerGameObjectJuji;
    public GameObject AIteam1;
    public GameObject[] AIteam2;
    public GameObject bombGameObject,hostageObject;
    public PlayerProxy playerProxy;  //玩家service 
    public MapProxy mapProxy;//地图service
    public WeaponProxy weaponProxy;//武器service
    public SetProxy setProxy;//声音service
    public static GameRoot Instance;
    public bool firstMenu = true;
    public Sprite[] WeaponSprites;
    public bool fristShowSign;
    [HideInInspector]
    public int showPopuNum;

    public static int teamEnemyNum = 16;

    public static int teamTime = 120;

    void Awake()
    {
        if (Instance)
        {
            Destroy(this.gameObject);
        }
        else
        {
            fristShowSign = true;
            // Instance is set before the services are built, because MapProxy reads MapName
            // through it.
            Instance = this;
            GameManager.SetPackage("com.example.sniper.game");
            GameInterface game = new GameInterfaceImp();
            game.SetInterface(game);
            playerProxy = new PlayerProxy();
            setProxy = new SetProxy();
            mapProxy = new MapProxy();
            // Only the sprite count matters to WeaponProxy: each weapon takes its stats by index
            // from Data, so there can be no more sprites than Data has weapon names.
            string[] weaponNames = new string[WeaponSprites.Length];
            for (int i = 0; i < WeaponSprites.Length; i++)
            {
                weaponNames[i] = WeaponSprites[i].name;
            }
            weaponProxy = new WeaponProxy(weaponNames);
            AudioSourceManager manager = this.gameObject.GetComponent<AudioSourceManager>();
            // Settings are built first so the audio manager starts with the stored mute flags.
            manager.Init(setProxy.MusicMute,setProxy.SoundMute);
            DontDestroyOnLoad(this.gameObject);
        }
    }
}
