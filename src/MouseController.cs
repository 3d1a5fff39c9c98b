using UnityEngine;

/// <summary>
/// Turns its object from drag input: the body about y, or the view about x within the pitch limits.
/// </summary>
public class MouseController : MonoBehaviour
{
    public bool yaw = true;
    public float minPitch = -60f;
    public float maxPitch = 60f;

    float pitch;

    public void PlayerRotate(float x, float y)
    {
        if (yaw)
        {
            transform.Rotate(new Vector3(0, x, 0));
        }
        else
        {
            pitch = Mathf.Clamp(pitch - y, minPitch, maxPitch);
            transform.localRotation = Quaternion.Euler(pitch, 0, 0);
        }
    }
}
