/*
 * Runs the daily sign-in window. Init loads the saved day count and last claim date and wires the
 * buttons, ShowSign displays the next award and enables the claim button only if nothing was
 * claimed today, and a claim grants the award, advances the count and saves both values. The award
 * list repeats every seven claims.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Daily sign-in. One claim a calendar day grants the award of the next day in the week's list.
/// A weaponid or mapid of -1 unlocks nothing.
/// </summary>
public class Sign : MonoBehaviour
{
    public const string CONST_SIGNDAY = "CONST_SIGNDAY";
    public const string CONST_SIGNDATE = "CONST_SIGNDATE";

    public Button btnGetAward;
    public Button btnClose;
    public Text txtDay;
    public Text txtAward;

    /// <summary>
    /// Indexed by the claim count modulo its length, so the eighth claim returns to the first
    /// award.
    /// </summary>
    Award[] awards =
    {
        new Award { coins = 500, medikit = 0, weaponid = -1, mapid = -1 },
        new Award { coins = 0, medikit = 1, weaponid = -1, mapid = -1 },
        new Award { coins = 1000, medikit = 0, weaponid = -1, mapid = -1 },
        new Award { coins = 0, medikit = 0, weaponid = 0, mapid = -1 },
        new Award { coins = 1500, medikit = 0, weaponid = -1, mapid = -1 },
        new Award { coins = 0, medikit = 2, weaponid = -1, mapid = -1 },
        new Award { coins = 2000, medikit = 0, weaponid = -1, mapid = 3 },
    };

    /// <summary>
    /// Total claims so far; it keeps growing and is wrapped only when indexing awards.
    /// </summary>
    int signDay;
    /// <summary>
    /// The day of the last claim in the Today() form, or 0 before the first claim.
    /// </summary>
    int signDate;

    public void Init()
    {
        signDay = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_SIGNDAY, 0);
        signDate = UitlPlayerPrefabs.PlayerPrefs.GetInt(CONST_SIGNDATE, 0);
        btnGetAward.onClick.AddListener(OnBtnSignClick);
        btnClose.onClick.AddListener(OnBtnCloseClick);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The date as one number, for example 20261214.
    /// </summary>
    static int Today()
    {
        DateTime now = DateTime.Now;
        // Year times 10000 leaves the month and day in the last four digits, so two dates are
        // equal exactly when the numbers are.
        return now.Year * 10000 + now.Month * 100 + now.Day;
    }

    public void ShowSign()
    {
        gameObject.SetActive(true);
        Award award = awards[signDay % awards.Length];
        // Shown as 1 to 7: a signDay of 7 wraps to index 0 and reads "Day 1".
        txtDay.text = "Day " + (signDay % awards.Length + 1);
        txtAward.text = "Coins " + award.coins + "  Medikit " + award.medikit
            + (award.weaponid >= 0 ? "  Weapon " + Data.weaponName[award.weaponid] : "")
            + (award.mapid >= 0 ? "  Map " + MapProxy.Instance.MapList[award.mapid].MapName : "");
        // Any stored date other than today's number allows a claim, not only an earlier one.
        btnGetAward.interactable = signDate != Today();
    }

    void OnBtnSignClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // Checked again because the button state was set when the window opened.
        if (signDate == Today())
        {
            return;
        }
        Award award = awards[signDay % awards.Length];
        PlayerProxy.Instance.AddCoins(award.coins);
        PlayerProxy.Instance.AddMedikit(award.medikit);
        if (award.weaponid >= 0)
        {
            // The award ids are list indexes into the weapon and map lists.
            WeaponProxy.Instance.weaponList[award.weaponid].Locked = false;
        }
        if (award.mapid >= 0)
        {
            MapProxy.Instance.MapList[award.mapid].Locked = false;
        }
        signDay += 1;
        signDate = Today();
        // Both values are saved together so a restart keeps the count and blocks a second claim on
        // the same day.
        UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_SIGNDAY, signDay);
        UitlPlayerPrefabs.PlayerPrefs.SetInt(CONST_SIGNDATE, signDate);
        btnGetAward.interactable = false;
        MenuPanel.Instance.txtPlayerMedikit.text = PlayerProxy.Instance.Medikit.ToString();
        MenuPanel.Instance.UpdatePlayerCoins(PlayerProxy.Instance.Coins);
    }

    void OnBtnCloseClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        gameObject.SetActive(false);
    }
}
