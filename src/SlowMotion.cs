using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SlowMotion : MonoBehaviour
{
    public float speed;
    bool slowed;
    // Use this for initialization
    void Start()
    {
        speed = GetComponent<NavMeshAgent>().speed;
    }
    public IEnumerator  Slow (float time)
    {
        // slowed stops repeated slows from halving the speed again while one is already running.
        if (!slowed)
        {
            speed = GetComponent<NavMeshAgent>().speed;
            GetComponent<NavMeshAgent>().speed = GetComponent<NavMeshAgent>().speed / 2;
            slowed = true;
        }
        yield return new WaitForSeconds(time);
        GetComponent<NavMeshAgent>().speed = speed;
        slowed = false;
    }
    public void StartSlow (float time) 
    {   if(!slowed) StartCoroutine(Slow(time));
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
