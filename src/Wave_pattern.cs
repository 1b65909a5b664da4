using UnityEngine;

/// <summary>
/// Holds only the mobs list for a wave.
/// </summary>
public class Wave_pattern : MonoBehaviour {
    public GameObject[] mobs;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
