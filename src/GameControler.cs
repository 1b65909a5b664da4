using UnityEngine;

/// <summary>
/// The fight's players and its bonus points.
/// </summary>
public class GameControler : MonoBehaviour
{
    public GameObject[] BonPoints;
    public GameObject Player1;
    public GameObject Player2;
}
