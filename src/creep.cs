/*
 * Creep AI with nav-mesh movement, waypoints, attacks and death rewards. Each frame, mobAi walks
 * the waypoint list or a temporary detour point while persons is empty. Otherwise it runs
 * AttackNow until the list empties, then resumes at the nearest waypoint. Trigger entries fill
 * persons, and ClearList drops destroyed or distant entries. Hit lowers hp and the floating bar;
 * Death rewards an other-side Character_Stat killer, raises the static onDeath event and destroys
 * the creep.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Creep : MonoBehaviour {

    /// <summary>
    /// Subscribers to onDeath receive the killer, or null, and the dying creep.
    /// </summary>
    public delegate void MethodDeath(GameObject killer, GameObject hu);
    public static event MethodDeath onDeath;
    /// <summary>
    /// Holds the last target a move was issued for, so mobAi calls move only when the target
    /// changes.
    /// </summary>
    GameObject lostTarget;
    /// <summary>
    /// Enemies currently engaged; AttackNow always works on element 0.
    /// </summary>
    public List<GameObject> persons = new List<GameObject>();
    public bool isGreen;
    public SpriteRenderer icon;
    public GameObject statFly;
    public GameObject deathFx;
    GameObject killer;
    [System.Serializable]
    public class Statistic
    {
        public float hp;
        public float maxHp;
        public float moveSpeed;
        public float attackSpeed;
        public float range;
        public float damage;


    }
    public Statistic stat;
    public GameObject[] wayPoints;
	public GameObject target;
    public Animator animator;
    GameObject detourPoint;
    GameObject hpBar;
    public Character_AnimEvents Ev;
    NavMeshAgent agent;



    public bool attack = false;

    // Use this for initialization
    void Start()
    {

        // No marker yet, so the first real target always differs from lostTarget and a move is
        // issued.
        lostTarget = null;
        agent = GetComponent<NavMeshAgent>();

        agent.speed = stat.moveSpeed;
        agent.enabled = true;

        // maxHp is overwritten with the starting hp, which the death rewards are based on.
        stat.maxHp = stat.hp;
        GetComponent<Rigidbody>().isKinematic = true;

        Ev = animator.gameObject.GetComponent<Character_AnimEvents>();

        if (isGreen) {

            icon.color = Color.green;
            // Green creeps go to layer 2, Unity's built-in Ignore Raycast layer.
            gameObject.layer = 2;
        } else {
            icon.color = Color.red;
        }


        if (statFly)
        {
            hpBar = Instantiate(statFly, transform.position, transform.rotation) as GameObject;
            hpBar.GetComponent<Stat_fly>().hpBar.maxValue = stat.hp;
            hpBar.GetComponent<Stat_fly>().hpBar.value = stat.hp;
            hpBar.GetComponent<Stat_fly>().hight = 4;
            hpBar.GetComponent<Stat_fly>().Target = this.gameObject;
            if (isGreen)
            {
                hpBar.GetComponent<Stat_fly>().hpBar.fillRect.GetComponent<Image>().color = Color.green;
            }
            else
            {
                hpBar.GetComponent<Stat_fly>().hpBar.fillRect.GetComponent<Image>().color = Color.red;
            }
        }

    }

    // Update is called once per frame
    void Update()
    {

            mobAi();

    }

    void MobAt_2()
    {



    }
  public  void Hit(float damage, GameObject Kill)
    {
        // A creep already at zero ignores further hits, so Death runs once.
        if (stat.hp <= 0) return;
        stat.hp -= damage;
        killer = Kill;

        if (hpBar)
        {
            hpBar.GetComponent<Stat_fly>().hpBar.value = stat.hp;
        }


        if (stat.hp <= 0)
        {
            Death();
        }

    }

    public void Death()
    {


        if (killer) { 

            if (killer.GetComponent<Character_Stat>() && killer.GetComponent<Character_Stat>().isGreen !=  isGreen)
            {
                // Money is 20 to 40% of maxHp and xp 50 to 100%: with maxHp 200, money falls from
                // 40 to 80 and xp from 100 to 200, truncated.
                int money = (int)Random.Range(((stat.maxHp / 100) * 20), ((stat.maxHp / 100) * 40));
                killer.GetComponent<Character_Stat>().AddXp((int)Random.Range(stat.maxHp * 0.5f, stat.maxHp));
                killer.GetComponent<Character_Stat>().AddMoney(money);
                killer.GetComponent<Character_Stat>().matchStatistic.MobsKill += 1;
            }
            // onDeath is raised for every death, with the killer even when it earned no reward.
            onDeath(killer, this.gameObject);
        } else
        {
            onDeath(null, this.gameObject);
        }

        

        if (deathFx) {
            GameObject fx = Instantiate(deathFx, transform.position, transform.rotation) as GameObject;
            Destroy(fx, 2f);
        }
        Destroy(this.gameObject);
    }

    public void mobAi()
    {
        if (persons.Count == 0)
        {
            // Within 2 units of the detour point, the detour ends: the point is destroyed and
            // target cleared, so the next frame picks a waypoint.
            if (detourPoint && Vector3.Distance(transform.position, detourPoint.transform.position) <= 2)
            {
                Destroy(detourPoint);
                target = null;
                return;
            }

            if (!target)
            {
                // The first non-null entry is next, and reached waypoints are nulled, so the array
                // is consumed front to back.
                for (int i = 0; i < wayPoints.Length; i++) {

                    if (wayPoints[i])
                    {
                        target = wayPoints[i];
                        break;
                    }
                }

                if (target){
                    move(target.transform.position);
                }
            }

            if (!target)
            {
                return;
            }

            // A "point" target counts as reached within 10 units; it is removed from the array and
            // the frame ends.
            if (target.tag.Equals("point") && Vector3.Distance(transform.position, target.transform.position) <= 10)
            {
                for (int i = 0; i < this.wayPoints.Length; i++)
                {
					if (this.wayPoints[i] == null)
						continue;
                    if (this.wayPoints[i].Equals(target))
                    {

                        target = null;
                        wayPoints[i] = null;
                        break;
                    }

                }
                return;
            }

            // Any other target, such as a detour point, gets a move only when it differs from the
            // last one.
            if (!target.Equals(lostTarget))
            {
                lostTarget = target;
                move(target.transform.position);
            }
        }

        else
        {
            AutoAttack();
        }



    }

    /// <summary>
    /// Places a temporary detour point 4 units ahead and 4 units to the side away from obstacle; it
    /// is removed after 5 s.
    /// </summary>
    public void Obstacl(GameObject obstacle)
    {
        if (!detourPoint)
        {
            GameObject point = new GameObject();
            point.transform.parent = transform;

            GameObject sideMarker = new GameObject();
            sideMarker.transform.position = obstacle.transform.position;
            sideMarker.transform.parent = transform;

            // The obstacle's local x in creep space gives its side: at x ≤ 0 the point goes to
            // local (4, 0, 4), otherwise to (-4, 0, 4).
            if (sideMarker.transform.localPosition.x <= 0)
            {
                point.transform.localPosition = new Vector3(4, 0, 4);
            }
            else
            {
                point.transform.localPosition = new Vector3(-4, 0, 4);
            }
            // Reparenting keeps the point's world position, so it stays put while the creep moves.
            point.transform.parent = transform.parent;

            target = point;
            detourPoint = point;
            Destroy(sideMarker);
            Destroy(point, 5);
        }
    }

    public void CLearWayPoint()
    {
        GameObject closetWP = new GameObject();
        // The first non-null waypoint replaces the empty starting object, which is destroyed.
        for (int i = 0; i < wayPoints.Length; i++)
        {
	
            if (wayPoints [i]) {
				Destroy(closetWP);
				closetWP = wayPoints[i];
				break;
			} 
        }
        for (int i = 0; i < wayPoints.Length; i++)
        {
			
            if (wayPoints[i] != null && Vector3.Distance(wayPoints[i].transform.position, transform.position) < Vector3.Distance(closetWP.transform.position, transform.position))
            {
                closetWP = wayPoints[i];
            }
         }

        // Waypoints before the nearest one are nulled and later ones are kept, so the creep skips
        // points it passed while fighting.
        for (int i = 0; i < wayPoints.Length; i++)
        {
			if (!wayPoints[i])
				continue;
            if (wayPoints[i].Equals(closetWP))
            {
                break;
            }
            else
            {
                wayPoints[i] = null;
            }
        }
        target = closetWP; 
        if (target)
        {
            move(target.transform.position);
        }
    }


    public void AutoAttack()
    {
        // The flag keeps a second AttackNow from starting while one runs; AttackNow clears it when
        // persons empties.
        if (!attack)
        {              
            attack = true;
            StartCoroutine(AttackNow());
        }
    }
    IEnumerator AttackNow()
    {
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        while (attack)
        {


            // The list is pruned before every step, so a target that died or wandered off is
            // dropped first.
            ClearList();

            if (persons.Count == 0)
            {
                attack = false;
                break;
            }

            if(persons[0].gameObject == null)
            {
                ClearList();
                attack = false;
                yield return new WaitForSeconds(Time.deltaTime);
            }else 



            if (stat.range < Vector3.Distance(persons[0].transform.position, transform.position))
            {
                move(persons[0].transform.position);
                yield return new WaitForSeconds(Time.deltaTime);
            }
            else
            {
                Ev.attacetd = persons[0];
                Attack();
                // The wait is 60 / attackSpeed seconds: attackSpeed 30 gives one attack every 2 s.
                yield return new WaitForSeconds(60 / stat.attackSpeed);

            }

        }

        // After the fight, physics is re-enabled and the route resumes at the nearest waypoint.
        gameObject.GetComponent<Rigidbody>().isKinematic = false;

		CLearWayPoint();
    }
    public void Attack()
    {
        // The integer Random.Range excludes its maximum, so state is 21, 22 or 23.
        animator.SetInteger("state", Random.Range(21, 24));
    }
    public void move(Vector3 destination)
    {
        animator.SetInteger("state", 1);
        // With the agent disabled, for example during a stun, only the animation state changes.
        if (agent.enabled)
        {
            GetComponent<NavMeshAgent>().destination = destination;
            GetComponent<NavMeshAgent>().Resume();
        }
    }

    public void Stop()
    {
        animator.SetInteger("state", 0);
        if (agent.enabled)
        {
            agent.Stop();
        }
    }

    void ClearList()
    {
        for (int i = 0; i < persons.Count; i++)
        {

            if (persons[i] == null || !persons[i]) {
                persons.RemoveAt(i);
                i--;
            } else if ((Vector3.Distance (transform.position, persons [i].transform.position) > stat.range + (gameObject.GetComponent<SphereCollider> ().radius + 2))) {

                persons.RemoveAt (i);
                i--;
            }
        }
    }
  
  
    void OnTriggerEnter(Collider col)
    {
        if (col.tag.Equals("mob") || col.tag.Equals("emenem") || col.tag.Equals("destroit"))
        {
            // Only other-side objects are added, once each.
            if (Hitter.IsGreen(col.gameObject) != isGreen && !persons.Contains(col.gameObject))
            {
                persons.Add(col.gameObject);
                ClearList();
            }
        }
    }

    void OnTriggerExit(Collider col)
    {

        // Leaving the trigger removes the object whatever its tag.
        persons.Remove(col.gameObject);
    }

    void OnCollisionEnter(Collision col)
    {
        if (!attack)
        {
            if (!col.gameObject.tag.Equals("emenem") && !col.gameObject.tag.Equals("destroit"))
            {

                if (col.gameObject.tag.Equals("mob"))
                {


                }
            }

        }
    }
}
