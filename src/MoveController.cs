/*
 * Moves the player each frame: a parkour ride takes over when the player enters a ParkourTrigger,
 * otherwise the joystick walks it and a simple gravity pulls it down to the ground found by a
 * downward ray. Jump sets an upward speed only when grounded, and Crouch toggles the head height.
 */
using UnityEngine;

/// <summary>
/// Walks the player by the joystick, jumps, crouches, and rides a ParkourTrigger to its
/// endPosition. It stands on the collider of the Default layer under it, else on y = 0.
/// </summary>
public class MoveController : MonoBehaviour
{
    public static MoveController Instance;

    public float speed = 5f;
    public float jumpSpeed = 5f;
    public float crouchHeight = 0.9f;
    public Transform head;

    float standHeight;
    float ground;
    float vy;
    bool crouch;
    ParkourTrigger parkour;

    void Awake()
    {
        Instance = this;
        // The head's starting height is kept so Crouch can restore it.
        standHeight = head.localPosition.y;
    }

    void Update()
    {
        if (parkour != null)
        {
            transform.position = Vector3.MoveTowards(transform.position, parkour.endPosition, parkour.speed * Time.deltaTime);
            // The ride ends once within 0.01 units of endPosition (squared distance below 0.0001).
            if ((transform.position - parkour.endPosition).sqrMagnitude < 0.0001f)
            {
                parkour = null;
            }
            // While riding, joystick input and gravity are both skipped.
            return;
        }
        Vector2 input = TouchMove.Instance.moveJoys.direction;
        // Translate works in local space, so the joystick's vertical axis moves the player forward
        // along its own facing.
        transform.Translate(new Vector3(input.x, 0, input.y) * speed * Time.deltaTime);
        RaycastHit hit;
        // The ray starts 0.25 above the feet so a slightly sunk position still finds the floor;
        // layer mask 1 tests only the Default layer, and no hit within 100 units means ground is y
        // = 0.
        ground = Physics.Raycast(transform.position + Vector3.up * 0.25f, -Vector3.up, out hit, 100, 1) ? hit.point.y : 0;
        if (vy != 0 || transform.position.y > ground)
        {
            // Gravity of 9.81 units per second squared; the fall is clamped so the player lands
            // exactly on ground with zero speed.
            vy -= 9.81f * Time.deltaTime;
            Vector3 pos = transform.position;
            pos.y += vy * Time.deltaTime;
            if (pos.y <= ground)
            {
                pos.y = ground;
                vy = 0;
            }
            transform.position = pos;
        }
    }

    public void Jump()
    {
        // Jumping needs the player on or below the ground height and not riding a parkour trigger.
        if (transform.position.y <= ground && parkour == null)
        {
            vy = jumpSpeed;
        }
    }

    public void Crouch()
    {
        crouch = !crouch;
        head.localPosition = new Vector3(0, crouch ? crouchHeight : standHeight, 0);
    }

    void OnTriggerEnter(Collider col)
    {
        ParkourTrigger trigger = col.GetComponent<ParkourTrigger>();
        if (trigger != null)
        {
            parkour = trigger;
        }
    }
}
