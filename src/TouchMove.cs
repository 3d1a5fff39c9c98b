/*
 * Drives a floating joystick. A press shows the joystick with its parent at the touch point and
 * the knob centred, drags are forwarded while held, and a release hides it and forwards the lift.
 * Close disables the component, which stops its pointer handlers, and Rest re-enables it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchMove : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public static TouchMove Instance;

    public Joystick moveJoys;

    bool isDown;

    void Awake()
    {
        Instance = this;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        moveJoys.gameObject.SetActive(true);
        moveJoys.transform.parent.gameObject.SetActive(true);
        // The knob is recentred locally before the parent moves, so it starts at the touch point.
        moveJoys.transform.localPosition = Vector3.zero;
        moveJoys.transform.parent.position = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Drags arriving without a recorded press are ignored.
        if (isDown)
        {
            moveJoys.OnDrag(eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        moveJoys.gameObject.SetActive(false);
        moveJoys.transform.parent.gameObject.SetActive(false);
        moveJoys.OnPointerUp(eventData);
    }

    public void Close()
    {
        enabled = false;
        moveJoys.Close();
    }

    public void Rest()
    {
        this.enabled = true;
    }
}
