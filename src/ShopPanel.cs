/*
 * Shop for buying medikits and grenades with coins, plus a coin button handed to GameManager. Each
 * item keeps a quantity counter that starts at 1 and is not reset by Show. The plus and minus
 * buttons move the counter within what the player can afford, and the buy button charges quantity
 * times price through PlayerProxy.GetCoins. After a purchase, the coin and item labels are
 * refreshed on whichever of LevelPanel, WeaponPanel or MenuPanel is active, checked in that order.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : PanelBase<ShopPanel> {
    public Button btnGetBullets;
    public Button btnGetCoins;
    public Button btnShopClose;

    public Button btnSubMeditit;
    public Button btnAddMeditit;
    public Button btnShopMeditit;
    public Button btnSubGrenade;
    public Button btnAddGrenade;
    public Button btnShopGrenade;

    public Text txtMedititNum;
    public Text txtCoinMedikits;
    public Text txtGrenadeNum;
    public Text txtCoinGrenade;

    /// <summary>
    /// Quantities the next purchase will buy; the minus handlers keep them at 1 or more.
    /// </summary>
    int MedikitNum = 1;
    int GrenadeNum = 1;
    public override void Awake()
    {
        base.Awake();
        btnGetBullets.onClick.AddListener(OnBtnGetBulletsClick);
        btnGetCoins.onClick.AddListener(OnBtnGetCoinsClick);
        btnShopClose.onClick.AddListener(OnBtnShopClose);
        btnShopMeditit.onClick.AddListener(OnBtnShopMedikitClick);
        btnSubMeditit.onClick.AddListener(() => { OnBtnSubAndAddMedikitClick(false); });
        btnAddMeditit.onClick.AddListener(() => { OnBtnSubAndAddMedikitClick(true); });
        btnShopGrenade.onClick.AddListener(OnBtnShopGrenadeClick);
        btnSubGrenade.onClick.AddListener(() => { OnBtnSubAndAddGrenadeClick(false); });
        btnAddGrenade.onClick.AddListener(() => { OnBtnSubAndAddGrenadeClick(true); });
    }
    void OnBtnGetBulletsClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        Debug.Log("ads   to do");
    }
    void OnBtnGetCoinsClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        GameManager.GetFreeCoint();
    }
    void OnBtnShopClose()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        Hide();
    }
    void OnBtnSubAndAddMedikitClick(bool isAdd)
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        if (isAdd)
        {
            // The count grows only if the coins cover the larger total. With a price of 50 and 120
            // coins, going from 2 to 3 needs 150, so the count stays at 2 and the plus button is
            // disabled.
            if (PlayerProxy.Instance.Coins >= (MedikitNum + 1) * Data.MedikitPrice)
            {
                MedikitNum += 1;
            }
            else
            {
                btnAddMeditit.interactable = false;
            }
        }
        else
        {
            // Lowering the count re-enables plus, since a smaller total may now be affordable. The
            // count is clamped back to 1 if it drops below it.
            btnAddMeditit.interactable = true;
            MedikitNum -= 1;
            if (MedikitNum < 1)
                MedikitNum = 1;
        }
        txtMedititNum.text = MedikitNum.ToString();
        txtCoinMedikits.text = (MedikitNum * Data.MedikitPrice).ToString();
    }
    void OnBtnShopMedikitClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // The purchase proceeds only when GetCoins returns true for the total cost, and the coin
        // labels below are re-read from PlayerProxy afterwards.
        if (PlayerProxy.Instance.GetCoins(MedikitNum * Data.MedikitPrice))
        {
            PlayerProxy.Instance.AddMedikit(MedikitNum);
            // Only the first active panel in this order is refreshed; if none is active, no label
            // changes.
            if (LevelPanel.Instance.UIGameObject.activeSelf)
            {
                LevelPanel.Instance.txtPlayerMedikit.text = PlayerProxy.Instance.Medikit.ToString();
                LevelPanel.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
            }
            else if (WeaponPanel.Instance.UIGameObject.activeSelf)
            {
                WeaponPanel.Instance.txtPlayerMedikit.text = PlayerProxy.Instance.Medikit.ToString();
                WeaponPanel.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
            }
            else if (MenuPanel.Instance.UIGameObject.activeSelf)
            {
                MenuPanel.Instance.txtPlayerMedikit.text = PlayerProxy.Instance.Medikit.ToString();
                MenuPanel.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
            }
        }
        else
        {
            MessageWindow.Instance.ShowMessage("There's not enough coins");
        }
    }
    void OnBtnSubAndAddGrenadeClick(bool isAdd)
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        if (isAdd)
        {
            if (PlayerProxy.Instance.Coins >= (GrenadeNum + 1) * Data.GrenadePrice)
            {
                GrenadeNum += 1;
            }
            else
            {
                // Same affordability rule as for medikits: when the next total exceeds the coins,
                // the plus button is disabled instead of the count being raised.
                btnAddGrenade.interactable = false;
            }
        }
        else
        {
            btnAddGrenade.interactable = true;
            GrenadeNum -= 1;
            if (GrenadeNum < 1)
                GrenadeNum = 1;
        }
        txtGrenadeNum.text = GrenadeNum.ToString();
        txtCoinGrenade.text = (GrenadeNum * Data.GrenadePrice).ToString();
    }
    void OnBtnShopGrenadeClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        if (PlayerProxy.Instance.GetCoins(GrenadeNum * Data.GrenadePrice))
        {
            PlayerProxy.Instance.AddGrenade(GrenadeNum);
            if (LevelPanel.Instance.UIGameObject.activeSelf)
            {
                LevelPanel.Instance.txtPlayerGrenade.text = PlayerProxy.Instance.Grenade.ToString();
                LevelPanel.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
            }
            else if (WeaponPanel.Instance.UIGameObject.activeSelf)
            {
                WeaponPanel.Instance.txtPlayerGrenade.text = PlayerProxy.Instance.Grenade.ToString();
                WeaponPanel.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
            }
            else if (MenuPanel.Instance.UIGameObject.activeSelf)
            {
                MenuPanel.Instance.txtPlayerGrenade.text = PlayerProxy.Instance.Grenade.ToString();
                MenuPanel.Instance.txtPlayerCoins.text = PlayerProxy.Instance.Coins.ToString();
            }
        }
        else
        {
            MessageWindow.Instance.ShowMessage("There's not enough coins");
        }
    }
    public override void Show()
    {
        base.Show();
        // Show refreshes the cost labels from the kept counters; the quantity labels are set only
        // by the plus and minus handlers.
        txtCoinMedikits.text = (MedikitNum * Data.MedikitPrice).ToString();
        txtCoinGrenade.text = (GrenadeNum * Data.GrenadePrice).ToString();
    }
    public void Show(bool isActive)
    {
        // Both variants show the same shop; the flag only selects a log line.
        Show();
        if (isActive)
        {
            Debug.Log("主动点击获得金币");
        }
        else
        {
            Debug.Log("被动点击获得金币");
        }
    }
}
