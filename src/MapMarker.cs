using UnityEngine;

/// <summary>
/// Objective marker of an object; hidden when the object is done with.
/// </summary>
public class MapMarker : MonoBehaviour
{
    public GameObject marker;

    public void OnDie()
    {
        marker.SetActive(false);
    }
}
