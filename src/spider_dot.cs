/*
 * On this ability's button event, spawns a poison puddle effect at the caster. A coroutine then
 * damages every opposing "mob" or "emenem" collider within range of the puddle once per loop pass,
 * with a one-second wait after each pass. It destroys the puddle afterwards. Start writes the
 * description from setup entries 1 to 4.
 */
using UnityEngine;
using System.Collections;

public class spider_dot : MonoBehaviour {	
	private Character_Ability charAbility ;
	public GameObject particleFx;
	
	public AudioClip soundFx;
	
	// Use this for initialization
	void Start () {
		Character_AbilityButton.useAbility += UseAbility;
		charAbility = GetComponent<Character_Ability>();
		charAbility.discription = "leaves a puddle of poison that damages all who come to it"+'\n'
			+"Damage: "+charAbility.setup[1].damage+"/"+charAbility.setup[2].damage+"/"+charAbility.setup[3].damage+"/"+charAbility.setup[4].damage+'\n'
			+"Range: "+charAbility.setup[1].range+"/"+charAbility.setup[2].range+"/"+charAbility.setup[3].range+"/"+charAbility.setup[4].range+'\n'
			+"Time: "+charAbility.setup[1].time+"/"+charAbility.setup[2].time+"/"+charAbility.setup[3].time+"/"+charAbility.setup[4].time+'\n'
			+"Cool Down: "+charAbility.setup[1].coolDown+"/"+charAbility.setup[2].coolDown+"/"+charAbility.setup[3].coolDown+"/"+charAbility.setup[4].coolDown+'\n';
	}	
	
	/// <summary>
	/// useAbility is static, so the index check picks out this ability's own presses.
	/// </summary>
	void UseAbility(int ind){
		if(charAbility.index == ind){
			Use();
		}
	}
	
	void Use () {
		StartCoroutine(UseAbilityIe());
	}
	
	IEnumerator UseAbilityIe(){
		// The clone is not parented to the caster, so the damage area stays where it was spawned.
		GameObject clone = Instantiate(particleFx,transform.position,transform.rotation) as GameObject;
		GetComponent<AudioSource>().PlayOneShot(soundFx);
		// The first tick comes at once, before any wait; time 3 ticks at 0, 1 and 2 seconds, and
		// the puddle is destroyed at about 3 seconds.
		for(int i=0;i < charAbility.setup[charAbility.level].time;i++){
			// Range and damage are read from the current level on every tick.
			Collider[] colls = Physics.OverlapSphere(clone.transform.position,charAbility.setup[charAbility.level].range);					
			for(int j=0;j < colls.Length;j++){
				if(colls[j].gameObject.tag.Equals("mob") ||  colls[j].gameObject.tag.Equals("emenem")){
					if(Hitter.IsGreen(colls[j].gameObject) != Hitter.IsGreen(charAbility.player)){
						Hitter.Hit(colls[j].gameObject,charAbility.player,charAbility.setup[charAbility.level].damage);
					}
				}
			}
			yield return new WaitForSeconds(1f);
		}
		Destroy(clone);
	}
	
	void OnDestroy(){
		Character_AbilityButton.useAbility -= UseAbility;
	}
}
