/*
 * Fires one equipped weapon for WeaponsManager, which creates one of these for each weapon and
 * calls Fire every frame while shooting is held. Fire limits itself by FireRate and reload, casts
 * a spread ray, marks and damages what it hits, and starts a reload when the magazine runs dry.
 * Update finishes a timed reload and keeps the zoom applied while aiming, and Aim toggles the zoom
 * and, for sniper weapons, the scope view.
 */
using UnityEngine;

/// <summary>
/// One equipped weapon in the player's hands, with its own magazine. Shots are rays from the
/// view, spread by Accuracy degrees (half that while aiming).
/// </summary>
public class Gun : MonoBehaviour
{
    public Weapon weapon;
    public float reloadTime = 1.5f;

    [HideInInspector]
    public bool snipe;
    [HideInInspector]
    public float zoomFov;
    [HideInInspector]
    public bool aiming;

    float nextFire;
    float reloadDone;
    bool reloading;

    void Awake()
    {
        // A range of 500 or more makes the weapon a sniper, zooming to a field of view of 20
        // instead of 40 and using the scope overlay.
        snipe = weapon.Range >= 500;
        zoomFov = snipe ? 20 : 40;
        // Each Gun starts a match with a full magazine.
        weapon.MagazineNum = weapon.MagazineSize;
    }

    void OnEnable()
    {
        ShowAmmo();
    }

    void Update()
    {
        // A reload ends on the first frame at or after reloadDone, refilling the whole magazine at
        // once.
        if (reloading && Time.time >= reloadDone)
        {
            reloading = false;
            weapon.MagazineNum = weapon.MagazineSize;
            ShowAmmo();
        }
        if (aiming)
        {
            // Reapplied every frame while aiming, so the zoom holds against anything else that
            // sets the camera's field of view.
            WeaponsManager.Instance.playerCamera.fieldOfView = zoomFov;
            WeaponsManager.Instance.rifleScope.SetRifleScopeFOV(zoomFov);
        }
    }

    void ShowAmmo()
    {
        PlayControll.Instance.txtAmmo.text = reloading ? "..." : weapon.MagazineNum.ToString();
    }

    public void Aim()
    {
        aiming = !aiming;
        // 60 is the unzoomed field of view used whenever aiming is switched off.
        WeaponsManager.Instance.playerCamera.fieldOfView = aiming ? zoomFov : 60;
        if (snipe)
        {
            WeaponsManager.Instance.rifleScope.SetScopeCamera(aiming);
            PlayControll.Instance.Snipe.SetActive(aiming);
            PlayControll.Instance.CameraSlider.gameObject.SetActive(aiming);
        }
    }

    public void Reload()
    {
        // Skips when a reload is already running or the magazine is full, so the timer is never
        // restarted.
        if (reloading || weapon.MagazineNum == weapon.MagazineSize)
        {
            return;
        }
        reloading = true;
        reloadDone = Time.time + reloadTime;
        ShowAmmo();
    }

    public void Fire()
    {
        if (reloading || Time.time < nextFire)
        {
            return;
        }
        // FireRate is the gap in seconds between shots; calls sooner than nextFire return without
        // shooting.
        nextFire = Time.time + weapon.FireRate;
        weapon.MagazineNum -= 1;
        // The spread is in degrees on both axes: an Accuracy of 4 allows ±4 degrees from the hip
        // and ±2 while aiming.
        float spread = aiming ? weapon.Accuracy / 2 : weapon.Accuracy;
        Vector3 dir = transform.rotation * Quaternion.Euler(Random.Range(-spread, spread), Random.Range(-spread, spread), 0) * Vector3.forward;
        // A miss still draws the tracer out to the full weapon Range.
        Vector3 end = transform.position + dir * weapon.Range;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, dir, out hit, weapon.Range))
        {
            end = hit.point;
            Hit(hit, dir);
        }
        BulletPool.Instance.GetBullet(transform.position, dir, end, 0.05f);
        // The crosshair widens by ten times the spread, e.g. 40 for a spread of 4.
        PlayControll.Instance.UpdateAimPos(spread * 10);
        ShowAmmo();
        if (weapon.MagazineNum <= 0)
        {
            // An empty magazine reloads by itself, so the next Fire calls return until the reload
            // finishes.
            Reload();
        }
    }

    /// <summary>
    /// A collider tagged Head takes double damage; a kill through it counts as a head shot.
    /// </summary>
    void Hit(RaycastHit hit, Vector3 dir)
    {
        Surface surface = hit.collider.GetComponent<Surface>();
        if (surface == null)
        {
            return;
        }
        // A mark is left on any Surface, even one that takes no damage.
        BulletMarkManager.Instance.GetBulletMark(surface.surfaceType, hit.point, Quaternion.LookRotation(dir), hit.transform);
        if (surface.damageBase == null)
        {
            return;
        }
        bool head = hit.collider.tag == "Head";
        Soldier soldier = surface.damageBase as Soldier;
        // Taken before the damage so that only the killing shot counts as a head shot: a soldier
        // at 50 hp hit in the head by a 30 damage weapon takes 60, drops to -10, and scores; later
        // hits on the corpse find alive false.
        bool alive = soldier != null && soldier.hp > 0;
        surface.damageBase.ApplyDamage(head ? weapon.Damage * 2 : weapon.Damage, dir, transform.position, transform, true, false);
        // Only team 2 soldiers, the enemies, feed the hit marker and the head-shot count; hitting
        // an ally does not.
        if (soldier != null && soldier.team == 2)
        {
            PlayControll.Instance.ShootEnemy();
            if (head && alive && soldier.hp <= 0)
            {
                GameMgr.Instance.gameControll.headShootNum++;
            }
        }
    }
}
