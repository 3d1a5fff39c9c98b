/*
 * Weapon selection screen. It browses weapons in the order of GameRoot.WeaponSprites, shows the
 * stats of WeaponProxy.CurrentWeapon, and lets the player buy or equip it; other buttons lead to
 * the shop, settings, level selection and menu. Sprites and weapons are matched by name, and
 * ShowWeaponInfo keeps weaponIndex aligned with the displayed weapon so the previous and next
 * buttons step from it. Equipped weapons are held in WeaponProxy's equWeapons queue, which this
 * panel caps at two.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponPanel : PanelBase<WeaponPanel> {
    public Button btnGetFreeCoins;
    public Button btnGetFreeBullect;
    public Button btnGetMedikit;
    public Button btnGetGrenade;
    public Button btnWeapon;
    public Button btnSet;
    public Button btnBack;
    public Button btnPlay;
    public Button btnMore;
    public Button btnShop;
    public Button btnNextWeapon;
    public Button btnPreWeapon;
    public Button btnBuyWeapon;
    public Button btnEqu;
    public Button btnAchv;
    public Button btnGame1;
    public Button btnGame2;


    public Text txtWeaponName;
    public Text txtPrice;
    public Text txtPlayerCoins;
    public Text txtPlayerMedikit;
    public Text txtPlayerGrenade;

    public Image imgCurrentWeapon;
    public Image imgAccuracy;
    public Image imgDamage;
    public Image imgRange;
    public Image imgRateoffire;
    public Image imgClipsize;
    public Image imgLocked;
    public Image imgEqu;

    /// <summary>
    /// Position in GameRoot.WeaponSprites of the weapon on display.
    /// </summary>
    int weaponIndex = 0;


    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnNextWeapon, OnBtnNextWeaponClick);
        RegisterBtn(btnPreWeapon, OnBtnPreWeaponClick);
        RegisterBtn(btnBuyWeapon, OnBtnBuyWeaponClick);
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnEqu, OnBtnEquWeaponClick);
        RegisterBtn(btnGetFreeCoins, OnBtnGetFreeCoinsClick);
        RegisterBtn(btnSet, OnBtnSetClick);
        RegisterBtn(btnWeapon, OnBtnWeaponClick);
        RegisterBtn(btnPlay, OnBtnPlayClick);
        RegisterBtn(btnMore, OnBtnMoreClick);
        RegisterBtn(btnShop, OnBtnShopClick);
        RegisterBtn(btnGetMedikit, OnBtnGetMedikitClick);
        RegisterBtn(btnGetGrenade, OnBtnGetGrenadeClick);
        RegisterBtn(btnAchv, OnBtnAchvClick);
        RegisterBtn(btnGame1, OnBtnGameClick,1);
        RegisterBtn(btnGame2, OnBtnGameClick,2);
    }

    void OnBtnMoreClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);

    }

    void OnBtnPlayClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        Hide();
        LevelPanel.Instance.Show();
    }
    void OnBtnEquWeaponClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // Locked weapons cannot be equipped here, and ShowWeaponInfo also hides the equip button
        // for locked or already equipped weapons.
        if (!WeaponProxy.Instance.CurrentWeapon.Locked)
        {
            // When the queue already holds two weapons, the oldest entry is unequipped and
            // dropped. With A and B equipped, equipping C leaves B and C.
            if (WeaponProxy.Instance.equWeapons.Count >= 2)
            {
                WeaponProxy.Instance.equWeapons.Dequeue().Equ = false;
                WeaponProxy.Instance.equWeapons.Enqueue(WeaponProxy.Instance.CurrentWeapon);
                WeaponProxy.Instance.CurrentWeapon.Equ = true;
            }
            else
            {
                WeaponProxy.Instance.equWeapons.Enqueue(WeaponProxy.Instance.CurrentWeapon);
                WeaponProxy.Instance.CurrentWeapon.Equ = true;
            }
        }
        ShowWeaponInfo(WeaponProxy.Instance.CurrentWeapon);
    }
    void OnBtnSetClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        SetPanel.Instance.Show();
    }

    void OnBtnWeaponClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // Hide followed by Show re-runs Show, which refreshes the weapon info and the coin and
        // item counts.
        Hide();
        Show();
    }
    void OnBtnGetFreeCoinsClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        ShopPanel.Instance.Show(true);
    }

    void OnBtnGetMedikitClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        ShopPanel.Instance.Show(true);
    }
    void OnBtnGetGrenadeClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        ShopPanel.Instance.Show(true);
    }

    void OnBtnBackClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        Hide();
        MenuPanel.Instance.Show();
    }
    void OnBtnPreWeaponClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        weaponIndex -= 1;      
        if (weaponIndex < 0)
        {
            // Wraps to the last sprite; the next button wraps the other way, to index 0.
            weaponIndex = GameRoot.Instance.WeaponSprites.Length-1;
        }
        // The sprite name selects the weapon in WeaponProxy, and CurrentWeapon is then read back
        // for display.
        WeaponProxy.Instance.GetWeaponByName(GameRoot.Instance.WeaponSprites[weaponIndex].name);
        ShowWeaponInfo(WeaponProxy.Instance.CurrentWeapon);
    }
    void OnBtnNextWeaponClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        weaponIndex += 1;
        if (weaponIndex >= GameRoot.Instance.WeaponSprites.Length)
        {
            weaponIndex = 0;
        }
        WeaponProxy.Instance.GetWeaponByName(GameRoot.Instance.WeaponSprites[weaponIndex].name);
        ShowWeaponInfo(WeaponProxy.Instance.CurrentWeapon);
    }
    void OnBtnBuyWeaponClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // The weapon unlocks only when GetCoins returns true for its price. Otherwise, after the
        // message, the shop opens with false.
        if (PlayerProxy.Instance.GetCoins(WeaponProxy.Instance.CurrentWeapon.Price))
        {
            WeaponProxy.Instance.CurrentWeapon.Locked = false;
            ShowWeaponInfo(WeaponProxy.Instance.CurrentWeapon);
            txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
        }
        else
        {
            MessageWindow.Instance.ShowMessage("There's not enough coins");
            ShopPanel.Instance.Show(false);
        }
    }
    void OnBtnShopClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        ShopPanel.Instance.Show(true);
    }
    void OnBtnAchvClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        GameManager.ShowAchievementsRequested(MapProxy.Instance.MaxAllLevel); 
    }
    void OnBtnGameClick(int id)
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        if (id == 1)
            GameManager.OpenDownload("com.example.game");
        else
            GameManager.OpenDownload("com.example.game");
    }

    public override void Show()
    {
        base.Show();
        ShowWeaponInfo(WeaponProxy.Instance.CurrentWeapon);
        txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
        txtPlayerMedikit.text = PlayerProxy.Instance.Medikit.ToString();
        txtPlayerGrenade.text = PlayerProxy.Instance.Grenade.ToString();
       
    }

    void ShowWeaponInfo(Weapon info)
    {
        // Syncs weaponIndex to the sprite whose name equals the weapon name. With no match, the
        // index is left unchanged and the sprite lookup below returns null.
        for (int i = 0; i < GameRoot.Instance.WeaponSprites.Length; i++)
        {
            if (info.WeaponName == GameRoot.Instance.WeaponSprites[i].name)
            {
                weaponIndex = i;
                break;
            }
        }
        imgCurrentWeapon.sprite = GetWeaponSprite(GameRoot.Instance.WeaponSprites, info.WeaponName);
        imgCurrentWeapon.SetNativeSize();
        txtWeaponName.text = info.WeaponName;
        txtPrice.text = info.Price.ToString();
        // Bars are normalized against fixed maxima: damage 100, accuracy 10 and magazine 50, so a
        // 30-round magazine gives a fill of 0.6.
        imgDamage.fillAmount = (info.Damage/100.0f);
        imgAccuracy.fillAmount = (info.Accuracy / 10.0f);
        // Fire rate is treated as seconds per shot: 0.1 gives 10 shots per second, which divided
        // by 20 gives a fill of 0.5.
        imgRateoffire.fillAmount = (1.0f / info.FireRate/20.0f);
        imgRange.fillAmount = (info.Range / 1000);
        imgClipsize.fillAmount = (info.MagazineSize / 50.0f);

        if (info.Locked)
        {
            imgLocked.gameObject.SetActive(true);
            imgEqu.gameObject.SetActive(false);
            btnEqu.gameObject.SetActive(false);
        }
        else
        {
            imgLocked.gameObject.SetActive(false);
            // For an unlocked weapon, exactly one of the equip button and the equipped marker is
            // visible.
            btnEqu.gameObject.SetActive(!info.Equ);
            imgEqu.gameObject.SetActive(info.Equ);
        }
    }

    Sprite GetWeaponSprite(Sprite[] weaponicons, string weaponName)
    {
        for (int i = 0; i < weaponicons.Length; i++)
        {
            if (weaponicons[i].name == weaponName)
            {
                return weaponicons[i];
            }
        }
        // With no matching name the method returns null, which leaves the image without a sprite.
        return null;
    }
}
