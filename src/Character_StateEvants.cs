/*
 * Drives one character's movement and combat through a NavMeshAgent and the Animator's integer
 * "state" parameter (0 stop, 1 move, 21 to 23 attack). move and Stop set the state string and
 * steer the agent. AutoAttack starts one autoAttack coroutine, which loops while the public attack
 * flag stays true. Each pass picks attackTarget, or else the first entry of persons, chases it
 * until it is within stat.st.range, and then plays an attack every stat.st.attackSpeed seconds.
 * Trigger enter and exit fill and empty persons, and ClearList prunes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Character_StateEvants : MonoBehaviour
{

    public string state;
    private NavMeshAgent agent;
    private Character_AnimEvents animEv;
    private Animator animator;
    private Character_Stat stat;
    public Vector3 target;
    public bool attack;
    private GameObject attackTarget;
    /// <summary>
    /// Guards autoAttack so that only one copy runs; calling AutoAttack while it runs only swaps
    /// attackTarget.
    /// </summary>
    private bool started;
    public List<GameObject> persons = new List<GameObject>();
    private NavMeshPath path;

    private void Start()
    {
        stat = GetComponent<Character_Stat>();
        agent = GetComponent<NavMeshAgent>();
        animator = stat.animator;

        animEv = animator.GetComponent<Character_AnimEvents>();
    }
    public void Attack()
    {
        // The int overload of Random.Range excludes its maximum, so this picks 21, 22 or 23.
        animator.SetInteger("state", UnityEngine.Random.Range(21, 23 + 1));
    }
    public void move(Vector3 destination)
    {
        state = CharStates.move;
        animator.SetInteger("state", 1);
        if (agent.enabled)
        {
            path = new NavMeshPath();
            agent.CalculatePath(destination, path);
            agent.SetPath(path);
            agent.Move(new Vector3(0,0,0));
            agent.Resume();
        }
    }
    public void Stop()
    {
        state = CharStates.stop;
        animator.SetInteger("state", 0);
        if (agent.enabled)
        {
            agent.Stop();
        }
    }
    public void AutoAttack(GameObject victim)
    {
        attackTarget = victim;
        if (!started)
        StartCoroutine(autoAttack());
    }
    private IEnumerator autoAttack()
    {
        started = true;
        // Position where the loop began. The character chases only while it is under 100 units
        // from here; once it is in range, or 100 or more units away, the else branch attacks
        // instead of moving.
        Vector3 positon = transform.position;
        while (attack)
        {
            
            ClearList();
            GameObject mob;
            if (attackTarget)
            {
                mob = attackTarget;
            }else if (persons.Count > 0)
            {
                mob = persons[0];
            }
            else
            {
                mob = null;
            }

            if (!mob)
            {
                
                Stop();
                // Waiting Time.deltaTime seconds polls again about one frame later.
                yield return new WaitForSeconds(Time.deltaTime);
            }
            else
            {
                target = mob.transform.position;
                for (int i = 0; i < stat.characterSpels.Length; i++)
                {
                    stat.characterSpels[i].GetComponent<Spel_stat>().target = mob;
                }

                if (stat.st.range < Vector3.Distance(mob.transform.position, transform.position) && Vector3.Distance(transform.position, positon) < 100)
                {
                    move(mob.transform.position);               
                    yield return new WaitForSeconds(Time.deltaTime);
                }
                else
                {
                    animEv.attacetd = mob;
                    Attack();
                    yield return new WaitForSeconds(stat.st.attackSpeed);
                }
            }
        }
        // Reached once attack is set false; resetting started lets the next AutoAttack begin a
        // fresh loop.
        agent.stoppingDistance = 0.1f;
        started = false;
    }
    /// <summary>
    /// Drops destroyed entries and Character_Stat holders beyond range plus trigger radius plus 2.
    /// The index steps back after each RemoveAt, so the element that slides in is checked too.
    /// </summary>
    private void ClearList()
    {
        for (int a = 0; a<persons.Count; a++)
        {
            if (persons[a] == null || !persons[a])
            {
                persons.RemoveAt(a--);
            }else if (persons[a].GetComponent<Character_Stat>() && Vector3.Distance(transform.position, persons[a].transform.position) > stat.st.range + GetComponent<SphereCollider>().radius + 2)
            {
                persons.RemoveAt(a--);
            }
        }
    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag.Equals("mob") || col.tag.Equals("emenem"))
        {
            // Only objects whose Hitter.IsGreen value differs from this character's isGreen are
            // tracked.
            if (Hitter.IsGreen(col.gameObject) != stat.isGreen)
            {
                persons.Add(col.gameObject);
                ClearList();
            }
        }
    }
    private void OnTriggerExit(Collider col)
    {
        persons.Remove(col.gameObject);
    }
}
