/*
 * Builds one scene holding many small effect components, then checks that each one moved, showed,
 * hid or removed itself. The checks run after the first frame, after messages sent by hand, and
 * after timed runs. Hand-sent trigger messages with the "dis"-tagged collider drive the tree and
 * the story zone, OnCollisionEnter drives the barrel, and OnMouseDown drives the wall. The fog
 * material's count and positions vectors follow the listed transforms and lose an entry when one
 * is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;
using Xunit;

public class Job25_SceneEffects : SceneTest
{
    /// <summary>
    /// Makes an object carrying component T and returns that component.
    /// </summary>
    static T C<T>(string name) where T : Component { return Make(name, typeof(T)).GetComponent<T>(); }
    /// <summary>
    /// Compares with Vector3 ==, which allows a small tolerance, and prints both vectors on
    /// failure.
    /// </summary>
    static void Near(Vector3 e, Vector3 a) { Assert.True(e == a, e + " != " + a); }
    /// <summary>
    /// Returns a renderer given its own Standard material for the components to change.
    /// </summary>
    static Renderer Shown(string name)
    {
        var r = C<Renderer>(name);
        r.material = new Material(Shader.Find("Standard"));
        return r;
    }

    [Fact]
    public void EffectsMoveShowHideAndRemoveThemselves()
    {
        C<Camera>("Main Camera").tag = "MainCamera";
        var hero = Make("Hero", typeof(SphereCollider));
        hero.tag = "Player";
        hero.transform.position = new Vector3(1, 0, 2);
        var tower = Make("Tower");
        var fog = Shown("Fog");
        fog.gameObject.AddComponent<FogOfWarByDalsaza>().objects = new List<Transform> { tower.transform, hero.transform };
        var tree = Make("Tree", typeof(CapsuleCollider), typeof(Renderer), typeof(Tree_disable));
        var bush = Make("Bush", typeof(CapsuleCollider), typeof(Tree_disable));
        Collider dis = C<SphereCollider>("Seer");
        dis.tag = "dis";
        var story = C<DisabledTriggerStory>("StoryZone");
        var sign = Make("Sign");
        story.dis = new[] { sign };
        var rise = C<Emenem_transform>("Rising");
        rise.Higt = 2; rise.speed = 5;
        var plat = C<UpDownPlatform>("Platform");
        plat.hight = 1; plat.speed = 5; plat.time = 1;
        var follow = C<CameraFollow>("Billboard").transform;
        follow.position = new Vector3(5, 0, 0);
        var red = Shown("Red");
        red.gameObject.AddComponent<example>();
        var screen = Shown("Screen");
        screen.gameObject.AddComponent<Photo>();
        var barrel = Make("Barrel", typeof(Rigidbody), typeof(boom));
        barrel.GetComponent<boom>().Explos = Host.Prefab("Blast");
        Make("Ground", typeof(BoxCollider)).transform.position = new Vector3(50, 0, 0);
        var fall = Make("Faller", typeof(Rigidbody), typeof(Gravity)).GetComponent<Gravity>();
        fall.Sv_gravity = 3; fall.hight = 1;
        fall.transform.position = new Vector3(50, 5, 0);
        // A second faller placed at y 1, equal to hight, to compare with the one dropped from y 5.
        var land = (Gravity)Object.Instantiate(fall, new Vector3(50, 1, 0), Quaternion.identity);
        var sparks = C<WFX_AutoDestructShuriken>("Sparks").gameObject;
        var pooled = C<WFX_AutoDestructShuriken>("Pooled");
        pooled.OnlyDeactivate = true;
        // Non-looping systems let the auto-destruct components finish; Pooled is set to only
        // deactivate.
        sparks.GetComponent<ParticleSystem>().loop = pooled.GetComponent<ParticleSystem>().loop = false;
        var smoke = Make("Smoke", typeof(WFX_Demo_DeleteAfterDelay));
        var dir = Make("Dir", typeof(WFX_Demo_RandomDir)).transform.eulerAngles;
        var flash = Make("Flash", typeof(WFX_LightFlicker)).GetComponent<Light>();
        var quad = new GameObject("Quad");
        // The quad is wired while inactive, so its billboard starts with the mesh and the 90
        // degree yaw already set.
        quad.SetActive(false);
        quad.AddComponent<ParticleSystemRenderer>().mesh = new Mesh { vertices = new[] { new Vector3(0, 0, 1) } };
        quad.AddComponent<WFX_ParticleMeshBillboard>();
        quad.transform.rotation = Quaternion.Euler(0, 90, 0);
        quad.SetActive(true);
        var wall = Make("Wall", typeof(BoxCollider), typeof(WFX_Demo_Wall));
        wall.transform.position = new Vector3(0, 0, 10);
        (wall.GetComponent<WFX_Demo_Wall>().demo = C<WFX_Demo>("Demo")).ParticleExample = Host.Prefab("Hit");
        var orb = C<SphereMove>("Orb").transform;
        // The virtual axis reads 1 for the first frame and is released after it.
        var steer = new CrossPlatformInputManager.VirtualAxis("Horizontal", false);
        steer.Update(1);

        Host.Frame();
        steer.Update(0);
        Material fm = fog.material;
        // The fog reports a count of 3, with positions0 at zero and positions2 at the hero.
        Assert.Equal(3f, fm.GetFloat("count"));
        Assert.Equal((Vector4)Vector3.zero, fm.GetVector("positions0"));
        Assert.Equal((Vector4)hero.transform.position, fm.GetVector("positions2"));
        // The tree's capsule radius reads 0.25; the bush, which has no Renderer, has its collider
        // and Tree_disable turned off.
        Assert.Equal(0.25f, tree.GetComponent<CapsuleCollider>().radius);
        Assert.False(bush.GetComponent<Collider>().enabled || bush.GetComponent<Tree_disable>().enabled || sign.activeSelf);
        Assert.InRange(rise.transform.position.y, -1.81f, -1.79f);
        Near(new Vector3(1, 0, 0), follow.forward);
        Assert.Equal(Color.red, red.material.color);
        Assert.True(Assert.IsType<WebCamTexture>(screen.material.mainTexture).isPlaying);
        // The faller from y 5 moves down at Sv_gravity 3, while the one at y 1 only drifts down
        // slowly.
        Near(new Vector3(0, -3, 0), fall.GetComponent<Rigidbody>().velocity);
        Assert.InRange(land.GetComponent<Rigidbody>().velocity.y, -0.2f, -0.1f);
        // The flicker light starts off, and the random direction turns only about y.
        Assert.True(!flash.enabled && dir.y > 0 && dir.x == 0 && dir.z == 0);

        // Entering with the "dis" collider hides the tree and shows the sign, and leaving reverses
        // both.
        tree.SendMessage("OnTriggerEnter", dis);
        story.SendMessage("OnTriggerEnter", dis);
        Assert.True(!tree.GetComponent<Renderer>().enabled && sign.activeSelf);
        tree.SendMessage("OnTriggerExit", dis);
        story.SendMessage("OnTriggerExit", dis);
        Assert.True(tree.GetComponent<Renderer>().enabled && !sign.activeSelf);

        quad.SendMessage("OnWillRenderObject");
        // (0, 0, 1) turned by the inverse of the quad's 90 degree yaw gives (-1, 0, 0), the vertex
        // expected after OnWillRenderObject.
        Near(new Vector3(-1, 0, 0), quad.GetComponent<ParticleSystemRenderer>().mesh.vertices[0]);
        Host.SetMouse(new Vector3(640, 360, 0));
        wall.SendMessage("OnMouseDown");
        var hit = GameObject.Find("Hit(Clone)").transform;
        // A default BoxCollider is 1 unit wide, so the wall at z 10 has its front face at z 9.5,
        // and the hit faces back along -z.
        Near(new Vector3(0, 0, 9.5f), hit.position);
        Near(new Vector3(0, 0, -1), hit.forward);

        // A hit from the "dis" collider sets nothing off. The hero's hit brings the Blast clone
        // within 0.5 s, and the barrel is gone by 0.65 s.
        barrel.SendMessage("OnCollisionEnter", new Collision(dis));
        Host.Frame();
        Assert.False(GameObject.Find("Blast(Clone)"));
        barrel.SendMessage("OnCollisionEnter", new Collision(hero.GetComponent<Collider>()));
        Host.Run(0.5f);
        Assert.True(barrel && GameObject.Find("Blast(Clone)"));
        Host.Run(0.15f);
        Assert.False(barrel);

        // Over 60 frames the peak is tracked, and the low point is recorded only once the peak has
        // passed 0.8, so low measures the fall after rising.
        float top = 0, low = 9;
        for (int i = 0; i < 60; i++, Host.Frame())
            if ((top = Mathf.Max(top, plat.transform.position.y)) > 0.8f) low = Mathf.Min(low, plat.transform.position.y);
        // By then Smoke has removed itself while Sparks and Pooled remain.
        Assert.True(top > 0.8f && low < 0.3f && !smoke && sparks && pooled.gameObject.activeSelf);
        Assert.InRange(rise.transform.position.y, -0.01f, 0f);

        Object.Destroy(tower);
        Host.Run(4.5f);
        // After 4.5 s more, Sparks is destroyed, Pooled is only deactivated, and the platform
        // stays above -0.5.
        Assert.True(!sparks && pooled && !pooled.gameObject.activeSelf && plat.transform.position.y > -0.5f);
        // With the tower destroyed the count drops to 2, and the hero moves from positions2 to
        // positions1.
        Assert.Equal(2f, fm.GetFloat("count"));
        Assert.Equal((Vector4)hero.transform.position, fm.GetVector("positions1"));
        // One step steered the orbit to 0.5 rad; released, it rests there.
        Assert.InRange(orb.position.x, -2.4f, -2.3f);
    }
}
