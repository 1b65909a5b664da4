/*
 * Holds a character's stats, inventory, experience and money, and runs its life cycle: level-ups,
 * regeneration, damage, death, rewards for the killer and respawn. Start copies base values into
 * the *_clear fields. inventEffect then rebuilds the live stats as base plus the summed bonuses of
 * all equipped tools, and each level-up raises the base before rebuilding. Level is derived from
 * total xp against the xpToNextLevel thresholds, and LevelCheck applies gained levels one by one.
 * Two static events report deaths and ability points to other code.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class Character_Stat : MonoBehaviour {

	public static event died DeathEv;
	public static event points AddPoint;

	public Transform respoint;
	public Animator animator;
	public MatchStatistic matchStatistic;
	public Inven inventory;
	public Option option;
	public Statistic st;
	public LevelStatistic levelStat;
	public GameObject[] characterSpels;
	public bool isGreen;
	public int level;
	public bool death;


	public GameObject stat;
	public GameObject RagDoll;
	public GameObject gold;
	public Slider hpBar;
	public Slider xpBar;
	public Text moneyTxt;
	public Text levelText;
	private GameObject statClone;
	private GameObject killer;


	public int abilityPoint;
	public bool megaReen;
	private int lostLevel;

	public void inventEffect(){
		float hp=0;
		float damage=0;
		float agil = 0;
		float regen = 0;
		float attckS = 0;
		float moveSpeed = 0;

		// Empty slots are skipped; a tool's speed adds to agility and its attacSpped to attack
		// speed.
		for (int i = 0; i < inventory.tools.Length; i++) {
			if (inventory.tools [i]) {
				hp += inventory.tools [i].hp;
				damage += inventory.tools [i].damage;
				agil += inventory.tools [i].speed;
				regen += inventory.tools [i].regen;
				attckS += inventory.tools [i].attacSpped;	
				moveSpeed+= inventory.tools [i].moveSpeed;
			}
		}
		inventory.hp = hp;
		inventory.damage = damage;
		inventory.agility = agil;
		inventory.regen = regen;
		inventory.attackSpeed = attckS;
		inventory.moveSpeed = moveSpeed;



		// Only the cap is raised here; current hp is left alone.
		st.maxhp = (st.hp_clear+hp);
		st.damage = st.damage_clear + damage;
		st.agility = st.agility_clear + agil;
		st.regen = st.regen_clear + regen;
		st.attackSpeed = attckS+st.attackSpeed_clear;
		st.moveSpeed = st.moveSpeed_clear + moveSpeed;

		StatCheck ();

	}

	public void AddXp(int xp){
		// Xp stops accumulating above level 15.
		if (level > 15) {
			return;
		}
		levelStat.xp += xp;
		// Level becomes one past the highest threshold reached; thresholds {0, 100, 250} with 120
		// xp give level 2.
		for (int i = 0; i < levelStat.xpToNextLevel.Length; i++) {
			if (levelStat.xp >= levelStat.xpToNextLevel [i]) {
				level = i + 1;
			}
		}
		// The bar shows progress within the current level; below level 1 it is left as it is.
		if (xpBar&&levelStat.xpToNextLevel.Length>level&&level>0) {
			// With those thresholds, level 2 sets max to 250 - 100 = 150 and value to 120 - 100 =
			// 20; at the last level the bar is not updated.
			xpBar.maxValue = levelStat.xpToNextLevel [level] - levelStat.xpToNextLevel [level - 1];
			xpBar.value = levelStat.xp - levelStat.xpToNextLevel [level - 1];
		}
		LevelCheck ();
	}

	public void AddMoney(int count){
		if (GetComponent<Character_controller> ()) {
			SoundFx (option.MoneyAudioFx);
		}
		if (option.moneytextFx) {
			// Positive amounts get an explicit plus sign, while negative amounts already carry a
			// minus.
			if (count > 0) {
				option.moneytextFx.Use ("+" + count.ToString ());
			} else {
				option.moneytextFx.Use (count.ToString ());
			}
		}
		inventory.money += count;
		if (inventory.money < 0) {
			inventory.money = 0;
		}
		if (moneyTxt) {
			moneyTxt.text = inventory.money.ToString ();
		}
	}

	public void Start () {

		st.maxhp = st.hp;
		st.hp_clear=st.hp;
		st.damage_clear=st.damage;
		st.agility_clear=st.agility;
		st.regen_clear=st.regen;
		st.moveSpeed_clear=st.moveSpeed;
		st.attackSpeed_clear=st.attackSpeed;
		// Starting money goes through AddMoney so the text and effects show it.
		int startMoney = inventory.money;
		inventory.money = 0;
		AddMoney (startMoney);
		if (!GetComponent<SphereCollider> ()) {
			gameObject.AddComponent<SphereCollider> ();
		}
		// Collider radius is in local units, so aggro distance 10 on an object scaled 2 gives
		// radius 5.
		GetComponent<SphereCollider> ().radius = st.agroDistanse / transform.localScale.x;
		if (stat) {			
			statClone = Instantiate (stat)as GameObject;
			statClone.GetComponent<Stat_fly> ().Target = gameObject;
			statClone.GetComponent<Stat_fly> ().hpBar.maxValue = st.hp;
			statClone.GetComponent<Stat_fly> ().hpBar.value = st.hp;
			statClone.GetComponent<Stat_fly> ().hight = 7;
		}

		for (int i = 0; i < characterSpels.Length; i++) {
			characterSpels [i].GetComponent<Spel_stat> ().hu = gameObject;
		}
		// Applies any level set before play, then AddXp(0) recomputes level from xp and updates
		// the bar.
		LevelCheck ();
		AddXp (0);
		StatCheck ();
		LevelCheck ();
	}

	public void StatCheck(){
		if (GetComponent<NavMeshAgent> ()) {
			
			GetComponent<NavMeshAgent> ().speed = st.moveSpeed;
		}

	}

	public void LevelCheck(){
		// lostLevel is the last level applied, so going from 1 to 3 calls LevelUp twice; a lower
		// level does nothing.
		if (level-lostLevel > 0) {
			for (int i = 0; i < level-lostLevel; i++) {
				LevelUp ();
			}
			lostLevel = level;
			if (stat) {			
				statClone.GetComponent<Stat_fly> ().level.text = level.ToString ();
			}
			if (levelText) {
				levelText.text = level.ToString ();
			}
		}
	}

	public void CheckAbility(){
		// The Character_Bot component's enabled flag marks an AI, so this needs that component
		// present.
		if (!GetComponent<Character_Bot> ().enabled) {
			AddPoint (abilityPoint);
		}
	}

	public void SoundFx(AudioClip clip){
		GameObject soundObject = new GameObject ();
		soundObject.AddComponent<AudioSource> ().rolloffMode = AudioRolloffMode.Linear;
		soundObject.GetComponent<AudioSource> ().PlayOneShot (clip);
		Destroy (soundObject, clip.length);
	}

	public void LevelUp(){
		st.hp_clear += levelStat.hp_lvl;
		st.agility_clear += levelStat.agility_lvl;
		st.regen_clear += levelStat.regen_lvl;
		st.damage_clear += levelStat.damage_lvl;
		// The attack interval uses agility from before inventEffect refreshes it; agility 20 gives
		// 5.
		st.attackSpeed_clear = 100 / st.agility;

		// Refills hp to the cap from before this level's bonus, since inventEffect below raises
		// maxhp afterward.
		st.hp = st.maxhp;
		inventEffect();
		if (!GetComponent<Character_Bot> ().enabled) {
			abilityPoint++;
			if (AddPoint != null) {
				AddPoint (abilityPoint);
			}
		}
		if (stat) {
			statClone.GetComponent<Stat_fly> ().hpBar.maxValue = st.maxhp;
		}

		if (hpBar) {
			hpBar.value = st.maxhp;
			hpBar.maxValue = st.maxhp;
		}
	}

	IEnumerator Regen(){		
		while (true) {
			yield return new WaitForSeconds (0.5f);
			// Every 0.5 s it adds half the regen value, or half the castle regen while megaReen is
			// set; hp at or above the cap is clamped to it.
			if (st.maxhp <= st.hp) {
				st.hp = st.maxhp;
			} else {
				if (!death) {
					if (megaReen) {
						st.hp += st.castlr_regen / 2;
					} else {
						st.hp += st.regen / 2;
					}
				}
			}

			if (stat) {
				statClone.GetComponent<Stat_fly> ().hpBar.value = st.hp;
			}
			if (hpBar) {
				hpBar.value = st.hp;
				hpBar.maxValue = st.maxhp;
			}
		}
	}
	void OnEnable(){	
		StartCoroutine (Regen ());
	}
	public void Death(){
		// The death event and the killer's rewards happen only when some attacker has been
		// recorded.
		if (killer) {
			if (DeathEv != null) {
				DeathEv (gameObject);
			}
			if (killer.GetComponent<Character_Stat> ()) {
				// Xp is based on the killer's own stats: maxhp 500 at level 4 gives 150 + 40 =
				// 190.
				killer.GetComponent<Character_Stat> ().AddXp ((int)(killer.GetComponent<Character_Stat> ().st.maxhp*0.3f + killer.GetComponent<Character_Stat> ().level * 10));
				// Money is the victim's level times the victim's own hero kills, plus 20% of the
				// victim's money; level 5, 2 kills and 300 money give 10 + 60 = 70.
				killer.GetComponent<Character_Stat> ().AddMoney ((int)(level * matchStatistic.heroesKill + inventory.money * 0.2));
				killer.GetComponent<Character_Stat> ().matchStatistic.heroesKill++;
			}
		}
		// The victim loses that same 20%, truncated, and AddMoney keeps the total from going below
		// zero.
		AddMoney (-(int)(inventory.money * 0.2));
		StartCoroutine (DeathEffect ());
	}

	IEnumerator DeathEffect(){
		GameObject ragClonbe= Instantiate (RagDoll, transform.position, transform.rotation)as GameObject;
		Destroy (ragClonbe, st.deathTime);
		if (option.timer) {
			option.timer.Countdown (st.deathTime);
		}
		GetComponent<Character_StateEvants> ().persons.Clear ();
		GetComponent<Character_StateEvants> ().Stop ();
		GetComponent<Character_StateEvants> ().attack = false;
		GetComponent<NavMeshAgent> ().enabled = false;
		
		if (isGreen) {
			// Moves the character off the field while it is dead: green ones to the origin, others
			// 100 units up.
			transform.position = new Vector3 (0, 0, 0);
		} else {
			transform.position = new Vector3 (0, 100, 0);
		}
		yield return new WaitForSeconds (st.deathTime);
		st.hp = st.maxhp;
		transform.position = respoint.transform.position;
		GetComponent<NavMeshAgent> ().enabled = true;
		GetComponent<Character_StateEvants> ().Stop ();
		// death is cleared only after respawn, so Hit cannot start a second death while the
		// character waits.
		death = false;

	}

	public void Hit(float damage,GameObject attacker){
		// The last attacker to land a hit is the one rewarded on death.
		killer = attacker;		
		st.hp -= damage;
		if (stat) {
			statClone.GetComponent<Stat_fly> ().hpBar.value = st.hp;
		}
		if (hpBar) {
			hpBar.value = st.hp;
			hpBar.maxValue = st.maxhp;
		}
		if (st.hp <= 0&&!death) {
			death = true;
			Death ();
		}
	}

	[Serializable]
	public class MatchStatistic{
		public int heroesKill=0;
		public int MobsKill=0;
	}
		



	[Serializable]
	public class Option{
		public float animSpeedFuctor;
		public AudioClip MoneyAudioFx;
		public TextTimer timer;
		public MoneInfo moneytextFx;
	}

	[Serializable]
	public class Inven{
		public int money;
		public float hp;
		public float damage;
		public float agility;
		public float regen;
		public float attackSpeed;
		public float moveSpeed;
		public Inventory[] tools=new Inventory[6];
	}

	[Serializable]
	public class Statistic{
		public float hp;
		public float damage;
		public float agility;
		public float regen;
		public float castlr_regen;
		public float range;
		public float agroDistanse;
		public float deathTime;
		public float maxhp;
		public float attackSpeed;
		public float moveSpeed;
		public float creetDamage;
		public float hp_clear;
		public float damage_clear;
		public float agility_clear;
		public float regen_clear;
		public float attackSpeed_clear;
		public float moveSpeed_clear;

	}

	[Serializable]
	public class LevelStatistic{
		public float hp_lvl;
		public float damage_lvl;
		public float agility_lvl;
		public float regen_lvl;
		public int xp;
		public int[] xpToNextLevel;
	}

	public delegate void died(GameObject dead);
	public delegate void points(int count);
}
