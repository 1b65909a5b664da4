/*
 * Plays the left/right bonus game through button clicks and checks scoring, speed-up, loss and
 * level changes. Build creates the scene and counts its calls; it is also the builder for "bonus",
 * so restart reloading that level shows as a second build. Strike presses the button on the
 * enemy's side when hit is true and the other one when false.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class Job12_LeftRightBonus : SceneTest
{
    InsteterBonus ib;
    Anim_bonuse hero;
    Button left, right, restart, next;
    GameObject lose;
    int builds;

    static T C<T>(string name) where T : Component { return Make(name, typeof(T)).GetComponent<T>(); }
    static Button Btn(UnityAction a) { Button b = C<Button>("Button"); b.onClick.AddListener(a); return b; }

    void Build()
    {
        // Counts every scene build, including ones triggered by loading "bonus".
        builds++;
        ib = Make("Game", typeof(InsteterBonus), typeof(AudioSource)).GetComponent<InsteterBonus>();
        ib.Bak1 = Make("Bak1"); ib.Bak2 = Make("Bak2");
        ib.Bak1.transform.position = new Vector3(3, 0, 0);
        ib.Score = C<Text>("Score"); ib.lostScore = C<Text>("LostScore"); ib.kills = C<Text>("Kills");
        ib.emenems = new[] { Host.Prefab(Make("Enemy", typeof(Animator))) };
        ib.exploer = Host.Prefab("Explosion");
        ib.time = C<Slider>("Timer");
        ib.camera = C<Animator>("Camera");
        lose = Make("LosePanel"); lose.SetActive(false);
        ib.ugame = C<UIGame>("UI"); ib.ugame.losePanel = lose;
        hero = Make("Hero", typeof(Animator), typeof(Anim_bonuse)).GetComponent<Anim_bonuse>();
        hero.Game = ib.gameObject; hero.mised = Make("Missed"); hero.mised.SetActive(false);
        left = Btn(hero.UdarLeft); right = Btn(hero.UdarRight); restart = Btn(ib.restart); next = Btn(ib.Next);
    }

    void Strike(bool hit) { (ib.left == hit ? left : right).onClick.Invoke(); }

    [Fact]
    public void RightStrikesKillAndRefillWrongOnesCostUntilTheLossBanksTheScoreOnce()
    {
        Host.SetLevels("Menu", "Loading", "Game", "Survival", "Online", "bonus", "Story");
        Host.BuildLevel = n => { if (n == "bonus") Build(); };
        Build();
        Host.Frame();
        var first = GameObject.Find("Enemy(Clone)");
        // A wrong first strike shows the missed marker, keeps the enemy and leaves the timer just
        // under 0.6.
        Strike(false);
        Assert.True(hero.mised.activeSelf && first);
        Assert.InRange(ib.time.value, 0.59f, 0.6f);
        bool sawLeft = false, sawRight = false;
        for (int k = 1; k <= 4; k++)
        {
            GameObject e = GameObject.Find("Enemy(Clone)");
            sawLeft |= ib.left; sawRight |= ib.right;
            // Enemies stand at Bak2 when the left flag is set and at Bak1 otherwise.
            Assert.Equal((ib.left ? ib.Bak2 : ib.Bak1).transform.position, e.transform.position);
            Strike(true);
            Host.Run(0.3f);
            Assert.False(e);
            // After 0.3 s the struck enemy is gone, an explosion and the camera boom flag appear,
            // and a new enemy stands on exactly one side. Each kill adds 10 points and 0.01 to
            // GameSpeed from 0.05, so k = 4 gives 40 and 0.09.
            Assert.True(GameObject.Find("Explosion(Clone)") && ib.camera.GetBool("boom") && GameObject.Find("Enemy(Clone)") && (ib.left ^ ib.right));
            Assert.Equal((10 * k).ToString(), ib.Score.text);
            Assert.Equal(0.05f + 0.01f * k, ib.GameSpeed, 4);
            if (k == 1) Assert.InRange(ib.time.value, 0.875f, 0.887f);
        }
        Assert.True(sawLeft && sawRight);

        // Wrong strikes drain the timer until the lose panel shows, within five tries. Five frames
        // later the shop total is 40, the score banked once.
        for (int i = 0; i < 5 && !lose.activeSelf; i++) { Strike(false); Host.Frame(); }
        Assert.True(lose.activeSelf);
        Assert.Equal("40", ib.lostScore.text);
        Assert.Equal("Kills : 4", ib.kills.text);
        Host.Frames(5);
        Assert.Equal(40, new shope().getMany());

        restart.onClick.Invoke();
        Host.Frame();
        // Restart reloads level index 5, "bonus", which runs Build a second time; Next loads
        // "Story".
        Assert.True(Application.loadedLevel == 5 && builds == 2);
        next.onClick.Invoke();
        Host.Frame();
        Assert.Equal("Story", Application.loadedLevelName);
    }
}
