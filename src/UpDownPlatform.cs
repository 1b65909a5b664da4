/*
 * Moves a platform up and down by hight, switching direction after a random wait and easing toward
 * the target each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UpDownPlatform : MonoBehaviour
{
    public float hight;
    public float speed;
    public float time;
    Vector3 target;
    bool up;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(SwithcHight());
    }
    IEnumerator SwithcHight()
    {
        while (true)
        {
            // Each target is offset from the position at the moment of switching, not from a fixed
            // base.
            if (up)
            {
                target = new Vector3(transform.position.x, transform.position.y - hight, transform.position.z);
                up = false;
            }
            else
            {
                target = new Vector3(transform.position.x, transform.position.y + hight, transform.position.z);
                up = true;
            }
            // The wait is random, from half of time up to time.
            yield return new WaitForSeconds(Random.Range(time * 0.5f, time));
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame the platform moves the fraction deltaTime * speed of the remaining distance,
        // so it slows as it nears the target.
        transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * speed);
    }
}
