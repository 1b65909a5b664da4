/*
 * Spawned over the network, it links the object in lol to both players, then sets ssel.start.
 * DestroyServer and Restarted send RPCs to every peer, including the sender, to disconnect or
 * reload scene 4. GamePud passes a received value to the opposite player: player2 on the server,
 * player1 on a client.
 */
using UnityEngine;
using UnityEngine.UI;
public class Server : MonoBehaviour {

    public GameObject player1;
    public GameObject player2;
    public GameObject lol;
    public GameObject DisPanal;


    public selected ssel;

    public Text isl;


    public float udar;



    bool mine = false;

    NetworkPlayer emenem;

    /// <summary>
    /// Unity calls this on a client when its connection ends.
    /// </summary>
    void OnDisconnectedFromServer()
    {
        DisPanal.SetActive(true);
    }




	// Use this for initialization
	void Start () {
       


        player1.GetComponent<Adder>().add(lol);
        player2.GetComponent<Adder>().add(lol);

        // ssel must be set before Start runs; NetController sets it just after
        // Network.Instantiate.
        ssel.start = true;
	    
	}

    public void DestroyServer()
    {
        GetComponent<NetworkView>().RPC("Destlol", RPCMode.All);
    }

    public void Restarted()
    {
        GetComponent<NetworkView>().RPC("restart", RPCMode.All);
    }
	
	// Update is called once per frame
	void Update () {

	   
	}




    [RPC]
    public void restart()
    {
        Application.LoadLevel(4);
    }

    [RPC]
    public void Destlol()
    {
        Network.Disconnect();
        MasterServer.UnregisterHost();
       
    }

    [RPC]
    public void GamePud(float cnopka)
    {
        if (Network.isServer)
        {
            player2.GetComponent<comboController>().cnopkaudar= cnopka;
     
        }

        if (Network.isClient)
            player1.GetComponent<comboController>().cnopkaudar = cnopka;
    }



	}
