/*
 * Syncs a two-player fight over the legacy network. The server drives Player1 and the client
 * drives Player2, and each side enables only its own GamePud and control set. Every frame the
 * local side broadcasts its fighter's first child position, hp and UprMove to all peers. The
 * attack buttons send RPCs that set that fighter's cnopkaudar on every peer.
 */
using UnityEngine;

public class upravlenie : MonoBehaviour
{
    public GameObject Player1, Player2, SelectPlayer;
    public GameObject P1Upr, P2Upr;
    public int UprMove;
    void Start()
    {
       
        if (Network.isServer)
        {
            P1Upr.SetActive(true);
            Player1.GetComponent<GamePud>().enabled = true;
            Player2.GetComponent<GamePud>().enabled = false;
        }
        else
        {
            P2Upr.SetActive(true);
            Player2.GetComponent<GamePud>().enabled = true;
            Player1.GetComponent<GamePud>().enabled = false;
        }
        
    }

    void Update()
    {
        if (Network.isServer)
        {
          
            // RPCMode.All sends to every peer including the sender, so the sender also reapplies
            // its own values; the receivers overwrite that fighter's hp, first child position and
            // UprMove.
            GetComponent<NetworkView>().RPC("SinhronTransform1", RPCMode.All,
                                                  Player1.transform.GetChild(0).position, Player1.GetComponent<Stats>().hp,UprMove);

        }
        else
        {
            GetComponent<NetworkView>().RPC("SinhronTransform2", RPCMode.All,
                                              Player2.transform.GetChild(0).position, Player2.GetComponent<Stats>().hp, UprMove);
        }
     
    }


    /// <summary>
    /// The button methods map hand1, hand2, lag1 and lag2 to cnopkaudar 1 to 4 for the named
    /// fighter on all peers.
    /// </summary>
    public void P1hand1()
    {
        GetComponent<NetworkView>().RPC("P1H1", RPCMode.All);
    }
    public void P1hand2()
    {
        GetComponent<NetworkView>().RPC("P1H2", RPCMode.All);
    }
    public void P1lag1()
    {
        GetComponent<NetworkView>().RPC("P1L1", RPCMode.All);
    }
    public void P1lag2()
    {
        GetComponent<NetworkView>().RPC("P1L2", RPCMode.All);
    }
    public void P2hand1()
    {
        GetComponent<NetworkView>().RPC("P2H1", RPCMode.All);
    }
    public void P2hand2()
    {
        GetComponent<NetworkView>().RPC("P2H2", RPCMode.All);
    }
    public void P2lag1()
    {
        GetComponent<NetworkView>().RPC("P2L1", RPCMode.All);
    }
    public void P2lag2()
    {
        GetComponent<NetworkView>().RPC("P2L2", RPCMode.All);
    }


    [RPC] private void P1H1()
    {
        Player1.GetComponent<comboController>().cnopkaudar = 1;
    }
    [RPC]
    private void P1H2()
    {
        Player1.GetComponent<comboController>().cnopkaudar = 2;
    }

    [RPC]
    private void P1L1()
    {
        Player1.GetComponent<comboController>().cnopkaudar = 3;
    }
    [RPC]
    private void P1L2()
    {
        Player1.GetComponent<comboController>().cnopkaudar = 4;
    }
    [RPC]
    private void P2H1()
    {
        Player2.GetComponent<comboController>().cnopkaudar = 1;
    }
    [RPC]
    private void P2H2()
    {
        Player2.GetComponent<comboController>().cnopkaudar = 2;
    }

    [RPC]
    private void P2L1()
    {
        Player2.GetComponent<comboController>().cnopkaudar = 3;
    }
    [RPC]
    private void P2L2()
    {
        Player2.GetComponent<comboController>().cnopkaudar = 4;
    }

    /// <summary>
    /// Overwrites Player1's state with the server's copy, while the client sends SinhronTransform2
    /// for Player2, so each side decides the state of only one fighter. UprMove comes from the
    /// sender's own field on this component and lands in the fighter's comboController.
    /// </summary>
    [RPC]
    public void SinhronTransform1(Vector3 p1,float hp ,int move)
    {
        Player1.GetComponent<Stats>().hp = hp;
        Player1.transform.GetChild(0).position = p1;
        Player1.GetComponent<comboController>().UprMove = move;
    }
    [RPC]
    public void SinhronTransform2(Vector3 p2,float hp,int move)
    {
        Player2.GetComponent<Stats>().hp = hp;
        Player2.transform.GetChild(0).position = p2;
        Player2.GetComponent<comboController>().UprMove = move;
    }
}
