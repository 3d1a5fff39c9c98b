/*
 * Tracks one look finger for TouchRotate. Each drag delta, scaled by sensitivity and reduced
 * further while aiming, is sent as rotation input to both MouseControllers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchItem
{
    public float InputX;
    public float InputY;
    [HideInInspector]
    public Vector2 LastPos;

    public bool isShoot;
    public int pointerId;

    MouseController _playerBody;
    MouseController _playerHealth;

    public TouchItem(MouseController playerBody, MouseController playerHealth)
    {
        _playerBody = playerBody;
        _playerHealth = playerHealth;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        InputX = 0;
        InputY = 0;
        LastPos = eventData.position;
        pointerId = eventData.pointerId;

        // Records whether the press landed on the shoot button, and TouchRotate copies this into
        // its own isShoot.
        isShoot = TouchRotate.Instance.OnClickShoot(eventData.position);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // TouchRotate's shoot flag is cleared only when this finger was the one shooting.
        if (isShoot)
        {
            isShoot = false;
            TouchRotate.Instance.isShoot = isShoot;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (PlayControll.Instance.aiming)
        {
            // With f 0.5, cameraf 0.5 and a 30 pixel move, input is 30 * 0.5 / 1.5 = 10 while
            // aiming, against 15 otherwise.
            InputX = -(LastPos.x - eventData.position.x) * TouchRotate.Instance.f / (PlayControll.Instance.cameraf * 3);
            InputY = -(LastPos.y - eventData.position.y) * TouchRotate.Instance.f / (PlayControll.Instance.cameraf * 3);
        }
        else
        {
            InputX = -(LastPos.x - eventData.position.x) * TouchRotate.Instance.f;
            InputY = -(LastPos.y - eventData.position.y) * TouchRotate.Instance.f;
        }

        _playerBody.PlayerRotate(InputX, InputY);
        _playerHealth.PlayerRotate(InputX, InputY);

        // The next drag measures from here, and TouchRotate compares this position to route drags
        // to the right finger.
        LastPos = eventData.position;
    }

}
