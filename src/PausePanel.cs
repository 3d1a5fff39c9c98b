/*
 * In-game pause panel. Awake wires the buttons, and the panel then lets the player toggle sound
 * and music mute, tune sensitivity, resume, replay the scene or return to the menu. Mute state
 * lives on SetProxy. Sensitivity is held in a local field while the panel is open and is written
 * back to SetProxy on Hide and before each scene load, so a slider change is not lost when the
 * panel closes or the scene changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PausePanel : PanelBase<PausePanel> {
    public Button btnSound;
    public Button btnMusic;
    public Button btnMenu;
    public Button btnReplay;
    public Button btnResume;
    public Button btnGame1;
    public Button btnGame2;

    public Image imgSound;
    public Image imgMusic;

    public Text txtSound;
    public Text txtMusic;

    public Slider SensitivitySlider;
    float sensitivity;

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnGame1, OnBtnGameClick, 1);
        RegisterBtn(btnGame2, OnBtnGameClick, 2);
        RegisterBtn(btnSound, OnBtnSoundClick);
        RegisterBtn(btnMusic, OnBtnMusicClick);
        RegisterBtn(btnMenu, OnBtnMenuClick);
        RegisterBtn(btnReplay, OnBtnReplayClick);
        RegisterBtn(btnResume, OnBtnResumeClick);
        // Slider changes only update the local field; SetProxy gets the value when the panel hides
        // or a scene is loaded.
        SensitivitySlider.onValueChanged.AddListener(OnSensitivitySliderChange);
    }

    void OnBtnMenuClick()
    {
        GameManager.ExitMenu();
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        // Sensitivity is saved here because this path leaves through LoadScene instead of Hide.
        SetProxy.Instance.Sensitivity = sensitivity;
        SceneManager.LoadScene(0);
    }
    void OnBtnReplayClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        SetProxy.Instance.Sensitivity = sensitivity;
        // Reloads the current scene by name, restarting it.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    void OnBtnResumeClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        SetProxy.Instance.Sensitivity = sensitivity;
        Hide();
        GameMgr.Instance.ResumeGame();
    }

    void OnBtnSoundClick()
    {
        SetProxy.Instance.SoundMute = !SetProxy.Instance.SoundMute;
        // The icon is visible while sound is on. The click sound below plays after SetButtonSound
        // has applied the new mute state.
        imgSound.gameObject.SetActive(!SetProxy.Instance.SoundMute);
        SetProxy.Instance.SetButtonSound();
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
    }

    void OnBtnMusicClick()
    {
        SetProxy.Instance.MusicMute = !SetProxy.Instance.MusicMute;
        imgMusic.gameObject.SetActive(!SetProxy.Instance.MusicMute);
        SetProxy.Instance.SetBackGroundMusic();
        AudioSourceManager.Instance.PlayBackGroundMusic(Other.BGM);
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
    }
    void OnBtnGameClick(int id)
    {
        switch (id)
        {
            case 1:
                GameManager.OpenDownload("com.example.game");
                break;
            case 2:
                GameManager.OpenDownload("com.example.game");
                break;
        }
    }

    void OnSensitivitySliderChange(float s)
    {
        // The slider works in units five times larger than stored sensitivity: a slider value of
        // 2.5 gives 0.5. Show applies the inverse by dividing by 0.2.
        sensitivity = s * 0.2f;
    }

    public override void Show()
    {
        base.Show();
        sensitivity = SetProxy.Instance.Sensitivity;
        // Setting value raises onValueChanged when the value changes, so the handler recomputes
        // sensitivity. If the quotient lies outside the slider's range, it is clamped, and
        // sensitivity becomes the clamped value times 0.2.
        SensitivitySlider.value = sensitivity / 0.2f;
        imgSound.gameObject.SetActive(!SetProxy.Instance.SoundMute);
        imgMusic.gameObject.SetActive(!SetProxy.Instance.MusicMute);
    }

    public override void Hide()
    {
        base.Hide();
        SetProxy.Instance.Sensitivity = sensitivity;
    }
}
