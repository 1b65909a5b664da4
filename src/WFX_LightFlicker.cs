/*
 * Switches its light on or off, then waits until time seconds have passed before switching it
 * again, forever.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Light))]
public class WFX_LightFlicker : MonoBehaviour
{
    private float timer;
    public float time = 0.05f;

    // Use this for initialization
    void Start()
    {
        timer = time;
        StartCoroutine("Flicker");
    }

    IEnumerator Flicker()
    {
        while (true)
        {
            GetComponent<Light>().enabled = !GetComponent<Light>().enabled;

            // The timer counts down once per frame, so each phase lasts at least one frame even
            // when time is shorter.
            do
            {
                timer -= Time.deltaTime;
                yield return null;
            }
            while (timer > 0);

            timer = time;
        }
    }
}
