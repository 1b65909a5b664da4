/*
 * Runs a two-player lobby on Unity's legacy networking and master server. Start drops any old
 * server and requests the lobby's host list; StartServer hosts and registers a game; SechServer
 * rebuilds the found games as UI rows; Connect joins one by row index. Update enables the fight
 * button once a peer connects, and startRoom tells every peer to load the fight scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class menu : MonoBehaviour
{
    public Text Conections;
    public Text Search;
    public Text start;
    public GameObject SechPannel, SechServerPanel, Connected, StartPanel1, StartPanel2, FightButton;

    HostData[] hostData;
    public InputField ServerName;
    
    void Start()
    {
        DestroyServer();
        MasterServer.ClearHostList();

        MasterServer.RequestHostList("AndroidFightingLobby");
       
    }

    void OnServerInitialized()
    {
        start.text = "Server is running";
        StartPanel1.SetActive(false);
        StartPanel2.SetActive(true);
    }
    void OnConnectedToServer()
    {
        Connected.SetActive(true);
    }
    public void StartServer()
    {
        DestroyServer();

        string ServerImya = ServerName.text;
        if(ServerImya == string.Empty)
        {
            ServerImya = "ServerName";
        }

            // Allows up to 2 connections on port 25001 with NAT punchthrough on; an empty name
            // falls back to ServerName.
            Network.InitializeServer(2, 25001, true);
            MasterServer.RegisterHost("AndroidFightingLobby", ServerImya, "lol");
    }
    public void startRoom()
    {
        GetComponent<NetworkView>().RPC("StartFight", RPCMode.All);
    }
    public void DestroyServer()
    {
        StartPanel1.SetActive(true);
        StartPanel2.SetActive(false);
        Network.Disconnect();
        MasterServer.UnregisterHost();
    }
    public void Connect(int id)
    {
        // An id outside the stored list falls back to the first host, so id 5 with 2 hosts joins
        // host 0.
        if (hostData != null && id >= 0 && id < hostData.Length)
            Network.Connect(hostData[id]);
        else
            Network.Connect(hostData[0]);
    }
    public void SechServer()
    {
       
        MasterServer.RequestHostList("AndroidFightingLobby");
        // PollHostList returns what the master server has sent so far, so the rows may reflect an
        // earlier request rather than the one just made.
        hostData = MasterServer.PollHostList();

        for (int i = 0; i < SechPannel.transform.childCount; i++)
        {
            Destroy(SechPannel.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < hostData.Length; i++)
        {
            Debug.Log("Game name: " + hostData[i].gameName);

            GameObject clone = Instantiate(SechServerPanel);
            clone.transform.parent = SechPannel.transform;
            clone.transform.GetChild(0).GetComponent<SerchPanel>().GameName.text = hostData[i].gameName;
            // Server_id stores the row's index into hostData, the index Connect takes.
            clone.transform.GetChild(0).GetComponent<SerchPanel>().Server_id = i;
            // The ping bar shows a random value, not a measured one.
            clone.transform.GetChild(0).GetComponent<SerchPanel>().Ping.value = Random.Range(0.5f, 1f);
            clone.name = hostData[i].gameName;
			clone.transform.localScale = new Vector3(1, 1, 1);
        }

        MasterServer.ClearHostList();
    }
    void Update()
    {
        Conections.text = "Conected: " + Network.connections.Length.ToString() + "/1";

        if (Network.connections.Length > 0)
        {
            FightButton.GetComponent<Button>().interactable = true;
        }
        else
        {
            FightButton.GetComponent<Button>().interactable = false;
        }

        
    }

    [RPC] void StartFight()
    {
        
        Application.LoadLevel(4);
    }
}
