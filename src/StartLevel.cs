using UnityEngine;

/// <summary>
/// Sets up an offline level: bonus points to the controller, one model to each player.
/// </summary>
public class StartLevel : MonoBehaviour {

    public GameObject player1;
    public GameObject player2;
    public GameObject Modelplayer1;
    public GameObject Modelplayer2;
    public selected s;
    public GameObject[] BonPoints;
    public GameControler g;


    // Use this for initialization
    void Start () {
	 g.BonPoints = BonPoints;

     player1.GetComponent<Adder>().add(Modelplayer1);
     player2.GetComponent<Adder>().add(Modelplayer2);	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
