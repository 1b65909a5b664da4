/*
 * On this ability's button event, picks one target in range. It takes the first opposing-team
 * "emenem" collider and falls back to the first opposing "mob" only when none is found. The target
 * takes the level's damage once, with particles at both ends and a short line drawn between caster
 * and target. Start builds the description text, and OnDestroy unsubscribes both static events.
 */
using UnityEngine;

public class Ability_uno : MonoBehaviour {
	public FxSetup fxSetup;
	private Character_Ability charAbility;
		
	void Start () {
		charAbility = GetComponent<Character_Ability>();
		Character_AbilityButton.useAbility += UseAbility;
		Character_Stat.DeathEv += OnDeath;
		charAbility.discription = "launches web, through which run the spiders and cause damage"+'\n'
			+"Damage: "+charAbility.setup[1].damage+"/"+charAbility.setup[2].damage+"/"+charAbility.setup[3].damage+"/"+charAbility.setup[4].damage+'\n'
			+"Range: "+charAbility.setup[1].range+"/"+charAbility.setup[2].range+"/"+charAbility.setup[3].range+"/"+charAbility.setup[4].range+'\n'
			+"Cool Down: "+charAbility.setup[1].coolDown+"/"+charAbility.setup[2].coolDown+"/"+charAbility.setup[3].coolDown+"/"+charAbility.setup[4].coolDown+'\n';
	}
	
	void UseAbility(int id){
		if(id == charAbility.index){
			SendDamage();	
		}
		
	}
	void SendDamage(){
		// "First" means first in the returned array; the code does no distance sort, so the
		// nearest target is not chosen.
		Collider[] colls = Physics.OverlapSphere(transform.position,charAbility.setup[charAbility.level].range);
		GameObject emenemClose = null;
		for(int i=0;i<colls.Length;i++){
			if(colls[i].tag.Equals("emenem") && Hitter.IsGreen(colls[i].gameObject) != Hitter.IsGreen(charAbility.player)){
				Debug.Log(colls[i].name);
				emenemClose = colls[i].gameObject;
				break;
			}
		}
		// A null emenemClose means no opposing "emenem" was in range.
		if(emenemClose){
			hit(emenemClose);
		}else{
			// If no opposing mob is in range either, nothing happens: no effect, sound or damage.
			for(int i=0;i<colls.Length;i++){
				if(colls[i].tag.Equals("mob") && Hitter.IsGreen(colls[i].gameObject) != Hitter.IsGreen(charAbility.player)){
					hit(colls[i].gameObject);
					break;
				}		
			}
		}
	}
		
	void hit(GameObject target){
		Fx(target);	
		Hitter.Hit(target,charAbility.player,charAbility.setup[charAbility.level].damage);
	}
	void Fx(GameObject target){
		// Both effects are raised 2 units above the caster and the target.
		Instantiate(fxSetup.particleFx, transform.position + new Vector3(0,2,0), transform.rotation);
		Instantiate(fxSetup.particleFx, target.transform.position + new Vector3(0,2,0), target.transform.rotation);
		// The line's two points use the same 2-unit offset, and the line is removed after half a
		// second.
		GameObject line = Instantiate<GameObject>(fxSetup.lineFx);		
		LineRenderer lineRenderer = line.GetComponent<LineRenderer>();								
		lineRenderer.SetPosition(0, transform.position + new Vector3(0,2,0));
		lineRenderer.SetPosition(1, target.transform.position + new Vector3(0,2,0));
		
		GetComponent<AudioSource>().PlayOneShot(fxSetup.soundFx);
		Destroy(line,0.5f);		
	}
	
	void OnDeath(GameObject dead){
		if(dead.Equals(charAbility.player)){
			StopAllCoroutines();
		}
	}
	/// <summary>
	/// Removing the handlers stops the static events from calling into this destroyed component.
	/// </summary>
	void OnDestroy(){
		Character_AbilityButton.useAbility -= UseAbility;
		Character_Stat.DeathEv -= OnDeath;
	}
	[System.Serializable]
	public class FxSetup{
		public AudioClip soundFx;
		public GameObject particleFx;
		public GameObject lineFx;
	}
}
