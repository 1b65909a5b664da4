/*
 * Puts a button on cooldown. Use disables it and runs a coroutine that drains the fill image each
 * frame and re-enables the button when the time runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SpalButton : MonoBehaviour {
    public Image fill;
    public float spalcoolDown;
    private float losttime;
    private bool start;
	// Use this for initialization
	void Start () {
        losttime = spalcoolDown;
	}
    IEnumerator CoolDown(float time)
    {
        float t = 0;
        while(true)
        {
            // Each step is one frame and counts that frame's time.
            yield return null;
            t += Time.deltaTime;
            losttime = time - t;
            // Fill falls linearly from 1 to 0: with time 4 and t 1 it is 0.75.
            fill.fillAmount = 1 - 1.0f / time * t;
            if(t >= time)
            {
                GetComponent<Button>().interactable = true;
                
                break;
            }
        }
    }
    public void Use()
    {
        if (gameObject.active)
        {
            StartCoroutine(CoolDown(spalcoolDown));
            GetComponent<Button>().interactable = false;
        }
    }
	void OnEnable ()
    {
        // The first enable only sets the flag; later re-enables restart the cooldown.
        if (start)
        {
            Use();
        }
        start = true;
    }
    void Update () {
    }
}
