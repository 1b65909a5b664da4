/*
 * Flies a projectile through a chain of waypoint objects and strikes the last one with an
 * explosion, damage and optional slow motion. The first waypoint drifts toward the second each
 * frame. Coming within 0.5 units of the current target moves the projectile on to the next
 * waypoint. If any waypoint is destroyed mid-flight, the projectile explodes where it is and deals
 * no damage. It also destroys itself after 2.5 seconds.
 */
using UnityEngine;

public class TowerProjectile : MonoBehaviour
{
    public GameObject[] trajectory;
    private GameObject target;

    public float damage;

    public float timeSlow;

    public GameObject Explosion;

    public float speed;
    public bool isGreen;

    /// <summary>
    /// Index of the waypoint being chased; target is set to trajectory[current] whenever this
    /// changes.
    /// </summary>
    int current = 0;

    void Start()
    {
        if (trajectory.Length > 0)
        {
            target = trajectory[current];
        }
        Destroy(gameObject, 2.5f);
    }

    void Update()
    {
        for(int a = 0;a < trajectory.Length;a++)
        {
            if (!trajectory[a])
            {
                Instantiate(Explosion, transform.position, Explosion.transform.rotation);
                Destroy(gameObject);
                return;
            }
        }

        if (trajectory[current]) {
            if (trajectory.Length > current)
            {
                if (current == 0 && trajectory.Length > 1)
                {
                    // The lerp factor is a tenth of speed, so with speed 20 the first waypoint
                    // closes 2 times deltaTime of its gap to the second each frame.
                    trajectory[current].transform.position = Vector3.Lerp(trajectory[current].transform.position, trajectory[current + 1].transform.position, speed * 0.1f * Time.deltaTime);
                }
                if (Vector3.Distance(target.transform.position, transform.position) <= 0.5f)
                {
                    if (current == trajectory.Length - 1)
                    {
                        Instantiate(Explosion, transform.position, trajectory[current].transform.rotation);
                        // Slow motion starts only when timeSlow is positive and the final waypoint
                        // has a SlowMotion component.
                        if (timeSlow > 0 && trajectory[current].GetComponent<SlowMotion>())
                            trajectory[current].GetComponent<SlowMotion>().StartSlow(timeSlow);
                        Hitter.Hit(trajectory[current], gameObject, damage);
                        Destroy(gameObject);
                        return;
                    }
                    else
                    {
                        current++;
                        target = trajectory[current];
                    }
                }
            }
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
        } else
        {
            Instantiate(Explosion, transform.position, Explosion.transform.rotation);
            Destroy(gameObject);
        }
    }
}
