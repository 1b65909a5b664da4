using UnityEngine;

public class InventoryMaster : MonoBehaviour {
	public GameObject[] Inventories;
	/// <summary>
	/// Any script can raise this flag. The next Update shows ind once and lowers the flag.
	/// </summary>
	public static bool fuul;
	public GameObject ind;
	// Use this for initialization
	void Start () {
		fuul = false;
        for (int i = 0; i < Inventories.Length; i++)
        {
            Inventories[i].GetComponent<Inventory>().ID = i;
        }
	}
	
	// Update is called once per frame
	void Update () {
		if(fuul){
			ind.SetActive(true);
			fuul=false;
		}
	}
}
