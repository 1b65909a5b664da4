/*
 * Streams level pieces: when the player enters a piece, a random prefab spawns 80 units along x
 * and keeps this piece as lostMap, which it destroys when the player leaves it.
 */
using UnityEngine;

public class mapGenerator : MonoBehaviour {
	public GameObject lostMap;
	public GameObject[] Maps;
	public GameObject mapArray;
	// Use this for initialization
	void Start () {
		this.Maps = mapArray.GetComponent<mapArray> ().Maps;
	}
	
	// Update is called once per frame
	void Update () {

	}
	void OnTriggerEnter(Collider col){
		if(col.tag.Equals("player"))
		{
			GameObject nextMap = Instantiate(Maps[Random.Range(0,Maps.Length)],transform.position+new Vector3(80,0,0),transform.rotation) as GameObject;
			nextMap.GetComponent<mapGenerator>().lostMap=this.gameObject;
		}
	}

	void OnTriggerExit(Collider col){
		if (col.tag.Equals ("player")) {
			Destroy(lostMap);		
		}
	}
}
