/*
 * While the character lives, Update runs each frame: it stops movement on arrival, places the
 * allotment marker on the first spell's target, and runs Control. Control turns left-button input
 * into orders for Character_StateEvants. A short click on the ground moves there, and a short
 * click near an enemy also starts auto attack on it. Holding 1.5 seconds or more steers the
 * character under the cursor, and releasing stops it; releasing over the map moves to the matching
 * world point. Orders spawn a cursor sprite, green for a reachable point and red otherwise.
 * AddMoney, hooked to Creep.onDeath, pays gold and experience for kills.
 */
using UnityEngine;
using UnityEngine.UI;


public class Character_controller : MonoBehaviour
{
    public GameObject moneyAddetEffect;
    private Character_Stat stat;
    private Character_StateEvants states;
    public GameObject cursor;
    public GameObject cursorSword;
    public GameObject allotment;
    private Vector3 target;
    /// <summary>
    /// Tells whether the pointer is blocked, whether it is over the map, and which world point the
    /// map gives.
    /// </summary>
    public RaycastRayBlocer r;
    /// <summary>
    /// Seconds the left button has been held in the current press; 1.5 separates a click from a
    /// hold.
    /// </summary>
    float timeInput;
    /// <summary>
    /// Distance within which a kill made by another object still rewards this character.
    /// </summary>
    float moneyRange = 15;

    void Start()
    {
        states = GetComponent<Character_StateEvants>();
        stat = GetComponent<Character_Stat>();

        // Unsubscribed in OnDestroy with the same handler, so destroyed characters stop receiving
        // creep deaths.
        Creep.onDeath += GetComponent<Character_controller>().AddMoney;
    }
    public void Control()
    {
        if (!r.IsBloced(Input.mousePosition))
        {

            

            if (Input.GetMouseButton(0))
            {
                
                timeInput += Time.deltaTime;
                // Only after 1.5 seconds of holding, and not over the map, does the character
                // follow the cursor. This repeats every frame of the hold and issues a new move
                // each time.
                if (!r.IsMap() && timeInput >= 1.5f)
                {
                    RaycastHit hit;
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit))
                    {
                        // With the agent disabled, the click only shows a red cursor, and the
                        // return leaves Control for this frame.
                        if (!GetComponent<NavMeshAgent>().enabled)
                        {
                            GameObject curs = Instantiate(cursor, hit.point, cursor.transform.rotation) as GameObject;
                            // Lifts the sprite 0.1 above the hit point so that it draws above the
                            // ground.
                            curs.transform.position = curs.transform.position + new Vector3(0, 0.1f, 0);
                            curs.GetComponent<SpriteRenderer>().color = Color.red;
                            return;
                        }

                        if (hit.collider.tag.Equals("map"))
                        {
                            NavMeshPath path = new NavMeshPath();
                            GetComponent<NavMeshAgent>().CalculatePath(hit.point, path);                            
                            // Moves only to points the navmesh fully reaches; a partial or invalid
                            // path is ignored during a hold.
                            if (path.status == NavMeshPathStatus.PathComplete)
                            {
                            
                                // Clearing attack ends any running auto-attack loop at its next
                                // check.
                                states.attack = false;
                                
                                states.move(hit.point);
                                target = hit.point;
                            }

                        }
                    }
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                if (r.IsMap())
                {
                    RaycastHit hit;
                    // The map gives only x and z, so the ray starts at height 0 and points down to
                    // find the ground below.
                    Ray ray2 = new Ray(new Vector3(r.GetMapSpace().x, 0, r.GetMapSpace().z), Vector3.down);                    
                    if (Physics.Raycast(ray2, out hit))
                    {
                        if (!GetComponent<NavMeshAgent>().enabled)
                        {
                            GameObject curs = Instantiate(cursor, hit.point, cursor.transform.rotation) as GameObject;
                            curs.transform.position = curs.transform.position + new Vector3(0, 0.1f, 0);
                            curs.GetComponent<SpriteRenderer>().color = Color.red;
                            return;
                        }

                        if (hit.collider.tag.Equals("map"))
                        {
                            NavMeshPath path = new NavMeshPath();
                            GetComponent<NavMeshAgent>().CalculatePath(hit.point, path);
                            if (path.status == NavMeshPathStatus.PathComplete)
                            {
                                states.attack = false;
                                states.move(hit.point);
                                GameObject curs = Instantiate(cursor, hit.point, cursor.transform.rotation) as GameObject;
                                curs.GetComponent<SpriteRenderer>().color = Color.green;
                                target = hit.point;
                                curs.transform.position = curs.transform.position + new Vector3(0, 0.1f, 0);
                            }
                            else
                            {
                                GameObject curs = Instantiate(cursor, hit.point, cursor.transform.rotation) as GameObject;
                                curs.transform.position = curs.transform.position + new Vector3(0, 0.1f, 0);
                                curs.GetComponent<SpriteRenderer>().color = Color.red;
                                
                            }
                        }
                    }
                    // Reset so that the next press times from zero.
                    timeInput = 0;
                }
                else
                {

                    // A release before the 1.5 second mark is a click; a longer hold ends in the
                    // else branch with Stop.
                    if (timeInput < 1.5f)
                    {
                        RaycastHit hit;
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        if (Physics.Raycast(ray, out hit))
                        {
                            if (hit.collider.tag.Equals("map"))
                            {
                                NavMeshPath path = new NavMeshPath();
                                GetComponent<NavMeshAgent>().CalculatePath(hit.point, path);
                                if (path.status == NavMeshPathStatus.PathComplete)
                                {
                                    GameObject curs = Instantiate(cursor, hit.point, cursor.transform.rotation) as GameObject;
                                    curs.GetComponent<SpriteRenderer>().color = Color.green;
                                    curs.transform.position = curs.transform.position + new Vector3(0, 0.1f, 0);
                                    states.move(hit.point);
                                    target = hit.point;
                                    states.attack = false;
                                }
                                else
                                {
                                    GameObject curs = Instantiate(cursor, hit.point, cursor.transform.rotation) as GameObject;
                                    curs.GetComponent<SpriteRenderer>().color = Color.red;
                                    curs.transform.position = curs.transform.position + new Vector3(0, 0.1f, 0);
                                }
                            }

                            // Runs whether or not the ground move above happened, so a click on
                            // the ground next to an enemy also starts an attack on it.
                            GameObject  targ = SearchTarget(hit.point);
                            if (targ)
                            {
                                // Clicking on this character itself returns without ordering
                                // anything more.
                                if (targ.Equals(gameObject))
                                {
                                    return;
                                }
                                states.attack = false;
                                GameObject curs = Instantiate(cursorSword, hit.point, cursor.transform.rotation) as GameObject;
                                curs.GetComponent<SpriteRenderer>().color = Color.red;
                                curs.transform.position = curs.transform.position + new Vector3(0, 0.1f, 0);
                                states.attack = true;

                                // If the attack loop is already running, this only swaps its
                                // target.
                                states.AutoAttack(targ);



                                // Points each entry of stat.characterSpels at the new target as
                                // well; Update reads the first entry to place the allotment
                                // marker.
                                for (int i = 0; i < stat.characterSpels.Length; i++)
                                {
                                    stat.characterSpels[i].GetComponent<Spel_stat>().target = targ;
                                }

                            }
                        }
                    }
                    else
                    {
                        states.Stop();
                    }
                    timeInput = 0;
                }
            }
        }
    }
    GameObject SearchTarget(Vector3 point)
    {


        // Colliders within 3 units of the click are bubble-sorted nearest first, so the first
        // match below is the closest one; with no match the result is null.
        Collider[] cols = Physics.OverlapSphere(point, 3);
        for (int i = 0; i < cols.Length - 1; i++)
        {
            for (int j = 0; j < cols.Length - i - 1; j++)
            {
                if (Vector3.Distance(cols[j].transform.position, point) > Vector3.Distance(cols[j + 1].transform.position, point))
                {
                    Collider n = cols[j];
                    cols[j] = cols[j + 1];
                    cols[j + 1] = n;
                }
            }
        }

        for (int i = 0; i < cols.Length; i++)
        {
            // Accepts the tags "mob", "emenem" and "destroit", but only on the other side by
            // Hitter.IsGreen.
            if (cols[i].tag.Equals("mob") || cols[i].tag.Equals("emenem") || cols[i].tag.Equals("destroit"))
            {

                if (Hitter.IsGreen(cols[i].gameObject) != stat.isGreen)
                {
                    return cols[i].gameObject;
                }
            }
                
        }
        
        return null;
    }
    public void AddMoney(GameObject killer, GameObject hu)
    {
        // Reward when this character made the kill. A creep with maxHp 500 gives gold from 100 to
        // 200 and experience from 250 to 500, each cast to int.
        if (killer.Equals(gameObject))
        {
            if (hu.GetComponent<Creep>())
            {
                int gold = (int)Random.Range(hu.GetComponent<Creep>().stat.maxHp / 100 * 20, hu.GetComponent<Creep>().stat.maxHp / 100 * 40f);
                GetComponent<Character_Stat>().AddXp((int)Random.Range(hu.GetComponent<Creep>().stat.maxHp*0.5f, hu.GetComponent<Creep>().stat.maxHp*1));
                GetComponent<Character_Stat>().AddMoney(gold);
                GetComponent<Character_Stat>().matchStatistic.MobsKill += 1;
                Instantiate(moneyAddetEffect, hu.transform.position, moneyAddetEffect.transform.rotation);
            }
        }
        else
        {
            // When another object made the kill, this character still gains if the victim lay
            // within moneyRange and on the other side. It gets full experience but a third of the
            // gold, with int division turning 150 into 50. Both branches add one to MobsKill.
            if (Vector3.Distance(transform.position, hu.transform.position) <= moneyRange && Hitter.IsGreen(hu) != stat.isGreen)
            {
                int gold = (int)Random.Range(hu.GetComponent<Creep>().stat.maxHp / 100 * 20, hu.GetComponent<Creep>().stat.maxHp / 100 * 40f) / 3;
                GetComponent<Character_Stat>().AddXp((int)Random.Range(hu.GetComponent<Creep>().stat.maxHp * 0.5f, hu.GetComponent<Creep>().stat.maxHp * 1));
                GetComponent<Character_Stat>().AddMoney(gold);
                GetComponent<Character_Stat>().matchStatistic.MobsKill += 1;
                Instantiate(moneyAddetEffect, hu.transform.position, moneyAddetEffect.transform.rotation);
            }
        }
    }
    void Update()
    {
        
        if (!stat.death)
        {





            if (!states.attack)
            {

                // Without an attack order, the character stops within 2 units of the last point
                // Control sent it to.
                if (Vector3.Distance(transform.position, target) <= 2)
                {
                    states.Stop();
                }
            }
            else if (states.state.Equals(CharStates.move))
            {
                // While chasing in attack mode, it stops once within attack range plus one unit of
                // the position the attack loop last recorded.
                if (Vector3.Distance(transform.position, states.target) <= stat.st.range + 1)
                {
                    states.Stop();
                }
            }

            if(stat.characterSpels.Length > 0)
            {

                if (stat.characterSpels[0].GetComponent<Spel_stat>().target)
                {
                    Vector3 p = stat.characterSpels[0].GetComponent<Spel_stat>().target.transform.position;                    
                    Vector3 s = stat.characterSpels[0].GetComponent<Spel_stat>().target.transform.localScale;                    
                    // The marker sits 0.1 above the target and copies its scale.
                    allotment.transform.position = p + new Vector3(0, 0.1f, 0);
                    allotment.transform.localScale = s;
                }
                else
                {
                    // Without a target, the marker is moved under this object's parent and placed
                    // at the world origin.
                    allotment.transform.parent = transform.parent;
                    allotment.transform.position = new Vector3(0,0,0);
                }
            }
            




            Control();
        }
    }
    void OnDestroy()
    {
        Creep.onDeath -= GetComponent<Character_controller>().AddMoney;
    }
}
