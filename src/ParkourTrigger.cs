/*
 * Holds per-trigger data: a target position, a climb flag and a speed.
 */
using UnityEngine;

public class ParkourTrigger : MonoBehaviour
{
    public Vector3 endPosition;
    public bool climb;

    public float speed = 2f;
}
