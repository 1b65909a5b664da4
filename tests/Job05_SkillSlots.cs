/*
 * Tests the skill-slot editor. Build makes a skills page with a panel of two slot buttons, an
 * apply button and a preview image, plus a PlaseSwaper that puts copies of the chosen skill
 * buttons into two in-game slot objects. Item adds a skill button whose level text decides whether
 * it can be opened. The tests click through choosing, placing and applying a skill, then check the
 * "plaser" array saved through DataBase and the sprite shown in each in-game slot.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job05_SkillSlots : SceneTest
{
    Sprite[] icons = new Sprite[3];
    GameObject page;
    SpelButtonPanel panel;
    Button[] slots = new Button[2];
    GameObject[] gameSlots = new GameObject[2];
    Button apply;

    static Button Btn(string name, Sprite s, Transform parent)
    {
        GameObject go = Make(name, typeof(Image), typeof(Button));
        go.GetComponent<Image>().sprite = s;
        if (parent != null) go.transform.SetParent(parent);
        return go.GetComponent<Button>();
    }

    /// <summary>
    /// Creates a skill button on the page with the icon of that index. A level text of "0" leaves
    /// the skill locked, and the test expects nothing in the preview.
    /// </summary>
    Button Item(int index, string level)
    {
        Button b = Btn("Item" + index, icons[index], page.transform);
        SpelButtonItem item = b.gameObject.AddComponent<SpelButtonItem>();
        item.index = index;
        item.level = Make("Level", typeof(Text)).GetComponent<Text>();
        item.level.text = level;
        item.Panel = panel;
        b.onClick.AddListener(item.OpenPanel);
        return b;
    }

    void Build()
    {
        for (int i = 0; i < 3; i++) icons[i] = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0, 0));
        page = Make("SkillsPage");
        page.SetActive(false);
        GameObject pg = Make("SpelPanel");
        pg.transform.SetParent(page.transform);
        pg.SetActive(false);
        panel = pg.AddComponent<SpelButtonPanel>();
        panel.buttons = new GameObject[3];
        // The panel's skill buttons start inactive. GameSlot later requires the button under each
        // in-game slot to be active in the hierarchy.
        for (int i = 0; i < 3; i++) { panel.buttons[i] = Btn("Skill" + i, icons[i], null).gameObject; panel.buttons[i].SetActive(false); }
        panel.plase = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The loop index is copied so that each listener keeps its own slot number. The
            // lambdas would otherwise all capture the one shared loop variable.
            int k = i;
            slots[i] = Btn("Plase" + i, null, pg.transform);
            slots[i].onClick.AddListener(() => panel.Selected(k));
            panel.plase[i] = slots[i].gameObject;
            gameSlots[i] = Make("GamePlase" + i);
        }
        panel.revImage = Make("Rev", typeof(Image)).GetComponent<Image>();
        apply = Btn("Apply", null, pg.transform);
        apply.onClick.AddListener(panel.Apply);
        PlaseSwaper ps = Make("Swaper").AddComponent<PlaseSwaper>();
        ps.plase = gameSlots;
        ps.buttons = panel;
        panel.ps = ps;
        pg.SetActive(true);
    }

    /// <summary>
    /// Each in-game slot must hold exactly one child, and that child must be active. The sprite is
    /// returned so the test can compare it with an icon.
    /// </summary>
    Sprite GameSlot(int i)
    {
        Assert.Equal(1, gameSlots[i].transform.childCount);
        GameObject b = gameSlots[i].transform.GetChild(0).gameObject;
        Assert.True(b.activeInHierarchy);
        return b.GetComponent<Image>().sprite;
    }

    [Fact]
    public void ChosenSkillIsSavedAndPutIntoGameSlot()
    {
        Build();
        Button item = Item(2, "1");
        page.SetActive(true);
        Host.Frame();
        item.onClick.Invoke();
        Assert.Same(icons[2], panel.revImage.sprite);
        slots[1].onClick.Invoke();
        Assert.Same(icons[2], slots[1].image.sprite);
        apply.onClick.Invoke();
        Host.Frame();
        // Slot 0 keeps its default skill 0 and slot 1 gets skill 2, so the saved array is {0, 2}.
        Assert.Equal(new[] { 0, 2 }, DataBase.GetIntArray("plaser"));
        Assert.False(panel.gameObject.activeSelf);
        Assert.Same(icons[0], GameSlot(0));
        Assert.Same(icons[2], GameSlot(1));
    }

    [Fact]
    public void LockedSkillStaysClosedApplyNeedsChoiceAndSkillMovesBetweenSlots()
    {
        Build();
        Button locked = Item(1, "0"), item = Item(2, "10");
        page.SetActive(true);
        Host.Frame();
        // Opening a locked skill leaves the preview sprite null.
        locked.onClick.Invoke();
        Assert.Null(panel.revImage.sprite);
        item.onClick.Invoke();
        // Apply before any slot has been picked keeps the panel open and saves the default {0, 0}.
        apply.onClick.Invoke();
        Assert.True(panel.gameObject.activeSelf);
        Assert.Equal(new[] { 0, 0 }, DataBase.GetIntArray("plaser"));
        // Putting skill 2 in slot 1 and then picking slot 0 moves it, so slot 1 falls back to icon
        // 0 and the saved array becomes {2, 0}.
        slots[1].onClick.Invoke();
        slots[0].onClick.Invoke();
        Assert.Same(icons[0], slots[1].image.sprite);
        apply.onClick.Invoke();
        Host.Frame();
        Assert.Equal(new[] { 2, 0 }, DataBase.GetIntArray("plaser"));
        Assert.Same(icons[2], GameSlot(0));
        Assert.Same(icons[0], GameSlot(1));
    }
}
