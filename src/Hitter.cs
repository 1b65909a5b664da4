/*
 * Static helpers that route damage and side checks to whichever of Character_Stat, DestroitObject
 * or Creep a GameObject carries. Hit forwards to every one present, so an object with two of them
 * is hit twice. IsGreen checks them in a fixed order and returns the first match.
 */
using UnityEngine;

public class Hitter : MonoBehaviour {

	public static void Hit (GameObject hu,GameObject Killer,float damage){

		if (hu.GetComponent<Character_Stat> ()) {
			hu.GetComponent<Character_Stat>().Hit(damage,Killer);
		}
		if ( hu.GetComponent<DestroitObject>()) {
            hu.GetComponent<DestroitObject>().Hit(damage,Killer);
        }
        if ( hu.GetComponent<Creep>()) {
            hu.GetComponent<Creep>().Hit(damage,Killer);
        }
	}

    public static bool IsGreen(GameObject hu)
    {

        if (hu.GetComponent<Character_Stat>())
        {
			return hu.GetComponent<Character_Stat>().isGreen;
        }
        if (hu.GetComponent<Creep>())
        {
            return hu.GetComponent<Creep>().isGreen;
        }
        if (hu.GetComponent<DestroitObject>())
        {
            return hu.GetComponent<DestroitObject>().isGreen;
        }
        // An object with none of the three components logs a message and counts as not green.
        Debug.Log("Ошибка: НЕ ВЕРНЫЙ обьект");
        return false;
    }
	
}
