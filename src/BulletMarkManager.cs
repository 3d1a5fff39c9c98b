/*
 * Spawns a pooled impact effect for a surface type, plays a random impact sound when that surface
 * has any, and gives the effect a random size and yaw. It then parents the effect to the hit
 * object and hands it back to PoolManager. Surface settings come from the marks array, and other
 * scripts reach this component through the static Instance set in Awake.
 */
using UnityEngine;

public class BulletMarkManager : MonoBehaviour
{
    public static BulletMarkManager Instance;

    public BulletMarks[] marks;

    public PlayerAudioManager audioManager;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Every entry whose surface matches spawns an effect and may play a sound, and go ends up
    /// holding the last match.
    /// </summary>
    public void GetBulletMark(SurfaceType surface, Vector3 pos, Quaternion rot, Transform parent, bool isSon = true)
    {
        GameObject go = null;

        for (int i = 0; i < marks.Length; i++)
        {
            if (surface == marks[i].surface)
            {
               go = PoolManager.Instance.GetObject(marks[i].particleName, pos, rot);
               go.gameObject.SetActive(true);

               if (marks[i].sounds.Length > 0)
               {
                   audioManager.PlayBulletImpact(marks[i].sounds[Random.Range(0, marks[i].sounds.Length)],0.2f, pos);
               }
            }
        }

        // The scale is uniform, between half and 1.2 times the prefab's size.
        go.transform.localScale = Vector3.one * Random.Range(0.5f, 1.2f);
        go.transform.Rotate(new Vector3(0, Random.Range(-180f, 180f), 0));

        if (isSon)
        {
            go.transform.parent = parent;
        }

        PoolManager.Instance.HideObject(go, 90);     
    }
}

[System.Serializable]
public class BulletMarks
{
    public SurfaceType surface;
    public string particleName;
    public Texture2D[] textures;

    public AudioClip[] sounds;
}
