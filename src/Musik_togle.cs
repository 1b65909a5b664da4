using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it changes nothing.
/// </summary>
public class Musik_togle : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}
}
