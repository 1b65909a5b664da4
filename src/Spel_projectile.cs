/*
 * A projectile that steps toward its target every frame. It explodes within 0.5 units of the
 * target, or at once if the target is gone. Explosion hits the target at full scale through the
 * Spel_stat it was given, plays the optional sound on a separate object, spawns Fx and destroys
 * itself. stat and target are set by its creator after Instantiate.
 */
using UnityEngine;
using UnityEngine.UI;

public class Spel_projectile : MonoBehaviour {
	


	public GameObject target;
	public GameObject Fx;
	public Spel_stat stat;
	public float speed;
	public AudioClip soundFx;
	
	public bool rotate;



	void Start () {


		if (soundFx) {
			if(!GetComponent<AudioSource>()){
				gameObject.AddComponent<AudioSource>();
			}
			if(!GetComponent<Musik>()){
				gameObject.AddComponent<Musik>();
			}
			
		}
	}


	// Update is called once per frame
	void Update () {
		if (target) {
			// speed is a distance per frame, since it is not scaled by Time.deltaTime.
			transform.position = Vector3.MoveTowards (transform.position, target.transform.position, speed);
			if (Vector3.Distance (transform.position, target.transform.position) <= .5) {
				Explosion ();
			}
			if(rotate){
				transform.LookAt(target.transform.position);
			}
		} else {
			// A target destroyed in flight makes the projectile explode where it is, without
			// damage.
			Explosion();
		}
	}

	public void Explosion(){

		if (target) {
			stat.Hit (target,1);
		}

		if (soundFx) {
			// The sound plays on its own object, so it outlives the projectile and is removed
			// after the clip's length.
			GameObject soundObject = new GameObject ();
			soundObject.transform.position = transform.position;
			soundObject.AddComponent<AudioSource>();
			soundObject.GetComponent<AudioSource>().PlayOneShot(soundFx);
			soundObject.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;
			soundObject.name = "soundFx";
			Destroy(soundObject, soundFx.length);
		}

		Instantiate (Fx, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
