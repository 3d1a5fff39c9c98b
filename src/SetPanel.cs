/*
 * Settings panel for sound mute, music mute and sensitivity, backed by SetProxy. Show loads the
 * stored values into the controls, and slider changes go to a local field. Only the close button
 * writes sensitivity back before hiding, because this Hide override does not save it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPanel : PanelBase<SetPanel> {
    public Button btnSound;
    public Button btnMusic;
    public Button btnSetClose;

    public Image imgSound;
    public Image imgMusic;

    public Text txtSound;
    public Text txtMusic;

    public Slider SensitivitySlider;
    float sensitivity;
    public override void Awake()
    {
        base.Awake();
        btnSound.onClick.AddListener(OnBtnSoundClick);
        btnMusic.onClick.AddListener(OnBtnMusicClick);
        btnSetClose.onClick.AddListener(OnBtnSetCloseClick);
        SensitivitySlider.onValueChanged.AddListener(OnSensitivitySliderChange);
    }

    void OnBtnSoundClick()
    {
        SetProxy.Instance.SoundMute =!SetProxy.Instance.SoundMute;
        // A visible icon means unmuted. The mute flag is flipped first so that the icon and
        // SetButtonSound both see the new value.
        imgSound.gameObject.SetActive(!SetProxy.Instance.SoundMute);
        SetProxy.Instance.SetButtonSound();
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
    }

    void OnBtnMusicClick()
    {
        SetProxy.Instance.MusicMute = !SetProxy.Instance.MusicMute;
        imgMusic.gameObject.SetActive(!SetProxy.Instance.MusicMute);
        SetProxy.Instance.SetBackGroundMusic();
        // After SetBackGroundMusic applies the new mute flag, the background track is asked to
        // play again.
        AudioSourceManager.Instance.PlayBackGroundMusic(Other.BGM);
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
    }
    public void OnBtnSetCloseClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        SetProxy.Instance.Sensitivity = sensitivity;
        Hide();
    }
    void OnSensitivitySliderChange(float s)
    {
        // Stored sensitivity is a fifth of the slider value. Show divides by 0.2 to map it back,
        // so a stored 0.4 shows as 2.
        sensitivity = s *0.2f;
    }

    public override void Show()
    {
        base.Show();
        sensitivity = SetProxy.Instance.Sensitivity;
        SensitivitySlider.value = sensitivity / 0.2f;
        imgSound.gameObject.SetActive(!SetProxy.Instance.SoundMute);
        imgMusic.gameObject.SetActive(!SetProxy.Instance.MusicMute);
    }

    public override void Hide()
    {
        base.Hide();
        if (MenuPanel.Instance.UIGameObject.activeSelf)
        {

        }
    }
}
