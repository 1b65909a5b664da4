/*
 * Plays survival against successive opponents and checks the reward and kill count banked when the
 * hero falls. The survivel component is added to an inactive object so every reference is set
 * before it wakes; on activation the match flag is already up and the first opponent has hp 0.5.
 * StrikeUntil strikes frame by frame until a condition holds, so the test need not know how many
 * hits a stage takes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job11_Survival : SceneTest
{
    static GameObject Player(string name, string tag)
    {
        GameObject p = Make(name, typeof(Stats), typeof(Adder), typeof(comboController), typeof(GamePud));
        p.tag = tag;
        return p;
    }

    static void StrikeUntil(GamePud pad, System.Func<bool> done)
    {
        // Stops after 30 strikes and then fails on the assertion, so a stage that never ends
        // cannot hang the test.
        for (int i = 0; i < 30 && !done(); i++) { pad.udar(1); Host.Frame(); }
        Assert.True(done());
    }

    [Fact]
    public void StrongerOpponentsGrowingRewardBankedOnceOnFall()
    {
        GameObject p1 = Player("P1", "player"), p2 = Player("P2", "emenem");
        p1.transform.position = new Vector3(1, 0, 0);
        p1.GetComponent<comboController>().Emenem = p2;
        p2.GetComponent<comboController>().Emenem = p1;
        GameControler gc = Make("GC", typeof(GameControler)).GetComponent<GameControler>();
        gc.Player1 = p1; gc.Player2 = p2;
        selected sel = Make("Sel", typeof(selected)).GetComponent<selected>();
        sel.CharP = new[] { Host.Prefab(Make("BotA", typeof(Animator))), Host.Prefab(Make("BotB", typeof(Animator))) };
        GameObject go = new GameObject("Survival");
        go.SetActive(false);
        survivel s = go.AddComponent<survivel>();
        s.player1 = p1; s.player2 = p2; s.Sel = sel; s.GC = gc;
        s.mainHero = Host.Prefab(Make("Hero", typeof(Animator)));
        s.boom = Host.Prefab("Boom"); s.boom2 = Host.Prefab("Spawn");
        s.mony = Make("Money", typeof(Text)).GetComponent<Text>();
        s.kils = Make("Kills", typeof(Text)).GetComponent<Text>();
        go.SetActive(true);
        Stats s1 = p1.GetComponent<Stats>(), s2 = p2.GetComponent<Stats>();
        Assert.True(sel.start);
        Assert.Equal(0.5f, s2.hp);
        GamePud hero = p1.GetComponent<GamePud>(), bot = p2.GetComponent<GamePud>();

        // Beating the first opponent destroys its copy and spawns a new one as P2's first child, 2
        // units along x from the hero at x 1. The reward becomes 50, hero hp 1.1, and the new
        // opponent starts at full hp, alive.
        GameObject first = p2.GetComponent<Adder>().cloneChar;
        StrikeUntil(hero, () => s.Level == 1);
        Host.Frame();
        GameObject second = p2.GetComponent<Adder>().cloneChar;
        Assert.True(first == null);
        Assert.Same(second.transform, p2.transform.GetChild(0));
        Assert.Equal(2f, Mathf.Abs(second.transform.position.x - 1f), 4);
        Assert.Equal(50, s.many);
        Assert.Equal(1.1f, s1.hp, 4);
        Assert.True(s2.hp == 1f && s2.hpPoint == 1f && !s2.dai);
        // One strike 1 from the new opponent takes 0.15: 1.1 → 0.95.
        bot.udar(1);
        Host.Frame();
        Assert.Equal(0.95f, s1.hp, 4);

        // The second win adds 100 for a total of 150, and the next opponent has hp 2. After the
        // hero falls, 150 is banked and the texts show it and two kills.
        StrikeUntil(hero, () => s.Level == 2);
        Assert.Equal(150, s.many);
        Assert.Equal(2f, s2.hp, 4);
        StrikeUntil(bot, () => s1.dai);
        Host.Frames(3);
        Assert.Equal(150, PlayerPrefs.GetInt("many"));
        Assert.Equal("150", s.mony.text);
        Assert.Equal("kils : 2", s.kils.text);
    }
}
