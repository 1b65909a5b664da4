/*
 * Sets up a tower from its level by scaling its lifetime and damage, choosing which tower model to
 * activate and setting that model's firing speed. Towers that are not static then count down their
 * lifetime, explode and destroy themselves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tower : MonoBehaviour
{
    public GameObject[] towers;
    public int level;
    public int levelRange;
    public float time;
    public float Damage;
    public Slider timer;
    public GameObject explosion;
    GameObject mainTower;
    public bool staticTow;

    // Use this for initialization
    void Start()
    {
        float lifetime = time;
        // Lifetime grows by 1.2 to the power of level, so a time of 10 at level 2 becomes 14.4.
        for (int i = 0; i < level; i++)
        {
            lifetime *= 1.2f;
        }
        time = lifetime;
        int last = towers.Length - 1;
        // Chooses the highest index whose index times levelRange is at most level; with 3 models,
        // a levelRange of 5 and level 7, index 2 needs 10 and fails, so index 1 is chosen.
        for (int i = 0; i < towers.Length; i++)
        {
            if ((last - i) * levelRange <= level)
            {
                mainTower = towers[last - i];
                break;
            }
        }
        if (timer)
        {
            timer.maxValue = time;
            timer.value = time;
        }
        mainTower.SetActive(true);
        // Speed equals the level, capped at 15.
        if (level <= 15)
        {
            mainTower.GetComponent<TowerController>().speed = level;
        }
        else mainTower.GetComponent<TowerController>().speed = 15;
        float scaledDamage = Damage;
        for (int i = 0; i < level; i++)
        {
            scaledDamage *= 1.2f;
        }
        mainTower.GetComponent<TowerController>().damage = scaledDamage;
    }
    private void FixedUpdate()
    {
        // Static towers never count down and never explode.
        if (!staticTow)
        {
            timer.value = time;
            time -= Time.deltaTime;
            if (time <= 0)
            {
                Instantiate(explosion, transform.position, transform.rotation);
                Destroy(gameObject);
            }

        }
    }
}
