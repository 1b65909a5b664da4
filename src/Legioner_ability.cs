/*
 * Handles ability slot 0 as a targeted strike in two stages. The useAbility event with id 0 greys
 * the other ability buttons and arms searchTarget. While armed, Update takes a tap or click, and a
 * raycast hit on a "mob" or "emenem" collider becomes mainTarget. Once that target is within the
 * level's range, ApplayDamage shows the beam, starts the cooldown, hits the target if it is on the
 * other side, and disarms. A two-finger touch cancels at any time. The other Legioner slots call
 * the public UnDisableAllButtons to restore the buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Legioner_ability : MonoBehaviour
{
    
    public int level;    
    public int[] CharLevelPerLevel;    
    public AbilitySetup setup;    
    public Character_AbilityPanel ca;    
    public FxSetup effectSetup;    
    /// <summary>
    /// True from the button press until the strike lands or is cancelled.
    /// </summary>
    private bool searchTarget;    
    /// <summary>
    /// True while the last tap chose a valid target; a tap that hits anything else clears it.
    /// </summary>
    bool used;    
    RaycastHit hit;    
    GameObject mainTarget;    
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
        Character_AbilityButton.useAbility += StartUseSpel;
        Character_AbilityButton.lvlUp += LevelUp;       
    }
    void Update()
    {        
        // Two touches cancel the pending strike and restore button colours before any targeting
        // this frame.
        if (Input.touchCount == 2)
        {
            searchTarget = false;
            UnDisableAllButtons();
            used = false;
            return;
        }
        if (searchTarget)
        {           

            // A single touch counts on every frame it is held, while the mouse counts only on the
            // frame of the press.
            if (Input.touchCount == 1 || Input.GetMouseButtonDown(0))
            {                
                Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);                
                if (Physics.Raycast(r, out hit))
                {
                    
                    if (hit.collider.tag.Equals("mob") || hit.collider.tag.Equals("emenem"))
                    {                        

                        mainTarget = hit.collider.gameObject;

                        used = true;
                    }
                    else
                    {
                        used = false;
                    }
                }
            }
            if (used && mainTarget)
            {
                // Caps the level at 3 for the array reads below, which also need level 1 or more.
                if(level > 3)
                {
                    level = 3;
                }
                // The strike waits until mainTarget is in range, then hits it; a tap on empty
                // ground keeps it armed, and a target that is gone waits for a new tap.
                if (Vector3.Distance(transform.position, mainTarget.transform.position) <= setup.rangePerLevel[level - 1])
                {
                    ApplayDamage(mainTarget, setup.damagePerLevel[level - 1]);
                }
                
            }           
        }
    }
    private void ApplayDamage(GameObject target, float dmg)
    {        
        if ( effectSetup.useFx)
        {
            Fx(target);
        }        
        // Starts button 0's cooldown even when the side check below skips the hit.
        ca.buttons[0].GetComponent<Character_AbilityButton>().CoolDown(setup.cooldownPerLevel[level-1]);
        UnDisableAllButtons();
        // Damage goes only to a target whose Hitter.IsGreen value differs from this character's.
        if (Hitter.IsGreen(target) != GetComponent<Character_Stat>().isGreen)
        {
            Hitter.Hit(target, gameObject, dmg);
        }        
        
        // Unity's bool test treats a destroyed object as false, so this stops the character once
        // the target no longer exists.
        if (!target)
        {
            GetComponent<Character_StateEvants>().Stop();
        }
        searchTarget = false;
        used = false;
    }

    void StartUseSpel(int id)
    {
        if(id == 0)
        {
            DisableAllButtons(0);
            searchTarget = true;
        }
    }

    void Fx(GameObject target)
    {
        // Both ends of the beam sit 3 units above the objects' origins.
        Vector3 centr = new Vector3(0,3,0);
        GameObject start = Instantiate(effectSetup.particleStart);                                          
        GameObject end = Instantiate(effectSetup.particleEnd);
               
        GameObject line = new GameObject();
                                    
        line.name = "line " + gameObject.name;
        line.AddComponent<LineRenderer>();                                    
            
        line.GetComponent<LineRenderer>().SetPosition(0, transform.position + centr);            
        line.GetComponent<LineRenderer>().SetPosition(1, target.transform.position + centr);
        line.GetComponent<LineRenderer>().material = effectSetup.m;
        // The line is drawn at once, then animated and removed by Animate.
        StartCoroutine(Animate(line.GetComponent<LineRenderer>()));
                           

        start.transform.position = transform.position;
        end.transform.position = target.transform.position;
        GetComponent<AudioSource>().PlayOneShot(effectSetup.AudioFx);

    }

    IEnumerator Animate(LineRenderer line)
    {
        int textureIndex = 0;
        Vector3 centr = new Vector3(0, 3, 0);
        // Seven steps, 0.03 seconds apart, about 0.21 seconds in all; then the line object is
        // destroyed.
        for (int i = 0; i < 7; i++)
        {
            if (line)
            {
                // The index advances before use. With three textures the frames show 1, 2, 0, 1,
                // 2, 0, 1; with one texture it wraps straight back to 0.
                textureIndex++;
                if (textureIndex == effectSetup.textures.Length)
                {
                    textureIndex = 0;
                }
                line.transform.localScale = new Vector3(1, transform.localScale.y - 0.1f, 1);
                line.material.mainTexture = effectSetup.textures[textureIndex];
                line.GetComponent<LineRenderer>().SetPosition(0, transform.position + centr);
                if (mainTarget)
                {
                    // The end follows mainTarget as it moves; once the target is gone, the
                    // character is stopped instead and the end stays put.
                    line.GetComponent<LineRenderer>().SetPosition(1, mainTarget.transform.position + centr);
                }
                else
                {
                    GetComponent<Character_StateEvants>().Stop();
                }
            }
            yield return new WaitForSeconds(0.03f);
        }
        Destroy(line.gameObject);
    }
    public void DisableAllButtons(int j)
    {
        GameObject [] buttons = ca.buttons;
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i].GetComponent<Button>().interactable)
            {
                buttons[i].GetComponent<Image>().color = Color.gray;
            }
        }
        // Greys every interactable button, then whites button j even if it is not interactable,
        // marking the one in use.
        buttons[j].GetComponent<Image>().color = Color.white;
    }

    public void UnDisableAllButtons()
    {
        GameObject[] buttons = ca.buttons;
        for (int i = 0; i < buttons.Length; i++)
        {
            // Buttons that are not interactable keep whatever colour they have.
            if (buttons[i].GetComponent<Button>().interactable)
            {
                buttons[i].GetComponent<Image>().color = Color.white;
            }
        }        
    }

    void LevelUp(int id)
    {
        if (id == 0)
        {
            // Same rule as the other slots: level rises only when the character's level reaches
            // CharLevelPerLevel[level], spending one ability point. At the last level only the
            // button is refreshed.
            if (level < CharLevelPerLevel.Length)
            {
                if (CharLevelPerLevel[level] <= GetComponent<Character_Stat>().level)
                {
                    level++;
                    GetComponent<Character_Stat>().abilityPoint--;
                    GetComponent<Character_Stat>().CheckAbility();
                    GetComponent<Legioner_ability>().ca.buttons[0].GetComponent<Character_AbilityButton>().level = level;
                    GetComponent<Legioner_ability>().ca.buttons[0].GetComponent<Character_AbilityButton>().needLevel = CharLevelPerLevel[Mathf.Min(level, CharLevelPerLevel.Length - 1)];
                }
            }
            else
            {
                GetComponent<Character_Stat>().CheckAbility();
                GetComponent<Legioner_ability>().ca.buttons[0].GetComponent<Character_AbilityButton>().level = level;
                GetComponent<Legioner_ability>().ca.buttons[0].GetComponent<Character_AbilityButton>().needLevel = CharLevelPerLevel[Mathf.Min(level, CharLevelPerLevel.Length - 1)];
            }
        }
    }
    void OnDestroy()
    {
        Character_AbilityButton.useAbility -= StartUseSpel;
        Character_AbilityButton.lvlUp -= LevelUp;
    }
}
