/*
 * Drives a spider hero's four abilities through the on-screen ability panel and the level-up
 * button. It checks learning, casting, the cooldown display, the long-press description and which
 * enemies each ability hurts. Build wires up the spider, a hostile foe three units ahead, an
 * ability holder with one Character_Ability per ability kind, a button prefab and a level-up
 * button, then runs one frame so the panel exists before any test acts. Plus, Click and Learn
 * press the level-up and panel buttons the way a player would, and each test then reads back hp,
 * levels and whether buttons are interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class Job16_SpiderAbilities : SceneTest
{
    /// <summary>
    /// spider is the hero under test; foe is tagged emenem with 1000 hp and no regen, so every hit
    /// shows as an exact hp drop.
    /// </summary>
    Character_Stat spider, foe;
    Character_AbilityPanel panel;
    Character_abilityLevelUpButton plus;
    /// <summary>
    /// Filled by Build in panel order: 0 Ability_uno, 1 Ability_DamageRange, 2 spider_dot, 3
    /// Ability_pasive.
    /// </summary>
    Character_Ability[] abilities = new Character_Ability[4];

    static GameObject Child(GameObject parent, string name)
    {
        GameObject c = new GameObject(name);
        c.transform.parent = parent.transform;
        return c;
    }

    /// <summary>
    /// xpToLevels becomes the spider's xpToNextLevel table, so each test chooses how much xp each
    /// hero level costs. Activation of both heroes and the single frame come last, after every
    /// field is set.
    /// </summary>
    void Build(params int[] xpToLevels)
    {
        spider = Job15_HeroProgress.Hero("spider", true, Vector3.zero);
        spider.levelStat.xpToNextLevel = xpToLevels;
        foe = Job15_HeroProgress.Hero("legioner", false, new Vector3(0, 0, 3));
        foe.tag = "emenem"; foe.st.hp = 1000; foe.st.regen = 0;
        foe.levelStat.xpToNextLevel = new[] { 1000 };
        GameObject holder = Child(spider.gameObject, "abilities"), fx = Host.Prefab("fx"), line = Host.Prefab("web");
        holder.AddComponent<Abilitys>();
        line.AddComponent<LineRenderer>();
        System.Type[] kinds = { typeof(Ability_uno), typeof(Ability_DamageRange), typeof(spider_dot), typeof(Ability_pasive) };
        Component[] c = new Component[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject a = Child(holder, kinds[i].Name);
            a.AddComponent<AudioSource>();
            Character_Ability ca = abilities[i] = a.AddComponent<Character_Ability>();
            ca.player = spider.gameObject; ca.img = Sprite.Create(null, new Rect(), new Vector2());
            ca.setup = new Character_Ability.AbilitySetup[5];
            for (int l = 0; l < 5; l++)
                ca.setup[l] = new Character_Ability.AbilitySetup { levelPerCharLevel = l == 0 ? 1 : 3, range = 4 + l, damage = 20 * l, damageProcent = 25 * l, time = 3, coolDown = 2 };
            // The ability-kind component shares its object with the matching Character_Ability, in
            // the index order of kinds.
            c[i] = a.AddComponent(kinds[i]);
        }
        ((Ability_uno)c[0]).fxSetup = new Ability_uno.FxSetup { particleFx = fx, lineFx = line };
        ((Ability_DamageRange)c[1]).fxSetup = new Ability_DamageRange.FxSetup { particleFx = fx, particleFx2 = fx };
        ((spider_dot)c[2]).particleFx = Host.Prefab("puddle");
        ((Ability_pasive)c[3]).fxSetup = new Ability_pasive.FxSetup { particleFx = fx, particleFx2 = fx };

        GameObject bp = Host.Prefab("abilityButton");
        bp.AddComponent<Image>();
        Character_AbilityButton ab = bp.AddComponent<Character_AbilityButton>();
        // The click is routed to Use, so Click in the tests takes the same path as a tap.
        bp.AddComponent<Button>().onClick.AddListener(ab.Use);
        ab.fild = Child(bp, "cooldown").AddComponent<Image>();
        // The description panel holds a Text child, which the long-press check reads through
        // GetComponentInChildren; the panel starts hidden.
        Child(ab.discriptionPanel = Child(bp, "description"), "text").AddComponent<Text>();
        ab.discriptionPanel.SetActive(false);
        // One pip per learned level; the first test expects pip 0 to light after the first learn.
        ab.levelFild = new[] { Child(bp, "pip1"), Child(bp, "pip2"), Child(bp, "pip3"), Child(bp, "pip4") };
        panel = Make("abilityPanel").AddComponent<Character_AbilityPanel>();
        panel.tag = "AbPanel"; panel.buttonPrefub = bp; panel.abilityIcons = new Sprite[4];
        plus = Make("levelUp", typeof(Button)).AddComponent<Character_abilityLevelUpButton>();
        plus.count = Make("count", typeof(Text)).GetComponent<Text>();
        plus.GetComponent<Button>().onClick.AddListener(plus.up);
        spider.gameObject.SetActive(true); foe.gameObject.SetActive(true);
        Host.Frame();
    }

    Character_AbilityButton Btn(int i) { return panel.buttons[i].GetComponent<Character_AbilityButton>(); }
    bool Usable(int i) { return panel.buttons[i].GetComponent<Button>().interactable; }
    /// <summary>
    /// Sends a pointer click rather than invoking onClick, so a non-interactable button ignores it
    /// just as it would a real tap.
    /// </summary>
    void Click(int i) { panel.buttons[i].GetComponent<Button>().OnPointerClick(new PointerEventData(null)); }
    /// <summary>
    /// Invokes onClick directly, which calls plus.up whatever the button's interactable state.
    /// </summary>
    void Plus() { plus.GetComponent<Button>().onClick.Invoke(); }
    /// <summary>
    /// Spends one level-up point on ability i: press plus, then the panel button.
    /// </summary>
    void Learn(int i) { Plus(); Click(i); }

    [Fact]
    public void PanelBuildsButtonsPointLearnsCastHitsAndCoolsDownLongPressDescribes()
    {
        // With thresholds 0, 100, 250, 500 the hero starts with one point to spend, shown as "1"
        // on the count text.
        Build(0, 100, 250, 500);
        Assert.Equal(4, panel.buttons.Length);
        for (int i = 0; i < 4; i++)
        {
            Assert.Same(abilities[i], Btn(i).charAbility);
            Assert.Equal(i, Btn(i).AbilityId);
            Assert.Same(abilities[i].img, panel.buttons[i].GetComponent<Image>().sprite);
            Assert.False(Usable(i));
        }
        Assert.Equal("1", plus.count.text);

        // Pressing plus makes all four buttons pickable. Picking 0 learns it, hides plus, lights
        // the first pip and leaves only ability 0 usable.
        Plus();
        Assert.True(Usable(0) && Usable(1) && Usable(2) && Usable(3));
        Click(0);
        Assert.Equal(1, abilities[0].level);
        Assert.False(plus.gameObject.activeSelf);
        Assert.True(Btn(0).levelFild[0].activeSelf);
        Assert.True(Usable(0));
        Assert.False(Usable(1) || Usable(2) || Usable(3));

        // A level 1 cast deals 20 (1000 to 980) and locks the button for its 2 s cooldown. At 1 s
        // the fill is about half, and by 2.1 s the button is back and the fill object hidden.
        Click(0);
        Assert.Equal(980, foe.st.hp);
        Assert.False(Usable(0));
        Host.Run(1f);
        Assert.InRange(Btn(0).fild.fillAmount, 0.45f, 0.55f);
        Host.Run(1.1f);
        Assert.True(Usable(0));
        Assert.False(Btn(0).fild.gameObject.activeSelf);

        // Long press: Discripition plus 0.6 s shows the text. Stop followed by a click closes the
        // panel without casting, so hp stays 980 until the next click brings it to 960.
        Btn(0).Discripition();
        Host.Run(0.6f);
        Assert.Contains("Damage: 20/40/60/80", Btn(0).discriptionPanel.GetComponentInChildren<Text>().text);
        Btn(0).Stop();
        Click(0);
        Assert.False(Btn(0).discriptionPanel.activeSelf);
        Assert.Equal(980, foe.st.hp);
        Click(0);
        Assert.Equal(960, foe.st.hp);
    }

    [Fact]
    public void LevelUpWaitsForHeroLevelAndStopsAtFour()
    {
        // The test expects ability 0 to wait for more hero levels between its own levels while
        // ability 1 is still offered. It must also refuse a fifth level once at 4, even with a
        // point free.
        Build(0, 100, 250, 500, 800);
        Learn(0);
        // After one hero level, plus offers ability 1 but not ability 0.
        spider.AddXp(100);
        Plus();
        Assert.False(Usable(0));
        Assert.True(Usable(1));
        spider.AddXp(150);
        Learn(0); Learn(0);
        spider.AddXp(250);
        Learn(0);
        Assert.Equal(4, abilities[0].level);
        spider.AddXp(300);
        Plus();
        Assert.False(Usable(0));
        Assert.True(Usable(1));
    }

    [Fact]
    public void PassiveWebAreaAndPuddleHitOnlyHostilesInReach()
    {
        // All thresholds are zero; with them the test learns all four abilities in a row.
        Build(0, 0, 0, 0);
        // behind stands at (0,0,-3), the side opposite the foe, and ally at (1,0,2); the ally is
        // expected never to lose hp.
        DestroitObject behind = Job14_HeroControl.Enemy("mob", false, new Vector3(0, 0, -3), 1000);
        DestroitObject ally = Job14_HeroControl.Enemy("mob", true, new Vector3(1, 0, 2), 1000);
        for (int i = 0; i < 4; i++) Learn(i);

        // A basic attack on the foe through the animation event. With the passive learned, the
        // loss lies between the hero's damage and 1.25 times it.
        spider.animator.GetComponent<Character_AnimEvents>().attacetd = foe.gameObject;
        spider.animator.SendMessage("Attack", Job15_HeroProgress.Clip());
        float hp = foe.st.hp;
        Assert.InRange(1000 - hp, spider.st.damage, spider.st.damage * 1.25f);
        // Ability_uno hits only the foe, for 20; behind keeps 1000.
        Click(0);
        Assert.True(foe.st.hp == hp - 20 && behind.hp == 1000);

        // The area ability adds nothing after 0.5 s. By 3.1 s both foe and behind have lost 60
        // more, reaching hp - 80 and 940.
        Click(1);
        Host.Run(0.5f);
        Assert.Equal(hp - 20, foe.st.hp);
        Host.Run(2.6f);
        Assert.Equal(hp - 80, foe.st.hp);
        Assert.Equal(940, behind.hp);

        // The puddle deals 20 at once (hp - 100) and keeps hurting after the spider moves 30 units
        // away. By 2.5 s the foe is at hp - 140 and behind at 880, and 0.6 s later the puddle
        // clone is destroyed.
        Click(2);
        Assert.Equal(hp - 100, foe.st.hp);
        GameObject pool = GameObject.Find("puddle(Clone)");
        spider.transform.position = new Vector3(30, 0, 0);
        Host.Run(2.5f);
        Assert.Equal(hp - 140, foe.st.hp);
        Assert.Equal(880, behind.hp);
        Host.Run(0.6f);
        Assert.False(pool);
        Assert.Equal(1000, ally.hp);
    }
}
