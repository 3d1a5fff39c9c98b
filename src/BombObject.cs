/*
 * A bomb that the player defuses by standing in its trigger. Entering starts the countdown and
 * shows the progress bar, and leaving pauses it. When the time is used up, the map marker is
 * removed, BombClearOver is raised and the bomb is destroyed. Each Action is null-checked before
 * it is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class BombObject : MonoBehaviour
{

    private float timer;
    public float time = 3;
    private bool clear;

    public System.Action OnBombClear;

    public System.Action BombClearExit;

    public System.Action BombClearOver;
    
    void OnTriggerEnter(Collider col)
    {

        if (col.tag == "Player")
        {
            clear = true;

            GamePanel.Instance.imgBombProgress.transform.parent.gameObject.SetActive(true);

            if (OnBombClear != null)
            {
                OnBombClear();
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
        {
            clear = false;

            if (BombClearExit != null)
            {
                BombClearExit();
            }
        }
    }
    void Update()
    {
        if (clear)
        {
            // The timer is not reset on exit, so re-entering resumes the count; with time 3, 1.5 s
            // inside reports 50 to the progress bar.
            timer += Time.deltaTime;

            GamePanel.Instance.UpdateBombProgress(timer/time*100);

            if (timer >= time)
            {
                this.enabled = false;

                gameObject.GetComponent<MapMarker>().OnDie();

                if (BombClearOver != null)
                {
                     BombClearOver();
                }
                Destroy(gameObject);
            }
        }
    }
}
