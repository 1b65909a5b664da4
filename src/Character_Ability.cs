/*
 * Holds one ability's per-level setup and raises its level when the ability button event fires
 * with this ability's index. The current level indexes the next setup entry, so level 1 checks
 * setup[1]. The level-up happens only if that entry's levelPerCharLevel is no higher than the
 * player's level; it then spends one ability point and has the stats recheck abilities.
 */
using UnityEngine;

public class Character_Ability : MonoBehaviour {

    public int index;
    public int level;
    public AbilitySetup[] setup;
    public GameObject player;
    public Sprite img;
    public string discription;
    [SerializeField]
    int l;
    [SerializeField]
    bool giz;

    [System.Serializable]
    public class AbilitySetup
    {
        public float levelPerCharLevel;
        public float range;
        public float damage;
        public float damageProcent;
        public float time;
        public float coolDown;
    }
    void Start()
    {
        Character_AbilityButton.lvlUp += LevelUP;
    }
    void LevelUP(int id)
    {
        if (id == index && level < setup.Length)
        {
            if (setup[level].levelPerCharLevel <= player.GetComponent<Character_Stat>().level)
            {
                level++;
                player.GetComponent<Character_Stat>().abilityPoint--;
                player.GetComponent<Character_Stat>().CheckAbility();
            }
        }
    }

    /// <summary>
    /// Unsubscribing from the static event stops it calling a destroyed ability.
    /// </summary>
    void OnDestroy()
    {
        Character_AbilityButton.lvlUp -= LevelUP;
    }

    void OnDrawGizmos()
    {
        if (giz)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(transform.position, setup[l].range);
        }
    }
}
