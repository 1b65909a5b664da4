using UnityEngine;

/// <summary>
/// Plays the strike pressed on this player's fighter and takes its damage from the opponent.
/// </summary>
public class comboController : MonoBehaviour
{
    public GameObject Emenem;
    /// <summary>
    /// The strike button pressed: 1 and 2 hands, 3 and 4 legs, 0 none.
    /// </summary>
    public float cnopkaudar;
    public int UprMove;

    const float Damage = 0.1f;

    void Update()
    {
        if (cnopkaudar == 0)
            return;
        int udar = (int)cnopkaudar;
        cnopkaudar = 0;
        Animator anim = GetComponent<Adder>().cloneChar.GetComponent<Animator>();
        if (anim != null)
            anim.SetInteger("udar", udar);
        Stats stats = Emenem.GetComponent<Stats>();
        stats.hp -= Damage * (udar <= 2 ? stats.HandScale : stats.LagScale);
    }
}
