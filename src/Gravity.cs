using UnityEngine;

public class Gravity : MonoBehaviour {
    public float Sv_gravity;
    public float hight;
    private RaycastHit hit;
	// Use this for initialization
	void Start () {
		
	}


	// Update is called once per frame
	void Update () {
        if (Physics.Raycast(transform.position - new Vector3(0, 0.1f, 0) ,- Vector3.up, out hit))
        {
            // Overwrites the whole velocity, so sideways motion stops while ground is farther than
            // hight; with no ground hit there is no pull.
            if(Vector3.Distance(hit.point,transform.position) > hight)
            GetComponent<Rigidbody>().velocity = -Vector3.up * Sv_gravity;
        }
	}
}
