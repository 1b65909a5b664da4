/*
 * Every frame, forces the Rigidbody to move forward at speed.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public float speed;
    public float damage;

    void Start()
    {

    }

    void Update()
    {
        GetComponent<Rigidbody>().velocity = transform.forward * speed;
    }
}
