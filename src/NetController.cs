using UnityEngine;


/// <summary>
/// Spawns the match host object over the network and hands it the selection so it can start the
/// round.
/// </summary>
public class NetController : MonoBehaviour {

    public GameObject Server;
    public selected sel;



	// Use this for initialization
	void Start () {
	    // Group 1 is the network group for the spawned host.
	    GameObject host= (GameObject)Network.Instantiate(Server,Vector3.back,transform.rotation,1);
        host.GetComponent<Server>().ssel = sel;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
