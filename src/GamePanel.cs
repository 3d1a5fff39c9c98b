/*
 * Runs the in-match HUD: it shows itself in Start, wires the pause and medikit buttons in Awake
 * after the base class has registered Instance, and exposes the HP warning and bomb progress for
 * other code to drive. HealthController writes imgHp and calls HPBar, and the bomb objective fills
 * imgBombProgress through UpdateBombProgress.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-match HUD panel: HP, medikits, bomb progress, pause.
/// </summary>
public class GamePanel : PanelBase<GamePanel>
{
    public Button btnPause;
    public Button btnMedikit;
    public Image imgHp;
    public Image imgHpLow;
    public Image imgBombProgress;
    public Text txtMedikit;

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnPause, OnBtnPauseClick);
        RegisterBtn(btnMedikit, OnBtnMedikitClick);
    }

    void Start()
    {
        Show();
        imgHp.fillAmount = 1;
        HPBar(false);
        txtMedikit.text = PlayerProxy.Instance.Medikit.ToString();
        // The bar's parent stays hidden until a bomb is being cleared; BombModeControll hides it
        // again when clearing ends.
        imgBombProgress.transform.parent.gameObject.SetActive(false);
    }

    void OnBtnPauseClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // A time scale of 0 stops everything driven by Time.deltaTime, including the match timer
        // in GameControll.GameUpdate.
        Time.timeScale = 0;
        GameMgr.Instance.GamePause();
        PanelBase<PausePanel>.Instance.Show();
    }

    void OnBtnMedikitClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        GameMgr.Instance.PlayerUseMedikit();
    }

    public void UpdateBombProgress(float percent)
    {
        // Takes a 0 to 100 percent and maps it to the 0 to 1 fill, e.g. 50 gives 0.5.
        imgBombProgress.fillAmount = percent / 100;
    }

    /// <summary>
    /// Shows the low-HP warning.
    /// </summary>
    public void HPBar(bool isLow)
    {
        imgHpLow.gameObject.SetActive(isLow);
    }
}
