/*
 * Damage over time on the object it is attached to. Use spawns the effect as a child for time
 * seconds. It hits the object through Hitter once per second, credited to hu, then disables the
 * component. It stops early when a Character_Stat on the object reports death.
 */
using UnityEngine;
using System.Collections;

public class Spel_DOT : MonoBehaviour {

	public float time;
	public float damage;
	public GameObject fx;
	public GameObject hu;
	private GameObject fxClone;

	IEnumerator CoolDown() {
		
		fxClone = Instantiate(fx,transform.position,transform.rotation) as GameObject;
		fxClone.transform.parent = transform;
		fxClone.transform.localPosition = new Vector3(0,0,0);
		Destroy (fxClone, time);

		// The first tick is immediate, and a fractional time rounds up: time 2.5 gives ticks at i
		// = 0, 1 and 2.
		for (int i = 0; i < time; i++) {

            if(gameObject.GetComponent<Character_Stat>() && gameObject.GetComponent<Character_Stat>().death)
            {
                break;
            }

            Hitter.Hit (gameObject, hu, damage);
			yield return new WaitForSeconds (1f);
		}
		GetComponent<Spel_DOT>().enabled = false;




	}
	public void Use(){
		
		StartCoroutine (CoolDown ());
		
	}

    void OnDisable()
    {
      
    }
}
