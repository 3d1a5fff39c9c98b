/*
 * Builds the weapon catalogue and tracks the selected weapon. The constructor makes one Weapon per
 * given name, kept in a list by id and in a dictionary by Data name, plus a separate grenade, then
 * queues every weapon whose Equ flag is set. The step and lookup methods change CurrentWeapon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponProxy
{
    public const string CONST_FIRST = "CONST_FIRST";
    public static WeaponProxy Instance;
    public List<Weapon> weaponList;
    public Weapon CurrentWeapon;
    public Dictionary<string, Weapon> weaponDict;

    public Queue<Weapon> equWeapons;

    public Weapon grenade;

    public WeaponProxy(string[] weaponNames)
    {
        Instance = this;

        weaponDict = new Dictionary<string, Weapon>();

        weaponList = new List<Weapon>();

        equWeapons = new Queue<Weapon>();

        for (int i = 0; i < weaponNames.Length; i++)
        {
            Weapon w = new Weapon(i);
            weaponList.Add(w);
            weaponDict.Add(w.WeaponName, w);
        }

        grenade = new Weapon("Grenade");

        // Runs once per save: M24 and weaponList[6] are unlocked and flagged Equ, then the stored
        // flag is cleared. The M24 lookup needs at least 11 weapon names or it throws.
        if (UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_FIRST, true))
        {
            CurrentWeapon = weaponDict["M24"];
            CurrentWeapon.Locked = false;

            weaponList[6].Locked = false;
            weaponList[6].Equ = true;
            CurrentWeapon.Equ = true;

            UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_FIRST,false);
        }

        for (int i = 0; i < weaponList.Count; i++)
        {
            if (weaponList[i].Equ)
            {
                equWeapons.Enqueue(weaponList[i]);
                // CurrentWeapon ends as the highest-id Equ weapon; after the first-run block that
                // is M24, at id 10.
                CurrentWeapon = weaponList[i];
            }
        }
    }

    /// <summary>
    /// 获取下一把武器
    /// </summary>
    public void GetNextWeapon()
    {
        int index = CurrentWeapon.id;
        index += 1;
        // Stepping wraps over the whole list, locked weapons included: in an 11-weapon list, the
        // next after id 10 is id 0.
        if (index >= weaponList.Count)
        {
            index = 0;
        }
        CurrentWeapon = weaponList[index];
    }

    /// <summary>
    /// 获取前一把武器
    /// </summary>
    public void GetPreWeapon()
    {
        int index = CurrentWeapon.id;
        index -= 1;
        if (index < 0)
        {
            index = weaponList.Count - 1;
        }
        CurrentWeapon = weaponList[index];
    }

    public Weapon GetWeaponByName(string weaponName)
    {
        if (weaponDict.ContainsKey(weaponName))
        {
            CurrentWeapon= weaponDict[weaponName];
            return CurrentWeapon;
        }
        // An unknown name logs an error and returns null without changing CurrentWeapon.
        Debug.LogError("No " + weaponName);
        return null;
    }
}
