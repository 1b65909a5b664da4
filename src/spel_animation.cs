/*
 * When enabled, it sets the animator integer named animationStateName to indexAnimation. It then
 * deactivates the spell object after the Spel_stat coolDown, so each enable replays the cast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Spel_animation : MonoBehaviour {
	public Animator anim;
	public int indexAnimation;
	public string animationStateName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}




	IEnumerator CoolDown(){
		anim.SetInteger (animationStateName, indexAnimation);
		yield return new WaitForSeconds (GetComponent<Spel_stat>().coolDown);
		gameObject.SetActive (false);
		
		
	}
	
	
	
	void OnEnable() {
		
		StartCoroutine (CoolDown());
		
	}


}
