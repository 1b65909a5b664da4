/*
 * Checks the logo intro by building the explosion, sound, canvas and logo inactive, wiring them
 * into a LogoManeger and only then activating the logo, so its start-up sees every reference. The
 * host clock is then stepped to find what is active at each moment. A second build, after
 * DataBase.logo has been set, checks that the intro is skipped and the menu shows within a single
 * frame.
 */
using UnityEngine;
using Xunit;

public class Job01_Logo : SceneTest
{
    GameObject explosion, sound, canvas, logo;

    void BuildMenu()
    {
        explosion = Make("LogoExplosion"); explosion.SetActive(false);
        sound = Make("Sound"); sound.SetActive(false);
        canvas = Make("Canvas"); canvas.SetActive(false);
        logo = Make("Logo"); logo.SetActive(false);
        // A five-second mono clip (44100 samples per second times 5), long enough to be still
        // playing when the test checks at 3.5 s and at 5.1 s.
        logo.AddComponent<AudioSource>().clip = AudioClip.Create("logo", 44100 * 5, 1, 44100, false);
        LogoManeger m = logo.AddComponent<LogoManeger>();
        m.Explosion = explosion; m.Sound = sound; m.canvas = canvas;
        logo.SetActive(true);
    }

    [Fact]
    public void LogoPlaysExplodesAt35ThenShowsMenuAndIsSkippedOnceSeen()
    {
        RenderSettings.fog = true;
        BuildMenu();
        // The runs of 3.4 s and then 0.2 s fall on either side of the 3.5 s explosion. The further
        // 1.5 s brings the total to 5.1 s, by which point the logo must be destroyed and the menu
        // shown.
        Host.Run(3.4f);
        Assert.False(explosion.activeSelf);
        Assert.False(canvas.activeSelf);
        Host.Run(0.2f);
        Assert.True(explosion.activeSelf);
        Assert.False(canvas.activeSelf);
        Assert.True(logo);
        Host.Run(1.5f);
        Assert.True(canvas.activeSelf && sound.activeSelf);
        Assert.False(logo);
        Assert.True(DataBase.logo);
        Assert.False(RenderSettings.fog);

        // The second build finds DataBase.logo already true, so after one frame the canvas and
        // sound are on, the explosion has never fired and the logo is gone.
        BuildMenu();
        Host.Frame();
        Assert.True(canvas.activeSelf && sound.activeSelf);
        Assert.False(explosion.activeSelf);
        Assert.False(logo);
    }
}
