/*
 * Spawns one arena wave. Each prefab in the wave pattern is created at a random spawn point after
 * a random delay of up to one second, marked with this spawner's team flag, and given a route of
 * the shared waypoints followed by this spawner's lane points. Awake fills the spawn points first,
 * then StartWave starts the coroutine.
 */
using UnityEngine;
using System.Collections;

public class ArenaRespoint : MonoBehaviour
{

    public GameObject Mob;
    public bool isGreen;
    float coolDown = 1f;

    public GameObject[] wayPoints;
    public InventoryMaster master;
    public Wave_pattern pattern;
    public ArenaController controller;
    public int InsCount;
    int Count;
    public int lineNum;
    public GameObject[] line;
    public bool End;
    public Transform Player,target;
    public GameObject[] instpoints;

    void Awake()
    {
        // Children become the spawn points; with no children, whatever instpoints was set to in
        // the inspector is kept.
        if (transform.childCount > 0)
        {
            instpoints = new GameObject[transform.childCount];
            for (int a = 0; a < transform.childCount; a++)
            {
                instpoints[a] = transform.GetChild(a).gameObject;
            }
        }
    }

    public void deathMob()
    {
    }

    

    public void StartWave()
    {
        Count = InsCount;
        StartCoroutine(StartedWave());
    }
    IEnumerator StartedWave()
    {
        
        for (int i = 0; i < pattern.mobs.Length; i++)
        {
            yield return new WaitForSeconds(Random.Range(0.000F,coolDown));
            GameObject clone = (GameObject)Instantiate(pattern.mobs[i], instpoints[Random.Range(0, instpoints.Length)].transform.position, Mob.transform.rotation);
            clone.GetComponent<Creep>().isGreen = isGreen;
            // The route is wayPoints then line: with 3 waypoints and 2 lane points, way[0..2] are
            // the waypoints and way[3], way[4] are line[0], line[1].
            GameObject[] way = new GameObject[line.Length + wayPoints.Length];
            for (int a = 0; a < wayPoints.Length; a++)
            {
                way[a] = wayPoints[a];
            }
            for (int a = wayPoints.Length; a < way.Length; a++)
            {
               
                way[a] = line[a - wayPoints.Length];
            }
            clone.GetComponent<Creep>().wayPoints = way;
        }
    }


    public void AskForEnd()
    {

    }
    // Update is called once per frame
    void Update()
    {
    }
}
