/*
 * Collects each child's Character_Ability in child order, sets each one's index to its position,
 * and hands the abilities' icons to the panel tagged AbPanel, whose abilityIcons must already have
 * at least one slot per child.
 */
using UnityEngine;

public class Abilitys : MonoBehaviour
{

    public Character_Ability[] ability;
    Character_AbilityPanel panel;

    void Start()
    {
        panel = GameObject.FindGameObjectWithTag("AbPanel").GetComponent<Character_AbilityPanel>();

        ability = new Character_Ability[transform.childCount];
        for (int a = 0; a < ability.Length; a++)
        {
            ability[a] = transform.GetChild(a).GetComponent<Character_Ability>();
            ability[a].index = a;
        }

        panel.abilityCount = ability.Length;
        for (int i = 0; i < ability.Length; i++)
        {
            panel.abilityIcons[i] = ability[i].img;
        }

        // Buttons are generated only after abilityCount and the icons are set; button i is then
        // bound to ability i, so buttons and abilities line up by index.
        panel.GenerateAbilityButtons();

        for (int i = 0; i < panel.buttons.Length; i++)
        {
            panel.buttons[i].GetComponent<Character_AbilityButton>().charAbility = ability[i];
        }
    }
}
