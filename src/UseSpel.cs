/*
 * UI button handler that activates a Spel_stat spell object when the spell has a target within
 * range. It then disables the button and drains the fill image while the cooldown runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class UseSpel : MonoBehaviour {
	public Spel_stat spel;
	public Image fill;


	public void Use(){


		if (spel.GetComponent<Spel_stat>().target) {


			float distanse = Vector3.Distance(spel.GetComponent<Spel_stat>().target.transform.position,spel.GetComponent<Spel_stat>().hu.transform.position);
			// A range of 0 means unlimited; otherwise a target farther than range cancels the
			// cast.
			if(spel.GetComponent<Spel_stat>().range != 0 && spel.GetComponent<Spel_stat>().range < distanse){
				return;
			} 
			
			spel.gameObject.SetActive(true);
			StartCoroutine(CoolDown());
		}
	}

	IEnumerator CoolDown(){	
		float time = spel.GetComponent<Spel_stat> ().coolDown;
		float fullTime = time;
		GetComponent<Button> ().interactable = false;
		// The wait is 0.5 s shorter than coolDown: with coolDown 3, time starts at 2.5 and falls
		// by 0.1 per step, so the fill goes from 0.8 to 0 in about 2.5 s.
		time -= .5f;
		while (time > 0) {
			yield return new WaitForSeconds(.1f);
			time -= .1f;
			fill.fillAmount = time * (1 / fullTime);
		}
		GetComponent<Button> ().interactable = true;
	}
}
