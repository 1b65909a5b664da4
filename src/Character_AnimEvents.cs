/*
 * Receives animation events on a character's model and turns them into gameplay: hits on the
 * object in attacetd, hit sounds, and Animator flags for attack and spell states. Damage comes
 * from the hero's Character_Stat or from the creep's stats, whichever is assigned, and only hero
 * hits also raise the static Attacke event.
 */
using UnityEngine;

public class Character_AnimEvents : MonoBehaviour {
	public static event Funck Attacke;
	public GameObject attacetd;
	public Character_Stat stat;
	public Creep crip;
	private Animator controller;

	private AudioSource audio;


	void Start () {
		controller = GetComponent<Animator> ();
		if (!GetComponent<AudioSource> ()) {
			audio = gameObject.AddComponent<AudioSource> ();
		} else {
			audio = GetComponent<AudioSource> ();
		}
		audio.rolloffMode = AudioRolloffMode.Linear;
		if (!GetComponent<Musik> ()) {
			gameObject.AddComponent<Musik> ();
		}
		audio.rolloffMode = AudioRolloffMode.Linear;
		audio.maxDistance = 50;
		audio.spatialBlend = 1;
	}

	public void Attack(AudioClip hit){
		if (attacetd) {
			transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
			// Turns the parent toward the target on the horizontal plane only, using the parent's
			// own height for the target point.
			transform.parent.rotation = Quaternion.LookRotation (new Vector3 (attacetd.transform.position.x, transform.parent.position.y, attacetd.transform.position.z) - transform.parent.position);
			if (stat) {
				// Damage is random between 80% and 100% of the stat; with damage 50 it falls
				// between 40 and 50.
				float damag = Random.Range (stat.st.damage * 0.8f, stat.st.damage);
				Hitter.Hit(attacetd,stat.gameObject,damag);
				if(Attacke!=null){
					Attacke(stat.gameObject, damag);
				}
			}
			if (crip) {
				float damag = Random.Range(crip.stat.damage * 0.8f, crip.stat.damage);
				Hitter.Hit(attacetd,crip.gameObject,damag);
			}
			audio.PlayOneShot (hit);
		}
	}

	public void Crit(AudioClip hit){
		// Critical damage uses the same 80–100% spread but reads the hero stat only.
		float damag = Random.Range (stat.st.creetDamage * 0.8f, stat.st.creetDamage);
		if (attacetd) {
			Hitter.Hit (attacetd, stat.gameObject, damag);
		}
		audio.PlayOneShot (hit);
		
	}

	public void AnimStart(){
		controller.SetBool ("end", false);
	}

	public void SpelStart(){
		controller.SetBool ("end", false);
		controller.SetBool ("spel", true);
	}

	public void end(){
		controller.SetBool ("spel", false);
		controller.SetBool ("end",true);
		controller.SetInteger ("state", 0);
	}

	public void Spelend(){
		controller.SetBool ("spel", false);
		controller.SetBool ("end",true);
	}

	public void Update(){
		// Resets the model to its parent's origin every frame so animation cannot move it away.
		transform.localPosition = new Vector3 (0, 0, 0);
	}

	public delegate void Funck(GameObject attacker, float damage);
}
