using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses copies of the named prefabs. GetObject hands out an inactive copy, placed; the caller
/// activates it, and deactivating it returns it.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager Instance;

    public GameObject[] prefabs;

    Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

    void Awake()
    {
        Instance = this;
    }

    public GameObject GetObject(string objectName, Vector3 pos, Quaternion rot)
    {
        List<GameObject> pool;
        if (!pools.TryGetValue(objectName, out pool))
        {
            pool = new List<GameObject>();
            pools[objectName] = pool;
        }
        pool.RemoveAll(o => !o);
        GameObject go = pool.Find(o => !o.activeSelf);
        if (go == null)
        {
            go = Instantiate(System.Array.Find(prefabs, p => p.name == objectName));
            go.SetActive(false);
            pool.Add(go);
        }
        go.transform.parent = null;
        go.transform.position = pos;
        go.transform.rotation = rot;
        return go;
    }

    /// <summary>
    /// Returns the object to the pool after the given seconds.
    /// </summary>
    public void HideObject(GameObject go, float time)
    {
        StartCoroutine(Hide(go, time));
    }

    IEnumerator Hide(GameObject go, float time)
    {
        yield return new WaitForSeconds(time);
        if (go)
        {
            go.SetActive(false);
        }
    }
}
