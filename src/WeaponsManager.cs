/*
 * Holds the player's weapons: Awake creates a Gun for each equipped weapon and shows the first,
 * Switch cycles through them, and GunSwitchGrenade puts the grenade in hand instead. Each frame
 * while the shoot touch is held, the current gun's Fire is called, or the grenade in hand is
 * thrown and the gun comes back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's hands: one Gun for each equipped weapon, and the grenade. While the Shoot image
/// is held, the current gun fires, or the grenade in hand is thrown.
/// </summary>
public class WeaponsManager : MonoBehaviour
{
    public static WeaponsManager Instance;

    public GameObject Grenade;
    public Camera playerCamera;
    public RifleScope rifleScope;
    public float throwSpeed = 15f;

    [HideInInspector]
    public Gun CurrentWeapon;

    List<Gun> guns = new List<Gun>();

    void Awake()
    {
        Instance = this;
        foreach (Weapon weapon in WeaponProxy.Instance.equWeapons)
        {
            GameObject go = new GameObject(weapon.WeaponName);
            go.transform.SetParent(transform, false);
            // The object is made inactive before the Gun is added, so Gun.Awake waits for
            // activation and runs after weapon is set on the next line.
            go.SetActive(false);
            Gun gun = go.AddComponent<Gun>();
            gun.weapon = weapon;
            guns.Add(gun);
        }
        Grenade.SetActive(false);
        rifleScope.SetScopeCamera(false);
        // Needs at least one equipped weapon; the first one is in hand at the start.
        CurrentWeapon = guns[0];
        CurrentWeapon.gameObject.SetActive(true);
    }

    void Start()
    {
        PlayControll.Instance.txtGrenade.text = PlayerProxy.Instance.Grenade.ToString();
    }

    void Update()
    {
        if (!TouchRotate.Instance.isShoot)
        {
            return;
        }
        if (Grenade.activeSelf)
        {
            ThrowGrenade();
        }
        else
        {
            // Called every held frame; Gun.Fire itself limits the rate and waits out reloads.
            CurrentWeapon.Fire();
        }
    }

    public void Switch()
    {
        if (Grenade.activeSelf)
        {
            return;
        }
        if (CurrentWeapon.aiming)
        {
            // Aim is switched off first so the zoom and scope do not carry over to the next
            // weapon.
            PlayControll.Instance.Aim();
        }
        CurrentWeapon.gameObject.SetActive(false);
        // Wraps to the first gun after the last, e.g. with 3 guns index 2 goes to 0.
        CurrentWeapon = guns[(guns.IndexOf(CurrentWeapon) + 1) % guns.Count];
        CurrentWeapon.gameObject.SetActive(true);
    }

    public void GunSwitchGrenade()
    {
        // Does nothing when a grenade is already in hand or none are left.
        if (Grenade.activeSelf || PlayerProxy.Instance.Grenade <= 0)
        {
            return;
        }
        if (CurrentWeapon.aiming)
        {
            PlayControll.Instance.Aim();
        }
        CurrentWeapon.gameObject.SetActive(false);
        Grenade.SetActive(true);
    }

    void ThrowGrenade()
    {
        // The pooled copy comes back inactive; velocity is set before it is activated, and it
        // starts at the hand grenade's position facing the player's direction.
        GameObject go = PoolManager.Instance.GetObject("Grenade", Grenade.transform.position, transform.rotation);
        go.GetComponent<Rigidbody>().velocity = transform.forward * throwSpeed;
        go.SetActive(true);
        // The setter takes one grenade whatever is assigned.
        PlayerProxy.Instance.Grenade -= 1;
        PlayControll.Instance.txtGrenade.text = PlayerProxy.Instance.Grenade.ToString();
        // The grenade in hand is hidden and the gun returns, so if the touch stays held the gun
        // fires on the next frames.
        Grenade.SetActive(false);
        CurrentWeapon.gameObject.SetActive(true);
    }
}
