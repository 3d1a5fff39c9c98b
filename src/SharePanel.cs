/*
 * Dual-purpose panel. Show(true) hands off to GameManager.MoreGame without displaying anything,
 * while Show(false) displays the panel as a quit prompt. Yes quits the application; No and Close
 * just hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SharePanel : PanelBase<SharePanel> {

    public Button btnClose;
    public Button btnYes;
    public Button btnNo;
    public Button btnGame1;
    public Button btnGame2;
    public Text txtTitle;

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnClose, OnBtnCloseClick);
        RegisterBtn(btnYes, OnBtnYesClick);
        RegisterBtn(btnNo, OnBtnNoClick);
        RegisterBtn(btnGame1, OnBtnGame, 1);
        RegisterBtn(btnGame2, OnBtnGame, 2);
    }
    void OnBtnCloseClick()
    {
        Hide();
    }
    void OnBtnYesClick()
    {
        Application.Quit();
    }
    void OnBtnNoClick()
    {
        Hide();
    }
    void OnBtnGame(int gameid)
    {
        if (gameid == 1)
            GameManager.OpenDownload("com.example.game");
        else
            GameManager.OpenDownload("com.example.game");
    }
    public void Show(bool isShare)
    {
        // The share path never calls Show, so the panel's title and the visibility of its yes and
        // no buttons stay as they were.
        if (isShare)
        {
            GameManager.MoreGame();
        }
        else 
        {
            Show();
            txtTitle.text = "QUIT";
            btnYes.gameObject.SetActive(true);
            btnNo.gameObject.SetActive(true);
        }
    }
}
