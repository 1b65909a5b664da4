/*
 * On each attack animation event raised by the player, and only above level 0, spawns an effect.
 * It then hits each opposing "mob" or "emenem" collider in range that lies ahead along the
 * parent's z axis. The hit is for a percentage of that attack's damage. Start writes the
 * description text from setup entries 1 to 4, and OnDestroy unsubscribes the static event.
 */
using UnityEngine;

public class Ability_pasive : MonoBehaviour {	
	public FxSetup fxSetup;
	private Character_Ability CharAbility;
	
	void Start () {
		CharAbility = GetComponent<Character_Ability>();
		Character_AnimEvents.Attacke += Effect;
		CharAbility.discription = "claws smeared with poison, and every blow poison victim"+'\n'+'\n'
			+"Percentage of damage: "+CharAbility.setup[1].damageProcent+"%/"+CharAbility.setup[2].damageProcent+"%/"+CharAbility.setup[3].damageProcent+"%/"+CharAbility.setup[4].damageProcent+"%"+'\n'+'\n'
			+"Range: "+CharAbility.setup[1].range+"/"+CharAbility.setup[2].range+"/"+CharAbility.setup[3].range+"/"+CharAbility.setup[4].range+"          (passive)";
		
	}	
	/// <summary>
	/// Attacke is static, so attacks by any character arrive here; the player check filters them.
	/// </summary>
	void Effect(GameObject attacker,float damage){		
		if(attacker.Equals(CharAbility.player)){
			// At level 0 no effect, sound or damage happens.
			if(CharAbility.level == 0)
				return;
			Collider[] colls = Physics.OverlapSphere(transform.position,CharAbility.setup[CharAbility.level].range);	
			GameObject  clone = Instantiate(fxSetup.particleFx,transform.position+new Vector3(0,2,0),transform.rotation) as GameObject;
			GetComponent<AudioSource>().PlayOneShot(fxSetup.soundFx);
			Destroy(clone,1f);
			for(int i=0;i < colls.Length;i++){
				if(colls[i].tag.Equals("mob") || colls[i].tag.Equals("emenem")){ 
					// A temporary marker converts the target's world position into the parent's
					// local space, so its direction from this object can be compared on z; it is
					// destroyed below whether or not a hit occurs.
					GameObject marker = new GameObject();
					marker.transform.position = colls[i].transform.position;
					marker.transform.parent = transform.parent;
					Vector3 direction =  (marker.transform.localPosition - transform.localPosition).normalized;
					if(direction.z>0){
						if(Hitter.IsGreen(colls[i].gameObject) != Hitter.IsGreen(CharAbility.player)){
							// For example, a 40-damage attack at damageProcent 25 deals 40*25/100
							// = 10.
							Hitter.Hit(colls[i].gameObject,CharAbility.player,damage*CharAbility.setup[CharAbility.level].damageProcent/100);
							GetComponent<AudioSource>().PlayOneShot(fxSetup.soundFx2);
							GameObject  clone2 = Instantiate(fxSetup.particleFx2,colls[i].transform.position+new Vector3(0,2,0),transform.rotation) as GameObject;
							Destroy(clone2,2f);
						}																	
					}
					Destroy(marker);
				}
			}
		}
	}
	
	void OnDestroy(){
		Character_AnimEvents.Attacke -= Effect;
	}
	[System.Serializable]
	public class FxSetup{
		public AudioClip soundFx;
		public AudioClip soundFx2;
		public GameObject particleFx;
		public GameObject particleFx2;		
	}
}
