// The start: plays the engine's part for the Menu level on the Unity stand-in. It names the levels,
// builds the Menu level's objects as its scene would, runs frames until the logo is done, then
// presses the Arcade mode button and runs on until the mode's level has loaded.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Builds one object. A root is left inactive so that, as in Unity, neither its components nor
    /// its children's wake until the caller activates it. A child is parented with
    /// worldPositionStays false, so it keeps its local pose. Components are added in the order
    /// given.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent == null) go.SetActive(false); // a root wakes once the scene is complete
        else go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    static void Main()
    {
        // Menu is listed first, so it is index 0, and the wait after pressing Arcade ends once
        // loadedLevel leaves 0.
        Host.SetLevels("Menu", "Loading", "Game", "Survival", "Online", "bonus", "Story");
        Host.BuildLevel = name => Console.WriteLine("level loaded: " + name + " (index " + Application.loadedLevel + ")");

        // The camera is activated after tagging because Camera.main returns only an active,
        // enabled camera tagged MainCamera.
        GameObject cam = Make("Main Camera", null, typeof(Camera));
        cam.tag = "MainCamera";
        cam.SetActive(true);

        GameObject sound = Make("Sound", null, typeof(AudioSource), typeof(BackgroundMusic));
        BackgroundMusic music = sound.GetComponent<BackgroundMusic>();
        // 44100 * 60 samples at 44100 Hz make a 60 s clip. The source starts on the menu clip,
        // whose name is printed again after the new level loads.
        music.menu = AudioClip.Create("menu", 44100 * 60, 2, 44100, false);
        music.game = AudioClip.Create("game", 44100 * 60, 2, 44100, false);
        sound.GetComponent<AudioSource>().clip = music.menu;

        GameObject canvas = Make("Canvas", null);
        GameObject explosionPrefab = Host.Prefab("Explosion");
        GameObject modes = Make("Modes", canvas.transform, typeof(Arcade));
        GameObject panelManager = Make("MenuPanelManager", canvas.transform, typeof(MenuPanelManager));
        GameObject modesPanel = Make("ModesPanel", canvas.transform, typeof(Animator));
        panelManager.GetComponent<MenuPanelManager>().FirstOpen = modesPanel.GetComponent<Animator>();
        Arcade arcade = modes.GetComponent<Arcade>();
        arcade.Explosion = explosionPrefab;
        arcade.menuManeger = panelManager;
        GameObject arcadeButton = Make("ArcadeButton", modes.transform, typeof(Image), typeof(Button));
        arcadeButton.GetComponent<Button>().onClick.AddListener(arcade.OpenArcade);

        GameObject settings = Make("SoundSettings", canvas.transform, typeof(LocalSoundManager));
        LocalSoundManager local = settings.GetComponent<LocalSoundManager>();
        Slider soundSlider = MakeSlider("SoundSlider", settings.transform, SoundManager.SoundType.Sound);
        soundSlider.onValueChanged.AddListener(local.SetSoundVolume);
        Slider musicSlider = MakeSlider("MusicSlider", settings.transform, SoundManager.SoundType.Music);
        musicSlider.onValueChanged.AddListener(local.SetMusicVolume);

        GameObject logoExplosion = Make("LogoExplosion", null);
        GameObject logo = Make("Logo", null, typeof(AudioSource), typeof(LogoManeger));
        // 44100 * 5 samples at 44100 Hz make a 5 s clip. Activating the logo plays it, because an
        // AudioSource plays on enable by default.
        logo.GetComponent<AudioSource>().clip = AudioClip.Create("logo", 44100 * 5, 1, 44100, false);
        LogoManeger logoManager = logo.GetComponent<LogoManeger>();
        logoManager.Explosion = logoExplosion;
        logoManager.Sound = sound;
        logoManager.canvas = canvas;
        // The logo is activated last, after its fields are set, so its components wake with their
        // references in place.
        logo.SetActive(true);
        Console.WriteLine("logo playing: " + logo.GetComponent<AudioSource>().isPlaying + ", clip " + logo.GetComponent<AudioSource>().clip.length + " s");

        bool explosionSeen = false;
        // A destroyed UnityEngine.Object converts to false, so frames run until something destroys
        // the logo.
        while (logo)
        {
            Host.Frame();
            // explosionSeen limits this report to the first frame in which the explosion is
            // active.
            if (!explosionSeen && logoExplosion.activeSelf)
            {
                explosionSeen = true;
                Console.WriteLine("explosion shown at " + Time.time.ToString("0.00") + " s");
            }
        }
        Console.WriteLine("menu shown: " + canvas.activeSelf + ", sound object on: " + sound.activeSelf + " at " + Time.time.ToString("0.00") + " s");
        Console.WriteLine("sound value " + soundSlider.value + ", music value " + musicSlider.value + ", music volume " + sound.GetComponent<AudioSource>().volume);
        // Setting value fires onValueChanged, which reaches LocalSoundManager.SetMusicVolume, and
        // the next line reads the result back through SoundManager.
        musicSlider.value = 0.4f;
        Console.WriteLine("music slider moved to 0.4: saved music value " + SoundManager.instance.GetMusicValue() + ", music volume " + sound.GetComponent<AudioSource>().volume);

        Console.WriteLine("pressing Arcade");
        // A new PointerEventData counts as a left click, so, as in Unity, the Button invokes
        // onClick and with it OpenArcade.
        arcadeButton.GetComponent<Button>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
        Console.WriteLine("explosion under the camera: " + (cam.transform.childCount > 0));
        while (Application.loadedLevel == 0) Host.Frame();
        // One more frame after the load lets the new level's objects run before the state is
        // printed.
        Host.Frame();
        Console.WriteLine("now in level " + Application.loadedLevelName + " at " + Time.time.ToString("0.00") + " s; music clip " + sound.GetComponent<AudioSource>().clip.name);
    }

    /// <summary>
    /// The SoundType is set right after the slider is made, while the canvas is still inactive, so
    /// it is in place before the controller wakes.
    /// </summary>
    static Slider MakeSlider(string name, Transform parent, SoundManager.SoundType type)
    {
        GameObject go = Make(name, parent, typeof(Slider), typeof(SoundSliderController));
        go.GetComponent<SoundSliderController>().SoundType = type;
        return go.GetComponent<Slider>();
    }
}
