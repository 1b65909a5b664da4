/*
 * Draws a line from strat to end, shrinks both widths every frame, and destroys the object once
 * either width reaches zero.
 */
using UnityEngine;

public class ArrowAnimation : MonoBehaviour {

    public Vector3 strat, end;

    public float startSize,endSize,speed;

	// Use this for initialization
	void Start () {

        if (GetComponent<LineRenderer>())
        {
            GetComponent<LineRenderer>().SetPosition(0, strat);
            GetComponent<LineRenderer>().SetPosition(1, end);
        }
	
	}
	
	// Update is called once per frame
	void Update () {
        if (GetComponent<LineRenderer>())
        {
            // Lerping toward -0.1 rather than 0 lets the widths actually pass zero so the destroy
            // check fires; speed is a per-frame fraction, not scaled by time.
            startSize = Mathf.Lerp(startSize, -0.1f, speed);
            endSize = Mathf.Lerp(endSize, -0.1f, speed);
            GetComponent<LineRenderer>().SetWidth(startSize, endSize);
        }
        if (startSize <= 0 || endSize <= 0)
        {
            Destroy(gameObject);
        }
	}
}
