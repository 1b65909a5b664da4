/*
 * Handles ability slot 3 as a timed damage boost. On the useAbility event with id 3, it starts a
 * coroutine that adds the level's damagePerLevel entry to st.damage_clear, shows a particle above
 * the character and starts the slot's cooldown. After rangePerLevel[level - 1] seconds, it removes
 * the same bonus and destroys the particle. LevelUp follows the same level and ability-point rules
 * as the other Legioner slots, writing to button 3.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Legioner_Rock : MonoBehaviour
{
    public int level;    
    public int[] CharLevelPerLevel;
    
    public AbilitySetup setup;    
    public FxSetup fx;    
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
    
    void Start()
    {
        Character_AbilityButton.useAbility += Use;
        Character_AbilityButton.lvlUp += LevelUp;       
    }
    void Use(int i)
    {
        if (i == 3)
        {
            // Each use starts its own coroutine, so overlapping uses stack their bonuses, and each
            // removes only its own.
            StartCoroutine(Ability());
        }
    }

    IEnumerator Ability()
    {
        GetComponent<Legioner_ability>().UnDisableAllButtons();

        // The bonus is taken at the start, so the same amount is subtracted after the wait even
        // when the ability levels up meanwhile.
        float bonus = setup.damagePerLevel[level - 1];
        GetComponent<Character_Stat>().st.damage_clear += bonus;
        
        GetComponent<Character_Stat>().inventEffect();
        GameObject clone = Instantiate(fx.particleStart);        
                    
        // Parented to the character so that the effect follows it, 3 units above its origin.
        clone.transform.parent = transform;
        clone.transform.localPosition = new Vector3(0, 3, 0);        
                

        GetComponent<Legioner_ability>().ca.buttons[3].GetComponent<Character_AbilityButton>().CoolDown(setup.cooldownPerLevel[level - 1]);                
        // Here rangePerLevel serves as the boost's duration in seconds, evaluated once when the
        // wait starts.
        yield return new WaitForSeconds(setup.rangePerLevel[level - 1]);
        GetComponent<Character_Stat>().st.damage_clear -= bonus;
        GetComponent<Character_Stat>().inventEffect();
        
        Destroy(clone);
    }
        

    void LevelUp(int id)
    {
        if (id == 3)
        {
            // From level 0, the first step needs character level CharLevelPerLevel[0]. Level must
            // reach 1 before Ability runs, since Ability reads index level - 1.
            if (level < CharLevelPerLevel.Length)
            {
                if (CharLevelPerLevel[level] <= GetComponent<Character_Stat>().level)
                {
                    level++;                    
                    GetComponent<Character_Stat>().abilityPoint--;
                    GetComponent<Character_Stat>().CheckAbility();
                    GetComponent<Legioner_ability>().ca.buttons[3].GetComponent<Character_AbilityButton>().level = level;
                    GetComponent<Legioner_ability>().ca.buttons[3].GetComponent<Character_AbilityButton>().needLevel = CharLevelPerLevel[Mathf.Min(level, CharLevelPerLevel.Length - 1)];
                }
            }
            else
            {
                GetComponent<Character_Stat>().CheckAbility();
                GetComponent<Legioner_ability>().ca.buttons[3].GetComponent<Character_AbilityButton>().level = level;
                GetComponent<Legioner_ability>().ca.buttons[3].GetComponent<Character_AbilityButton>().needLevel = CharLevelPerLevel[Mathf.Min(level, CharLevelPerLevel.Length - 1)];
            }
        }
    }
    void OnDestroy()
    {
        Character_AbilityButton.useAbility -= Use;
        Character_AbilityButton.lvlUp -= LevelUp;
    }
}
