/*
 * Aims a tower's pivot and turret at one enemy in its trigger. On each cooldown it deals damage,
 * plays a sound and spawns arrow visuals. Targets come from OnTriggerEnter and are cleared by
 * OnTriggerExit.
 */
using UnityEngine;

public class TowerController : MonoBehaviour
{
    public GameObject pivot;
    public GameObject muzzle;
    public GameObject turet;
    public GameObject arrow;
    public GameObject animation;

    GameObject mob;
    public AudioClip muzl;
    public float speed;
    public float damage;
    float timer;
    public float plussAngle;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (mob)
        {
            Vector3 dist = mob.transform.position - pivot.transform.position;
            // The pivot's yaw works out to atan2(x, z) in degrees plus 90 plus plussAngle, so a
            // target straight along +z gives 90 + plussAngle.
            float angle = -Mathf.Atan2(dist.x, dist.z) * 180 / Mathf.PI;
            pivot.transform.localEulerAngles = new Vector3(0, -angle + 90 + plussAngle, 0);
            if (turet)
            {
                // The pitch is minus the elevation angle, so a target 1 unit up and 1 unit across
                // gives -45 degrees.
                angle = -Mathf.Atan2(dist.y, Mathf.Sqrt(dist.x * dist.x + dist.z * dist.z)) * 180 / Mathf.PI;
                turet.transform.localEulerAngles = new Vector3(angle, 0, 0);
            }
            if (timer <= 0)
            {
                if (mob.GetComponent<Character_Stat>())
                {
                    mob.GetComponent<Character_Stat>().Hit(damage, gameObject);
                }
                if (GetComponent<AudioSource>())
                {
                    GetComponent<AudioSource>().PlayOneShot(muzl);
                }

                // The cooldown is 5 / speed seconds, so a speed of 5 gives one shot per second;
                // with a speed of 0 the float division gives infinity, so no shot follows the
                // first.
                timer = 5 / speed;
                GameObject holder = Instantiate(animation);
                holder.GetComponent<ArrowAnimation>().strat = muzzle.transform.position;
                holder.GetComponent<ArrowAnimation>().end = mob.transform.position;
            Instantiate(arrow, muzzle.transform.position, transform.rotation);
               
            }
            // The cooldown falls only while there is a target.
            timer -= Time.deltaTime;
        }
    }
    private void OnTriggerEnter(Collider col)
    {
        // Only an "emenem" whose Character_Bot.isGreen is false is taken, and each new entry
        // replaces the current target.
        if (col.gameObject.tag.Equals("emenem") && !col.gameObject.GetComponent<Character_Bot>().isGreen)
        {
            mob = col.gameObject;
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.Equals(mob))
        {
            mob = null;
        }
    }
}
