/*
 * When the button event carries this ability's index, a coroutine runs one pulse per unit of the
 * current level's time. Each pulse spawns a sphere effect that Update grows toward the level's
 * range and plays a sound. After one second it damages every "mob" or "emenem" collider in range
 * whose team differs from the player's. Start builds the description from setup entries 1 to 4.
 * The player's death stops the pulses, and OnDestroy removes the static event handlers.
 */
using UnityEngine;
using System.Collections;

public class Ability_DamageRange : MonoBehaviour {
	public FxSetup fxSetup;
	private Character_Ability CharAbility;	
	private GameObject spher;
		
	void Update(){
		if(spher){
			// The scale moves a fraction of deltaTime*7 of the remaining distance each frame,
			// about 0.12 at 60 fps, so it eases toward range on all axes; the sphere is destroyed
			// after one second, so it may not reach full size.
			spher.transform.localScale = Vector3.Lerp(spher.transform.localScale,new Vector3(CharAbility.setup[CharAbility.level].range,CharAbility.setup[CharAbility.level].range,CharAbility.setup[CharAbility.level].range),Time.deltaTime*7f);	
		}
	}
	
	void Start () {		
		CharAbility = GetComponent<Character_Ability>();
		Character_AbilityButton.useAbility += Use;
		Character_Stat.DeathEv += OnDeath;
		// Entries 1 to 4 are read directly, so setup needs at least five entries or Start throws.
		CharAbility.discription = "wraps a web of enemies sprayed poison"+'\n'
			+"Damage: "+CharAbility.setup[1].damage+"/"+CharAbility.setup[2].damage+"/"+CharAbility.setup[3].damage+"/"+CharAbility.setup[4].damage+'\n'
			+"Range: "+CharAbility.setup[1].range+"/"+CharAbility.setup[2].range+"/"+CharAbility.setup[3].range+"/"+CharAbility.setup[4].range+'\n'
			+"Time: "+CharAbility.setup[1].time+"/"+CharAbility.setup[2].time+"/"+CharAbility.setup[3].time+"/"+CharAbility.setup[4].time+'\n'
			+"Cool Down: "+CharAbility.setup[1].coolDown+"/"+CharAbility.setup[2].coolDown+"/"+CharAbility.setup[3].coolDown+"/"+CharAbility.setup[4].coolDown+'\n';
	}	
	
	void Use(int id){
		
		// useAbility is static, so every ability component hears every press; only a matching
		// index reacts.
		if(id == CharAbility.index){
			StartCoroutine(SendDamage());
		}
			
		
	}
		
	IEnumerator SendDamage(){
		// The level is read again on every pass, so a level change takes effect on the next pulse;
		// time 3 gives three pulses about a second apart.
		for(int i=0;i < CharAbility.setup[CharAbility.level].time;i++){
			FX();		
			GetComponent<AudioSource>().PlayOneShot(fxSetup.soundFx);
			yield return new WaitForSeconds(1f);
			// The area is sampled after the wait, at this object's position at that moment.
			Collider[] colls = Physics.OverlapSphere(transform.position,CharAbility.setup[CharAbility.level].range);					
			for(int j=0;j < colls.Length;j++){
				if(colls[j].tag.Equals("mob") || colls[j].tag.Equals("emenem")){ 
					// A target is hit only when its IsGreen differs from the isGreen stored on the
					// player's Character_Stat.
					if(Hitter.IsGreen(colls[j].gameObject) != CharAbility.player.GetComponent<Character_Stat>().isGreen)
						Hitter.Hit(colls[j].gameObject,CharAbility.player,CharAbility.setup[CharAbility.level].damage);
				}
			}
			GetComponent<AudioSource>().PlayOneShot(fxSetup.soundFx2);
			GameObject  clone = Instantiate(fxSetup.particleFx2,transform.position,transform.rotation) as GameObject;
			Destroy(clone,1f);
		}
	}
	void FX(){
		// Each pulse replaces spher, so Update scales only the newest sphere; it starts at the
		// parent's origin with zero scale.
		spher = Instantiate(fxSetup.particleFx,transform.position,transform.rotation) as GameObject;
		spher.transform.parent = transform.parent;
		spher.transform.localPosition = new Vector3(0,0,0);
		spher.transform.localScale = new Vector3(0,0,0);
		Destroy(spher,1);
	}
	
	void OnDeath(GameObject dead){
		if(dead.Equals(CharAbility.player)){
			// This stops the remaining pulses; effects already spawned still expire on their own
			// timers.
			StopAllCoroutines();
		}
	}
	void OnDestroy(){
		Character_AbilityButton.useAbility -= Use;
		Character_Stat.DeathEv -= OnDeath;
	}
	
	[System.Serializable]
	public class FxSetup{
		public AudioClip soundFx;
		public AudioClip soundFx2;
		public GameObject particleFx;
		public GameObject particleFx2;
	}
}
