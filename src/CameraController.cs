using UnityEngine;

/// <summary>
/// Follows the player with a fixed offset, moving only once the offset target is at least
/// movementThreshold away on X or Z.
/// </summary>
public class CameraController : MonoBehaviour
{
    public GameObject player;
    private float xDistanceDeadZone;
    private float zDistanceDeadZone;
    private Rect rect;
    private Vector3 tempPlayerPos;
    public float speed = 50.0F;

    private float movementThreshold = 1.0f;

    private Vector3 offset;

    void Start()
    {
        // The offset is taken from the scene setup, so the starting framing is kept.
        offset = transform.position - player.transform.position;
    }

    void Update()
    {
        var targetPos = offset + player.transform.position;

        // Absolute distance per axis, measured between the camera and its offset target.
        if (targetPos.x > transform.position.x)
        {
            xDistanceDeadZone = targetPos.x - transform.position.x;
        }

        else
        {
            xDistanceDeadZone = transform.position.x - targetPos.x;
        }


        if (targetPos.z > transform.position.z)
        {
            zDistanceDeadZone = targetPos.z - transform.position.z;
        }
        else
        {
            zDistanceDeadZone = transform.position.z - targetPos.z;
        }


        if (xDistanceDeadZone >= movementThreshold || zDistanceDeadZone >= movementThreshold)
        {
            // Speed 50 at 60 fps gives about 0.83; values of 1 or more snap straight to the target.
            var lerpFactor = speed * Time.deltaTime;

            // Snaps once the camera is within 1 unit of its offset target.
            if (Vector3.Distance(targetPos, transform.position) < 1.0f)
            {
                transform.position = targetPos;
            }
            else
            {
                transform.position =
                    Vector3.Lerp(transform.position, targetPos, lerpFactor);
            }
        }
    }
}
