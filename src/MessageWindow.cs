/*
 * Shows a short text over the menu and hides it after showTime seconds through a coroutine started
 * on each call.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Short message shown over the menu, hidden again after showTime seconds.
/// </summary>
public class MessageWindow : MonoBehaviour
{
    public static MessageWindow Instance;

    public Text txtMessage;

    public float showTime = 2f;

    void Awake()
    {
        Instance = this;
        txtMessage.gameObject.SetActive(false);
    }

    public void ShowMessage(string message)
    {
        // Stops the previous timer so a new message stays up for the full showTime instead of
        // vanishing when the old one runs out.
        StopAllCoroutines();
        txtMessage.text = message;
        txtMessage.gameObject.SetActive(true);
        StartCoroutine(HideMessage());
    }

    IEnumerator HideMessage()
    {
        yield return new WaitForSeconds(showTime);
        txtMessage.gameObject.SetActive(false);
    }
}
