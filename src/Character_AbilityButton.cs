/*
 * Drives one ability button: a tap either spends an upgrade on the ability while an upgrade round
 * is open, or casts it and starts a filled-image cooldown. Three static events tie the buttons to
 * other code. lvlUp and endLvl carry the ability id during upgrading, and useAbility carries it on
 * a cast. Character_abilityLevelUpButton.Up opens a round on every button through LevelUp, and
 * endLvl, which each button subscribes to in Awake, closes it on all of them through EndUpping.
 * Holding the button for half a second shows the description panel and swallows the tap that
 * follows.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class Character_AbilityButton : MonoBehaviour {

	public static event levelUping lvlUp;
	public static event levelUping endLvl;
	public static event use useAbility;

	public int AbilityId;

	public Image fild;
	public int level;
	public int CharLevel;
	public int needLevel;

	public Character_Ability charAbility;

	public GameObject discriptionPanel;
	public GameObject[] levelFild;

	private float time;
	private float coolDownTime;
	private float holdTime;

	public bool up;
	private bool buttonDown;
	private bool created;

	/// <summary>
	/// When false, the next Use call only resets this flag and does nothing else, so releasing
	/// after a long press does not also cast.
	/// </summary>
	private bool click=true;

	void Awake(){
		for (int i = 0; i < levelFild.Length; i++) {
			levelFild [i].SetActive (false);
		}
		// Buttons start disabled, and LevelUp or EndUpping turns them on once the ability allows
		// it.
		GetComponent<Button> ().interactable = false;
		endLvl += EndUpping;
		Character_abilityLevelUpButton.Up += LevelUp;
	}

	public void Use(){
		if (click) {
			if (up) {
				if (lvlUp != null) {
					lvlUp (AbilityId);
				}
				if (level == 0) {
					GetComponent<Button> ().interactable = false;
				}
				// Every button handles this event, not just this one, so each refreshes its level,
				// cooldown state and interactability after any upgrade.
				endLvl (AbilityId);
				up = false;

			} else {
				if (useAbility != null) {
					useAbility (AbilityId);
					// The cooldown comes from the setup entry at the ability's level, clamped to
					// the last entry; at level 5 with 4 entries it reads setup[3].
					CoolDown (charAbility.setup[Mathf.Min (charAbility.level, charAbility.setup.Length - 1)].coolDown);
				}
			}
			if (levelFild.Length > level&&level!=0) {
				levelFild [level - 1].SetActive (true);
			}
		} else {
			click = true;
		}
	}

	public void CoolDown(float seconds){
		time = seconds;
		coolDownTime = seconds;
		fild.type = Image.Type.Filled;
		fild.sprite = GetComponent<Image> ().sprite;
		fild.gameObject.SetActive (true);
		StartCoroutine (CoolDownI ());
	}



	IEnumerator CoolDownI(){
		GetComponent<Button> ().interactable = false;
		while (time >0) {
			// Counts down in fixed 0.02 s steps rather than by measured time; a 1 s cooldown takes
			// 50 steps, with fillAmount going 0.98, 0.96 and so on toward 0.
			time-=0.02f;
			fild.fillAmount = time / coolDownTime;
			yield return new WaitForSeconds(0.02f);
		}
		GetComponent<Button> ().interactable = true;
		fild.gameObject.SetActive (false);
	}

	void LevelUp(){
		up = true;
		// At level 4 the button stays disabled for the whole upgrade round, whatever the character
		// level.
		if (level == 4) {
			GetComponent<Button> ().interactable = false;
			fild.gameObject.SetActive (false);

			return;
		}
		// Open for upgrading only when the character has reached needLevel and setup entries
		// remain above the current level.
		if (needLevel <= charAbility.player.GetComponent<Character_Stat> ().level && level < charAbility.setup.Length) {
			GetComponent<Button> ().interactable = true;
			fild.gameObject.SetActive (false);

		} else {
			GetComponent<Button> ().interactable = false;
			fild.gameObject.SetActive (false);
		}
	}

	void EndUpping(int id){
		level = charAbility.level;
		// needLevel is read from the setup entry at the new level, clamped to the last entry, as
		// in Use.
		needLevel = (int)charAbility.setup [Mathf.Min (charAbility.level, charAbility.setup.Length - 1)].levelPerCharLevel;
		if (level == 0) {
			GetComponent<Button> ().interactable = false;
		} else if (time > 0) {
			GetComponent<Button> ().interactable = false;
			fild.gameObject.SetActive (true);
		} else {
			GetComponent<Button> ().interactable = true;
		}
		if (levelFild.Length >= level&&level!=0) {
			levelFild [level - 1].SetActive (true);
		}
		up = false;
	}

	void OnEnable(){
		// Disabling the object stops its coroutines, so the cooldown resumes here from the time
		// left.
		if (time > 0) {
			StartCoroutine (CoolDownI ());
		}
	}

	void fix(int i){
		if (i == AbilityId) {

		}
	}



	void FixedUpdate() {
		if (buttonDown) {
			holdTime += Time.deltaTime;

			// created makes this run once per press, until Stop resets the press state.
			if (holdTime >= 0.5f && !created) {
				discriptionPanel.transform.GetChild (0).GetComponent<Text> ().text = charAbility.discription;
				discriptionPanel.SetActive (true);
				click = false;
				created = true;

			}
		}
	}

	public void Discripition(){
		buttonDown = true;
	}

	public void Stop(){
		buttonDown = false;
		created = false;
		discriptionPanel.SetActive (false);
		holdTime = 0;
	}

	void OnDestroy(){
		useAbility -= fix;
		lvlUp -= fix;
		endLvl -= EndUpping;
		Character_abilityLevelUpButton.Up -= LevelUp;
	}

	public delegate void levelUping(int id);
	public delegate void use(int id);
}
