/*
 * Tests tap-and-hold hero control on flat ground under a top-down orthographic camera, plus the
 * minimap. Build lays a 400 by 400 ground tagged "map" and takes an inactive hero from
 * Job15_HeroProgress.Hero. It adds Character_controller with two cursor prefabs and a ray blocker,
 * and a CameraMover following at height 20, then activates the hero and runs one frame. Px turns
 * ground points into screen pixels; Tap, Press and Cursors click them and read back spawned
 * cursors. The states component's state string, persons list and attack flag are what the tests
 * observe.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job14_HeroControl : SceneTest
{
    Character_Stat hero;
    Character_StateEvants states;
    DalsazaMapSistem minimap;

    void Build()
    {
        GameObject ground = Make("ground", typeof(BoxCollider)), cam = Make("Main Camera", typeof(Camera));
        ground.tag = "map"; ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.GetComponent<BoxCollider>().size = new Vector3(400, 1, 400);
        hero = Job15_HeroProgress.Hero("spider", true, Vector3.zero);
        hero.st.agility = 100;
        states = hero.GetComponent<Character_StateEvants>();
        // Cursor prefabs carry a SpriteRenderer because spawned cursors are found and their
        // colours checked through it.
        Character_controller ctl = hero.gameObject.AddComponent<Character_controller>();
        (ctl.cursor = Host.Prefab("cursor")).AddComponent<SpriteRenderer>();
        (ctl.cursorSword = Host.Prefab("cursorSword")).AddComponent<SpriteRenderer>();
        ctl.r = Make("PlayerController", typeof(RaycastRayBlocer)).GetComponent<RaycastRayBlocer>();
        ctl.r.tag = "PLayerController";
        cam.tag = "MainCamera"; cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        cam.GetComponent<Camera>().orthographic = true; cam.GetComponent<Camera>().orthographicSize = 10;
        CameraMover mover = cam.AddComponent<CameraMover>();
        mover.player = hero.gameObject; mover.higth = 20;
        // The minimap camera has orthographic size 100 and the map image is 200 by 200 pixels at
        // (1080, 520).
        ctl.r.map = minimap = Make("minimap").AddComponent<DalsazaMapSistem>();
        minimap.camera = Make("mapCamera", typeof(Camera)).GetComponent<Camera>();
        minimap.camera.orthographicSize = 100; minimap.Cm = mover;
        minimap.map = Make("map", typeof(RawImage)).GetComponent<RawImage>();
        minimap.map.transform.position = new Vector3(1080, 520, 0);
        minimap.map.rectTransform.sizeDelta = new Vector2(200, 200);
        hero.gameObject.SetActive(true);
        Host.Frame();
    }

    internal static DestroitObject Enemy(string tag, bool green, Vector3 pos, float hp)
    {
        // A sphere collider of radius 1; isGreen sets the side and hp is set directly.
        DestroitObject d = Make(tag, typeof(SphereCollider), typeof(DestroitObject)).GetComponent<DestroitObject>();
        d.tag = tag; d.transform.position = pos; d.GetComponent<SphereCollider>().radius = 1;
        d.isGreen = green; d.hp = hp;
        return d;
    }

    // The screen pixel over a ground point, seen by the top-down orthographic main camera.
    static Vector3 Px(float x, float z)
    {
        // On each axis the offset from the camera is divided by the visible half-extent,
        // orthographicSize × aspect across and orthographicSize up, shifted from −1..1 to 0..2 and
        // scaled by half the screen. A point under the camera maps to the centre; one
        // orthographicSize × aspect to the right maps to the right edge. World z becomes screen y
        // because the camera is turned 90° about x.
        Camera c = Camera.main; Vector3 p = c.transform.position;
        return new Vector3(((x - p.x) / (c.orthographicSize * c.aspect) + 1) * Screen.width / 2, ((z - p.z) / c.orthographicSize + 1) * Screen.height / 2, 0);
    }

    /// <summary>
    /// One frame with the button set, so Tap is a press frame then a release frame at the same
    /// pixel.
    /// </summary>
    static void Press(bool down) { Host.SetMouseButton(0, down); Host.Frame(); }
    static void Tap(Vector3 px) { Host.SetMouse(px); Press(true); Press(false); }
    /// <summary>
    /// Matching "(Clone)" names counts only spawned cursors, not the prefabs.
    /// </summary>
    static SpriteRenderer[] Cursors(string name) { return Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.name == name + "(Clone)").ToArray(); }
    static float Gap(Vector3 a, Vector3 b) { return Vector3.Distance(a, b); }
    float To(Component c) { return Gap(hero.transform.position, c.transform.position); }

    [Fact]
    public void TapWalksWithGreenCursorTapOnEnemyAttacksThenAggroListTapOverUiIgnored()
    {
        Build();
        DestroitObject tower = Enemy("destroit", false, new Vector3(25, 0, 5), 5), mob = Enemy("mob", false, new Vector3(25, 0, 9), 100);
        // A tap on ground spawns one green cursor and starts moving; after 1.5 s the hero has
        // stopped 1.7 to 2 units from the point, within its range 2.
        Tap(Px(10, 5));
        SpriteRenderer green = Assert.Single(Cursors("cursor"));
        Assert.Equal(Color.green, green.color);
        Assert.Equal("move", states.state);
        Host.Run(1.5f);
        Assert.Equal("stop", states.state);
        Assert.InRange(Gap(new Vector3(10, 0, 5), hero.transform.position), 1.7f, 2f);

        // Tapping the tower gives a red sword cursor; the hero walks into range and its animator
        // state lands in 21 to 23.
        Tap(Px(25, 5));
        Assert.Equal(Color.red, Assert.Single(Cursors("cursorSword")).color);
        Host.Run(2f);
        Assert.InRange(To(tower), 1.7f, 2f);
        Assert.InRange(hero.animator.GetInteger("state"), 21, 23);
        // Of the two mobs entering the trigger only the non-green one joins persons; the green one
        // shares the hero's side.
        hero.SendMessage("OnTriggerEnter", mob.GetComponent<Collider>());
        hero.SendMessage("OnTriggerEnter", Enemy("mob", true, new Vector3(25, 0, 1), 100).GetComponent<Collider>());
        Assert.Equal(new[] { mob.gameObject }, states.persons);
        // One Attack event at damage 10 destroys the tower of hp 5; the hero then targets the
        // listed mob and walks into range of it.
        hero.animator.SendMessage("Attack", Job15_HeroProgress.Clip());
        Host.Run(2f);
        Assert.False(tower);
        Assert.Same(mob.gameObject, hero.animator.GetComponent<Character_AnimEvents>().attacetd);
        Assert.InRange(To(mob), 1.7f, 2f);

        GameObject panel = new GameObject("shopButton");
        // Built inactive so the Image and RayCastRectColider are in place before it wakes. The tap
        // at (249, 151) lies inside the 100 by 100 image centred at (200, 200), spanning 150 to
        // 250 on both axes, and is ignored: still one cursor, attack still on.
        panel.SetActive(false);
        panel.AddComponent<Image>().rectTransform.sizeDelta = new Vector2(100, 100);
        panel.transform.position = new Vector3(200, 200, 0);
        panel.AddComponent<RayCastRectColider>(); panel.SetActive(true);
        Tap(new Vector3(249, 151, 0));
        Assert.Single(Cursors("cursor"));
        Assert.True(states.attack);

        // Once the mob leaves the trigger the hero stops within 1.1 s and animator state returns
        // to 0.
        hero.SendMessage("OnTriggerExit", mob.GetComponent<Collider>());
        Host.Run(1.1f);
        Assert.Equal("stop", states.state);
        Assert.Equal(0, hero.animator.GetInteger("state"));
    }

    [Fact]
    public void HoldDragWalksReleaseStopsStunnedHoldGetsRedCursors()
    {
        Build();
        // A hold does nothing for the first 1.4 s; by 2 s the hero has gone 3 to 6 units toward x
        // 20, and release stops it in place.
        Host.SetMouse(Px(20, 0)); Host.SetMouseButton(0, true); Host.Run(1.4f);
        Assert.Equal(Vector3.zero, hero.transform.position);
        Host.Run(0.6f);
        Assert.InRange(hero.transform.position.x, 3f, 6f);
        Press(false);
        Vector3 at = hero.transform.position;
        Host.Run(0.5f);
        Assert.Equal("stop", states.state);
        Assert.Equal(at, hero.transform.position);

        Spel_stat web = Make("web", typeof(Spel_stat)).GetComponent<Spel_stat>();
        web.stun = new Spel_stat.Stun { stanTime = 3 };
        // During a 3 s stun a new hold gives only red cursors and no movement.
        web.Hit(hero.gameObject, 1);
        Host.SetMouseButton(0, true); Host.Run(1.6f);
        Assert.NotEmpty(Cursors("cursor"));
        Assert.All(Cursors("cursor"), s => Assert.Equal(Color.red, s.color));
        Assert.Equal(at, hero.transform.position);
    }

    [Fact]
    public void MinimapPressShowsPlaceOnCameraReleaseWalksThere()
    {
        Build();
        Host.SetMouse(new Vector3(1230, 670, 0)); Host.SetMouseButton(0, true);
        // Pressing over the minimap with ShowPlace(0.2f) brings the main camera within 1.2 s over
        // the point (50, −50), offset −13 on x at height 20, and hides the minimap camera.
        minimap.ShowPlace(0.2f); Host.Run(1.2f);
        Assert.InRange(Gap(new Vector3(50 - 13, 20, -50), Camera.main.transform.position), 0, 0.5f);
        Assert.False(minimap.camera.gameObject.activeSelf);
        // EndShow and release drop a cursor at (50, 0.1, −50); the hero walks there within 8 s and
        // the camera follows at (−13, 20, 0) from it.
        minimap.EndShow(); Press(false);
        Assert.InRange(Gap(new Vector3(50, 0.1f, -50), Assert.Single(Cursors("cursor")).transform.position), 0, 0.01f);
        Host.Run(8f);
        Assert.InRange(Gap(new Vector3(50, 0, -50), hero.transform.position), 1.7f, 2f);
        Assert.InRange(Gap(hero.transform.position + new Vector3(-13, 20, 0), Camera.main.transform.position), 0, 0.01f);
    }
}
