using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A fighter's stats; hp 1 is full health, and the strike scales multiply the damage it takes.
/// </summary>
public class Stats : MonoBehaviour
{
    public float hp = 1;
    public float hpPoint = 1;
    public float ep;
    public float HandScale = 1;
    public float LagScale = 1;
    public bool breast;
    public bool lag;
    public bool dai;
    public Slider EnergyBAr;

    void Update()
    {
        // The fighter is down once its hp runs out; survivel clears dai for the next opponent.
        if (hp <= 0)
            dai = true;
    }
}
