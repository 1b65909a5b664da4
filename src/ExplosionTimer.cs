/*
 * Spawns floating countdown labels once per second and then explodes, damaging and pushing nearby
 * mobs before removing itself. Start launches the Timer coroutine, and explos runs once when the
 * countdown ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExplosionTimer : MonoBehaviour
{
    public GameObject Wive;
    public GameObject hu;
    public GameObject explosion;
    public int timer;
    public float damage;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(Timer());
    }
    /// <summary>
    /// Applies the blast to every non-trigger collider within 10 units, then spawns the explosion
    /// effect.
    /// </summary>
    public void explos()
    {
        Collider[] colliders = Physics.OverlapSphere(transform.position, 10);
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].isTrigger == false)
            {
                // Only colliders tagged "mob" or "emenem" are affected.
                if (colliders[i].tag.Equals("mob") || colliders[i].tag.Equals("emenem"))
                {
                    // Damage is dealt only when a Character_Stat is present, with hu passed to Hit
                    // as the second argument.
                    if (colliders[i].GetComponent<Character_Stat>())
                    {
                        colliders[i].GetComponent<Character_Stat>().Hit(damage, hu);
                    }
                    // The push uses the unit direction from the blast centre outward, times
                    // 500000, so its strength does not depend on distance.
                    colliders[i].GetComponent<Rigidbody>().AddForce(((colliders[i].transform.position -
                   transform.position).normalized) * 500000);
                }
            }
        }
        // The effect is removed after 5 seconds, and this object after 0.2 seconds.
        GameObject expl = Instantiate(explosion, transform.position, transform.rotation) as GameObject;
        Destroy(expl, 5);
        Destroy(gameObject, 0.2f);
    }
    IEnumerator   Timer()
    {
        // secondsLeft counts down from timer, so with timer 3 the labels read 3, 2, 1, one per second,
        // and explos runs after the third wait.
        int secondsLeft = timer;
        for (int i = 0; i < timer; i++)
        {
          GameObject txt = Instantiate(Wive, transform.position, transform.rotation) as GameObject;
            // Each label is pushed upward and destroyed after 0.7 seconds, before the next one
            // appears.
            txt.GetComponent<Rigidbody>().AddForce(Vector3.up * 500);
            txt.transform.GetChild(0).GetComponent<Text>().text = secondsLeft.ToString();
            txt.transform.GetChild(0).GetComponent<Text>().color = Color.yellow;
            Destroy(txt,0.7f);
            secondsLeft--;
            yield return new WaitForSeconds(1);
        }
        explos();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
