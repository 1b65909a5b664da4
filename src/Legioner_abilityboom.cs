/*
 * Area ability for a character, run when ability button 1 is used. It starts the button cooldown
 * and gathers other-side objects tagged "emenem" or "mob" within the level's range. It then hits
 * them one after another, 0.1 s apart, each with a short line-and-particle effect. Level-up
 * requests for button 1 raise the level when the character's level meets CharLevelPerLevel, and
 * update the button. Handlers are subscribed to static Character_AbilityButton events in Start and
 * removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class Legioner_abilityboom : MonoBehaviour {

    /// <summary>
    /// Ability reads the per-level arrays at index level-1, so level 1 uses element 0.
    /// </summary>
    public int level = 0;
    /// <summary>
    /// CharLevelPerLevel[k] is the character level required to raise the ability from level k to
    /// k+1.
    /// </summary>
    public int[] CharLevelPerLevel;


    [System.Serializable]
    public class AbilitySetup
    {
        public float[] damagePerLevel;
        public float[] rangePerLevel;
        public float[] cooldownPerLevel;

    }
    [System.Serializable]
    public class FxSetup
    {
        public bool useFx;
        public GameObject particleStart;
        public GameObject particleEnd;
        public Texture[] textures;
        public Material m;
        public AudioClip AudioFx;
    }
    public AbilitySetup setup;
    public FxSetup fx;

    List<GameObject> mobs;

    // Use this for initialization
    void Start () {
        // The events are static, so every instance hears every button; the id check in Use and
        // LevelUp selects button 1.
        Character_AbilityButton.useAbility += new Character_AbilityButton.use(Use);

        Character_AbilityButton.lvlUp += new Character_AbilityButton.levelUping(LevelUp);
    }

    


    void Use(int i)
    {

        if (i == 1)
        {
            Ability();
        }
    }
    void Ability()
    {  
        // The level is clamped to 3, so each per-level array needs at least three entries for the
        // top level.
        if(level > 3)
        {
            level = 3;
        }
        mobs = new List<GameObject>();

        Collider[] cols;

        // The cooldown starts before the search, so it runs even when nothing is in range.
        GetComponent<Legioner_ability>().ca.buttons[1].GetComponent<Character_AbilityButton>().CoolDown(setup.cooldownPerLevel[level-1]);

        cols = Physics.OverlapSphere(transform.position, setup.rangePerLevel[level-1]);

		for (int i = 0; i < cols.Length; i++)
		{
			// An object is collected only when its tag matches and its side, read through
			// Hitter.IsGreen, differs from this character's.
			if ((cols[i].tag.Equals("emenem") || cols[i].tag.Equals("mob")))
			{
                if(Hitter.IsGreen(cols[i].gameObject) != GetComponent<Character_Stat>().isGreen){
				mobs.Add(cols[i].gameObject);
                }
			}
		}
        // With no enemies found, no coroutine starts and only the cooldown takes effect.
        if (mobs.Count != 0) {
            StartCoroutine(ApplayDamage());
        }
    }
    IEnumerator ApplayDamage()
    {
        // Damage is read at hit time, so a level-up during the 0.1 s steps changes the later hits;
        // an enemy gone before its turn is skipped.
        for (int i = 0; i < mobs.Count; i++)
        {
            if (mobs[i])
            {
                StartCoroutine(Anim(mobs[i]));
                Hitter.Hit(mobs[i], gameObject, setup.damagePerLevel[level-1]);
            }
            yield return new WaitForSeconds(.1f);
        }
    }
   
    IEnumerator Anim(GameObject target)
    {
        Vector3 offset = new Vector3(0, 15, 0);
        // Each hit spawns the start particle at the target and the end particle 15 units above,
        // joined by a new LineRenderer.
        GameObject start = Instantiate(fx.particleStart) as GameObject;
        GameObject end = Instantiate(fx.particleEnd) as GameObject;

        GameObject line = new GameObject();
        
        GetComponent<Legioner_ability>().UnDisableAllButtons();
        line.name = "line " + gameObject.name;
        line.AddComponent<LineRenderer>();
        line.GetComponent<LineRenderer>().SetPosition(0, target.transform.position);
        line.GetComponent<LineRenderer>().SetPosition(1, target.transform.position + offset);
        line.GetComponent<LineRenderer>().material = fx.m;
        start.transform.position = target.transform.position;
        end.transform.position = target.transform.position + offset;
        GetComponent<AudioSource>().PlayOneShot(fx.AudioFx);
        int animindex = 0;
        // The line animates for 10 frames of 0.05 s, or 0.5 s in all. animindex grows before use,
        // so with 3 textures the order is 1, 2, 0, 1, 2, 0 and so on; with 1 texture it stays 0.
        for (int i = 0; i < 10; i++)
        {
            animindex++;

            if (fx.textures.Length == animindex)
            {
                animindex = 0;
            }

            line.GetComponent<LineRenderer>().material.mainTexture = fx.textures[animindex];

            yield return new WaitForSeconds(0.05f);
        }
       

        Destroy(line);

    }






    void LevelUp(int id)
    {
        if (id == 1)
        {
            // A level remains to be learned only while level is below the length of
            // CharLevelPerLevel.
            if (level < CharLevelPerLevel.Length)
            {
                if (CharLevelPerLevel[level] <= GetComponent<Character_Stat>().level)
                {
                    level++;
                    // Each level raised spends one ability point, then CheckAbility refreshes the
                    // character.
                    GetComponent<Character_Stat>().abilityPoint--;
                    GetComponent<Character_Stat>().CheckAbility();

                    GetComponent<Legioner_ability>().ca.buttons[1].GetComponent<Character_AbilityButton>().level = level;
                    // The button is told the requirement for the next level, read at the new
                    // index; at the last level it keeps the last requirement.
                    GetComponent<Legioner_ability>().ca.buttons[1].GetComponent<Character_AbilityButton>().needLevel = CharLevelPerLevel[Mathf.Min(level, CharLevelPerLevel.Length - 1)];
                }
            }
			else {
				// At the last level no point is spent; the character and button are only
				// refreshed.
				GetComponent<Character_Stat>().CheckAbility();
				GetComponent<Legioner_ability>().ca.buttons[1].GetComponent<Character_AbilityButton>().level = level;
				GetComponent<Legioner_ability>().ca.buttons[1].GetComponent<Character_AbilityButton>().needLevel = CharLevelPerLevel[Mathf.Min(level, CharLevelPerLevel.Length - 1)];
			}
        }
    }

    void OnDestroy()
    {
        // A new delegate built from the same method removes the earlier one, because delegate
        // equality compares target and method.
        Character_AbilityButton.useAbility -= new Character_AbilityButton.use(Use);
        Character_AbilityButton.lvlUp -= new Character_AbilityButton.levelUping(LevelUp);
    }
}
