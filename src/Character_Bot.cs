/*
 * Steers an AI hero on a three-lane map with a NavMeshAgent. It picks the enemy lanes and its own
 * castle by side, then targets the first surviving tower of a random lane. Each frame it chooses
 * between pushing the lane, fighting enemies that entered its trigger, chasing an enemy hero, or
 * retreating home to heal. Enemies seen by the trigger are collected in persons. player holds the
 * first enemy hero seen and is cleared when that hero leaves, dies or gets too far. Attacks loop
 * in Attaced, and SpelCoolDown now and then casts a spell at player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Character_Bot : MonoBehaviour {
	public bool isGreen;
	public float verSpel_1;

	public GameObject target;
	public NavMeshAgent agent;
	public MOBAmap map;
	public GameObject[] line_1;
	public GameObject[] line_2;
	public GameObject[] line_3;
	public GameObject castle;


	public List<GameObject> persons = new List<GameObject>();
	private GameObject player;
	private GameObject tower;
	public GameObject[] spals;



	private bool attac;
	private bool inRegen;
	private Character_Stat stat;
	private Animator anim;


	void Start () {
		spals = GetComponent<Character_Stat> ().characterSpels;
		stat = GetComponent<Character_Stat> ();
		anim = transform.GetChild (0).GetComponent<Animator> ();
		agent = GetComponent<NavMeshAgent> ();
		// A green bot attacks the r-prefixed towers and retreats to the g-prefixed castle; the
		// other side mirrors this.
		if (isGreen) {
			line_1 = map.rTowerLine_1;
			line_2 = map.rTowerLine_2;
			line_3 = map.rTowerLine_3;
			castle = map.gCastle;
		} else {
			line_1 = map.gTowerLine_1;
			line_2 = map.gTowerLine_2;
			line_3 = map.gTowerLine_3;
			castle = map.rCastle;
		}
		NewTarget ();
		// tower remembers the lane objective to return to after a fight.
		tower = target;
		run ();
	}

	public void UseSpal(){
		for (int i = 0; i < spals.Length; i++) {
			// Casts the first spell that has player in range and whose object is not yet active;
			// activating the object is the cast.
			if (spals [i].GetComponent<Spel_stat> ().range >= Vector3.Distance (player.transform.position, transform.position)&&!spals[i].activeInHierarchy) {
				spals [i].GetComponent<Spel_stat> ().target = player;
				spals [i].SetActive (true);
				return;
			}
		}
	}

	public void run(){
		transform.GetChild (0).localPosition = new Vector3 (0f, 0f, 0f);
		transform.GetChild (0).localRotation = new Quaternion (0f, 0f, 0f, 0f);
		if (agent.enabled) {
			agent.SetDestination (target.transform.position);
			agent.Resume ();
		}
		anim.SetInteger ("state", 1);
	}

	public void stop(){
		transform.GetChild (0).localPosition = new Vector3 (0f, 0f, 0f);
		transform.GetChild (0).localRotation = new Quaternion (0f, 0f, 0f, 0f);
			agent.Stop ();
		anim.SetInteger ("state", 0);
	}

	void ClearList(){
		for (int i = 0; i < persons.Count; i++) {
			// Destroyed Unity objects compare equal to null; i-- keeps the index on the element
			// shifted into the freed slot.
			if (persons [i] == null || !persons [i]) {
				persons.RemoveAt (i);
				i--;
			}
		}
	}

	IEnumerator Attaced(){
		stop ();
		attac = true;
		// Loops until Update clears attac; with no target it waits about one frame and checks
		// again.
		while (attac) {
			if (target == null) {
				yield return new WaitForSeconds (Time.deltaTime);
			} else {
				transform.GetChild (0).GetComponent<Character_AnimEvents> ().attacetd = target;
				transform.GetChild (0).localPosition = new Vector3 (0f, 0f, 0f);
				transform.GetChild (0).localRotation = new Quaternion (0f, 0f, 0f, 0f);
				transform.LookAt (new Vector3 (target.transform.position.x,transform.position.y, target.transform.position.z));
				// The int overload excludes the upper bound, so the state is 21, 22 or 23.
				anim.SetInteger ("state", Random.RandomRange(21,24));

				yield return new WaitForSeconds (stat.st.attackSpeed);
			}
		}
	}
		
	public void NewTarget(){
		// Lanes are 0 to 2; if the chosen lane has no towers left, target stays as it was.
		int lane = Random.Range(0,3);
		switch (lane) {
		case 0:
			for(int i=0;i<line_1.Length;i++){
				if(line_1[i]){
					target=line_1[i];
					return;
				}
			}
			break;
		case 1:
			for(int i=0;i<line_2.Length;i++){
				if(line_2[i]){
					target=line_2[i];
					return;
				}
			}
			break;
		case 2:
			for(int i=0;i<line_3.Length;i++){
				if(line_3[i]){
					target=line_3[i];
					return;
				}
			}
			break;
		}
	}


	void OnTriggerEnter(Collider col){
		if (col.tag.Equals ("mob") || col.tag.Equals ("emenem")) {
			if (Hitter.IsGreen (col.gameObject) != isGreen) {
				if (!persons.Contains (col.gameObject)) {
					ClearList ();
					persons.Add (col.gameObject);
					// Players and mobs already targeted are kept, so a new arrival only replaces a
					// tower target or one that is gone.
					if (!target || (!target.Equals (player) && !target.tag.Equals ("mob"))) {
						target = col.gameObject;
					}
				}
				if (col.tag.Equals ("emenem") && !player) {
					player = col.gameObject;
				}
			}
		}
	}

	void OnTriggerExit(Collider col){
		persons.Remove (col.gameObject);
		if (col.gameObject.Equals (player)) {
			player =null;
		}
	}

	IEnumerator SpelCoolDown(){
		while (true) {
			// With verSpel_1 at 10 the roll spans 0 to 10 and casts when it truncates to 0, about
			// one check in ten; checks come every 5 to 9 seconds.
			if (player != null&&(int)Random.Range(0f,100f/verSpel_1)==0) {
				UseSpal ();
			}
			yield return new WaitForSeconds (Random.Range(5, 10));
		}
	}

	void Update () {
		stat.LevelCheck ();
		// While retreating it stops within 10 units of the castle and gets castle regeneration,
		// then goes back to a lane once hp passes 60% of max.
		if (target.Equals (castle)) {
			if (Vector3.Distance (transform.position, castle.transform.position) <= 10) {
				stat.megaReen = true;
				stop ();
			} else {
				stat.megaReen = false;
			}
			if (stat.st.hp > stat.st.maxhp * 0.6) {
				stat.megaReen = false;
				NewTarget ();
			}
			return;
		} else {
			// Below 30% hp it drops any fight and heads for the castle.
			if (stat.st.hp < stat.st.maxhp * 0.3) {
				attac = false;
				ClearList ();
				target = castle;
				run ();
			} else {
				if (player != null) {
					if (player.GetComponent<Character_Stat> () && player.GetComponent<Character_Stat> ().death) {
						player = null;
						return;
					}
					// An enemy hero farther than twice the attack range is given up; with range 5
					// that happens at 10 units.
					if (Vector3.Distance (player.transform.position, transform.position) >= stat.st.range * 2) {
						player = null;
						if (tower) {
							target = tower;
						} else {
							NewTarget ();
							tower = target;
						}
						return;
					} else {
						target = player;
					}
				}
			}
		}

		if (target) {
			// It attacks within range plus one unit; otherwise it keeps walking, which also ends
			// the attack loop.
			if (Vector3.Distance (target.transform.position, transform.position) <= stat.st.range+1) {
				if (!attac) {
					StartCoroutine (Attaced ());
				}
			} else {
				attac = false;
				run ();

			}
		} else {
			// After a target is lost mid-fight, the next enemy left in persons is taken before
			// falling back to the lane.
			if (attac) {
				ClearList ();
				if (persons.Count > 0) {
					target = persons [0];
					return;
				}
			}
			if (tower) {
				target = tower;
			} else {
				NewTarget ();
				tower = target;
			}
		}
	}
	void OnEnable(){
		// Disabling stops coroutines, so the spell loop is restarted on each enable.
		StartCoroutine (SpelCoolDown ());
	}
}
