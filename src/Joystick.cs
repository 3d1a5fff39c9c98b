using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Knob of the floating joystick: direction is the knob's offset from its base, at most 1 long.
/// </summary>
public class Joystick : MonoBehaviour
{
    public float radius = 100f;

    [HideInInspector]
    public Vector2 direction;

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 offset = Vector2.ClampMagnitude(eventData.position - (Vector2)transform.parent.position, radius);
        transform.localPosition = offset;
        direction = offset / radius;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.localPosition = Vector3.zero;
        direction = Vector2.zero;
    }

    public void Close()
    {
        direction = Vector2.zero;
        gameObject.SetActive(false);
    }
}
