/*
 * Once this object is active and an "emenem"-tagged object exists, adds this armor's bonuses to
 * that object and its comboController's Emenem, one time only.
 */
using UnityEngine;

public class ArmorStat : MonoBehaviour {
	public float Hp;
		public float Ep;
		public float HandDamage;
		public float LagDamage;
		/// <summary>
		/// Set after the first application so the bonuses are not added again every frame.
		/// </summary>
		bool applied;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(gameObject.active&&!applied&&GameObject.FindWithTag("emenem")!=null){
		GameObject.FindWithTag("emenem").GetComponent<Stats>().HandScale+=HandDamage;
		GameObject.FindWithTag("emenem").GetComponent<Stats>().LagScale+=LagDamage;
		GameObject.FindWithTag("emenem").GetComponent<comboController>().Emenem.GetComponent<Stats>().hpPoint+=Hp;
		GameObject.FindWithTag("emenem").GetComponent<comboController>().Emenem.GetComponent<Stats>().hp+=Hp;
		GameObject.FindWithTag("emenem").GetComponent<comboController>().Emenem.GetComponent<Stats>().ep+=Ep;
			applied=true;
			}
	}

}
