/*
 * When the spell object is enabled, it spawns bomb at its position and passes the Spel_stat damage
 * and caster to the bomb's ExplosionTimer. It deactivates itself after coolDown, so the next
 * enable repeats the cast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class Spel_ExplosionInst : MonoBehaviour {

	public GameObject bomb;

	
	IEnumerator CoolDown(){
		
		GameObject bombClone = Instantiate (bomb,transform.position, transform.rotation) as GameObject;
		bombClone.GetComponent<ExplosionTimer>().damage = GetComponent<Spel_stat>().damage;
		bombClone.GetComponent<ExplosionTimer>().hu = GetComponent<Spel_stat>().hu;
		yield return new WaitForSeconds (GetComponent<Spel_stat>().coolDown);
		gameObject.SetActive (false);
	}

	void OnEnable() {
		
		StartCoroutine (CoolDown());
		
	}
	

}
