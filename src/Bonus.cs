using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awards window, opened by the menu's btnAwards.
/// </summary>
public class Bonus : MonoBehaviour
{
    public Button btnClose;

    public void Init()
    {
        btnClose.onClick.AddListener(OnBtnCloseClick);
        gameObject.SetActive(false);
    }

    void OnBtnCloseClick()
    {
        AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
        gameObject.SetActive(false);
    }
}
