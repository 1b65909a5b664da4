using UnityEngine;

/// <summary>
/// Holds a Camera reference and a flag. Start and Update do nothing.
/// </summary>
public class Vieboni : MonoBehaviour {
	public GameObject Camera;
	public bool viebnulsia;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
