/*
 * Wires on-screen buttons, found by child name, to the weapon and movement singletons. It also
 * keeps state read by the touch code: aiming toggles on each aim press, and cameraf holds the zoom
 * slider value that TouchItem divides drag input by while aiming. The slider maps linearly onto
 * the current weapon's zoomFov. Separately, UpdateAimPos spreads the four crosshair markers, and
 * ShootEnemy flashes a red marker.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class PlayControll : MonoBehaviour
{
    public static PlayControll Instance;

    Button btnAim;
    Button btnWeapon;
    Button btnCrouch;
    Button btnJump;
    Button btnReload;

    [HideInInspector]
    public Button btnGrenade;
    [HideInInspector]
    public Text txtGrenade;
    [HideInInspector]
    public Text txtAmmo;

    public Slider CameraSlider;

    [HideInInspector]
    public float cameraf = 0f;

    public Camera weaponCamera;
    public GameObject Snipe;

    public Transform Aimpoint;
    public Transform AimpointRed;
    public Transform AimpointR;
    public Transform AimpointL;
    public Transform AimpointU;
    public Transform AimpointD;

    /// <summary>
    /// These are the resting marker positions captured in Start. UpdateAimPos offsets from them, so
    /// repeated calls do not accumulate.
    /// </summary>
    Vector3 aimR;
    Vector3 aimL;
    Vector3 aimU;
    Vector3 aimD;

    /// <summary>
    /// This is the number of seconds the red marker stays visible. ShootEnemy resets it, so
    /// repeated hits extend the flash.
    /// </summary>
    float timer = 0.25f;

    [HideInInspector]
    public bool aiming;

    void Awake()
    {
        Instance = this;
        btnJump = transform.FindChild("btnJump").GetComponent<Button>();
        btnWeapon = transform.FindChild("btnWeapon").GetComponent<Button>();
        btnCrouch = transform.FindChild("btnCrouch").GetComponent<Button>();
        btnAim = transform.FindChild("btnAim").GetComponent<Button>();
        btnReload = transform.FindChild("btnReload").GetComponent<Button>();
        btnGrenade = transform.FindChild("btnGrenade").GetComponent<Button>();

        txtAmmo = btnReload.transform.FindChild("txtAmmo").GetComponent<Text>();
        txtGrenade = btnGrenade.transform.FindChild("txtGrenade").GetComponent<Text>();

        btnAim.onClick.AddListener(Aim);
        btnWeapon.onClick.AddListener(SwitchWeapon);
        btnJump.onClick.AddListener(Jump);
        btnCrouch.onClick.AddListener(Crouch);
        btnReload.onClick.AddListener(CurrentWeaponReload);
        btnGrenade.onClick.AddListener(GunSwitchGrenade);
        Snipe.SetActive(false);
        CameraSlider.gameObject.SetActive(false);

        // Assigning a new event object replaces the slider's old one, so only CameraFovChange
        // listens afterwards.
        Slider.SliderEvent fovChanged = new Slider.SliderEvent();
        fovChanged.AddListener(CameraFovChange);
        CameraSlider.onValueChanged = fovChanged;
    }

    void Start()
    {
        cameraf = CameraSlider.value;

        aimR = AimpointR.localPosition;
        aimL = AimpointL.localPosition;
        aimU = AimpointU.localPosition;
        aimD = AimpointD.localPosition;
    }

    /// <summary>
    /// With spread 5, each marker sits 5 units outward from its rest position along its own axis,
    /// right, left, up or down.
    /// </summary>
    public void UpdateAimPos(float spread)
    {
        AimpointR.localPosition = aimR + Vector3.right * spread;
        AimpointL.localPosition = aimL - Vector3.right * spread;
        AimpointU.localPosition = aimU + Vector3.up * spread;
        AimpointD.localPosition = aimD - Vector3.up * spread;
    }

    public void Aim()
    {
        // The flag flips before the grenade check, so a press while the grenade is out still
        // toggles it without calling the weapon's Aim.
        aiming = !aiming;

        if (WeaponsManager.Instance.Grenade.gameObject.activeSelf)
        {
            return;
        }

        WeaponsManager.Instance.CurrentWeapon.Aim();

        if (WeaponsManager.Instance.CurrentWeapon.snipe)
        {
            // This is the inverse of the mapping in CameraFovChange: fov 60 gives 0, fov 10 gives
            // 1, and fov 35 gives 0.5.
            CameraSlider.value = Mathf.InverseLerp(60, 10, WeaponsManager.Instance.CurrentWeapon.zoomFov);
        }
    }

    public void SwitchWeapon()
    {
        WeaponsManager.Instance.Switch();
    }

    public void Jump()
    {
        MoveController.Instance.Jump();
    }

    public void Crouch()
    {
        MoveController.Instance.Crouch();
    }

    //function being called when the slider gets changed...
    public void CameraFovChange(float f)
    {
        cameraf = CameraSlider.value;
        // In normal use f and the slider value are the same number.
        if (cameraf == 0)
        {
            cameraf = 0.1f;
        }
        // Slider 0.5 gives Lerp 35. The int cast truncates, so 0.33 gives 43.5, which becomes 43.
        WeaponsManager.Instance.CurrentWeapon.zoomFov = (int)Mathf.Lerp(60f, 10f, f);
    }

    public void CurrentWeaponReload()
    {
        WeaponsManager.Instance.CurrentWeapon.Reload();
    }

    public void GunSwitchGrenade()
    {
        WeaponsManager.Instance.GunSwitchGrenade();
    }

    public void ShootEnemy()
    {
        timer = 0.25f;
        // A coroutine cannot run on an inactive object, and a running flash only needs its timer
        // reset, so a new one starts only when the marker is hidden.
        if (!AimpointRed.gameObject.activeSelf && gameObject.activeSelf)
        {
            StartCoroutine(ShowAimpoint());
        }
    }

    IEnumerator ShowAimpoint()
    {
        AimpointRed.gameObject.SetActive(true);
        while (timer > 0f)
        {
            timer -= Time.deltaTime;
            // Yielding a plain value waits one frame, so the timer counts down once per frame.
            yield return 1f;
        }
        AimpointRed.gameObject.SetActive(false);
    }
}
