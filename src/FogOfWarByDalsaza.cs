/*
 * Each frame passes the camera position and each tracked object's position to this renderer's
 * material, together with a count. For example, two objects fill positions1 and positions2, and
 * count is 3.
 */
using UnityEngine;
using System.Collections.Generic;

public class FogOfWarByDalsaza : MonoBehaviour {

	public Transform player;
	public List<Transform> objects;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		ClearList();
		GetComponent<Renderer>().material.SetVector("positions0", Camera.main.transform.position);
		for (int i = 0; i < objects.Count; i++) {
				GetComponent<Renderer>().material.SetVector("positions" + (i+1).ToString(), objects[i].transform.position);
		}
		GetComponent<Renderer>().material.SetFloat("count", objects.Count + 1);
	}

	void ClearList()
	{
		for (int  i= objects.Count - 1; i >= 0; i--) {
			// Walks backward so removals keep the remaining indices valid; Unity objects compare
			// equal to false once destroyed.
			if (objects[i]==false||objects[i]==null)	{objects.RemoveAt(i);}
		}
	}
}
