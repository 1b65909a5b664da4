/*
 * Runs a static tower that aims at one target inside its trigger sphere and fires arcing
 * projectiles on a cooldown. OnTriggerStay picks the target and OnTriggerExit clears it.
 * FixedUpdate rotates the turret and calls attac when the cooldown has run out. Open fills the
 * tower panel with one button for each upgrade in TowerUP, with each button holding that upgrade
 * tower.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaticTower : MonoBehaviour
{
    public AudioClip shotFx;
    public GameObject turet;
    public GameObject muzzle;
    public GameObject camera;
    public bool isGreen;
    public string tag;
    public Sprite img;
    public float xAngle;
    public float yAngle;
    public float range;
    GameObject mob;
    public GameObject projectile;
    public bool balistic;
    /// <summary>
    /// Every projectile is given this fixed speed.
    /// </summary>
    float projSpeed = 40;
    public float attacSpeed;
    public GameObject[] TowerUP;
    public float damage;
    public float slowTime;
    public GameObject towerPanel;
    public TowerButton button;

    public int price;

    /// <summary>
    /// Cooldown in seconds until the next shot; it is reset to attacSpeed after each call to attac.
    /// </summary>
    float time;
    public StaticTowerController controller;

    // Use this for initialization
    void Start()
    {
        // The trigger sphere's radius is set to range, so targets are detected only within that
        // distance.
        if (GetComponent<SphereCollider>())
        {
            GetComponent<SphereCollider>().radius = range;
        }
        // If there is no AudioSource, one is added together with a Musik component, so the
        // settings below always have a source to apply to.
        if (!GetComponent<AudioSource>())
        {
            gameObject.AddComponent<AudioSource>();
            gameObject.AddComponent<Musik>();
        }
        // Fully 3D sound with linear falloff that reaches silence at 50 units.
        GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;
        GetComponent<AudioSource>().spatialBlend = 1;
        GetComponent<AudioSource>().maxDistance = 50;
    }
    private void FixedUpdate()
    {

        Rotate();

        // The cooldown keeps falling while there is no target, so a tower that has been idle fires
        // as soon as it gets one.
        if (time <= 0)
        {
            if (mob)
            {
                attac();
                time = attacSpeed;
            }

        }
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the cooldown counts down
        // in seconds.
        time -= Time.deltaTime;
    }
    public void attac()
    {
        // Fires only when Hitter.IsGreen reports a side for the target that differs from this
        // tower's isGreen.
        if (Hitter.IsGreen(mob) != isGreen)
        {
            // Only ballistic towers spawn a projectile; for the others attac does nothing.
            if (balistic)
            {
                GameObject proj = Instantiate(projectile, muzzle.transform.position, muzzle.transform.rotation) as GameObject;
                proj.GetComponent<TowerProjectile>().trajectory = new GameObject[2];
                // The arc point is a child of the muzzle, raised and pushed forward by a quarter
                // of the distance to the target; at 20 units it sits at local (0, 5, 5).
                GameObject arcPoint = new GameObject();
                arcPoint.transform.parent = muzzle.transform;
                arcPoint.transform.localPosition = new Vector3(0, Vector3.Distance(mob.transform.position, muzzle.transform.position) * 0.25f, Vector3.Distance(mob.transform.position, muzzle.transform.position) * 0.25f);
                proj.GetComponent<TowerProjectile>().trajectory[0] = arcPoint;
                proj.GetComponent<TowerProjectile>().trajectory[1] = mob;
                // Damage is chosen at random between 70% of damage and damage + 1, so a damage of
                // 10 gives 7 to 11.
                proj.GetComponent<TowerProjectile>().damage = Random.Range(damage * 0.7f, damage + 1);
                proj.GetComponent<TowerProjectile>().speed = projSpeed;
                proj.GetComponent<TowerProjectile>().timeSlow = slowTime;
                proj.SetActive(true);
                // The arc point is removed after 10 seconds.
                Destroy(arcPoint, 10);
                if (shotFx)
                {
                    GetComponent<AudioSource>().PlayOneShot(shotFx);
                }
            }

        }

    }
    public void Rotate()
    {
        if (mob)
        {
            if (turet)
            {
                Vector3 dist = mob.transform.position - turet.transform.position;
                // Yaw in degrees from the horizontal offset, plus the yAngle offset, with the
                // turret's other angles kept.
                float angle = Mathf.Atan2(dist.x, dist.z) * 180 / Mathf.PI;

                turet.transform.eulerAngles = new Vector3(turet.transform.eulerAngles.x, (angle + yAngle), turet.transform.eulerAngles.z);
            }
            if (muzzle)
            {
                Vector3 dist = (mob.transform.position + new Vector3(0, 3, 0)) - muzzle.transform.position;
                float angle = -Mathf.Atan2(dist.y, dist.z) * 180 / Mathf.PI;
                // The muzzle looks at the target, then keeps only its local pitch, so it tilts
                // without turning sideways.
                muzzle.transform.LookAt(mob.transform.position, new Vector3(1, 0, 0));
                muzzle.transform.localEulerAngles = new Vector3(muzzle.transform.localEulerAngles.x, 0, 0);
            }
        }
    }
    private void OnTriggerStay(Collider col)
    {
        // A "mob", or an object with this tower's tag, becomes the target only when there is none,
        // so the first one found is kept.
        if (col.gameObject.tag.Equals("mob") || col.gameObject.tag.Equals(tag))
        {
            if (!mob)
            {
                mob = col.gameObject;
            }
        }
        // An opposing "emenem" replaces the current target on every stay event.
        if (col.gameObject.tag.Equals("emenem"))
        {
            if (col.gameObject.GetComponent<Character_Stat>().isGreen != isGreen)
            {
                mob = col.gameObject;
            }
        }
    }
    private void OnTriggerExit(Collider col)
    {
        // The target is cleared only when that same object leaves the sphere.
        if (col.gameObject.Equals(mob))
        {
            mob = null;
        }
    }
    public void Open()
    {
        // Runs only when the panel is closed, so reopening it does not duplicate the buttons.
        if (!towerPanel.active)
        {
            towerPanel.SetActive(true);
            // Only active children are destroyed, so inactive children are kept, including the
            // template if it is inactive.
            if (button.transform.parent.childCount > 1)
            {
                for (int i = 0; i < button.transform.parent.childCount; i++)
                {
                    if (button.transform.parent.GetChild(i).gameObject.active)
                    {
                        Destroy(button.transform.parent.GetChild(i).gameObject);
                    }
                }
            }
            // Each clone is put under the template's parent at unit scale, given one upgrade
            // tower, and shown with that tower's img sprite.
            for (int i = 0; i < TowerUP.Length; i++)
            {
                GameObject but = Instantiate(button.gameObject);

                but.transform.parent = button.transform.parent;
                but.transform.localScale = new Vector3(1, 1, 1);
                but.GetComponent<TowerButton>().Tower = TowerUP[i];
                but.SetActive(true);
                but.GetComponent<Button>().image.sprite = TowerUP[i].GetComponent<StaticTower>().img;
            }

        }
    }

}
