/*
 * An empty MonoBehaviour; its Start and Update do nothing.
 */
using UnityEngine;

public class Character_Spels : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
