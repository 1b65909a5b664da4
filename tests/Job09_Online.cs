/*
 * Tests a hosted online fight from start to finish. The menu object starts a server, searches the
 * host list, joins and presses Fight, which loads the Online level. There BuildFight makes two
 * players, a fighter prefab, the Server, NetController and upravlenie. The test then sends hits
 * and a GamePud RPC, checks the hp of both players, restarts the round and shuts the server down.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job09_Online : SceneTest
{
    GameObject p1, p2, dis;
    upravlenie u;
    int builds;

    /// <summary>
    /// Creates an object with one component of type T and returns that component.
    /// </summary>
    static T Ui<T>(string name) where T : Component { return Make(name, typeof(T)).GetComponent<T>(); }

    /// <summary>
    /// P1 stands at x -2 and every other name at x +2. Each player carries the stats, spawning,
    /// combo and pad components the fight uses.
    /// </summary>
    GameObject Player(string name)
    {
        GameObject p = Make(name, typeof(Stats), typeof(Adder), typeof(comboController), typeof(GamePud));
        p.transform.position = new Vector3(name == "P1" ? -2 : 2, 0, 0);
        return p;
    }

    /// <summary>
    /// Runs on each level load and counts its calls, so the test can confirm that a restart rebuilt
    /// the fight exactly once more.
    /// </summary>
    void BuildFight(string level)
    {
        builds++;
        GameObject fighter = Host.Prefab(Make("Fighter", typeof(Animator)));
        p1 = Player("P1"); p2 = Player("P2");
        p1.GetComponent<comboController>().Emenem = p2;
        p2.GetComponent<comboController>().Emenem = p1;
        dis = Make("Disconnected"); dis.SetActive(false);
        Server s = Host.Prefab(Make("Server", typeof(NetworkView), typeof(Server))).GetComponent<Server>();
        s.player1 = p1; s.player2 = p2; s.lol = fighter; s.DisPanal = dis;
        NetController net = Ui<NetController>("Net");
        net.Server = s.gameObject; net.sel = Ui<selected>("Sel");
        u = Make("Control", typeof(NetworkView), typeof(upravlenie)).GetComponent<upravlenie>();
        // The test expects UprMove 2 to reach P1's comboController.
        u.Player1 = p1; u.Player2 = p2; u.UprMove = 2;
        u.P1Upr = Make("Pad1"); u.P1Upr.SetActive(false);
        u.P2Upr = Make("Pad2"); u.P2Upr.SetActive(false);
    }

    [Fact]
    public void HostSearchConnectFightAndRoundRpcs()
    {
        Host.SetLevels("Logo", "Menu", "Game", "Survival", "Online");
        Host.BuildLevel = BuildFight;
        GameObject go = Make("Menu", typeof(NetworkView), typeof(menu)); go.tag = "Server";
        menu m = go.GetComponent<menu>();
        m.Conections = Ui<Text>("Con"); m.start = Ui<Text>("Start");
        m.SechPannel = Make("List");
        m.Connected = Make("Connected"); m.Connected.SetActive(false);
        m.StartPanel1 = Make("P1"); m.StartPanel2 = Make("P2");
        m.ServerName = Ui<InputField>("Name"); m.ServerName.text = "Arena";
        Button fight = Ui<Button>("Fight"); m.FightButton = fight.gameObject;
        fight.onClick.AddListener(m.startRoom);
        GameObject row = Host.Prefab("Row"), cell = Make("Cell", typeof(SerchPanel));
        cell.transform.parent = row.transform;
        SerchPanel sp = cell.GetComponent<SerchPanel>();
        sp.GameName = Ui<Text>("Name"); sp.GameName.transform.parent = cell.transform;
        sp.Ping = Ui<Slider>("Ping"); sp.Ping.transform.parent = cell.transform;
        m.SechServerPanel = row;
        Host.Frame();
        // Fight cannot be pressed until a player has connected.
        Assert.False(fight.interactable);

        m.StartServer();
        Assert.Equal("Server is running", m.start.text);
        Assert.True(m.StartPanel2.activeSelf && !m.StartPanel1.activeSelf);
        // Searching twice with a frame after each still lists the server only once, under the name
        // typed in, with id 0.
        m.SechServer(); Host.Frame();
        m.SechServer(); Host.Frame();
        Assert.Equal(1, m.SechPannel.transform.childCount);
        Transform listed = m.SechPannel.transform.GetChild(0);
        SerchPanel found = listed.GetChild(0).GetComponent<SerchPanel>();
        Assert.Equal("Arena", listed.name);
        Assert.Equal("Arena", found.GameName.text);
        Assert.Equal(0, found.Server_id);

        found.ConnecCurentServer();
        Host.Frame();
        Assert.True(m.Connected.activeSelf);
        Assert.Equal("Conected: 1/1", m.Conections.text);
        Assert.True(fight.interactable);

        // Three frames are enough to load level 4 and destroy the menu object. Each player's
        // spawned fighter is then parented to that player.
        fight.onClick.Invoke();
        Host.Frames(3);
        Assert.Equal(4, Application.loadedLevel);
        Assert.True(go == null);
        Server server = Object.FindObjectOfType<Server>();
        Assert.True(server.ssel.start);
        Assert.Same(p1.transform, p1.GetComponent<Adder>().cloneChar.transform.parent);
        Assert.Same(p2.transform, p2.GetComponent<Adder>().cloneChar.transform.parent);

        // The pad's first frame reads the fighter before Server.Start adds it: logged, and the fight goes on.
        Assert.True(u.P1Upr.activeSelf && !u.P2Upr.activeSelf);
        Assert.Equal(2, p1.GetComponent<comboController>().UprMove);
        // P1's hand hit and P2's udar(1) take 0.1 off P2 only. The GamePud RPC with 3 then takes
        // 0.1 off each, leaving P1 at 0.9 and P2 at 0.8.
        u.P1hand1();
        p2.GetComponent<GamePud>().udar(1);
        Host.Frame();
        Assert.Equal(0.9f, p2.GetComponent<Stats>().hp, 4);
        Assert.Equal(1f, p1.GetComponent<Stats>().hp, 4);
        server.GetComponent<NetworkView>().RPC("GamePud", RPCMode.All, 3f);
        Host.Frame();
        Assert.Equal(0.9f, p1.GetComponent<Stats>().hp, 4);
        Assert.Equal(0.8f, p2.GetComponent<Stats>().hp, 4);

        GameObject old = p1;
        // A restart reloads the level, destroying the old players, and BuildFight has run twice by
        // then.
        server.Restarted();
        Host.Frames(3);
        Assert.True(old == null);
        Assert.Equal(2, builds);
        // Shutting down shows the disconnected panel, leaves the player neither server nor client,
        // and the host list comes back empty.
        Object.FindObjectOfType<Server>().DestroyServer();
        Assert.True(dis.activeSelf);
        Assert.False(Network.isServer || Network.isClient);
        MasterServer.RequestHostList("AndroidFightingLobby");
        Assert.Empty(MasterServer.PollHostList());
    }
}
