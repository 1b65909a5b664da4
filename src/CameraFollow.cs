/*
 * Turns this object each physics step so its forward axis points from the followed transform
 * toward this object, using the main camera when none is assigned.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform ToFollow;

    // Use this for initialization
    void Awake()
    {
        if (ToFollow == null)
        {
            ToFollow = Camera.main.transform;
        }
    }

    void FixedUpdate()
    {
        Vector3 targetPosition = ToFollow.position;
        // The target's z is replaced with this object's own z, so the look direction has no z
        // component.
        targetPosition = new Vector3(targetPosition.x, targetPosition.y, transform.position.z);
        transform.rotation = Quaternion.LookRotation(transform.position - targetPosition);
    }
}
