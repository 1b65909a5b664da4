using UnityEngine;

/// <summary>
/// The fighter's on-screen pad: its strike buttons hand their code to this fighter's comboController.
/// </summary>
public class GamePud : MonoBehaviour
{
    /// <summary>
    /// Strike codes: 1 and 2 hands, 3 and 4 legs. Only an enabled pad (the local side's) strikes.
    /// </summary>
    public void udar(int cnopka)
    {
        if (enabled)
            GetComponent<comboController>().cnopkaudar = cnopka;
    }
}
