/*
 * Spawns mob prefabs at random child points, one every respCoolDown seconds, until mobs reaches
 * mobCount.
 */
using UnityEngine;
public class ResPoint : MonoBehaviour
{
    public GameObject mob;
    public Color giz;
    public InventoryMaster master;
    public GameObject[] points;
    public float respCoolDown;
    public int mobCount;
    public int mobs;
    private float timer;

    // Use this for initialization
    void Start ()
    {
        points = new GameObject[transform.childCount];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = transform.GetChild(i).gameObject;
        }
	}
    private void FixedUpdate()
    {
        // The timer starts at zero, so the first mob appears on the first physics step. With
        // cooldown 2 and mobCount 3, spawns land near 0, 2 and 4 seconds.
        if (mobs != mobCount)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                Instantiate(mob, points[Random.Range(0, points.Length)].transform.position, mob.transform.rotation);
                mobs++;
                timer = respCoolDown;
            }
        }

    }
}
