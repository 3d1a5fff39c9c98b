/*
 * Handles the look area for up to two fingers, each held in a TouchItem slot. Presses fill the
 * slots in order, drags go to the finger whose last position is nearest, and lifts free slots by
 * pointer id. A press inside the Shoot image sets isShoot, and TouchItem clears it on that
 * finger's lift.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchRotate : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IDragHandler {

	 public static TouchRotate Instance;
    public Image touch;
    public Image Shoot;
    public float InputX;
    public float InputY;
    [Range (0, 1)]
    public float f;

    [HideInInspector]
	public  Vector2 LastPos;
	/// <summary>
	/// These are half the Shoot image's width and height, computed once in Start for OnClickShoot.
	/// </summary>
	private float sizeX;
	private float sizeY;
	public MouseController PlayerBady;
	public MouseController PlayerHealth;

    [HideInInspector]
	public  bool isShoot;
	[HideInInspector]
	public bool isDown;

    /// <summary>
    /// These methods fill slot 2 only while slot 1 is taken and move slot 2 into slot 1 when slot
    /// 1's finger lifts, so slot 2 is never set while slot 1 is empty.
    /// </summary>
    public TouchItem touchItem1;
    public TouchItem touchItem2;

    void Awake()
    {
        Instance = this;
        // The touch image must receive raycasts for these pointer handlers to fire. Rest sets this
        // again.
        touch.raycastTarget = true;
    }

    void Start()
    {
        sizeX = Shoot.rectTransform.sizeDelta.x / 2;
        sizeY = Shoot.rectTransform.sizeDelta.y / 2;
        f = SetProxy.Instance.Sensitivity;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (touchItem2 != null && touchItem1 != null)
        {
            // With finger 1 last at (100,100), finger 2 at (600,300) and a drag at (110,105), the
            // squared distances are 125 and about 284,000, so finger 1 gets the drag. Ties go to
            // finger 1.
            if (Vector2.SqrMagnitude(eventData.position - touchItem1.LastPos) <= Vector2.SqrMagnitude(eventData.position - touchItem2.LastPos))
            {
                touchItem1.OnDrag(eventData);
            }
            else
            {
                touchItem2.OnDrag(eventData);
            }
        }
        else
        {
            touchItem1.OnDrag(eventData);
        }
       
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A third finger meets neither branch and is ignored.
        if (touchItem2 == null && touchItem1 != null)
        {
            touchItem2 = new TouchItem(PlayerBady, PlayerHealth);
            touchItem2.OnPointerDown(eventData);
            // A second finger can turn shooting on but does not turn it off.
            if (!isShoot)
            {
                isShoot = touchItem2.isShoot;
            }
        }
        else if (touchItem1 == null && touchItem2 == null)
        {
            touchItem1 = new TouchItem(PlayerBady, PlayerHealth);
            touchItem1.OnPointerDown(eventData);
            isShoot = touchItem1.isShoot;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A lift is matched to its finger by pointer id, so a finger that was ignored on press frees no slot.
        if (touchItem1 != null && touchItem2 != null)
        {
            if (eventData.pointerId == touchItem1.pointerId)
            {
                touchItem1.OnPointerUp(eventData);
                // The remaining finger moves to slot 1 so that the next press can use slot 2.
                touchItem1 = touchItem2;
                touchItem2 = null;
            }
            else if (eventData.pointerId == touchItem2.pointerId)
            {
                touchItem2.OnPointerUp(eventData);
                touchItem2 = null;
            }
        }
        else if (touchItem1 != null && touchItem2 == null && eventData.pointerId == touchItem1.pointerId)
        {
            touchItem1.OnPointerUp(eventData);
            touchItem1 = null;
        }
	}

	 /// <summary>
	 /// The check treats the image's position as the centre of a box. For a centre at (800,200) and
	 /// a size of (100,80), it accepts x from 750 to 850 and y from 160 to 240, edges included.
	 /// </summary>
	 public bool OnClickShoot(Vector3 pos){
		if (pos.x <= Shoot.rectTransform.position.x + sizeX) {
			if (pos.x >= Shoot.rectTransform.position.x - sizeX) {
				if (pos.y >= Shoot.rectTransform.position.y - sizeY) {
					if (pos.y <= Shoot.rectTransform.position.y + sizeY) {
						return true;
					}
				}
			}
		}    

		return false;
	}

    /// <summary>
    /// Clears shooting, both finger slots and look input, and disables the handlers.
    /// </summary>
    public void Close()
    {
        isShoot = false;
        enabled = false;
        // A finger lifted while disabled sends no pointer up, so its slot is freed here.
        touchItem1 = null;
        touchItem2 = null;
        InputX = 0;
        InputY = 0;
    }

    /// <summary>
    /// The finger slots stay empty until new presses arrive.
    /// </summary>
    public void Rest()
    {
        touch.raycastTarget = true;
        this.enabled = true;
    }
}
