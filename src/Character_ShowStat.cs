/*
 * Shows a character's damage, agility, regen and move speed in text fields by index. It caches the
 * values last shown and rewrites the texts only when one of them changes.
 */
using UnityEngine;

using UnityEngine.UI;

public class Character_ShowStat : MonoBehaviour {

	public Character_Stat player;
	public Text[] text;

	private float[] stats=new float[4];

	public void Start(){
		stats [0] = player.st.damage;
		stats [1] = player.st.agility;
		stats [2] = player.st.regen;
		stats [3] = player.st.moveSpeed;
		Show ();
	}

	public void Show(){
		for (int i = 0; i < text.Length; i++) {
			text [i].text = stats [i].ToString ();
		}
	}

	public void ShowRunTime(){
		// Each changed value redraws every text, so several changes in one frame cause several
		// redraws.
		if (stats [0] != player.st.damage) {
			stats [0] = player.st.damage;
			Show ();
		}
		if (stats [1] != player.st.agility) {
			stats [1] = player.st.agility;
			Show ();
		}
		if (stats [2] != player.st.regen) {
			stats [2] = player.st.regen;
			Show ();
		}
		if (stats [3] != player.st.moveSpeed) {
			stats [3] = player.st.moveSpeed;
			Show ();
		}
	}

	void Update(){

		ShowRunTime ();
	}
}
