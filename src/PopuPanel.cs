/*
 * Pop-up panel with a game-link button and a close button, each of which plays the click sound.
 * The link button picks a download target by index, which starts at 0, and close hides the panel.
 * Show is overridden to return at once without calling base.Show.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopuPanel : PanelBase<PopuPanel> {
    public Button btnGame3;
    public Button btnClose;
    public Image imgIcon3;
    public Image imgXc3;

    public Sprite[] icons;
    public Sprite[] xcs;

    int index = 0;
    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnGame3, OnBtnGame3Click);

        RegisterBtn(btnClose, OnBtnCloseClick);
    }

    void OnBtnGame3Click()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        switch (index)
        {
            case 0:
                GameManager.OpenDownload("com.example.game");
                break;
            case 1:
                GameManager.OpenDownload("com.example.game");
                break;
            case 2:
                GameManager.OpenDownload("com.example.game");
                break;
        }
    }
    void OnBtnCloseClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        Hide();
    }

    public override void Show()
    {
        return;
    }
}
