using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SlowMotion : MonoBehaviour
{
    public float speed;
    bool b;
    // Use this for initialization
    void Start()
    {
        speed = GetComponent<NavMeshAgent>().speed;
    }
    public IEnumerator  Slow (float time)
    {
        // b stops repeated slows from halving the speed again while one is already running.
        if (!b)
        {
            speed = GetComponent<NavMeshAgent>().speed;
            GetComponent<NavMeshAgent>().speed = GetComponent<NavMeshAgent>().speed / 2;
            b = true;
        }
        yield return new WaitForSeconds(time);
        GetComponent<NavMeshAgent>().speed = speed;
        b = false;
    }
    public void StartSlow (float time) 
    {   if(!b) StartCoroutine(Slow(time));
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
