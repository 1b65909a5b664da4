/*
 * Tests Character_Bot, the AI driving a green hero. It covers the choice of target among red
 * towers, a red player and red creeps, the bot's attacks and spell casting, its retreat to the
 * green castle to regenerate, and its return to the lane. Scene builds the map from DestroitObject
 * towers, the bot at (10,0,0) and a red player far away. Enter and Mob report a newcomer through
 * the bot's OnTriggerEnter, and Strike fires the attack animation event by hand so each hit lands
 * at a known moment.
 */
using UnityEngine;
using Xunit;

public class Job20_Bots : SceneTest
{
    Character_Stat bot, player;
    Character_Bot cb;
    MOBAmap map;

    static GameObject Tower(string name, bool green, Vector3 pos)
    {
        // Towers and castles are bare DestroitObjects with 500 hp.
        DestroitObject d = new GameObject(name).AddComponent<DestroitObject>();
        d.hp = 500;
        d.isGreen = green;
        d.transform.position = pos;
        return d.gameObject;
    }

    // A green bot at (10,0,0) whose red lanes are the given arrays; the red player waits far off.
    void Scene(GameObject[] l1, GameObject[] l2, GameObject[] l3)
    {
        map = Make("map", typeof(MOBAmap)).GetComponent<MOBAmap>();
        map.gCastle = Tower("gCastle", true, Vector3.zero);
        map.rCastle = Tower("rCastle", false, new Vector3(200, 0, 0));
        map.rTowerLine_1 = l1;
        map.rTowerLine_2 = l2;
        map.rTowerLine_3 = l3;
        map.gTowerLine_1 = map.gTowerLine_2 = map.gTowerLine_3 = new GameObject[0];
        bot = Job17_Legioner.Hero("bot", true, new Vector3(10, 0, 0), true);
        bot.gameObject.AddComponent<NavMeshAgent>();
        bot.st.castlr_regen = 10;
        // An agroDistanse of 4.5 is the distance past which the second test expects the bot to
        // drop the player.
        bot.st.agroDistanse = 4.5f;
        cb = bot.GetComponent<Character_Bot>();
        cb.isGreen = true;
        cb.map = map;
        cb.verSpel_1 = 100;
        player = Job17_Legioner.Hero("player", false, new Vector3(100, 0, 100));
        bot.gameObject.SetActive(true);
        player.gameObject.SetActive(true);
    }

    void Enter(Vector3 at)
    {
        player.transform.position = at;
        // Moves the player and delivers the trigger enter by message, without physics.
        bot.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
    }

    void Strike() { bot.animator.SendMessage("Attack", (object)null); }

    [Fact]
    public void BotFightsTowerThenPlayerCastsRetreatsToHealAndReturns()
    {
        // Three red towers at x = 60, one per lane; the bot's first target must be one of them.
        GameObject[] towers = { Tower("r1", false, new Vector3(60, 0, 20)), Tower("r2", false, new Vector3(60, 0, 0)), Tower("r3", false, new Vector3(60, 0, -20)) };
        Scene(new[] { towers[0] }, new[] { towers[1] }, new[] { towers[2] });
        GameObject curse = new GameObject("curse");
        curse.transform.parent = bot.transform;
        curse.SetActive(false);
        Spel_stat spell = curse.AddComponent<Spel_stat>();
        spell.range = 8;
        bot.characterSpels = new[] { curse };
        Host.Frame();
        GameObject tower = cb.target;
        Assert.Contains(tower, towers);

        // Within 7 s the bot stands within 3 units of the tower in an attack state, and one strike
        // takes 8 to 10 of its 500 hp.
        Host.Run(7);
        Assert.True(Vector3.Distance(bot.transform.position, tower.transform.position) <= 3);
        Assert.InRange(bot.animator.GetInteger("state"), 21, 23);
        Strike();
        Assert.InRange(tower.GetComponent<DestroitObject>().hp, 490f, 492f);

        // The player enters 1.5 away. After 2.1 s it is the target and a strike hurts it, and
        // within 10 s the curse (range 8) is active with the player as its target.
        Enter(bot.transform.position + new Vector3(1.5f, 0, 0));
        Host.Run(2.1f);
        Assert.Same(player.gameObject, cb.target);
        Strike();
        Assert.True(player.st.hp < 100);
        Host.Run(10);
        Assert.True(curse.activeSelf);
        Assert.Same(player.gameObject, spell.target);

        // 75 damage leaves the bot at 25 hp, and by the next frame its target is the green castle.
        Hitter.Hit(bot.gameObject, player.gameObject, 75);
        Host.Frame();
        Assert.Same(map.gCastle, cb.target);
        // Runs frames until the bot is within 10 of the castle, capped at 500 frames.
        for (int i = 0; i < 500 && Vector3.Distance(bot.transform.position, Vector3.zero) > 10; i++) Host.Frame();
        Host.Frame();
        // In reach of the castle megaReen turns on. 4.1 s later hp is above 60, megaReen has
        // cleared and the target is a tower again, with the bot moving more than 5 units along +x
        // in the next second.
        Assert.True(bot.megaReen);
        Assert.True(bot.st.hp < 60);
        Host.Run(4.1f);
        Assert.True(bot.st.hp > 60);
        Assert.False(bot.megaReen);
        Assert.Contains(cb.target, towers);
        Vector3 at = bot.transform.position;
        Host.Run(1);
        Assert.True(bot.transform.position.x > at.x + 5);
    }

    // A red creep standing by the bot (its own walk switched off) that the aggro trigger reports.
    GameObject Mob()
    {
        GameObject m = new GameObject("creep");
        m.tag = "mob";
        m.transform.position = bot.transform.position + new Vector3(1.5f, 0, 0);
        m.AddComponent<SphereCollider>();
        // The Creep component is disabled so the mob stays where it is placed.
        m.AddComponent<Creep>().enabled = false;
        bot.SendMessage("OnTriggerEnter", m.GetComponent<Collider>());
        return m;
    }

    [Fact]
    public void BotSwitchesTargetsAsEnemiesComeFleeAndFall()
    {
        GameObject first = Tower("r1", false, new Vector3(20, 0, 0)), second = Tower("r1b", false, new Vector3(40, 0, 0));
        GameObject[] lane = { first, second };
        // Both towers lie on one lane, used for all three lanes, so every lane choice gives the
        // same route.
        Scene(lane, lane, lane);
        Host.Run(1.5f);
        Assert.Same(first, cb.target);

        // The player at 1.5 takes over the target. Moved to 5 away, past agroDistanse 4.5, it is
        // dropped and the first tower is the target again.
        Enter(bot.transform.position + new Vector3(0, 0, 1.5f));
        Host.Frame();
        Assert.Same(player.gameObject, cb.target);
        player.transform.position = bot.transform.position + new Vector3(0, 0, 5);
        Host.Frame();
        Assert.Same(first, cb.target);
        player.transform.position += new Vector3(0, 0, 2);
        bot.SendMessage("OnTriggerExit", player.GetComponent<Collider>());

        // Mobs are taken in arrival order: the first mob, then the second once the first is
        // destroyed, then the tower.
        GameObject m1 = Mob(), m2 = Mob();
        Assert.Same(m1, cb.target);
        Object.Destroy(m1);
        Host.Frames(2);
        Assert.Same(m2, cb.target);
        Object.Destroy(m2);
        Host.Frames(2);
        Assert.Same(first, cb.target);

        // Once the bot destroys the first tower with 1000 damage, it targets the second and gains
        // 40 to 50 money.
        Hitter.Hit(first, bot.gameObject, 1000);
        Host.Frames(2);
        Assert.Same(second, cb.target);
        Assert.InRange(bot.inventory.money, 40, 50);
        // A strike after 1.5 s leaves the second tower at 500; within 3 more seconds the bot is
        // within 3 units of it.
        Host.Run(1.5f);
        Strike();
        Assert.Equal(500f, second.GetComponent<DestroitObject>().hp);
        Host.Run(3);
        Assert.True(Vector3.Distance(bot.transform.position, second.transform.position) <= 3);
    }
}
