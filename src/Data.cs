/*
 * Fixed tuning values and defaults read by the player, settings, map and weapon classes. The
 * weapon arrays are parallel: each is read at the same weapon id, so every array must keep one
 * entry per name, in the same order.
 */
using UnityEngine;

public static class Data
{
    /// <summary>
    /// Starting stock, used as the default when Player finds no stored value.
    /// </summary>
    public const int PlayerCoins = 3000;
    public const int PlayerMedikit = 5;
    public const int PlayerGrenade = 4;

    public const bool SetMusicMute = false;
    public const bool SetSoundMute = false;
    public const float Sensitivity = 0.08f;

    public const int RewardCoins = 3000;

    public const string DefaultWeapon1 = "RSASS";
    public const string DefaultWeapon2 = "MP7";
    public const int MedikitPrice = 300;
    public const int GrenadePrice = 300;

    public const int killOneCoins = 25;
    public const int headShootNumCoins = 50;

    //装备名字
    public static string[] weaponName = { "M1911", "ACR", "M590", "G36C", "RSASS", "MP7", "AK", "MP5", "M4", "M1187", "M24"};
    //装备的价格
    public static int[] weaponPrice = { 3500, 6000, 6000, 6500, 8000, 5500, 7000, 6000, 7000, 6000, 8000 };
    //装备的射程
    public static float[] weaponRange = { 60, 300, 30, 200, 500, 150, 300, 150, 300, 30, 500 };
    //装备的伤害
    public static int[] weaponDamage = { 40, 60,60, 60, 100, 60, 45, 60, 60,60, 100 };
    //装备的射速/射击时间间隔
    public static float[] weaponFireRate = { 0.3f, 0.085f, 0.65f, 0.08f, 0.45f, 0.06f, 0.11f, 0.07f, 0.09f, 0.65f, 1 };
    //装备的精度
    public static float[] weaponAccuracy = { 1.5f, 0.5f, 5.5f, 1, 0.5f, 1, 1, 1, 1, 5.5f, 0.5f };
    //装备的弹夹大小
    public static int[] weaponMagazineSize = { 12, 30, 8, 30, 12, 25, 30, 30, 30, 8, 1 };

    /// <summary>
    /// Grenade stats, copied by the Weapon name constructor.
    /// </summary>
    public static float grenadeRange = 50;
    public static int grenadeDamage = 200;
    public static float grenadeFireRate = 1.0f;
    public static float grenadeAccuracy = 1.0f;

    /// <summary>
    /// Read by map id in the Map constructor, so each array needs an entry for every map name.
    /// </summary>
    public static int[] mapPrice = new int[] { 2500, 2500, 2500, 2500};

    /// <summary>
    /// Also read by map id, as the kill target, so map 0 gets 5.
    /// </summary>
    public static int[] enemyNum = new int[] { 5,7, 8, 9, 10, 11,12,13,14,15,16,17,20, 25, 28, 30,32,35, 38, 40, 42,43,44,45,46,47,48,49,50 };

    public static int[] passTime = new int[] { 120, 120, 120, 120 };
}
