/*
 * Keeps a reusable set of bullet objects and flies them with coroutines. Awake fills the list with
 * maxBulletNum hidden copies. Each GetBullet call places and shows the first hidden one; when none
 * is free it makes a new one, first destroying the oldest entry if the list is at the cap. The
 * flight coroutine runs on the pool and hides the bullet at the end, which returns it to the free
 * set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletPool : MonoBehaviour
{
    public static BulletPool Instance;

    public GameObject bullet;

    public int maxBulletNum;

    public List<GameObject> bulletList;

    void Awake()
    {
        Instance = this;

        bulletList = new List<GameObject>();
        for (int i = 0; i < maxBulletNum; i++)
        {
            GameObject go = Instantiate(bullet);
            go.SetActive(false);
            bulletList.Add(go);
        }
    }

    public void GetBullet(Vector3 pos, Quaternion qua,Vector3 endPos,float t,bool targetPos = true)
    {
        GameObject go = null;
        for (int i = 0; i < bulletList.Count; i++)
        {
            if (!bulletList[i].activeSelf)
            {
                go = bulletList[i];
                break;
            }
        }

        if (go == null)
        {
            // At the cap, entry 0 is removed even if it is still flying, so the count stays at
            // maxBulletNum.
            if (bulletList.Count >= maxBulletNum)
            {
                Destroy(bulletList[0]);
                bulletList.RemoveAt(0);
            }
            go = Instantiate(bullet);
            bulletList.Add(go);
        }

        go.transform.position = pos;
        go.transform.rotation = qua;
        go.SetActive(true);
        // With targetPos the bullet glides from pos to endPos over t seconds; otherwise it moves
        // straight ahead for t seconds and endPos is ignored.
        if (targetPos)
            StartCoroutine(MoveBullet(go, endPos, t));
        else
        {
            StartCoroutine(MoveBullet(go.transform, t));
        }
    }

    public void GetBullet(Vector3 pos, Vector3 forward, Vector3 endPos, float t, bool targetPos = true)
    {
        GameObject go = null;
        for (int i = 0; i < bulletList.Count; i++)
        {
            if (!bulletList[i].activeSelf)
            {
                go = bulletList[i];
                break;
            }
        }

        if (go == null)
        {
            if (bulletList.Count >= maxBulletNum)
            {
                Destroy(bulletList[0]);
                bulletList.RemoveAt(0);
            }
            go = Instantiate(bullet);
            bulletList.Add(go);
        }
        go.transform.position = pos;
        // Aims by a forward vector instead of a full rotation; the rest matches the Quaternion
        // overload.
        go.transform.forward = forward;
        go.SetActive(true);
        if(targetPos)
            StartCoroutine(MoveBullet(go, endPos, t));
        else
        {
            StartCoroutine(MoveBullet(go.transform, t));
        }
    }
    IEnumerator MoveBullet(GameObject go, Vector3 endPos, float t)
    {
        float timer = 0;
        Vector3 startPos = go.transform.position;
        // If t is zero or less the loop never runs and the bullet is hidden at once, so timer/t is
        // never evaluated.
        while (timer < t)
        {
            // A bullet destroyed to make room in a full pool ends its flight here.
            if (!go)
                yield break;
            go.transform.position = Vector3.Lerp(startPos, endPos, timer/t);
            timer += Time.deltaTime;
            yield return 1f;
        }
        go.SetActive(false);
    }

    IEnumerator MoveBullet(Transform go, float t)
    {
        float timer = 0;
        while (timer < t)
        {
            if (!go)
                yield break;
            // Moves 200 units per second along its own forward axis; for t = 0.5 that is about 100
            // units.
            go.Translate(Vector3.forward*200*Time.deltaTime);
            timer += Time.deltaTime;
            yield return 1f;  
        }
        go.gameObject.SetActive(false);
    }
}
