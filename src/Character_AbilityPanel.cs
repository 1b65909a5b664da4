/*
 * Instantiates abilityCount buttons from a prefab under this transform, numbers each by its index
 * as AbilityId, and assigns icons by index while enough are supplied.
 */
using UnityEngine;
using UnityEngine.UI;

public class Character_AbilityPanel : MonoBehaviour {

	public int abilityCount;
	public GameObject buttonPrefub;
	public Sprite[] abilityIcons;
	public GameObject[] buttons;

	void Start(){

	}
	void b(int i){

	}


	public void GenerateAbilityButtons(){
		buttons = new GameObject[abilityCount];
		for (int i = 0; i < abilityCount; i++) {
			
			GameObject button = Instantiate (buttonPrefub)as GameObject;
			button.transform.parent = transform;
			button.GetComponent<Character_AbilityButton> ().AbilityId = i;
			button.SetActive (true);
			// Setting parent this way keeps world scale, so local scale is reset afterward.
			button.transform.localScale=new Vector3(1,1,1);
			if (abilityIcons.Length > i) {
				button.GetComponent<Image> ().sprite = abilityIcons [i];
			}
			buttons [i] = button;
		}
	}
}
