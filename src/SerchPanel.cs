using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row in the server list; Server_id picks which entry menu.Connect joins.
/// </summary>
public class SerchPanel : MonoBehaviour {
    public Slider Ping;
    public Text GameName;
    public Button Connect;

    public int Server_id;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void ConnecCurentServer()
    {
        // Needs an object tagged "Server" carrying menu, or this throws.
        menu lobby = GameObject.FindWithTag("Server").GetComponent<menu>();
        lobby.Connect(Server_id);
    }
}
