/*
 * When enabled, it adds Spel_DOT to the Spel_stat target if missing, or reuses the one present. It
 * copies the caster, effect, damage and duration from the dot settings and starts it. The spell
 * object deactivates after coolDown.
 */
using UnityEngine;
using System.Collections;

public class Spel_dot_to_target : MonoBehaviour {
	GameObject target;

	IEnumerator CoolDown(){

		target = GetComponent<Spel_stat> ().target;
		if (!target.GetComponent<Spel_DOT> ()) {
			target.AddComponent<Spel_DOT>();
		}

		target.GetComponent<Spel_DOT> ().hu = GetComponent<Spel_stat> ().hu;
		target.GetComponent<Spel_DOT> ().fx = GetComponent<Spel_stat> ().dot.DotFx;
		target.GetComponent<Spel_DOT> ().damage = GetComponent<Spel_stat> ().dot.DotDamage;
		target.GetComponent<Spel_DOT> ().time = GetComponent<Spel_stat> ().dot.DotTime;
		target.GetComponent<Spel_DOT> ().Use ();
		yield return new WaitForSeconds (GetComponent<Spel_stat> ().coolDown);

		gameObject.SetActive( false);


	}
	void OnEnable() {
		
		StartCoroutine (CoolDown());
		
	}
}
