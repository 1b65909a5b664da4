/*
 * Tests the legioner hero's four abilities, each a separate component on the hero, through the
 * ability panel buttons, including targeting by tap and levelling through
 * Character_abilityLevelUpButton. Hero builds an inactive hero with every inspector block filled.
 * Scene places the legioner at the origin with three red heroes and one green ally around it, a
 * top-down camera, the panel and the four ability components. It then runs one frame before
 * hooking each panel button to Use. Tap moves the camera over a point and clicks for one frame;
 * the first ability takes its target this way after its button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job17_Legioner : SceneTest
{
    // A MOBA hero as the level holds it (tagged emenem, aggro trigger, model child, bot off unless asked), still inactive.
    internal static Character_Stat Hero(string name, bool green, Vector3 pos, bool bot = false)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.tag = "emenem";
        go.transform.position = pos;
        Animator model = new GameObject("model").AddComponent<Animator>();
        model.transform.parent = go.transform;
        go.AddComponent<Character_Bot>().enabled = bot;
        go.AddComponent<SphereCollider>().isTrigger = true;
        Character_Stat s = go.AddComponent<Character_Stat>();
        s.animator = model;
        model.gameObject.AddComponent<Character_AnimEvents>().stat = s;
        s.isGreen = green;
        // Base stats of 100 hp and 10 damage; the ability checks below count from these.
        s.st = new Character_Stat.Statistic { hp = 100, damage = 10, agility = 50, range = 2, agroDistanse = 1, deathTime = 3, moveSpeed = 10 };
        s.levelStat = new Character_Stat.LevelStatistic { xpToNextLevel = new[] { 0, 100, 250 } };
        s.inventory = new Character_Stat.Inven();
        s.option = new Character_Stat.Option();
        s.matchStatistic = new Character_Stat.MatchStatistic();
        s.characterSpels = new GameObject[0];
        return s;
    }

    Character_Stat hero, e1, e2, far, ally;
    Character_AbilityPanel panel;
    Camera cam;

    void Scene()
    {
        // These positions drive the range checks: e1 and e2 are 4 away, far is 9 away and the ally
        // 3 away.
        hero = Hero("legioner", true, Vector3.zero);
        e1 = Hero("red1", false, new Vector3(4, 0, 0));
        e2 = Hero("red2", false, new Vector3(0, 0, 4));
        far = Hero("red3", false, new Vector3(0, 0, -9));
        ally = Hero("green2", true, new Vector3(-3, 0, 0));
        GameObject go = hero.gameObject, fx = Host.Prefab("fx");
        go.AddComponent<AudioSource>();
        Texture[] tex = new Texture[2];
        Material m = new Material(Shader.Find("line"));

        GameObject bp = Host.Prefab("abilityButton");
        bp.AddComponent<Image>();
        bp.AddComponent<Button>();
        Character_AbilityButton ab = bp.AddComponent<Character_AbilityButton>();
        ab.levelFild = new GameObject[0];
        GameObject fill = new GameObject("fill");
        fill.transform.parent = bp.transform;
        ab.fild = fill.AddComponent<Image>();
        panel = Make("abilityPanel", typeof(Character_AbilityPanel)).GetComponent<Character_AbilityPanel>();
        panel.tag = "AbPanel";
        panel.buttonPrefub = bp;
        panel.abilityIcons = new Sprite[4];
        GameObject abilities = Make("abilities");
        for (int i = 0; i < 4; i++)
        {
            Character_Ability a = new GameObject("ability" + i).AddComponent<Character_Ability>();
            a.transform.parent = abilities.transform;
            a.player = go;
            // Four Character_Abilitys with one setup level each give the panel four buttons.
            a.setup = new[] { new Character_Ability.AbilitySetup { coolDown = 1 } };
        }
        abilities.AddComponent<Abilitys>();

        Legioner_ability la = go.AddComponent<Legioner_ability>();
        la.level = 1;
        la.ca = panel;
        // One entry per array: the strike deals 30 within 6 units with a 2 s cooldown, and boom
        // deals 20 within 5 with a 3 s cooldown.
        la.setup = new Legioner_ability.AbilitySetup { damagePerLevel = new[] { 30f }, rangePerLevel = new[] { 6f }, cooldownPerLevel = new[] { 2f } };
        la.effectSetup = new Legioner_ability.FxSetup { useFx = true, particleStart = fx, particleEnd = fx, textures = tex, m = m };
        Legioner_abilityboom boom = go.AddComponent<Legioner_abilityboom>();
        boom.level = 1;
        boom.setup = new Legioner_abilityboom.AbilitySetup { damagePerLevel = new[] { 20f }, rangePerLevel = new[] { 5f }, cooldownPerLevel = new[] { 3f } };
        boom.fx = new Legioner_abilityboom.FxSetup { particleStart = fx, particleEnd = fx, textures = tex, m = m };
        Legioner_Health heal = go.AddComponent<Legioner_Health>();
        heal.level = 1;
        // A negative damage value: the heal restores 40 hp.
        heal.setup = new Legioner_Health.AbilitySetup { damagePerLevel = new[] { -40f }, cooldownPerLevel = new[] { 4f } };
        heal.fx = new Legioner_Health.FxSetup { particleStart = fx };
        Legioner_Rock rock = go.AddComponent<Legioner_Rock>();
        rock.level = 1;
        // Rock adds 25 to the hero's damage; the first test sees 10 become 35 and return to 10
        // within 3.1 s.
        rock.setup = new Legioner_Rock.AbilitySetup { damagePerLevel = new[] { 25f }, rangePerLevel = new[] { 3f }, cooldownPerLevel = new[] { 5f } };
        rock.fx = new Legioner_Rock.FxSetup { particleStart = fx };

        cam = Make("camera", typeof(Camera)).GetComponent<Camera>();
        cam.tag = "MainCamera";
        // Pitched 90 degrees so the camera looks straight down at the ground plane.
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        foreach (Character_Stat s in new[] { hero, e1, e2, far, ally }) s.gameObject.SetActive(true);
        Host.Frame();
        // Listeners are attached after the frame, once the panel has made its buttons.
        foreach (GameObject b in panel.buttons) b.GetComponent<Button>().onClick.AddListener(b.GetComponent<Character_AbilityButton>().Use);
    }

    Button Btn(int i) { return panel.buttons[i].GetComponent<Button>(); }

    void Click(int i) { Btn(i).onClick.Invoke(); }

    // A tap on whatever stands at (x, 0, z), seen straight from above.
    void Tap(float x, float z)
    {
        cam.transform.position = new Vector3(x, 20, z);
        Host.SetMouse(new Vector3(640, 360, 0));
        // The mouse button is held for exactly one frame, then released.
        Host.SetMouseButton(0, true);
        Host.Frame();
        Host.SetMouseButton(0, false);
    }

    [Fact]
    public void StrikeBoomHealAndRockWorkFromTheirButtons()
    {
        Scene();
        // The click arms the strike. The tap on red1, 4 away and inside range 6, deals 30 and
        // leaves a LineRenderer named line legioner, and the button stays locked until its 2 s
        // cooldown passes.
        Click(0);
        Tap(4, 0);
        Assert.Equal(70f, e1.st.hp);
        Assert.NotNull(GameObject.Find("line legioner").GetComponent<LineRenderer>());
        Assert.False(Btn(0).interactable);
        Host.Run(2.1f);
        Assert.True(Btn(0).interactable);

        // Boom takes red1 from 70 to 50 at once. red2, also 4 away, only loses its 20 between 0.06
        // and 0.12 s later, while far (9 away, past radius 5) and the ally stay at 100.
        Click(1);
        Assert.Equal(50f, e1.st.hp);
        Assert.Equal(100f, e2.st.hp);
        Host.Run(0.06f);
        Assert.Equal(100f, e2.st.hp);
        Host.Run(0.06f);
        Assert.Equal(80f, e2.st.hp);
        Assert.Equal(100f, far.st.hp);
        Assert.Equal(100f, ally.st.hp);

        // The hero takes 50 from red1, and the heal brings it from 50 back to 90.
        Hitter.Hit(hero.gameObject, e1.gameObject, 50);
        Click(2);
        Assert.Equal(90f, hero.st.hp);

        Click(3);
        Assert.Equal(35f, hero.st.damage);
        Host.Run(3.1f);
        Assert.Equal(10f, hero.st.damage);
    }

    [Fact]
    public void StrikeWaitsForRangeSparesAlliesAndTwoFingersCancelIt()
    {
        Scene();
        // red1 at 10 is past the 6-unit range, so the tap arms the strike on it without damage.
        // Once it comes to 5, the next frame delivers the 30.
        e1.transform.position = new Vector3(10, 0, 0);
        Click(0);
        Tap(10, 0);
        Assert.Equal(100f, e1.st.hp);
        Tap(0, 30); // nothing there: the strike stays armed on red1
        e1.transform.position = new Vector3(5, 0, 0);
        Host.Frame();
        Assert.Equal(70f, e1.st.hp);

        // After the cooldown, tapping the ally deals it nothing yet leaves the button locked. A
        // tap on red1 right after leaves it at 70, so no strike lands.
        Host.Run(2.1f);
        Click(0);
        Tap(-3, 0);
        Assert.Equal(100f, ally.st.hp);
        Assert.False(Btn(0).interactable);
        Tap(5, 0);
        Assert.Equal(70f, e1.st.hp);

        Host.Run(2.1f);
        Click(0);
        // Two touches in one frame cancel the armed strike, so the later tap on red1 leaves it at
        // 70.
        Host.SetTouches(new Touch(), new Touch());
        Host.Frame();
        Host.SetTouches();
        Tap(5, 0);
        Assert.Equal(70f, e1.st.hp);
    }

    [Fact]
    public void AbilitiesLevelUpToTheirLastLevelAndRockTakesBackWhatItGave()
    {
        Scene();
        Legioner_Rock rock = hero.GetComponent<Legioner_Rock>();
        // Rock gets a second level worth 40 damage; the other three are limited to one level.
        rock.CharLevelPerLevel = new[] { 0, 1 };
        rock.setup = new Legioner_Rock.AbilitySetup { damagePerLevel = new[] { 25f, 40f }, rangePerLevel = new[] { 3f, 3f }, cooldownPerLevel = new[] { 5f, 5f } };
        hero.GetComponent<Legioner_ability>().CharLevelPerLevel = hero.GetComponent<Legioner_abilityboom>().CharLevelPerLevel = hero.GetComponent<Legioner_Health>().CharLevelPerLevel = new[] { 0 };
        Character_abilityLevelUpButton plus = Make("levelUp").AddComponent<Character_abilityLevelUpButton>();
        plus.count = Make("count", typeof(Text)).GetComponent<Text>();
        // Level 2 arrives while the level 1 boost runs. When the boost ends, damage is back to
        // exactly 10, so only the 25 given is taken back. The next cast gives 40, for 50.
        Click(3);
        plus.up(); Click(3); // levels up while the boost runs
        Assert.Equal(2, rock.level);
        Host.Run(3.1f);
        Assert.Equal(10f, hero.st.damage);
        Click(3);
        Assert.Equal(50f, hero.st.damage);
        for (int i = 0; i < 4; i++) { plus.up(); Click(i); } // each is at its last level
        Assert.Equal(2, rock.level);
    }
}
