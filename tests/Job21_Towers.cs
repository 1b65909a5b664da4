/*
 * Drives two kinds of tower through hand-built scenes and checks what they do. The first fact
 * wires a StaticTower whose shell slows an enemy. It then walks the tower's upgrade panel through
 * a preview, a refused buy and a paid buy, with money read from the PlayerPrefs key "many". The
 * other facts build a Tower through Timed. Its three child models share one arrow prefab and one
 * line prefab, the level decides which model shows, and the tower shoots until its timer runs out
 * and then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job21_Towers : SceneTest
{
    /// <summary>
    /// Returns a new object placed under parent, or left at the scene root when parent is null.
    /// </summary>
    static GameObject Child(string name, GameObject parent, params System.Type[] types)
    {
        GameObject go = Make(name, types);
        go.transform.parent = parent == null ? null : parent.transform;
        return go;
    }

    /// <summary>
    /// Builds a tower bound to spot with a 1x1 sprite as img and a price of 50, the figure the
    /// upgrade list later shows. Its preview camera starts inactive so the panel checks can see it
    /// being switched on.
    /// </summary>
    static StaticTower Static(string name, StaticTowerController spot)
    {
        StaticTower s = Make(name, typeof(SphereCollider), typeof(StaticTower)).GetComponent<StaticTower>();
        s.controller = spot; s.isGreen = true; s.range = 25; s.price = 50;
        s.img = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0, 0));
        s.camera = Make(name + "Cam");
        s.camera.SetActive(false);
        return s;
    }

    /// <summary>
    /// The button keeps cam's GameObject as MainCamera; the panel checks read cam.far, expecting
    /// 0.1 during a preview and 100 after a buy.
    /// </summary>
    static TowerButton Btn(string name, Camera cam, GameObject parent)
    {
        TowerButton b = Child(name, parent, typeof(Image), typeof(Button), typeof(TowerButton)).GetComponent<TowerButton>();
        b.MainCamera = cam.gameObject;
        return b;
    }

    [Fact]
    public void TowerFiresASlowingShellAndItsPanelPreviewsAndBuysTheUpgrade()
    {
        // The enemy sits at x 20, inside the range of 25 that Static gives the tower, and carries
        // SlowMotion so the shell's slowTime has something to act on.
        Character_Stat enemy = T7.Hero("emenem", false, 100);
        enemy.gameObject.AddComponent<SlowMotion>();
        enemy.transform.position = new Vector3(20, 0, 0);
        Camera cam = Make("Main Camera", typeof(Camera)).GetComponent<Camera>();
        Mask mask = Make("GamePanel", typeof(Mask)).GetComponent<Mask>();
        mask.enabled = false;
        StaticTowerController spot = Make("spot", typeof(BoxCollider), typeof(StaticTowerController)).GetComponent<StaticTowerController>();
        StaticTower t0 = Static("t0", spot), t1 = Static("t1", spot);
        // t1 is the upgrade target and stays hidden until a preview or a purchase shows it.
        t1.gameObject.SetActive(false);
        spot.towers = new[] { t0.gameObject, t1.gameObject };
        spot.slectedTower = t0.gameObject;
        spot.GamePanel = mask.gameObject;

        t0.turet = Child("turret", t0.gameObject);
        t0.muzzle = Child("muzzle", t0.turet);
        t0.muzzle.transform.localPosition = new Vector3(0, 5, 0);
        GameObject shell = Make("shell", typeof(TowerProjectile));
        shell.GetComponent<TowerProjectile>().Explosion = Host.Prefab("boom");
        t0.projectile = Host.Prefab(shell);
        // balistic, attacSpeed 5, damage 10 and slowTime 1 define the shot whose effects are
        // asserted below.
        t0.balistic = true; t0.attacSpeed = 5; t0.damage = 10; t0.slowTime = 1;

        GameObject panel = Make("towerPanel"), list = Child("list", panel);
        // The panel starts hidden; OnMouseUp on spot is expected to show it and enable the mask.
        panel.SetActive(false);
        TowerButton tmpl = Btn("upgrade", cam, list), buy = Btn("buy", cam, panel);
        // GetComponentInChildren ignores inactive objects, so up below can only be found once
        // something active sits in list.
        tmpl.gameObject.SetActive(false);
        tmpl.mainButton = buy;
        tmpl.exit = Btn("exit", cam, panel);
        tmpl.price = Child("price", tmpl.gameObject, typeof(Text)).GetComponent<Text>();
        tmpl.explosion = Host.Prefab("upgradeFx");
        // Buy is wired through onClick so the checks press it the same way the UI does.
        buy.GetComponent<Button>().onClick.AddListener(buy.Buy);
        t0.towerPanel = panel; t0.button = tmpl; t0.TowerUP = new[] { t1.gameObject };

        Host.Frame();
        // With moveSpeed 6 and slowTime 1, the agent is expected at 3 after the first second and
        // back at 6 after the second.
        enemy.st.moveSpeed = 6;
        enemy.StatCheck();
        // The trigger message is sent by hand rather than through a physics contact.
        t0.SendMessage("OnTriggerStay", enemy.GetComponent<Collider>());
        Host.Run(1);
        // The enemy lies on +x from the tower at the origin, so the turret's yaw is expected at 90
        // degrees.
        Assert.Equal(90f, t0.turet.transform.eulerAngles.y, 2);
        // hp is checked as a range from 89 to 93 around one damage-10 hit, not as an exact value.
        Assert.InRange(enemy.st.hp, 89, 93);
        Assert.Equal(3f, enemy.GetComponent<NavMeshAgent>().speed);
        Host.Run(1);
        Assert.Equal(6f, enemy.GetComponent<NavMeshAgent>().speed);

        spot.SendMessage("OnMouseUp");
        Assert.True(panel.activeSelf && mask.enabled);
        Host.Frame();
        TowerButton up = list.GetComponentInChildren<TowerButton>();
        Assert.Equal(t1.img, up.GetComponent<Image>().sprite);
        Assert.Equal("50", up.price.text);
        // In the preview state t1's camera is on and the main camera's far plane is cut to 0.1.
        Assert.True(t1.camera.activeSelf && cam.far == 0.1f);
        buy.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(100, cam.far);

        // Apply swaps the shown tower to t1 as a preview.
        up.Apply();
        Assert.True(t1.gameObject.activeSelf && !t0.gameObject.activeSelf);
        // With no "many" saved the buy is refused: t0 returns, t1 and its camera hide, and far
        // goes back to 100.
        buy.GetComponent<Button>().onClick.Invoke();
        Assert.True(t0.gameObject.activeSelf && !t1.gameObject.activeSelf && !t1.camera.activeSelf && cam.far == 100);

        // With 80 saved the price of 50 is paid, so 80 - 50 leaves 30, and spot now selects t1.
        PlayerPrefs.SetInt("many", 80);
        up.Apply();
        buy.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(30, PlayerPrefs.GetInt("many"));
        Assert.Equal(t1.gameObject, spot.slectedTower);
        Assert.True(t1.gameObject.activeSelf && !t0.gameObject.activeSelf);
    }

    /// <summary>
    /// Builds the Tower on an inactive object, so Unity delays its Awake until go.SetActive(true),
    /// after towers, timer and prefabs are filled in.
    /// </summary>
    static Tower Timed(int level)
    {
        GameObject go = Make("tower");
        go.SetActive(false);
        Tower t = go.AddComponent<Tower>();
        t.level = level; t.levelRange = 2; t.time = 10; t.Damage = 10;
        t.timer = Make("timer", typeof(Slider)).GetComponent<Slider>();
        t.explosion = Host.Prefab("towerFx");
        GameObject arrow = Host.Prefab(Make("arrow", typeof(Rigidbody), typeof(Arrow)));
        arrow.GetComponent<Arrow>().speed = 30;
        ArrowAnimation a = Host.Prefab(Make("line", typeof(LineRenderer), typeof(ArrowAnimation))).GetComponent<ArrowAnimation>();
        a.startSize = a.endSize = 1; a.speed = 0.2f;
        // Each of the three models is a hidden child whose own GameObject serves as pivot, muzzle
        // and tower entry; all of them share one arrow and one line prefab.
        t.towers = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            TowerController c = Child("model", go, typeof(TowerController)).GetComponent<TowerController>();
            c.gameObject.SetActive(false);
            c.pivot = c.muzzle = t.towers[i] = c.gameObject;
            c.arrow = arrow; c.animation = a.gameObject;
        }
        go.SetActive(true);
        return t;
    }

    [Fact]
    public void TimedTowerShootsArrowsAtEnemyHeroesUntilItsLevelScaledTimeRunsOut()
    {
        Character_Stat enemy = T7.Hero("emenem", false, 100);
        enemy.gameObject.AddComponent<Character_Bot>().enabled = false;
        enemy.transform.position = new Vector3(0, 0, 10);
        Tower t = Timed(2);
        Host.Frame();
        // For level 2 with time 10 and levelRange 2, the timer maximum is expected to be 14.4; the
        // same 14.4 is the hp lost to the first shot below.
        Assert.Equal(14.4f, t.timer.maxValue, 3);
        // Level 2 shows the middle model only.
        Assert.True(t.towers[1].activeSelf && !t.towers[0].activeSelf && !t.towers[2].activeSelf);

        // Entering the model's trigger starts the shooting; one frame later a shot has landed and
        // the line animation ends at the enemy.
        t.towers[1].SendMessage("OnTriggerEnter", enemy.GetComponent<Collider>());
        Host.Frame();
        Assert.Equal(100 - 14.4f, enemy.st.hp, 3);
        Assert.Equal(enemy.transform.position, Object.FindObjectOfType<ArrowAnimation>().end);
        Host.Frame();
        Arrow arrow = Object.FindObjectOfType<Arrow>();
        // The arrow flies along its forward axis at the prefab's speed of 30.
        Assert.Equal(arrow.transform.forward * 30, arrow.GetComponent<Rigidbody>().velocity);
        Host.Run(0.5f);
        Assert.Null(Object.FindObjectOfType<ArrowAnimation>());
        Host.Run(2);
        // 28.8 is twice 14.4 and is reached after the 2 second run.
        Assert.Equal(100 - 28.8f, enemy.st.hp, 3);
        GameObject turet = Child("turet", t.towers[1]);
        t.towers[1].GetComponent<TowerController>().turet = turet;
        // At (10, 10, 0) the enemy is 45 degrees above the tower at the origin, and Unity shows a
        // pitch of -45 as 315 on the x angle.
        enemy.transform.position = new Vector3(10, 10, 0);
        Host.Frame();
        Assert.Equal(315f, turet.transform.localEulerAngles.x, 2);

        // After the exit no more hp is lost. The 0.5, 2 and 12 second runs add up to 14.5, which
        // passes the timer's 14.4, and the tower is gone while its towerFx clone remains.
        t.towers[1].SendMessage("OnTriggerExit", enemy.GetComponent<Collider>());
        Host.Run(12);
        Assert.Equal(100 - 28.8f, enemy.st.hp, 3);
        Assert.False(t);
        Assert.NotNull(GameObject.Find("towerFx(Clone)"));
    }

    [Fact]
    public void HighLevelTowerTakesTheTopModelWithFireRateCappedAt15()
    {
        // Level 20 shows the third model, and its speed reads 15, the cap named in the fact.
        Tower t = Timed(20);
        Host.Frame();
        Assert.True(t.towers[2].activeSelf && !t.towers[1].activeSelf);
        Assert.Equal(15f, t.towers[2].GetComponent<TowerController>().speed);
    }
}
