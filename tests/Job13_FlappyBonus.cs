/*
 * Drives the flappy-style runner through forward motion, jumps, a coin, endless track segments and
 * the crash that ends the run. Build parents the player under the runner and wires its colider
 * component to the runner, the score texts and the lose UI. Collisions and triggers arrive through
 * SendMessage, so the effects follow the order the messages are sent, not physics contact.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job13_FlappyBonus : SceneTest
{
    static T C<T>(string name) where T : Component { return Make(name, typeof(T)).GetComponent<T>(); }

    FlappyBonuse runner;
    Rigidbody body;
    colider col;

    void Build()
    {
        runner = C<FlappyBonuse>("Runner");
        runner.player = Make("Player", typeof(SphereCollider), typeof(Rigidbody), typeof(AudioSource), typeof(colider));
        runner.player.tag = "player";
        runner.player.transform.SetParent(runner.transform);
        body = runner.player.GetComponent<Rigidbody>();
        col = runner.player.GetComponent<colider>();
        col.f = runner;
        col.uigame = C<UIGame>("UI");
        col.uigame.losePanel = Make("LosePanel");
        col.uigame.losePanel.SetActive(false);
        col.boom = Host.Prefab("CoinBoom"); col.boom_main = Host.Prefab("Crash");
        col.scoreTxt = C<Text>("Score"); col.losePanel = C<Text>("LoseScore");
    }

    /// <summary>
    /// The segment spawned 80 units further along x; Last takes the final match in
    /// FindObjectsOfType's result if several are there.
    /// </summary>
    static mapGenerator Spawned(mapGenerator from)
    {
        return Object.FindObjectsOfType<mapGenerator>().Last(m => m.transform.position == from.transform.position + new Vector3(80, 0, 0));
    }

    [Fact]
    public void RunnerJumpsCollectsCoinsPassesSegmentsAndTheCrashBanksTheScore()
    {
        Host.SetLevels("Menu", "Loading", "Game", "Survival", "Online", "bonus", "Story");
        Build();
        Button jump = C<Button>("Jump"), next = C<Button>("Next");
        jump.onClick.AddListener(runner.jumo); next.onClick.AddListener(runner.Next);
        var maps = Host.Prefab(Make("Maps", typeof(mapArray)));
        var segment = Host.Prefab(Make("Segment", typeof(BoxCollider), typeof(mapGenerator)));
        maps.GetComponent<mapArray>().Maps = new[] { segment };
        segment.GetComponent<mapGenerator>().mapArray = maps;
        var seg1 = C<mapGenerator>("Segment");
        seg1.mapArray = maps;
        Collider pc = runner.player.GetComponent<Collider>(), coin = C<SphereCollider>("Coin");
        coin.tag = "coin";

        Host.Frame();
        // Ten frames move the runner 1.2 to 1.21 units; a jump then adds about 7.8 to vertical
        // speed.
        float x = runner.transform.position.x;
        Host.Frames(10);
        Assert.InRange(runner.transform.position.x - x, 1.2f, 1.21f);
        float vy = body.velocity.y;
        jump.onClick.Invoke();
        Host.Frame();
        Assert.InRange(body.velocity.y - vy, 7.7f, 7.9f);

        // The coin collision destroys the coin, spawns CoinBoom and sets the score text to 15.
        runner.player.SendMessage("OnCollisionEnter", new Collision(coin));
        Host.Frame();
        Assert.True(!coin.gameObject && GameObject.Find("CoinBoom(Clone)"));
        Assert.Equal("15", col.scoreTxt.text);

        // Entering a segment spawns the next one 80 units ahead. Leaving the first keeps it;
        // leaving the second destroys the first, so a segment goes only once the player leaves the
        // one after it.
        seg1.SendMessage("OnTriggerEnter", pc);
        var seg2 = Spawned(seg1);
        seg1.SendMessage("OnTriggerExit", pc);
        Host.Frame();
        Assert.True(seg1);
        seg2.SendMessage("OnTriggerEnter", pc);
        Assert.True(Spawned(seg2));
        seg2.SendMessage("OnTriggerExit", pc);
        Host.Frame();
        Assert.True(!seg1 && seg2);

        var pipe = new Collision(Make("Pipe", typeof(BoxCollider)).GetComponent<Collider>());
        // The pipe collision is sent twice; Crash spawns and both the lose text and shop total are
        // 15, where banking twice would give 30.
        runner.player.SendMessage("OnCollisionEnter", pipe);
        runner.player.SendMessage("OnCollisionEnter", pipe);
        Assert.True(GameObject.Find("Crash(Clone)"));
        Assert.True(col.losePanel.text == "15" && new shope().getMany() == 15);
        x = runner.transform.position.x;
        // The lose panel appears between 1.1 and 1.3 s after the crash, and the runner has not
        // moved meanwhile.
        Host.Run(1.1f);
        Assert.False(col.uigame.losePanel.activeSelf);
        Host.Run(0.2f);
        Assert.True(col.uigame.losePanel.activeSelf && x == runner.transform.position.x);

        next.onClick.Invoke();
        Host.Frame();
        Assert.Equal("Story", Application.loadedLevelName);
    }

    [Fact]
    public void VerticalSpeedIsPulledBackWithinEight()
    {
        Build();
        // Two jumps in a row still leave vertical speed within 5 to 8 after ten frames, and four
        // seconds of falling settle it between −8.2 and −6.9.
        runner.jumo();
        runner.jumo();
        Host.Frames(10);
        Assert.InRange(body.velocity.y, 5f, 8f);
        Host.Run(4f);
        Assert.InRange(body.velocity.y, -8.2f, -6.9f);
    }
}
