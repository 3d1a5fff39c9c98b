/*
 * One weapon's stats and saved state. The id constructor copies the name, price, fire rate, range,
 * damage, magazine size and accuracy from the parallel Data arrays at that id, and loads the lock
 * and Equ flags from storage. The name constructor builds the grenade from Data's grenade values
 * instead.
 */
using UnityEngine;

public class Weapon{
    public const string CONST_WEAPON_LOCKED = "CONST_WEAPON_LOCKED";
    public const string CONST_WEAPON_EQU = "CONST_WEAPON_EQU";

    public int id;
    bool locked;
    string weaponName;
    int price;
    float fireRate;
    float range;
    float damage;
    int magazineSize;
    float accuracy;

    bool equ;

    public int magazineNum;

    public Weapon(int id)
    {
        this.id = id;
        this.weaponName = Data.weaponName[id];
        this.price = Data.weaponPrice[id];
        this.fireRate = Data.weaponFireRate[id];
        this.range = Data.weaponRange[id];
        this.damage = Data.weaponDamage[id];
        this.magazineSize = Data.weaponMagazineSize[id];
        this.accuracy = Data.weaponAccuracy[id];

        // Keys are the constant plus the id; with nothing stored, a weapon starts locked and
        // without Equ.
        this.locked = UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_WEAPON_LOCKED + id, true);
        this.equ=UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_WEAPON_EQU + id, false);
    }

    /// <summary>
    /// 手雷
    /// </summary>
    public Weapon(string name)
    {
        // Id 50 lies past the end of the Data arrays, so this weapon never reads them; its lock
        // and Equ values are set here rather than loaded.
        this.id = 50;
        this.weaponName = name;
        this.price = Data.GrenadePrice;
        this.fireRate = Data.grenadeFireRate;
        this.range = Data.grenadeRange;
        this.damage = Data.grenadeDamage;
        this.magazineSize = 1;
        this.accuracy = Data.grenadeAccuracy;
        
        this.locked = false;
        this.equ=true;
    }

    public bool Locked
    {
        get
        {
            return locked;
        }
        set
        {
            // Locked writes to storage only on change, while Equ writes on every assignment.
            if (locked!=value)
            {
                locked = value;
                UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_WEAPON_LOCKED + id, value);
            }
        }
    }

    public string WeaponName
    {
        get
        {
            return this.weaponName;
        }
    }

    public int Price
    {
        get
        {
            return this.price;
        }
    }

    public float FireRate
    {
        get
        {
            return this.fireRate;
        }
    }

    public float Range
    {
        get
        {
            return this.range;
        }
    }

    public float Damage
    {
        get
        {
            return this.damage;
        }
    }

    public int MagazineSize
    {
        get
        {
            return this.magazineSize;
        }
    }

    public float Accuracy
    {
        get
        {
            return this.accuracy;
        }
    }

    public bool Equ
    {
        get
        {
            return equ;
        }
        set
        {
            this.equ = value;
            UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_WEAPON_EQU + id, value);
        }
    }

    public int MagazineNum
    {
        get
        {
            return magazineNum;
        }
        set
        {
            // MagazineNum is not stored, and the field is also public, so both give the same
            // count.
            magazineNum = value;
        }
    }
}
/// <summary>
/// Plain data with four public counts and ids and no logic of its own.
/// </summary>
public class Award
{
    public int coins;
    public int medikit;
    public int weaponid;
    public int mapid;
}
