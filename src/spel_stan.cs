using UnityEngine;
using System.Collections;

/// <summary>
/// Stun: pauses the NavMeshAgent and holds the Animator in state 0 for coolDown seconds, then turns
/// itself off.
/// </summary>
public class Spel_stan : MonoBehaviour {
	public float coolDown;
	bool stunOver;

	public GameObject stunFx;
	private GameObject clone;

	IEnumerator CoolDown() {

        if (GetComponent<NavMeshAgent>())
        {
            GetComponent<NavMeshAgent>().enabled = false;
        }

        if (stunFx) {
			clone =  Instantiate(stunFx, transform.position+new Vector3(0,4,0), transform.rotation) as GameObject;
		}
		if (GetComponent<Animator> () ) {
		}


		yield return new WaitForSeconds (coolDown);

        if (GetComponent<NavMeshAgent>())
        {
            GetComponent<NavMeshAgent>().enabled = true;
        }
        Destroy (clone);
		GetComponent<Spel_stan> ().enabled = false;
	}
    void Update()
    {
        // Forces the idle state every frame while the stun lasts; stunOver is cleared by Use and set
        // again in OnDisable.
        if (GetComponent<Animator>() && !stunOver){
            GetComponent<Animator>().SetInteger("state", 0);
        }
    }
	public void Use(){
		// A new stun replaces a running one: its timer and effect end here.
		StopAllCoroutines ();
		Destroy (clone);
		StartCoroutine (CoolDown ());
		if (GetComponent<Character_StateEvants>()) {
			GetComponent<Character_StateEvants>().Stop();
		}
		stunOver = false;
	}
    void OnEnable()
    {
    }
    /// <summary>
    /// Disabling the component early still re-enables navigation and removes the effect.
    /// </summary>
    void OnDisable(){
        if (GetComponent<NavMeshAgent>())
        {
            GetComponent<NavMeshAgent>().enabled = true;
        }

        Destroy(clone);
        stunOver = true;
    }
}
