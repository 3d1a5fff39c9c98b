/*
 * Title panel shown on the first visit to the scene, with a play button locked until a one-second
 * progress bar fills. Start checks GameRoot.firstMenu to decide whether to show this panel or go
 * straight to MenuPanel. Pressing play clears that flag, so later loads of the scene skip the
 * title.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StartPanel : PanelBase<StartPanel> {
    public Button btnPlay;
    public Button btnOpenWeb;
    public Image imgProgress;

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnPlay, OnBtnPlayClick);
        RegisterBtn(btnOpenWeb, OnBtnOpenWeb);
        UIGameObject.SetActive(true);
    }

    void Start()
    {
        // Resets the time scale so that Time.deltaTime advances; at 0 the progress loop below
        // would never finish.
        Time.timeScale = 1.0f;
        if (!GameRoot.Instance.firstMenu)
        {
            Hide();
            MenuPanel.Instance.Show();
        }
        else
        {
            Show();
        }
        AudioSourceManager.Instance.PlayBackGroundMusic(Other.BGM);

        GameManager.GameStart();
    }


    void OnBtnPlayClick()
    {
        Hide();
        MenuPanel.Instance.Show();
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        GameRoot.Instance.firstMenu = false;
    }
    void OnBtnOpenWeb()
    {
        Application.OpenURL("https://studio.example/");
    }
    public override void Show()
    {
        base.Show();
        btnPlay.interactable = false;
        StartCoroutine(Progress());
    }

    IEnumerator Progress()
    {
        btnPlay.interactable = false;
        float timer = 0;
        float totalTime = 1f;
        while (timer <= totalTime)
        {
            timer += Time.deltaTime;
            // Yielding a plain value waits one frame. The fill is set after the wait, so at 60 fps
            // the bar takes about 60 frames, and Image clamps the final value above 1.
            yield return totalTime;
            imgProgress.fillAmount = (timer / totalTime);
        }
        btnPlay.interactable = true;
    }
}
