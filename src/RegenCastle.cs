/*
 * Heals characters standing in this trigger. Those entering are tracked and those leaving are
 * dropped, and every 0.2 seconds each tracked character with isGreen set gains 1% of its maximum
 * hp, so maxhp 500 gives 5 per tick and 25 per second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RegenCastle : MonoBehaviour
{
    List<Character_Stat> characters = new List<Character_Stat>();
    // Use this for initialization
    void Start()
    {
        StartCoroutine(regen());
    }


    IEnumerator regen()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            
            if (characters.Count > 0)
                {
            for (int i = 0; i < characters.Count; i++)
            {
                    if (characters[i].isGreen)
                        characters[i].st.hp += (characters[i].st.maxhp * 0.01f);
            }
              
               
            }
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.GetComponent<Character_Stat>())
        {
           
            // A character that enters twice before leaving is listed twice and healed twice; each
            // exit removes one entry.
            characters.Add(col.gameObject.GetComponent<Character_Stat>());
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (characters.Contains(col.gameObject.GetComponent<Character_Stat>()))
        {
            characters.Remove(col.gameObject.GetComponent<Character_Stat>());
        }
    }
}
