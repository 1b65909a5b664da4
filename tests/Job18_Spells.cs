/*
 * Tests the spell system: Spel_stat objects under the hero, the UseSpel buttons that cast them,
 * and the effect components a spell carries (fireball projectile with stun, damage over time,
 * timed bomb, animation), plus SpalButton's cooldown lock. Heroes makes a green caster at the
 * origin and a red target 6 units away with a NavMeshAgent, whose enabled flag shows the stun.
 * Spell builds an inactive spell object, and SpellButton a button wired to UseSpel.Use. Begin
 * hands the spells to the hero, activates both heroes, runs a frame and then sets each spell's
 * target. A cast shows as the spell object turning active.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job18_Spells : SceneTest
{
    Character_Stat hero, enemy;

    void Heroes()
    {
        hero = Job17_Legioner.Hero("mage", true, Vector3.zero);
        enemy = Job17_Legioner.Hero("red", false, new Vector3(6, 0, 0));
        enemy.gameObject.AddComponent<NavMeshAgent>();
    }

    // A spell object under the hero, inactive until cast.
    Spel_stat Spell(string name, float damage, float coolDown, float range, System.Type kind = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = hero.transform;
        go.SetActive(false);
        Spel_stat s = go.AddComponent<Spel_stat>();
        s.damage = damage;
        s.coolDown = coolDown;
        s.range = range;
        // The DOT and Stun blocks start empty; tests that need them fill them in after Spell
        // returns.
        s.dot = new Spel_stat.DOT();
        s.stun = new Spel_stat.Stun();
        if (kind != null) go.AddComponent(kind);
        return s;
    }

    static Button SpellButton(Spel_stat spel)
    {
        UseSpel use = Make("spellButton", typeof(Image), typeof(Button), typeof(UseSpel)).GetComponent<UseSpel>();
        use.spel = spel;
        use.fill = new GameObject("fill").AddComponent<Image>();
        Button b = use.GetComponent<Button>();
        b.onClick.AddListener(use.Use);
        return b;
    }

    void Begin(params Spel_stat[] spells)
    {
        // characterSpels takes the spell objects in the order given.
        hero.characterSpels = System.Array.ConvertAll(spells, s => s.gameObject);
        hero.gameObject.SetActive(true);
        enemy.gameObject.SetActive(true);
        Host.Frame();
        foreach (Spel_stat s in spells) s.target = enemy.gameObject; // as the tap on the enemy sets it
    }

    [Fact]
    public void FireballFliesHitsAndStunsTheTargetAndTheButtonCoolsDown()
    {
        Heroes();
        // Fireball: 30 damage, 3 s cooldown and range 8, with the enemy 6 away; its stun lasts 1
        // s.
        Spel_stat fb = Spell("fireball", 30, 3, 8, typeof(Spel_fireBall));
        fb.stun.stanTime = 1;
        GameObject ball = Host.Prefab("ball");
        Spel_projectile p = ball.AddComponent<Spel_projectile>();
        p.speed = 1;
        p.Fx = Host.Prefab("boom");
        fb.GetComponent<Spel_fireBall>().projectile = ball;
        Button b = SpellButton(fb);
        Begin(fb);

        // Casting activates the spell and locks the button. With projectile speed 1 the hit lands
        // on the sixth frame: hp is still 100 after five, then 70, with the projectile gone and
        // the agent off.
        b.onClick.Invoke();
        Assert.True(fb.gameObject.activeSelf);
        Assert.False(b.interactable);
        Host.Frames(5);
        Assert.Equal(100f, enemy.st.hp);
        Host.Frame();
        Assert.Equal(70f, enemy.st.hp);
        Assert.Null(Object.FindObjectOfType<Spel_projectile>());
        Assert.False(enemy.GetComponent<NavMeshAgent>().enabled);
        // The second stun at 0.5 s extends the stun. At 1.1 s after the first hit the agent is
        // still off, and by 1.6 s it is back on with Spel_stan disabled.
        Host.Run(0.5f);
        fb.Hit(enemy.gameObject, 0); // stunned again while the first stun runs
        Host.Run(0.6f);
        Assert.False(enemy.GetComponent<NavMeshAgent>().enabled);

        Host.Run(0.5f);
        Assert.True(enemy.GetComponent<NavMeshAgent>().enabled);
        Assert.False(enemy.GetComponent<Spel_stan>().enabled);
        // About 1.6 s into the 3 s cooldown the fill lies between 0.3 and 0.6. By about 3 s the
        // button unlocks and the spell object is inactive again.
        float f = b.GetComponent<UseSpel>().fill.fillAmount;
        Assert.True(f > 0.3f && f < 0.6f, "fill " + f);
        Assert.False(b.interactable);
        Host.Run(1.4f);
        Assert.True(b.interactable);
        Assert.False(fb.gameObject.activeSelf);
    }

    [Fact]
    public void UseSpelCastsOnlyAtATargetInRangeAndRangeZeroIsUnlimited()
    {
        Heroes();
        // near reaches 5 units; any has range 0, which counts as unlimited. The enemy starts 6
        // away.
        Spel_stat near = Spell("near", 0, 1, 5), any = Spell("any", 0, 1, 0);
        Button bn = SpellButton(near), ba = SpellButton(any);
        Begin(near, any);
        // Out of range, near does not activate and its button stays usable; at exactly 5 units it
        // casts.
        bn.onClick.Invoke();
        Assert.False(near.gameObject.activeSelf);
        Assert.True(bn.interactable);
        ba.onClick.Invoke();
        Assert.True(any.gameObject.activeSelf);
        enemy.transform.position = new Vector3(5, 0, 0);
        bn.onClick.Invoke();
        Assert.True(near.gameObject.activeSelf);
    }

    [Fact]
    public void DotTicksEachSecondBombBlastsBodiesOnceAndAnimationSpellPlays()
    {
        Heroes();
        Spel_stat dot = Spell("dot", 0, 4, 0, typeof(Spel_dot_to_target));
        // Dot: 5 per tick over 3 s. The first tick comes with the cast (95) and the next after
        // about 1 s (90). The last leaves 85, after which Spel_DOT on the enemy is off and the
        // spell object is inactive.
        dot.dot = new Spel_stat.DOT { DotDamage = 5, DotTime = 3, DotFx = Host.Prefab("dotFx") };
        Spel_stat bomb = Spell("bomb", 40, 4, 0, typeof(Spel_ExplosionInst));
        GameObject bp = Host.Prefab("bomb");
        ExplosionTimer et = bp.AddComponent<ExplosionTimer>();
        // A 2 s fuse, shown as "2" on the label's Text child in the first frame.
        et.timer = 2;
        et.explosion = Host.Prefab("blast");
        et.Wive = Host.Prefab("label");
        et.Wive.AddComponent<Rigidbody>();
        GameObject label = new GameObject("text");
        label.transform.parent = et.Wive.transform;
        label.AddComponent<Text>();
        bomb.GetComponent<Spel_ExplosionInst>().bomb = bp;
        Spel_stat dance = Spell("dance", 0, 1, 0, typeof(Spel_animation));
        Spel_animation sa = dance.GetComponent<Spel_animation>();
        sa.anim = hero.animator;
        sa.animationStateName = "state";
        sa.indexAnimation = 7;
        // farOne stands 15 away. Both heroes get a collider and a gravity-free Rigidbody; the
        // blast is expected to push the enemy past x = 6 and leave farOne at 100.
        Character_Stat farOne = Job17_Legioner.Hero("red2", false, new Vector3(15, 0, 0));
        foreach (Character_Stat s in new[] { enemy, farOne })
        {
            s.gameObject.AddComponent<CapsuleCollider>();
            s.gameObject.AddComponent<Rigidbody>().useGravity = false;
        }
        farOne.gameObject.SetActive(true);
        Begin(dot, bomb, dance);

        SpellButton(dot).onClick.Invoke();
        Assert.Equal(95f, enemy.st.hp);
        Host.Run(1.02f);
        Assert.Equal(90f, enemy.st.hp);
        Host.Run(3f);
        Assert.Equal(85f, enemy.st.hp);
        Assert.False(enemy.GetComponent<Spel_DOT>().enabled);
        Assert.False(dot.gameObject.activeSelf);

        SpellButton(bomb).onClick.Invoke();
        Host.Frame();
        Assert.Equal("2", GameObject.Find("label(Clone)").transform.GetChild(0).GetComponent<Text>().text);
        // The blast waits for the fuse: hp is 85 at 1.9 s and 45, that is 40 less, at 2.1 s.
        Host.Run(1.9f);
        Assert.Equal(85f, enemy.st.hp);
        Host.Run(0.2f);
        Assert.Equal(45f, enemy.st.hp);
        Assert.Equal(100f, farOne.st.hp);
        Host.Frame();
        Assert.True(enemy.transform.position.x > 6);

        // The animation spell sets the animator's state integer to indexAnimation (7) and
        // deactivates after its 1 s cooldown.
        SpellButton(dance).onClick.Invoke();
        Assert.Equal(7, hero.animator.GetInteger("state"));
        Host.Run(1.02f);
        Assert.False(dance.gameObject.activeSelf);
    }

    [Fact]
    public void SpalButtonLocksOnUseAndOnEachLaterEnableButNotTheFirst()
    {
        GameObject go = new GameObject("spal");
        // The object starts inactive, so activating it gives the first OnEnable, which must not
        // lock the button.
        go.SetActive(false);
        SpalButton sb = go.AddComponent<SpalButton>();
        sb.fill = new GameObject("fill").AddComponent<Image>();
        sb.spalcoolDown = 1;
        Button b = go.AddComponent<Button>();
        b.onClick.AddListener(sb.Use);
        go.SetActive(true);
        Host.Frame();
        Assert.True(b.interactable);
        b.onClick.Invoke();
        Assert.False(b.interactable);
        // After 1 s the button unlocks with the fill at 0; turning the object off and on locks it
        // again.
        Host.Run(1.02f);
        Assert.True(b.interactable);
        Assert.Equal(0f, sb.fill.fillAmount, 2);
        sb.gameObject.SetActive(false);
        sb.gameObject.SetActive(true);
        Assert.False(b.interactable);
    }
}
