/*
 * Tests the main menu's mode launching, its return path and two small input helpers. BuildMenu
 * creates a camera and an inactive canvas holding three animated panels, shop buttons and one
 * manager object that carries MenuPanelManager, MenuPreSetter and Arcade, wires them together and
 * then activates everything. Open registers the level list and makes every level load rebuild the
 * same menu, so references such as cam point at fresh objects after a load. The tests step the
 * host clock to check which loads are delayed and which happen at once, and what MApplication
 * state is left behind.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job02_Menu : SceneTest
{
    GameObject cam, modes, levels, shop, shopMain, shopBtn, shopMenuBtn;
    Arcade arcade;

    /// <summary>
    /// Off creates each object inactive, so all of a manager's components are wired before any of
    /// them starts.
    /// </summary>
    void BuildMenu()
    {
        cam = Make("Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        GameObject canvas = Off("Canvas", null);
        modes = Off("ModesPanel", canvas.transform, typeof(Animator));
        levels = Off("LevelsPanel", canvas.transform, typeof(Animator));
        shop = Off("ShopPanel", canvas.transform, typeof(Animator));
        shopMain = Off("ShopMain", canvas.transform); shopMain.SetActive(true);
        shopBtn = Off("ShopButton", canvas.transform);
        shopMenuBtn = Off("ShopMenuButton", canvas.transform);
        GameObject manager = Off("Manager", canvas.transform, typeof(MenuPanelManager), typeof(MenuPreSetter), typeof(Arcade));
        manager.GetComponent<MenuPanelManager>().FirstOpen = modes.GetComponent<Animator>();
        MenuPreSetter pre = manager.GetComponent<MenuPreSetter>();
        pre.MenuPanelManager = manager.GetComponent<MenuPanelManager>();
        pre.LevelsPanel = levels.GetComponent<Animator>();
        arcade = manager.GetComponent<Arcade>();
        arcade.Explosion = Host.Prefab("Explosion");
        arcade.menuManeger = manager;
        arcade.shopePanel = shop;
        arcade.shopButtonMain = shopMain;
        arcade.shopeButton = shopBtn;
        arcade.shopeMenuButton = shopMenuBtn;
        manager.SetActive(true);
        canvas.SetActive(true);
    }

    void Open()
    {
        Host.SetLevels("Menu", "Loading", "Game", "Survival", "Online", "bonus", "Story");
        // Every level load calls BuildMenu again, so after a load cam, modes and the other fields
        // point at the newly built objects.
        Host.BuildLevel = n => BuildMenu();
        BuildMenu();
        Host.Frame();
    }

    /// <summary>
    /// A panel counts as open only if it is active and its Animator has the "Open" bool set.
    /// </summary>
    static bool Opened(GameObject panel) { return panel.activeSelf && panel.GetComponent<Animator>().GetBool("Open"); }

    [Fact]
    public void ArcadeFromMenuShowsExplosionUnderCameraThenLoadsAfterOneSecond()
    {
        Open();
        Assert.True(Opened(modes));
        GameObject button = Make("ArcadeButton", typeof(Image), typeof(Button));
        button.GetComponent<Button>().onClick.AddListener(arcade.OpenArcade);
        GameObject oldCam = cam;
        button.GetComponent<Button>().onClick.Invoke();
        // The click places one explosion object under the camera at local (0, 0, 2).
        Assert.Equal(1, cam.transform.childCount);
        Assert.Equal(new Vector3(0f, 0f, 2f), cam.transform.GetChild(0).localPosition);
        // Together, 0.96 s and 0.06 s fall on either side of the one-second delay: the level is
        // still 0 at 0.96 s and has become "Game" at 1.02 s.
        Host.Run(0.96f);
        Assert.Equal(0, Application.loadedLevel);
        Host.Run(0.06f);
        Assert.Equal("Game", Application.loadedLevelName);
        // The load destroys the old camera, and BuildMenu has already put a new one in cam.
        Assert.False(oldCam);
    }

    [Fact]
    public void ModesLoadTheirLevelAtOnceOutsideLevelZero()
    {
        Open();
        arcade.OpenSur();
        Host.Run(0.96f);
        Assert.Equal(0, Application.loadedLevel);
        Host.Run(0.06f);
        Assert.Equal(3, Application.loadedLevel);

        // Sets CurrentLevel to 7 so the call is made outside level zero. There the expected
        // behaviour is an explosion under the camera, a load on the very next frame, and
        // CurrentLevel reset to 1.
        Action<Action, string> now = (press, level) =>
        {
            MApplication.CurrentLevel = 7;
            press();
            Assert.Equal(1, cam.transform.childCount);
            Host.Frame();
            Assert.Equal(level, Application.loadedLevelName);
            Assert.Equal(1, MApplication.CurrentLevel);
        };
        now(() => arcade.LoadStoryMOde(), "Story");
        now(() => arcade.OpenArcade(), "Game");
        now(() => arcade.OpenSur(), "Survival");
        arcade.LoadeBonus();
        Host.Frame();
        Assert.Equal("bonus", Application.loadedLevelName);

        // Back on level 0 the one-second delay applies again, and even story mode waits until 1.02
        // s.
        Application.LoadLevel(0);
        Host.Frame();
        arcade.LoadStoryMOde();
        Host.Run(0.96f);
        Assert.Equal("Menu", Application.loadedLevelName);
        Host.Run(0.06f);
        Assert.Equal("Story", Application.loadedLevelName);
    }

    [Fact]
    public void BackToMenuOpensLevelsPanelThenShopOnceWhenFlagged()
    {
        Open();
        // Time is stopped first so the test can show that the menu load brings timeScale back to
        // 1.
        Time.timeScale = 0f;
        LoadSceneButtonController toLevels = Make("ToLevels", typeof(LoadSceneButtonController)).GetComponent<LoadSceneButtonController>();
        toLevels.SceneToLoad = Constants.Scenes.Menu;
        toLevels.MenuState = Constants.MenuState.Levels;
        toLevels.Click();
        // The click only records MenuState. The load on the next frame consumes it and resets it
        // to None, and the levels panel opens one frame after that.
        Assert.Equal(Constants.MenuState.Levels, MApplication.MenuState);
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Constants.MenuState.None, MApplication.MenuState);
        Host.Frame();
        Assert.True(Opened(levels));
        Assert.False(modes.activeSelf);

        // With the "shope" flag set, the next menu load opens the shop panel in place of the other
        // panels and shows both shop buttons.
        PlayerPrefs.SetInt("shope", 1);
        GameObject loading = Make("LoadingPanel"); loading.SetActive(false);
        LoadLevel loader = Make("Loader", typeof(LoadLevel)).GetComponent<LoadLevel>();
        loader.Panel = loading;
        loader.OpenLevels("Menu");
        Assert.True(loading.activeSelf);
        Host.Frames(2);
        Assert.True(Opened(shop));
        Assert.False(modes.activeSelf || levels.activeSelf || shopMain.activeSelf);
        Assert.True(shopBtn.activeSelf && shopMenuBtn.activeSelf);

        // A plain reload afterwards opens the modes panel and leaves the shop closed, so the flag
        // takes effect only once.
        Application.LoadLevel("Menu");
        Host.Frames(2);
        Assert.True(Opened(modes));
        Assert.False(shop.activeSelf);
    }

    [Fact]
    public void EscapeClicksBackButtonAndTapStartsStoppedTime()
    {
        int clicks = 0;
        GameObject back = Make("Back", typeof(Image), typeof(Button), typeof(BackButton));
        back.GetComponent<Button>().onClick.AddListener(() => clicks++);
        // Escape is held down across two frames yet gives one click, so holding the key does not
        // repeat the click.
        Host.SetKey(KeyCode.Escape, true);
        Host.Frames(2);
        Assert.Equal(1, clicks);

        GameObject tap = Make("TapToStart", typeof(StopGameTup));
        Host.Frame();
        float t = Time.time;
        Host.Run(1f);
        // While StopGameTup is active, one second of host time leaves Time.time unchanged. A tap
        // restarts time at scale 1 and hides the tap object.
        Assert.Equal(t, Time.time);
        tap.GetComponent<StopGameTup>().Tap();
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(tap.activeSelf);
        Assert.True(Time.time > t);
    }
}
