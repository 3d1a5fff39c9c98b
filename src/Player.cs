/*
 * The player's coin, medikit and grenade stock, loaded from storage with Data defaults and written
 * back by each setter.
 */
using UnityEngine;

public class Player
{
    public const string CONST_COINS = "CONST_COINS";
    public const string CONST_MEDIKIT = "CONST_MEDIKIT";
    public const string CONST_GRENADE = "CONST_GRENADE";

    int coins;
    int medikit;
    int grenade;

    public Player()
    {
        // With nothing stored, the player starts with 3000 coins, 5 medikits and 4 grenades.
        coins = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_COINS, Data.PlayerCoins);
        medikit = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_MEDIKIT, Data.PlayerMedikit);
        grenade = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_GRENADE, Data.PlayerGrenade);
    }

    public int Coins
    {
        get
        {
            return coins;
        }
        set
        {
            // Every assignment is saved, even one that leaves the value unchanged, so callers such
            // as PlayerProxy only need to assign.
            this.coins = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_COINS, value);
        }
    }

    public int Medikit
    {
        get
        {
            return medikit;
        }
        set
        {
            this.medikit = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_MEDIKIT, value);
        }
    }

    public int Grenade
    {
        get
        {
            return grenade;
        }
        set
        {
            this.grenade = value;
            UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_GRENADE, value);
        }
    }
}
