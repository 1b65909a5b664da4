/*
 * Tests lane spawning and creep behaviour. ArenaController spawns waves from its ArenaRespoints,
 * and each creep walks a waypoint to the opposing side's tower line, fights what enters its
 * trigger, rejoins its route and pays its killer on death. T7.Hero builds a minimal hero. Arena
 * builds a MOBAmap with one tower per line at z = 60, one waypoint at z = 20, a wave pattern with
 * one creep prefab and one respawn point per (side, line) pair. Deaths are recorded through the
 * static Creep.onDeath event, and the wave level is checked against DataBase.wave and the
 * wavecount PlayerPrefs key.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// A hero as the match scenes hold it: Character_Stat with its inspector blocks and aggro collider.
static class T7
{
    public static Character_Stat Hero(string tag, bool green, float hp, int money = 0)
    {
        GameObject h = new GameObject("hero", typeof(SphereCollider), typeof(NavMeshAgent)) { tag = tag };
        Character_Stat s = h.AddComponent<Character_Stat>();
        s.isGreen = green;
        s.st = new Character_Stat.Statistic { hp = hp, damage = 20, agility = 50, moveSpeed = 4 };
        s.inventory = new Character_Stat.Inven { money = money };
        s.option = new Character_Stat.Option();
        s.matchStatistic = new Character_Stat.MatchStatistic();
        // A single 100000 xp threshold keeps the hero from levelling during a test.
        s.levelStat = new Character_Stat.LevelStatistic { xpToNextLevel = new[] { 100000 } };
        s.characterSpels = new GameObject[0];
        return s;
    }
}

public class Job19_Lanes : SceneTest
{
    /// <summary>
    /// Killers in the order Creep.onDeath reports them; the constructor adds the handler once per
    /// test instance.
    /// </summary>
    readonly List<GameObject> killers = new List<GameObject>();
    MOBAmap map;
    GameObject point;

    public Job19_Lanes() { Creep.onDeath += (k, hu) => killers.Add(k); }

    static GameObject CreepPrefab()
    {
        GameObject c = Make("creep", typeof(NavMeshAgent), typeof(Rigidbody), typeof(SphereCollider));
        c.tag = "mob";
        c.GetComponent<Rigidbody>().useGravity = false;
        // A 5-unit aggro trigger; the creep attacks from 3 units and hits for 20.
        c.GetComponent<SphereCollider>().radius = 5;
        Creep cr = c.AddComponent<Creep>();
        cr.stat = new Creep.Statistic { hp = 100, moveSpeed = 5, attackSpeed = 30, range = 3, damage = 20 };
        cr.icon = c.AddComponent<SpriteRenderer>();
        GameObject model = Make("model", typeof(Animator), typeof(Character_AnimEvents));
        model.transform.parent = c.transform;
        cr.animator = model.GetComponent<Animator>();
        model.GetComponent<Character_AnimEvents>().crip = cr;
        return Host.Prefab(c);
    }

    /// <summary>
    /// One tower per line at (0,0,60): the same spot for every line, but a distinct object each
    /// time.
    /// </summary>
    static GameObject[] Line() { GameObject t = Make("tower"); t.transform.position = new Vector3(0, 0, 60); return new[] { t }; }

    ArenaController Arena(float cooldown, params (bool green, int line)[] points)
    {
        GameObject go = Make("map", typeof(MOBAmap), typeof(ArenaController));
        map = go.GetComponent<MOBAmap>();
        map.gCastle = Make("gCastle"); map.rCastle = Make("rCastle");
        map.gTowerLine_1 = Line(); map.gTowerLine_2 = Line(); map.gTowerLine_3 = Line();
        map.rTowerLine_1 = Line(); map.rTowerLine_2 = Line(); map.rTowerLine_3 = Line();
        point = Make("p1");
        point.tag = "point";
        point.transform.position = new Vector3(0, 0, 20);
        Wave_pattern wp = Make("pattern", typeof(Wave_pattern)).GetComponent<Wave_pattern>();
        wp.mobs = new[] { CreepPrefab() };
        ArenaController ac = go.GetComponent<ArenaController>();
        ac.resp = new ArenaRespoint[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            GameObject rp = Make("resp");
            Make("spawn").transform.parent = rp.transform;
            ArenaRespoint r = ac.resp[i] = rp.AddComponent<ArenaRespoint>();
            r.Mob = wp.mobs[0]; r.wayPoints = new[] { point }; r.isGreen = points[i].green; r.lineNum = points[i].line;
        }
        ac.pattern = new[] { wp };
        ac.bots = new Character_Stat[0];
        ac.timeCoolDown = cooldown;
        return ac;
    }

    [Fact]
    public void WaveCreepWalksItsRouteFightsRejoinsAndPaysItsKiller()
    {
        // Starting wave 5; the controller's level must be at least this and equal the saved
        // wavecount.
        DataBase.wave = 5;
        ArenaController ac = Arena(60, (false, 0));
        ResPoint rp = Make("camp").AddComponent<ResPoint>();
        // A camp of three wolves, one every 2 s. After 1.1 s one exists; by the end there are
        // three, the third at the spot child's position.
        rp.mob = Host.Prefab("wolf"); rp.mobCount = 3; rp.respCoolDown = 2;
        GameObject spot = Make("spot");
        spot.transform.position = new Vector3(9, 0, 9);
        spot.transform.parent = rp.transform;
        Host.Run(1.1f);
        Assert.Equal(1, rp.mobs);
        Creep c = Object.FindObjectOfType<Creep>();
        Assert.Equal(new[] { point, map.gTowerLine_1[0] }, c.wayPoints);
        Assert.True(ac.level >= 5 && ac.level == PlayerPrefs.GetInt("wavecount"));
        Host.Run(3);
        // A reached waypoint is nulled and the next one becomes the target.
        Assert.Null(c.wayPoints[0]);
        Assert.Equal(map.gTowerLine_1[0], c.target);

        Character_Stat hero = T7.Hero("emenem", true, 100);
        hero.transform.position = c.transform.position + new Vector3(6, 0, 0);
        // The hero enters 6 units away, past the creep's 3-unit reach. Within 1.2 s the creep has
        // it as attack target in an attack state 21 to 23, and one attack event costs the hero 16
        // to 20 hp.
        c.SendMessage("OnTriggerEnter", hero.GetComponent<Collider>());
        Host.Run(1.2f);
        Assert.Equal(hero.gameObject, c.Ev.attacetd);
        Assert.InRange(c.animator.GetInteger("state"), 21, 23);
        c.Ev.SendMessage("Attack", null);
        Assert.InRange(hero.st.hp, 80, 84);

        // Once the hero leaves the trigger, the creep heads back to its tower within 2.1 s.
        c.SendMessage("OnTriggerExit", hero.GetComponent<Collider>());
        Host.Run(2.1f);
        Assert.Equal(map.gTowerLine_1[0].transform.position, c.GetComponent<NavMeshAgent>().destination);

        // Two 150-point hits from the hero kill the creep. The hero gets 20 to 40 money, 50 to 100
        // xp and one mob kill.
        Hitter.Hit(c.gameObject, hero.gameObject, 150);
        Hitter.Hit(c.gameObject, hero.gameObject, 150);
        Host.Frame();
        Assert.False(c);
        Assert.InRange(hero.inventory.money, 20, 40);
        Assert.InRange(hero.levelStat.xp, 50, 100);
        Assert.Equal(1, hero.matchStatistic.MobsKill);
        Assert.Equal(new[] { hero.gameObject }, killers);
        Transform[] wolves = System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "wolf(Clone)");
        Assert.Equal(3, wolves.Length);
        Assert.Equal(spot.transform.position, wolves[2].position);
    }

    [Fact]
    public void EachSideTakesItsLaneAndEveryCycleRefillsEveryPoint()
    {
        Arena(5, (true, 2), (false, 1));
        Host.Run(6.2f);
        Creep[] all = Object.FindObjectsOfType<Creep>();
        Assert.Equal(4, all.Length);
        Assert.Equal(2, System.Array.FindAll(all, c => c.isGreen).Length);
        foreach (Creep c in all)
            Assert.Equal(c.isGreen ? map.rTowerLine_3[0] : map.gTowerLine_2[0], c.wayPoints[1]);
    }

    [Fact]
    public void LevelRisesOverCyclesAndTheHighestIsSaved()
    {
        DataBase.wave = 3;
        // A 0.1 s cycle with no spawn points. After 6 s the level has risen from 3 into 5 to 40,
        // and the saved wavecount matches it.
        ArenaController ac = Arena(0.1f);
        Host.Run(6);
        Assert.InRange(ac.level, 5, 40);
        Assert.Equal(ac.level, PlayerPrefs.GetInt("wavecount"));
    }

    [Fact]
    public void AnAllyKillingACreepIsNotPaid()
    {
        Arena(60, (false, 0));
        // The ally is on the red side like the creep. Killing it earns no money or xp, but onDeath
        // still reports the killer.
        Character_Stat ally = T7.Hero("emenem", false, 100);
        Host.Run(1.1f);
        Hitter.Hit(Object.FindObjectOfType<Creep>().gameObject, ally.gameObject, 150);
        Assert.Equal(0, ally.inventory.money + ally.levelStat.xp);
        Assert.Equal(new[] { ally.gameObject }, killers);
    }
}
