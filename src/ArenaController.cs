/*
 * Runs an endless wave loop: a coroutine started in Start flags every spawn point as ended, then
 * gives each one the same random pattern, unit count and a tower lane, and waits timeCoolDown
 * seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ArenaController : MonoBehaviour {
	public float timeCoolDown;
	public ArenaRespoint[] resp;
	public Character_Stat[] bots;
	public Wave_pattern[] pattern;
	public GameObject player;
	public GameObject castle;
	public GameObject[] bosses;
	public InventoryMaster master;
	public int level;
	public bool boss;
	private int bosslevel;
	private int rnd;
	private int rndCount;
	public Slider bossHpBar;
	public GameObject[] Shows;
	public Sounder sounder;
	void Start()
	{
		this.level = DataBase.wave;
		StartCoroutine (CoolDown ());
		// Integer Random.Range excludes its upper bound, so this is 3 to 6 above the starting
		// wave.
		this.bosslevel = this.level + Random.Range (3, 7);
		for (int i = 0; i < this.bots.Length; i++) {
			this.bots [i].level = level;		
		}
	}
	public void StartwaveinResp()
	{
		// Each call sets up only the first point still flagged End, then clears that flag, so the
		// next call moves on to the next point.
		for (int i = 0; i < resp.Length; i++) {
			if (resp[i].End.Equals(true))
			{
				this.resp[i].pattern = this.pattern[rnd];
				this.resp[i].InsCount = rndCount;
				// Non-green points take the g lanes and green points the r lanes; a lineNum
				// outside 0 to 2 keeps the old line.
				if(!resp[i].isGreen)
				{
					switch(this.resp[i].lineNum)
					{
					case 0:
						this.resp[i].line = this.GetComponent<MOBAmap>().gTowerLine_1;
						break;
					case 1:
						this.resp[i].line = this.GetComponent<MOBAmap>().gTowerLine_2;
						break;
					case 2:
						this.resp[i].line = this.GetComponent<MOBAmap>().gTowerLine_3;
						break;
					}
				}
				else
				{
					switch(this.resp[i].lineNum)
					{
					case 0:
						this.resp[i].line = this.GetComponent<MOBAmap>().rTowerLine_1;
						break;
					case 1:
						this.resp[i].line = this.GetComponent<MOBAmap>().rTowerLine_2;
						break;
					case 2:
						this.resp[i].line = this.GetComponent<MOBAmap>().rTowerLine_3;
						break;
					}
				}
				this.resp[i].End=false;
				this.resp[i].StartWave ();
				break;
			}
		}
	}
	public void Wave()
	{
		this.rnd = Random.Range (0, pattern.Length);
		// At level 5 this gives 3 or 4.
		this.rndCount = Random.Range (3, level);
		for (int i = 0; i < resp.Length; i++) {
			StartwaveinResp();		
		}

	}
	public void NextWave()
	{

	}
	IEnumerator CoolDown()
	{
		while(true)
		{
			// One chance in five per cycle.
			if(Random.Range(0,5)==0)
			{
				level++;
			}
			// Stores the highest level reached.
			if (level > PlayerPrefs.GetInt("wavecount"))
				PlayerPrefs.SetInt("wavecount", level);
			for (int i = 0; i < this.resp.Length; i++) {
				this.resp[i].End=true;		
			}
			Wave();
			yield return new WaitForSeconds(timeCoolDown);
		}
	}
	void Update()
	{

	}
}
