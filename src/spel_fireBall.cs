/*
 * When enabled, it reads coolDown and target from Spel_stat and spawns projectile at the spell's
 * position. It gives the projectile this Spel_stat and the target, then deactivates after
 * coolDown. Damage and stun are applied later, through Spel_stat.Hit, when the projectile
 * explodes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class Spel_fireBall : MonoBehaviour {
	
	float damage;
	float stanTime;
	float coolDown;
    float range;
    GameObject target;
	public GameObject projectile;


	
	// Use this for initialization
	void Start () {


	}
	
	
	IEnumerator CoolDown(){

		Damage ();
		
		yield return new WaitForSeconds (coolDown);
		gameObject.SetActive (false);
	}
	
	void Damage(){
		GameObject clone = Instantiate (projectile, transform.position, transform.rotation) as GameObject;
		clone.GetComponent<Spel_projectile>().stat = gameObject.GetComponent<Spel_stat>();
		clone.GetComponent<Spel_projectile>().target = target;
	}
	
	
	
	void OnEnable() {
		coolDown = GetComponent<Spel_stat> ().coolDown;
		target = GetComponent<Spel_stat> ().target;
		
		StartCoroutine (CoolDown());
		
	}



	// Update is called once per frame
	void Update () {
		
	}
}
