/*
 * Plays out castle fights and castle healing. Match builds a green castle at x -100 and a red one
 * at x 100, a hero followed by a CameraMover at higth 20, and the MOBAmap that ties them to the
 * win, lose and game panels. The first two facts bring a castle down with Hitter.Hit and then read
 * the panels, the reward, Time.timeScale and where the camera ends up. The last fact checks that a
 * RegenCastle heals only the green hero inside its trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job22_Structures : SceneTest
{
    MOBAmap map;
    Transform cam;
    Character_Stat hero;

    /// <summary>
    /// Builds a castle with 1000 hp, its bar, text and explosion prefab, and a hidden panel that
    /// the checks expect to be shown once the castle is gone.
    /// </summary>
    static DestroitObject Castle(string name, bool green, float x)
    {
        DestroitObject d = Make(name, typeof(BoxCollider), typeof(DestroitObject)).GetComponent<DestroitObject>();
        d.transform.position = new Vector3(x, 0, 0);
        d.hp = 1000; d.isGreen = green;
        d.hpBar = Make("bar", typeof(Slider)).GetComponent<Slider>();
        d.hpBar.fillRect = Make("fill", typeof(Image)).GetComponent<RectTransform>();
        d.hpTxt = Make("text", typeof(Text)).GetComponent<Text>();
        d.explosion = Host.Prefab(name + "Fx");
        d.panel = Make("panel");
        d.panel.SetActive(false);
        return d;
    }

    /// <summary>
    /// Sets the hero, cam and map fields that the facts read, and runs one frame before any hit
    /// lands.
    /// </summary>
    void Match()
    {
        hero = T7.Hero("Player", true, 100);
        CameraMover mover = Make("Main Camera", typeof(Camera), typeof(CameraMover)).GetComponent<CameraMover>();
        mover.player = hero.gameObject; mover.higth = 20;
        cam = mover.transform;
        map = Make("map", typeof(MOBAmap)).GetComponent<MOBAmap>();
        map.cam = mover;
        map.gCastle = Castle("gCastle", true, -100).gameObject;
        map.rCastle = Castle("rCastle", false, 100).gameObject;
        map.winPanel = Make("win"); map.loosePanel = Make("loose"); map.GamePanel = Make("game");
        map.winPanel.SetActive(false);
        map.loosePanel.SetActive(false);
        Host.Frame();
    }

    [Fact]
    public void FallenEnemyCastlePaysTheHeroShowsWinMovesTheCameraAndStopsTime()
    {
        Match();
        DestroitObject r = map.rCastle.GetComponent<DestroitObject>();
        Assert.Equal("1000 / 1000", r.hpTxt.text);
        Assert.Equal(Color.green, map.gCastle.GetComponent<DestroitObject>().hpBar.fillRect.GetComponent<Image>().color);
        // 400.5 damage leaves 599.5: the bar keeps the fraction while the text shows 599.
        Hitter.Hit(r.gameObject, hero.gameObject, 400.5f);
        Assert.Equal("599 / 1000", r.hpTxt.text);
        Assert.Equal(599.5f, r.hpBar.value);
        Host.Frame();
        Assert.True(map.GamePanel.activeSelf);

        // The second hit takes hp below zero. The castle is gone one frame later, and the hero's
        // pay is checked only as a range from 80 to 100.
        Hitter.Hit(r.gameObject, hero.gameObject, 700);
        Assert.Equal("1 / 1000", r.hpTxt.text);
        Host.Frame();
        Assert.False(r);
        Assert.True(r.panel.activeSelf);
        Assert.InRange(hero.inventory.money, 80, 100);
        Assert.NotNull(GameObject.Find("rCastleFx(Clone)"));
        // The win and lose panels change one frame after the castle dies, not in the same frame.
        Host.Frame();
        Assert.True(map.winPanel.activeSelf && !map.loosePanel.activeSelf && !map.GamePanel.activeSelf);
        Host.Run(1.6f);
        Assert.Equal(0f, Time.timeScale);
        // The map target chosen at the end must not be replaced on later frames.
        GameObject target = map.cam.mapTarget;
        Host.Frame();
        Assert.Same(target, map.cam.mapTarget);
        // The camera rests 13 units short of the fallen red castle's x of 100, at the height of
        // 20; the loss fact expects the same offset from the green castle at -100.
        Assert.True(Vector3.Distance(new Vector3(87, 20, 0), cam.position) < 0.1f);
    }

    [Fact]
    public void OwnCastleFallenToACreepIsALossWithNoReward()
    {
        Match();
        // A plain object as the attacker earns nobody money, and losing the player's own castle
        // shows the lose panel.
        Hitter.Hit(map.gCastle, Make("creep"), 1000);
        Host.Frames(2);
        Assert.True(map.loosePanel.activeSelf && !map.winPanel.activeSelf);
        Assert.Equal(0, hero.inventory.money);
        Host.Run(1.6f);
        Assert.True(Vector3.Distance(new Vector3(-113, 20, 0), cam.position) < 0.1f);
    }

    [Fact]
    public void CastleHealsOnlyGreenHeroesInsideIt()
    {
        RegenCastle castle = Make("castle", typeof(SphereCollider), typeof(RegenCastle)).GetComponent<RegenCastle>();
        Character_Stat green = T7.Hero("Player", true, 100), red = T7.Hero("emenem", false, 100);
        Host.Frame();
        // Both heroes are set to 50 after the first frame; only the green one gains, 2 hp in 0.5
        // s.
        green.st.hp = red.st.hp = 50;
        castle.SendMessage("OnTriggerEnter", green.GetComponent<Collider>());
        castle.SendMessage("OnTriggerEnter", red.GetComponent<Collider>());
        Host.Run(0.5f);
        Assert.Equal(52f, green.st.hp, 3);
        Assert.Equal(50f, red.st.hp);
        castle.SendMessage("OnTriggerExit", green.GetComponent<Collider>());
        Host.Run(0.4f);
        // After leaving the trigger, 0.4 s brings no more healing.
        Assert.Equal(52f, green.st.hp, 3);
    }
}
