/*
 * Tests that sound settings are saved and that every audio source follows them. BuildMusic creates
 * an inactive music object with a clip for each area, starting on the menu clip, and is rebuilt on
 * each Menu load. The settings test wires two sliders and a toggle to LocalSoundManager, adds one
 * plain sound source and one in-game sound source, and then checks values in PlayerPrefs,
 * BaseProfile, SoundManager.instance and each AudioSource. The Musik test checks the first-run
 * default of one half and that a later instance reloads the saved slider values.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class Job03_Sound : SceneTest
{
    /// <summary>
    /// A sixty-second stereo clip, so music.isPlaying stays true for the whole test.
    /// </summary>
    static AudioClip Clip(string name) { return AudioClip.Create(name, 44100 * 60, 2, 44100, false); }

    AudioSource music;

    void BuildMusic()
    {
        GameObject go = Off("Music", null, typeof(AudioSource), typeof(BackgroundMusic));
        BackgroundMusic bm = go.GetComponent<BackgroundMusic>();
        bm.menu = Clip("menu"); bm.game = Clip("game"); bm.bonus = Clip("bonus"); bm.Story = Clip("story");
        go.GetComponent<AudioSource>().clip = bm.menu;
        go.SetActive(true);
        // Only the first music source is kept. Later Menu loads build another BackgroundMusic, and
        // the single-instance assertion expects the first one to survive.
        if (music == null) music = go.GetComponent<AudioSource>();
    }

    [Fact]
    public void SettingsSaveVolumesAndSourcesAndMusicFollow()
    {
        // Set before the menu loads so the music slider and the source can be checked for starting
        // at the saved 0.3.
        BaseProfile.MusicVolume = 0.3f;
        Host.SetLevels("Menu", "Loading", "Game", "Survival", "Online", "bonus", "Story");
        Host.BuildLevel = n => { if (n == "Menu") BuildMusic(); };
        Application.LoadLevel("Menu");
        Host.Frame();

        GameObject settings = Off("Settings", null, typeof(LocalSoundManager));
        LocalSoundManager local = settings.GetComponent<LocalSoundManager>();
        Slider soundSlider = Off("SoundSlider", settings.transform, typeof(Slider), typeof(SoundSliderController)).GetComponent<Slider>();
        soundSlider.onValueChanged.AddListener(local.SetSoundVolume);
        Slider musicSlider = Off("MusicSlider", settings.transform, typeof(Slider), typeof(SoundSliderController)).GetComponent<Slider>();
        musicSlider.GetComponent<SoundSliderController>().SoundType = SoundManager.SoundType.Music;
        musicSlider.onValueChanged.AddListener(local.SetMusicVolume);
        GameObject toggleGo = Off("SoundToggle", settings.transform, typeof(Toggle), typeof(SoundButtonToggle));
        Toggle toggle = toggleGo.GetComponent<Toggle>();
        SoundButtonToggle sbt = toggleGo.GetComponent<SoundButtonToggle>();
        sbt.ValueSlider = soundSlider;
        toggle.onValueChanged.AddListener(sbt.ToggleAction);
        GameObject fx = Off("Fx", null, typeof(AudioSource), typeof(BaseSoundController));
        GameObject gameFx = Off("GameFx", null, typeof(AudioSource), typeof(BaseSoundController));
        gameFx.GetComponent<BaseSoundController>().IsInGameSound = true;
        // Children are activated while the settings object is still inactive, so all of them start
        // together when settings becomes active.
        foreach (Transform c in settings.transform) c.gameObject.SetActive(true);
        settings.SetActive(true); fx.SetActive(true); gameFx.SetActive(true);
        Host.Frame();

        // The sound volume is never set here, and the sound slider is expected to start at 1.
        Assert.Equal(1f, soundSlider.value);
        Assert.Equal(0.3f, musicSlider.value);
        Assert.True(toggle.isOn);
        Assert.Equal(0.3f, music.volume);
        Assert.True(music.isPlaying);

        musicSlider.value = 0.4f;
        // The music volume is stored as the string "0.4", not as a float.
        Assert.Equal("0.4", PlayerPrefs.GetString("MusicVolume"));
        Assert.Equal(0.4f, music.volume);
        // Dragging the sound slider to 0 switches the toggle off and silences the plain source.
        // Clicking the toggle then restores 0.5 to the slider, to the profile and to both sources,
        // the in-game source included.
        soundSlider.value = 0f;
        Assert.False(toggle.isOn);
        Assert.Equal(0f, fx.GetComponent<AudioSource>().volume);
        toggle.OnPointerClick(new PointerEventData(null));
        Assert.Equal(0.5f, soundSlider.value);
        Assert.Equal(0.5f, BaseProfile.SoundVolume);
        Assert.Equal(0.5f, fx.GetComponent<AudioSource>().volume);
        Assert.Equal(0.5f, gameFx.GetComponent<AudioSource>().volume);

        TestScript test = Make("Test", typeof(TestScript)).GetComponent<TestScript>();
        // Starting from 0.5, the first test() call gives a sound value of 1 and the second gives
        // 0, so the call switches between the two.
        test.test();
        Assert.Equal(1f, SoundManager.instance.GetSoundValue());
        test.test();
        Assert.Equal(0f, SoundManager.instance.GetSoundValue());

        // Each load swaps the clip to the one whose name is the level name in lower case, and the
        // clip must be playing two frames later. "Menu" returns it to the menu clip.
        foreach (string level in new[] { "Game", "bonus", "Story", "Menu" })
        {
            Application.LoadLevel(level);
            Host.Frames(2);
            Assert.Equal(level.ToLower(), music.clip.name);
            Assert.True(music.isPlaying);
        }
        Assert.Single(UnityEngine.Object.FindObjectsOfType<BackgroundMusic>());
        SoundManager.instance.SetMusicValue(0.7f);
        Assert.Equal(0.7f, music.volume);
    }

    [Fact]
    public void MusikStartsAtHalfOnFirstRunThenKeepsSavedSliders()
    {
        // Builds a Musik with two sliders whose changes call Fx and Music. isMusic is set before
        // activation because start-up depends on it.
        Func<bool, Musik> build = isMusic =>
        {
            GameObject go = Off("Musik", null, typeof(AudioSource), typeof(Musik));
            Musik m = go.GetComponent<Musik>();
            m.isMusic = isMusic;
            m.sliderFx = Off("Fx", go.transform, typeof(Slider)).GetComponent<Slider>();
            m.sliderMusic = Off("Music", go.transform, typeof(Slider)).GetComponent<Slider>();
            m.sliderFx.onValueChanged.AddListener(v => m.Fx());
            m.sliderMusic.onValueChanged.AddListener(v => m.Music());
            go.SetActive(true);
            return m;
        };
        // On the first run both sliders start at 0.5.
        Musik first = build(true);
        Assert.Equal(0.5f, first.sliderFx.value);
        Assert.Equal(0.5f, first.sliderMusic.value);
        first.sliderMusic.value = 0.8f;
        first.sliderFx.value = 0.2f;
        // The source's volume takes the slider value only after a frame has run.
        Host.Frame();
        Assert.Equal(0.8f, first.sorse.volume);

        // A second instance with isMusic false reloads the saved 0.2 and 0.8, and its source takes
        // the fx value, so it reads 0.2.
        Musik again = build(false);
        Assert.Equal(0.2f, again.sliderFx.value);
        Assert.Equal(0.8f, again.sliderMusic.value);
        Host.Frame();
        Assert.Equal(0.2f, again.sorse.volume);
    }
}
