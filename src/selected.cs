using UnityEngine;

/// <summary>
/// The fight's choice: whether the round is on and the characters an opponent is drawn from.
/// </summary>
public class selected : MonoBehaviour
{
    public bool start;
    public GameObject[] CharP;
}
