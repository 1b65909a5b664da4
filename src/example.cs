using UnityEngine;

public class example : MonoBehaviour
{	
	// This fucntion set the color of the object that has this compenent to the standard color red
	// When the object or this component is created.
	void Awake()
	{
		// Using material gives this renderer its own copy, leaving shared material unchanged.
		GetComponent<Renderer>().material.color = Color.red;
	}
	
}
