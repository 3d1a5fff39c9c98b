/*
 * Holds the playable maps and their saved progress. MapProxy builds one Map per name in GameRoot,
 * makes the first one current and unlocks four. Each Map loads its lock state and its highest
 * level per mode from storage, under keys made of a constant plus the map id, and writes them back
 * when they change. SetGameMode picks the mode and starts from that mode's saved level, and
 * setting CurrentLevel raises the saved maximum for the active mode.
 */
using System.Collections.Generic;

public class MapProxy
{
    public static MapProxy Instance;

    public List<Map> MapList = new List<Map>();

    public Map currentMap;

    public MapProxy()
    {
        Instance = this;

        // Map ids equal list positions, so MapList[i].Id is i.
        for (int i = 0; i < GameRoot.Instance.MapName.Length; i++)
        {
            MapList.Add(new Map(i, GameRoot.Instance.MapName[i]));
        }
        currentMap = MapList[0];
        // Indexes 1 to 3 are unlocked on every start, so at least four map names are needed; each
        // assignment is stored only when the value changes.
        MapList[1].Locked = false;
        MapList[2].Locked = false;
        MapList[3].Locked = false;
        currentMap.Locked = false;
    }

    /// <summary>
    /// Highest saved level across every map and every mode except Team; starting from 0 with the
    /// stored default of 1, a fresh save returns 1.
    /// </summary>
    public int MaxAllLevel
    {
        get
        {
            int max = 0;
            for (int i = 0; i < MapList.Count; i++)
            {
                if (MapList[i].MaxKillLevel >= max)
                {
                    max = MapList[i].MaxKillLevel;
                }
                if (MapList[i].MaxBombLevel >= max)
                {
                    max = MapList[i].MaxBombLevel;
                }
                if (MapList[i].MaxLifeLevel >= max)
                {
                    max = MapList[i].MaxLifeLevel;
                }
                if (MapList[i].MaxRescueLevel >= max)
                {
                    max = MapList[i].MaxRescueLevel;
                }
            }
            return max;
        }
        
    }
}

public class Map
{
    public const string CONST_LOCKED = "CONST_LOCKED";
    public const string CONST_KILLMAXLEVEL = "CONST_KILLMAXLEVEL";
    public const string CONST_BOMBMAXLEVEL = "CONST_BOMBMAXLEVEL";
    public const string CONST_LIFEMAXLEVEL = "CONST_LIFEMAXLEVEL";
    public const string CONST_RESCUEMAXLEVEL = "CONST_RESCUEMAXLEVEL";

    int id;
    int killmaxlevel;
    int bombmaxlevel;
    int lifemaxlevel;
    int rescuemaxlevel;
    bool locked;
    string mapName;

    int currentLevel;
    int price;
    /// <summary>
    /// Defaults to Kill, the first enum value, until SetGameMode is called.
    /// </summary>
    GameMode gameMode;
    public int passTime;

    public int killTarget;

    float time;

    public string des;

    public Map(int id,string mapName)
    {
        this.id = id;
        this.mapName = mapName;
        // Keys join the constant and the id, for example CONST_KILLMAXLEVEL2 for map 2. With
        // nothing stored, each mode starts at level 1 and the map is locked.
        killmaxlevel = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_KILLMAXLEVEL + id, 1);
        bombmaxlevel = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_BOMBMAXLEVEL + id, 1);
        lifemaxlevel = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_LIFEMAXLEVEL + id, 1);
        rescuemaxlevel = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_RESCUEMAXLEVEL + id, 1);
        currentLevel = killmaxlevel;
        locked = UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_LOCKED + id, true);

        time = 200;
        // Price, pass time and kill target come from Data by id, so id must stay below the length
        // of those arrays.
        price = Data.mapPrice[id];
        passTime = Data.passTime[id];

        killTarget = Data.enemyNum[id];
    }

    public int Id
    {
        get
        {
            return id;
        }
    }

    public bool Locked
    {
        get
        {
            return locked;
        }
        set
        {
            // Writes to storage only when the lock state actually changes.
            if (value != locked)
            {
                locked = value;
                UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_LOCKED + id, value);
            }
        }
    }

    public float Time
    {
        get
        {
            return time;
        }
    }

    public string MapName
    {
        get
        {
            return this.mapName;
        }
    }

    public GameMode Mode
    {
        get
        {
            return gameMode;
        }
    }

    /// <summary>
    /// Unlike Locked, the four level setters store on every assignment.
    /// </summary>
    public int MaxRescueLevel
    {
        get
        {
            return this.rescuemaxlevel;
        }
        set
        {
            this.rescuemaxlevel = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_RESCUEMAXLEVEL + id, rescuemaxlevel);
        }
    }

    public int MaxLifeLevel
    {
        get
        {
            return this.lifemaxlevel;
        }
        set
        {
            this.lifemaxlevel = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_LIFEMAXLEVEL + id, lifemaxlevel);
        }
    }

    public int MaxBombLevel
    {
        get
        {
            return this.bombmaxlevel;
        }
        set
        {
            this.bombmaxlevel = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_BOMBMAXLEVEL + id, bombmaxlevel);
        }
    }

    public int MaxKillLevel
    {
        get
        {
            return this.killmaxlevel;
        }
        set
        {
            this.killmaxlevel = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_KILLMAXLEVEL+id, killmaxlevel);
        }
    }

    public int CurrentLevel
    {
        get
        {
            return currentLevel;
        }
        set
        {
            currentLevel = value;
            // Only the active mode's maximum is raised: in Bomb with a saved 3, setting 4 stores
            // 4, while setting 2 keeps 3. Team always falls back to level 1 and saves nothing.
            switch (gameMode)
            {
                case GameMode.Kill:
                    if (currentLevel > killmaxlevel)
                    {
                        MaxKillLevel=currentLevel;
                    }
                    break;
                case GameMode.Team:
                    currentLevel = 1;
                    break;
                case GameMode.Bomb:
                    if (currentLevel > bombmaxlevel)
                    {
                        MaxBombLevel=currentLevel;
                    }
                    break;
                case GameMode.Life:
                    if (currentLevel > lifemaxlevel)
                    {
                        MaxLifeLevel = currentLevel;
                    }
                    break;
                case GameMode.Rescue:
                    if (currentLevel > rescuemaxlevel)
                    {
                        MaxRescueLevel = currentLevel;
                    }
                    break;
            }
        }
    }

    public int Price{
        get
        {
            return price;
        }
    }

    public void SetGameMode(int num)
    {
        // The int is cast without a range check; a value outside the enum matches no case and
        // leaves currentLevel as it was.
        gameMode = (GameMode)num;
        switch (gameMode)
        {
            case GameMode.Kill:
                currentLevel = killmaxlevel;
                break;
            case GameMode.Team:
                currentLevel = 1;
                break;
            case GameMode.Bomb:
                currentLevel = bombmaxlevel;
                break;
            case GameMode.Life:
                currentLevel = lifemaxlevel;
                break;
            case GameMode.Rescue:
                currentLevel = rescuemaxlevel;
                break;
        }
    }
}
