/*
 * Checks hero stats: a kill pays the killer and costs the victim, experience raises levels and
 * their gains, money stops at zero, and regeneration comes in half-second ticks up to max hp. Hero
 * builds a complete but inactive hero with fixed base and per-level statistics, shared with
 * Job14_HeroControl. Each test wires extra UI before SetActive(true) and then runs a frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job15_HeroProgress : SceneTest
{
    // A hero as a story level holds it, left inactive so the caller can wire more before it wakes.
    internal static Character_Stat Hero(string name, bool green, Vector3 pos)
    {
        GameObject go = Off(name, null, typeof(NavMeshAgent), typeof(Character_Stat), typeof(Character_StateEvants), typeof(Character_Bot)), model = new GameObject("model");
        go.transform.position = pos;
        model.transform.parent = go.transform;
        Character_Stat s = go.GetComponent<Character_Stat>();
        Character_Bot bot = go.GetComponent<Character_Bot>();
        // The disabled bot leaves movement to the tests.
        bot.enabled = false;
        model.AddComponent<Character_AnimEvents>().stat = s;
        s.animator = model.AddComponent<Animator>();
        s.isGreen = green;
        s.st = new Character_Stat.Statistic { hp = 100, damage = 10, agility = 20, regen = 4, castlr_regen = 40, range = 2, agroDistanse = 5, deathTime = 3, moveSpeed = 10 };
        // With thresholds {0, 100, 250, 500} a hero with 0 xp is level 1. The asserted values fit
        // each level adding hp_lvl 10 and damage_lvl 2: level 1 gives maxhp 110 and damage 12,
        // level 3 gives 130 and 16.
        s.levelStat = new Character_Stat.LevelStatistic { hp_lvl = 10, damage_lvl = 2, agility_lvl = 5, regen_lvl = 1, xpToNextLevel = new[] { 0, 100, 250, 500 } };
        s.inventory = new Character_Stat.Inven();
        s.option = new Character_Stat.Option { MoneyAudioFx = Clip() };
        s.matchStatistic = new Character_Stat.MatchStatistic();
        s.characterSpels = new GameObject[0];
        s.RagDoll = Host.Prefab("ragdoll");
        s.respoint = new GameObject(name + "Respawn").transform;
        bot.target = s.respoint.gameObject; // the disabled brain still gets trigger messages and reads it
        return s;
    }

    /// <summary>
    /// 441 samples at 44100 Hz on one channel make a 10 ms clip.
    /// </summary>
    internal static AudioClip Clip() { return AudioClip.Create("fx", 441, 1, 44100, false); }
    static T Ui<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    [Fact]
    public void KillPaysKillerXpAndBountyVictimLosesFifthAndRespawnsAfterTimer()
    {
        Character_Stat p = Hero("spider", true, Vector3.zero), e = Hero("legioner", false, new Vector3(0, 0, 2));
        MoneInfo label = p.option.moneytextFx = Ui<Text>("moneyFx").gameObject.AddComponent<MoneInfo>();
        TextTimer timer = e.option.timer = Ui<Text>("deathTimer").gameObject.AddComponent<TextTimer>();
        timer.gameObject.SetActive(false);
        // hp 5 lets one attack of 10 kill; the table {0, 1000} keeps the victim at level 1.
        e.st.hp = 5; e.inventory.money = 100;
        e.levelStat.xpToNextLevel = new[] { 0, 1000 };
        e.respoint.position = new Vector3(50, 0, 50);
        p.matchStatistic.heroesKill = e.matchStatistic.heroesKill = 1;
        p.gameObject.SetActive(true); e.gameObject.SetActive(true);
        Host.Frame();

        p.animator.GetComponent<Character_AnimEvents>().attacetd = e.gameObject;
        p.animator.SendMessage("Attack", Clip());
        Assert.True(e.death);
        // xp 43 = (int)(110 × 0.3 + 10), 110 matching a level-1 maxhp; money 21 = 1 × 1 + 20 with
        // both heroesKill at 1, shown "+21". The victim keeps 80 of 100, moves to (0, 100, 0), and
        // the timer shows deathTime 3.
        Assert.Equal((int)(110 * 0.3f + 10), p.levelStat.xp);
        Assert.Equal(1 * 1 + 20, p.inventory.money);
        Assert.Equal("+21", label.GetComponent<Text>().text);
        Assert.Equal(80, e.inventory.money);
        Assert.Equal(new Vector3(0, 100, 0), e.transform.position);
        Assert.Equal("3", timer.text.text);
        label.SendMessage("End");
        Assert.False(label.gameObject.activeSelf);

        // The timer drops once a second. At 2.8 s the victim is still dead with its agent off; by
        // 3.1 s it stands at its respawn point with full hp and agent on, and a second later the
        // timer hides.
        Host.Run(1.1f);
        Assert.Equal("2", timer.text.text);
        Host.Run(1.7f);
        Assert.True(e.death && !e.GetComponent<NavMeshAgent>().enabled);
        Host.Run(0.3f);
        Assert.Equal("0", timer.text.text);
        Assert.True(!e.death && e.GetComponent<NavMeshAgent>().enabled && e.st.hp == e.st.maxhp);
        Assert.Equal(new Vector3(50, 0, 50), e.transform.position);
        Host.Run(1f);
        Assert.False(timer.gameObject.activeSelf);
    }

    [Fact]
    public void XpRaisesLevelsWithGainsPointsAndBarMoneyClampsAtZero()
    {
        Character_Stat p = Hero("spider", true, Vector3.zero);
        p.xpBar = Ui<Slider>("xp"); p.moneyTxt = Ui<Text>("money");
        Character_ShowStat show = Ui<Character_ShowStat>("statPanel");
        show.player = p;
        show.text = new[] { Ui<Text>("d"), Ui<Text>("a"), Ui<Text>("r"), Ui<Text>("m") };
        Character_Stat fresh = Hero("fresh", true, Vector3.zero); // below its first threshold, level 0
        fresh.xpBar = Ui<Slider>("freshXp"); fresh.levelStat.xpToNextLevel = new[] { 50 };
        p.gameObject.SetActive(true); fresh.gameObject.SetActive(true);
        Host.Frame();
        // On waking, agent speed equals moveSpeed 10 and the panel shows level-1 damage 12.
        Assert.Equal(10, fresh.GetComponent<NavMeshAgent>().speed);
        Assert.Equal("12", show.text[0].text);

        // 99 xp is below 100, level 1; adding 161 gives 260, past 250 but under 500, so level 3.
        // The bar then tops at 250 and shows 10, which is 260 − 250.
        p.AddXp(99);
        Assert.Equal(1, p.level);
        p.AddXp(161);
        Assert.Equal(3, p.level);
        Assert.Equal(3, p.abilityPoint);
        Assert.Equal(100 + 3 * 10, p.st.maxhp);
        Assert.Equal(16, p.st.damage);
        Assert.Equal(250, p.xpBar.maxValue);
        Assert.Equal(10, p.xpBar.value);
        Host.Frame();
        // The panel shows the new damage only after the next frame.
        Assert.Equal("16", show.text[0].text);

        // 30 − 50 would be −20; money stops at 0.
        p.AddMoney(30); p.AddMoney(-50);
        Assert.Equal("0", p.moneyTxt.text);
    }

    [Fact]
    public void RegenTicksHalfPerHalfSecondFasterAtCastleUpToMaxShownOnBars()
    {
        Character_Stat p = Hero("spider", true, Vector3.zero);
        Stat_fly sf = (p.stat = Host.Prefab("statFly")).AddComponent<Stat_fly>();
        sf.hpBar = Ui<Slider>("bar"); sf.txt = Ui<Text>("txt"); sf.level = Ui<Text>("lvl");
        foreach (Component c in new Component[] { sf.hpBar, sf.txt, sf.level }) c.transform.parent = p.stat.transform;
        p.hpBar = Ui<Slider>("hpBar");
        Text hpText = p.hpBar.gameObject.AddComponent<HpBarText>().hp = Ui<Text>("hpText");
        p.gameObject.SetActive(true);
        Host.Frame();
        // The spawned Stat_fly copy shows level 1.
        Stat_fly clone = Object.FindObjectOfType<Stat_fly>();
        Assert.Equal("1", clone.level.text);

        // 60 damage takes hp from 100 to 40. A tick adds 2.5, half of regen 4 + regen_lvl 1 = 5:
        // 42.5 at 0.6 s and 45 at 1.1 s, shown "45 / 110" on both bars, with the copy 7 units
        // above the hero.
        Hitter.Hit(p.gameObject, null, 60);
        Host.Run(0.6f);
        Assert.Equal(42.5f, p.st.hp);
        Host.Run(0.5f);
        Assert.Equal("45 / 110", clone.txt.text);
        Assert.Equal("45 / 110", hpText.text);
        Assert.Equal(new Vector3(0, 7, 0), clone.transform.position);
        // With megaReen a tick adds 20, half of castlr_regen 40, so 45 → 65; two more seconds stop
        // at maxhp 110.
        p.megaReen = true;
        Host.Run(0.5f);
        Assert.Equal(65, p.st.hp);
        Host.Run(2f);
        Assert.Equal(110, p.st.hp);
    }
}
