using UnityEngine;

/// <summary>
/// A hittable collider: its material and, for bodies, what takes the damage.
/// </summary>
public class Surface : MonoBehaviour
{
    public SurfaceType surfaceType;

    public DamageBase damageBase;
}
