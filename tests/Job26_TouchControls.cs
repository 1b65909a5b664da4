/*
 * Exercises touch controls and small UI widgets through hand-built pointer events. Stick builds a
 * Joystick on an inactive object so its axis names and axesToUse are set before it starts. Its
 * output is read back through CrossPlatformInputManager.GetAxis, and SphereMove is seen to move
 * with it. The second fact shows the stick clamping each axis on its own by default and within a
 * circle once the "Story" level is loaded, and shows that disabling the stick sets its axes back
 * to 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnitySampleAssets.CrossPlatformInput;
using Xunit;

public class Job26_TouchControls : SceneTest
{
    static T C<T>(string name) where T : Component { return Make(name, typeof(T)).GetComponent<T>(); }
    /// <summary>
    /// Returns a pointer event at screen position (x, y) with no event system attached.
    /// </summary>
    static PointerEventData P(float x, float y) { return new PointerEventData(null) { position = new Vector2(x, y) }; }
    static float Axis(string name) { return CrossPlatformInputManager.GetAxis(name); }
    static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

    /// <summary>
    /// Thumb and Base both start at (100, 100), which is where the release check expects them to
    /// return.
    /// </summary>
    static Joystick Stick(Joystick.AxisOption axes = 0, string h = "Horizontal", string v = "Vertical")
    {
        var go = new GameObject("Joystick");
        go.SetActive(false);
        var j = go.AddComponent<Joystick>();
        j.Thumb = Make("Thumb"); j.Base = Make("Base");
        j.Thumb.transform.position = j.Base.transform.position = new Vector3(100, 100, 0);
        j.axesToUse = axes; j.horizontalAxisName = h; j.verticalAxisName = v;
        go.SetActive(true);
        return j;
    }

    [Fact]
    public void StickButtonsListAndWidgetsAnswerTheTouch()
    {
        var joy = Stick();
        var sphere = Make("Sphere", typeof(SphereMove)).transform;
        int downs = 0, ups = 0;
        var fire = C<ButtonOnDown>("Fire");
        var stop = C<ButtonOnUp>("Stop");
        (fire.OnDownEvents = new Button.ButtonClickedEvent()).AddListener(() => downs++);
        (stop.OnUpEvents = new Button.ButtonClickedEvent()).AddListener(() => ups++);
        var list = C<MyScrollRect2>("List");
        list.content = C<Image>("Content").rectTransform;
        list.horizontal = false;
        var drop = C<DropInterface>("Drag");
        drop.img = C<Image>("Icon");
        var split = C<SliderToSliders>("Balance");
        split.slid_1 = C<Slider>("Left");
        split.slide_2 = C<Slider>("Right");
        var stars = new GameObject("Stars");
        stars.SetActive(false);
        var win = stars.AddComponent<WinnerStarsController>();
        win.Stars = new[] { Make("Star1"), Make("Star2"), Make("Star3") };
        stars.SetActive(true);
        var music = Make("Music", typeof(AudioSource), typeof(Sounder)).GetComponent<Sounder>();
        music.soft = Clip("soft"); music.action = Clip("action"); music.paus = Clip("paus");
        var colors = C<CustomColorsController>("Hero");
        Renderer[] parts = { C<Renderer>("Body"), C<Renderer>("Head") };
        foreach (Renderer r in parts)
        {
            r.material = new Material(Shader.Find("Skin"));
            r.gameObject.AddComponent<CustomColors>();
            r.transform.SetParent(colors.transform);
        }

        Host.Frame();
        Assert.Equal(0f, sphere.position.x);
        joy.OnPointerDown(P(200, 200));
        // The offset from the press point, (50, -20), reads as 0.5 horizontal and -0.2 vertical.
        joy.OnDrag(P(250, 180));
        Assert.Equal(0.5f, Axis("Horizontal"), 4);
        Assert.Equal(-0.2f, Axis("Vertical"), 4);
        Host.Frames(5);
        // A horizontal value of 0.5 moves the sphere to negative x within five frames.
        Assert.True(sphere.position.x < -0.1f);
        joy.OnPointerUp(P(250, 180));
        // Release zeroes the axis and puts Base and Thumb back at (100, 100).
        Assert.True(Axis("Horizontal") == 0 && joy.Base.transform.position == new Vector3(100, 100, 0) && joy.Thumb.transform.position == joy.Base.transform.position);

        // ButtonOnDown fires only on press, and ButtonOnUp only on release.
        fire.OnPointerDown(P(0, 0));
        Assert.True(downs == 1 && ups == 0);
        stop.OnPointerUp(P(0, 0));
        Assert.Equal(1, ups);

        list.OnBeginDrag(P(0, 0));
        list.OnDrag(P(0, 20));
        list.OnDrag(P(0, 40));
        // Drags to 20 and 40 leave the content at 0; ending at 70 leaves it at 30.
        Assert.Equal(new Vector2(0, 0), list.content.anchoredPosition);
        list.OnDrag(P(0, 70));
        list.OnEndDrag(P(0, 70));
        Assert.Equal(new Vector2(0, 30), list.content.anchoredPosition);

        Host.SetMouse(new Vector3(300, 200, 0));
        split.value = 0.2f;
        Host.Frame();
        // DropInterface's image follows the mouse.
        Assert.Equal(new Vector3(300, 200, 0), drop.img.rectTransform.position);
        // SliderToSliders splits by distance from 0.5: a value of 0.2 puts 0.3 on slid_1 and 0 on
        // slide_2, and 0.8 puts 0.3 on slide_2.
        Assert.True(Mathf.Approximately(0.3f, split.slid_1.value) && split.slide_2.value == 0);
        split.value = 0.8f;
        Host.Frame();
        Assert.True(Mathf.Approximately(0.3f, split.slide_2.value) && split.slid_1.value == 0);

        win.SetStarts(2);
        // Two stars shows the first two and hides the third.
        Assert.True(win.Stars[0].activeSelf && win.Stars[1].activeSelf && !win.Stars[2].activeSelf);

        var src = music.GetComponent<AudioSource>();
        // Holding E plays a clip, and PlaySound(2) followed by PlaySound(4) leaves the action clip
        // loaded.
        Host.SetKey(KeyCode.E, true);
        Host.Frame();
        Assert.True(src.isPlaying && src.clip != null);
        music.PlaySound(2);
        music.PlaySound(4);
        Assert.Same(music.action, src.clip);

        colors.SetSkinColor(1, 0.5f, 0);
        // The skin color is written to _SkinColor on the material of every child renderer.
        foreach (Renderer r in parts) Assert.Equal(new Color(1, 0.5f, 0), r.material.GetColor("_SkinColor"));
    }

    [Fact]
    public void StickClampsPerAxisOrInACircleInStoryAndFreesItsAxes()
    {
        var joy = Stick();
        joy.OnPointerDown(P(0, 0));
        joy.OnDrag(P(150, 150));
        // Dragging from (0, 0) to (150, 150) clamps each axis to 1 on its own.
        Assert.True(Axis("Horizontal") == 1 && Axis("Vertical") == 1);
        joy.gameObject.SetActive(false);
        // Disabling the stick zeroes both axes.
        Assert.True(Axis("Horizontal") == 0 && Axis("Vertical") == 0);

        // With "Story" loaded the same drag is clamped to the unit circle: (1, 1) scaled to length
        // 1 gives 0.7071 on each axis.
        Host.SetLevels("Menu", "Story");
        Application.LoadLevel("Story");
        Host.Frame();
        joy = Stick();
        var lift = Stick(Joystick.AxisOption.OnlyVertical, "Turn", "Lift");
        joy.OnPointerDown(P(0, 0));
        joy.OnDrag(P(150, 150));
        Assert.Equal(0.7071f, Axis("Horizontal"), 3);
        Assert.Equal(0.7071f, Axis("Vertical"), 3);
        lift.OnPointerDown(P(0, 0));
        lift.OnDrag(P(150, 50));
        // The OnlyVertical stick writes 0.5 to "Lift" for an upward offset of 50 and leaves "Turn"
        // at 0.
        Assert.Equal(0.5f, Axis("Lift"), 4);
        Assert.Equal(0f, Axis("Turn"));
    }
}
