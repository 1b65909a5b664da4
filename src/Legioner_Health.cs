/*
 * Handles ability slot 2, reacting to the static useAbility and lvlUp events of
 * Character_AbilityButton along with every other subscriber. Use passes the current level's value
 * to this character's own Character_Stat.Hit, spawns the start particle, starts the slot's
 * cooldown and plays the sound. LevelUp raises level one step when the character's level allows
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
public class Legioner_Health : MonoBehaviour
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

    void Use(int id)
    {
        // Caps the level at 3, so at most the first three array entries are read. Level must be at
        // least 1, because each array is read at level - 1.
        if(level > 3)
        {
            level = 3;
        }
        if (id == 2)
        {
            GetComponent<Legioner_ability>().UnDisableAllButtons();
            // Acts on this character's own stat, with a null second argument, not on another
            // object.
            GetComponent<Character_Stat>().Hit(setup.damagePerLevel[level - 1], null);
            Instantiate(fx.particleStart, transform.position, transform.rotation);
            GetComponent<Legioner_ability>().ca.buttons[2].GetComponent<Character_AbilityButton>().CoolDown(setup.cooldownPerLevel[level - 1]);
            GetComponent<AudioSource>().PlayOneShot(fx.AudioFx);
        }
    }

    void LevelUp(int id)
    {
        if (id == 2)
        {
            // Example with CharLevelPerLevel {1, 3, 5}: from level 1, the step to 2 needs
            // character level 3 and spends one ability point. The button's needLevel then shows
            // entry min(2, 2), which is 5.
            if (level < CharLevelPerLevel.Length)
            {
                if (CharLevelPerLevel[level] <= GetComponent<Character_Stat>().level)
                {
                    level++;                    
                    GetComponent<Character_Stat>().abilityPoint--;
                    GetComponent<Character_Stat>().CheckAbility();
                    GetComponent<Legioner_ability>().ca.buttons[2].GetComponent<Character_AbilityButton>().level = level;
                    GetComponent<Legioner_ability>().ca.buttons[2].GetComponent<Character_AbilityButton>().needLevel = CharLevelPerLevel[Mathf.Min(level, CharLevelPerLevel.Length - 1)];
                }
            }
            else
            {
                // At the last level nothing is raised, but the button is refreshed the same way,
                // with needLevel clamped to the final entry.
                GetComponent<Character_Stat>().CheckAbility();
                GetComponent<Legioner_ability>().ca.buttons[2].GetComponent<Character_AbilityButton>().level = level;
                GetComponent<Legioner_ability>().ca.buttons[2].GetComponent<Character_AbilityButton>().needLevel = CharLevelPerLevel[Mathf.Min(level, CharLevelPerLevel.Length - 1)];
            }
        }
    }
    void OnDestroy()
    {
        Character_AbilityButton.useAbility -= Use;
        Character_AbilityButton.lvlUp -= LevelUp;
    }
}
