/*
 * Runs the arcade fight scene through its intro and into play, then checks armour, strikes and
 * tapped pickups. Load registers Build as the builder for the "Game" level and loads it, so the
 * fixture fields are assigned inside that callback and not in the test bodies. The fight tests
 * drive time with Host.Run, Host.Frame and Host.Frames. They read animator integers, Stats values
 * and object activity to follow the intro: a show-off for each fighter, then the game panel, then
 * camera follow. The pickup test builds its own small scene without Load and feeds mouse and touch
 * input.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job10_ArcadeFight : SceneTest
{
    GameObject p1, p2, cam, panel;
    Button baton;
    selected sel;
    StartLevel start;
    GameControler gc;

    /// <summary>
    /// Every fighter gets the same five components; P1 at x −3 and P2 at x 8 start 11 units apart.
    /// </summary>
    GameObject Player(string name, float x)
    {
        GameObject p = Make(name, typeof(Stats), typeof(Adder), typeof(comboController), typeof(GamePud), typeof(Vieboni));
        p.transform.position = new Vector3(x, 0, 0);
        return p;
    }

    /// <summary>
    /// Wires the cross-references: each comboController points at the other player, StartLevel and
    /// GameControler get both players, and the camera gets players, panel, skip button and
    /// selected. The skip button's click calls cameraController.skip, so invoking the button is how
    /// the tests skip the intro.
    /// </summary>
    void Build(string level)
    {
        p1 = Player("P1", -3); p2 = Player("P2", 8);
        p1.GetComponent<comboController>().Emenem = p2;
        p2.GetComponent<comboController>().Emenem = p1;
        sel = Make("Sel", typeof(selected)).GetComponent<selected>();
        gc = Make("GC", typeof(GameControler)).GetComponent<GameControler>();
        gc.Player1 = p1; gc.Player2 = p2;
        start = Make("Start", typeof(StartLevel)).GetComponent<StartLevel>();
        start.player1 = p1; start.player2 = p2; start.s = sel; start.g = gc;
        // The models are registered as prefabs; the tests read the spawned copies through
        // Adder.cloneChar (see Fighter), not these objects.
        start.Modelplayer1 = Host.Prefab(Make("Hero", typeof(Animator), typeof(Arena_anim_end)));
        start.Modelplayer2 = Host.Prefab(Make("Bot", typeof(Animator), typeof(Arena_anim_end)));
        start.BonPoints = new[] { Make("Bonus") };
        cam = Make("Camera", typeof(Camera), typeof(Animator), typeof(cameraController));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 1, -10);
        // The camera animator starts disabled, yet the first test expects it enabled after
        // loading.
        cam.GetComponent<Animator>().enabled = false;
        cameraController cc = cam.GetComponent<cameraController>();
        panel = Make("GamePanel");
        baton = Make("Skip", typeof(Button)).GetComponent<Button>();
        baton.onClick.AddListener(cc.skip);
        cc.player = p1; cc.player2 = p2; cc.GamePanel = panel; cc.baton = baton.gameObject; cc.s = sel;
    }

    /// <summary>
    /// BuildLevel must be set before Application.LoadLevel so that Build runs for "Game". The
    /// armour test passes 1 frame so it can attach armour before further frames run.
    /// </summary>
    void Load(int frames = 2)
    {
        Host.SetLevels("Menu", "Game");
        Host.BuildLevel = Build;
        Application.LoadLevel("Game");
        Host.Frames(frames);
    }

    /// <summary>
    /// The animator on the character copy held by the player's Adder, which is where strike
    /// integers are read.
    /// </summary>
    static Animator Fighter(GameObject p) { return p.GetComponent<Adder>().cloneChar.GetComponent<Animator>(); }

    [Fact]
    public void IntroShowOffThenCameraFollowsAndStrikesHit()
    {
        Load();
        Animator view = cam.GetComponent<Animator>(), a1 = Fighter(p1), a2 = Fighter(p2);
        Assert.Same(start.BonPoints, gc.BonPoints);
        Assert.True(a1.transform.parent == p1.transform && a2.transform.parent == p2.transform);
        Assert.True(view.enabled);
        Assert.False(panel.activeSelf);
        // At 0.12 s the camera animator is at show-off step 1 and P1's fighter plays strike 34.
        Host.Run(0.12f);
        Assert.Equal(1, view.GetInteger("viebon"));
        Assert.Equal(34, a1.GetInteger("udar"));
        p1.GetComponent<Vieboni>().viebnulsia = true; // the show-off clip ends
        // The camera reaches step 2 only once P1's show-off flag is set; P2's fighter is still at
        // 0 and reaches 34 after another 0.12 s.
        Host.Frame();
        Assert.Equal(2, view.GetInteger("viebon"));
        Assert.Equal(0, a2.GetInteger("udar"));
        Host.Run(0.12f);
        Assert.Equal(34, a2.GetInteger("udar"));
        p2.GetComponent<Vieboni>().viebnulsia = true;
        Host.Frame();
        // Step 0 ends the intro: the panel shows and the skip button hides, but selected.start
        // rises only about half a second later.
        Assert.Equal(0, view.GetInteger("viebon"));
        Assert.True(panel.activeSelf && !baton.gameObject.activeSelf);
        Assert.False(sel.start);
        Host.Run(0.52f);
        Assert.True(sel.start);
        Assert.False(view.enabled);

        Camera c = cam.GetComponent<Camera>();
        float x = cam.transform.position.x, fov = c.fieldOfView;
        // With the intro animator off, over ten frames camera x grows by exactly 1, field of view
        // by 2, and orthographicSize ends above 5.
        Host.Frames(10);
        Assert.Equal(x + 1f, cam.transform.position.x, 3);
        Assert.Equal(fov + 2f, c.fieldOfView, 3);
        Assert.True(c.orthographicSize > 5f);

        p1.GetComponent<GamePud>().udar(1);
        Host.Frame();
        // Strike 1 takes P2's hp from 1 to 0.9 and sets P1's fighter strike integer to 1.
        Assert.Equal(0.9f, p2.GetComponent<Stats>().hp, 4);
        Assert.Equal(1, a1.GetInteger("udar"));
    }

    [Fact]
    public void SkipEndsTheIntroAndStopsPendingShowOff()
    {
        Load();
        // Skipping right after load ends the intro at once: panel shown, button hidden, P2's
        // fighter at strike 1 without a show-off.
        baton.onClick.Invoke();
        Assert.True(panel.activeSelf && !baton.gameObject.activeSelf);
        Assert.Equal(1, Fighter(p2).GetInteger("udar"));
        Host.Run(0.6f);
        Assert.True(sel.start);
        // After 0.6 s the match has started, the camera step is 0 and P1's fighter shows 1 and not
        // 34, so no pending show-off ran.
        Assert.Equal(0, cam.GetComponent<Animator>().GetInteger("viebon"));
        Assert.Equal(1, Fighter(p1).GetInteger("udar"));
    }

    [Fact]
    public void ArmourAppliesOnceAndStrikesScaleByTheTargetsTakenDamage()
    {
        Load(1);
        ArmorStat armour = Make("Armour", typeof(ArmorStat)).GetComponent<ArmorStat>();
        // The armour goes under P1's model prefab after a single frame; the assertions then expect
        // its values in the stats after four more.
        armour.transform.parent = start.Modelplayer1.transform;
        armour.HandDamage = 0.5f; armour.LagDamage = 0.2f; armour.Hp = 0.3f; armour.Ep = 0.4f;
        p2.tag = "emenem";
        Host.Frames(4);
        Stats s1 = p1.GetComponent<Stats>(), s2 = p2.GetComponent<Stats>();
        // Values equal one application of the armour: HandScale 1 + 0.5 = 1.5, LagScale 1 + 0.2 =
        // 1.2, hp and hpPoint 1 + 0.3 = 1.3, ep 0.4.
        Assert.Equal(1.5f, s2.HandScale, 4);
        Assert.Equal(1.2f, s2.LagScale, 4);
        Assert.Equal(1.3f, s1.hp, 4);
        Assert.Equal(1.3f, s1.hpPoint, 4);
        Assert.Equal(0.4f, s1.ep, 4);

        p1.GetComponent<GamePud>().udar(2);
        Host.Frame();
        // Strike 2 costs 0.1 × HandScale 1.5 = 0.15, giving 0.85; strike 4 costs 0.1 × LagScale
        // 1.2 = 0.12, giving 0.73. P2's strike 1 uses P1's unchanged scales, costing 0.1: 1.3 →
        // 1.2.
        Assert.Equal(0.85f, s2.hp, 4);
        p1.GetComponent<GamePud>().udar(4);
        p2.GetComponent<GamePud>().udar(1);
        Host.Frame();
        Assert.Equal(0.73f, s2.hp, 4);
        Assert.Equal(1.2f, s1.hp, 4);
        // A disabled GamePud still takes the udar call, but P1's hp must not change.
        p2.GetComponent<GamePud>().enabled = false;
        p2.GetComponent<GamePud>().udar(1);
        Host.Frame();
        Assert.Equal(1.2f, s1.hp, 4);
    }

    [Fact]
    public void TappedPickupsHealChargeBankAndOpenTowers()
    {
        // An orthographic main camera, a hero tagged "player" with an energy slider, a RayCaster
        // spawning Boom, and four tagged pickups at z 10 placed two units apart on x.
        Camera c = Make("Camera", typeof(Camera)).GetComponent<Camera>();
        c.tag = "MainCamera"; c.orthographic = true;
        Stats hero = Make("Hero", typeof(Stats)).GetComponent<Stats>();
        hero.tag = "player";
        hero.EnergyBAr = Make("Energy", typeof(Slider)).GetComponent<Slider>();
        Make("Ray", typeof(RayCaster)).GetComponent<RayCaster>().Boom = Host.Prefab("Boom");
        GameObject hp = Pickup("HP", -3), ep = Pickup("EP", -1), coin = Pickup("coin", 1), spot = Pickup("tower", 3);
        coin.AddComponent<StoryCoin>().many = 20;
        StaticTower tower = Make("Tower", typeof(AudioSource), typeof(StaticTower)).GetComponent<StaticTower>();
        tower.towerPanel = Make("TowerPanel"); tower.towerPanel.SetActive(false);
        tower.button = Make("TowerButton", typeof(TowerButton)).GetComponent<TowerButton>();
        tower.button.transform.parent = Make("Buttons").transform;
        tower.TowerUP = new GameObject[0];
        // The tower spot points at a tower whose panel starts hidden and at a game panel whose
        // mask starts disabled; tapping the spot should turn both on.
        StaticTowerController tc = spot.AddComponent<StaticTowerController>();
        tc.slectedTower = tower.gameObject;
        tc.GamePanel = Make("GamePanel", typeof(Mask));
        tc.GamePanel.GetComponent<Mask>().enabled = false;
        Host.Frame();

        // A touch device reports the first touch as the left button too.
        Host.SetMouse(Tap(-3).position);
        Host.SetMouseButton(0, true);
        // Four touches land in one frame, one per pickup; clearing them afterwards leaves only the
        // mouse for later frames.
        Host.SetTouches(Tap(-3), Tap(-1), Tap(1), Tap(3));
        Host.Frame();
        Host.SetTouches();
        // HP raises hp 1 → 1.1, EP sets the energy bar to 0.5, the coin banks its 20 in
        // PlayerPrefs and the spot opens the tower panel. The three used pickups are destroyed,
        // each leaving a Boom clone, while the spot stays.
        Assert.Equal(1.1f, hero.hp, 4);
        Assert.Equal(0.5f, hero.EnergyBAr.value, 4);
        Assert.Equal(20, PlayerPrefs.GetInt("many"));
        Assert.True(tower.towerPanel.activeSelf && tc.GamePanel.GetComponent<Mask>().enabled);
        Assert.True(hp == null && ep == null && coin == null && spot != null);
        Assert.Equal(3, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Boom(Clone)"));

        GameObject hp2 = Pickup("HP", 0);
        // Screen centre 640, 360 lies over x 0, where hp2 is; holding the button consumes it, hp
        // 1.1 → 1.2.
        Host.SetMouse(new Vector3(640, 360, 0));
        Host.SetMouseButton(0, true);
        Host.Frames(2);
        Assert.True(hp2 == null);
        Assert.Equal(1.2f, hero.hp, 4);
    }

    static GameObject Pickup(string tag, float x)
    {
        // Name and tag both take the given string; the tag is all that tells the four kinds apart.
        GameObject g = Make(tag, typeof(SphereCollider));
        g.tag = tag;
        g.transform.position = new Vector3(x, 0, 10);
        return g;
    }

    // Orthographic size 5 on 1280x720: 72 pixels to a world unit around the centre.
    static Touch Tap(float x) { return new Touch { position = new Vector2(640 + x * 72, 360) }; }
}
