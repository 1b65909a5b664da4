using UnityEngine;

/// <summary>
/// Gives this player object its fighter: a new instance of a character placed under it.
/// </summary>
public class Adder : MonoBehaviour
{
    public GameObject cloneChar;

    public void add(GameObject character)
    {
        cloneChar = Instantiate(character, transform.position, transform.rotation) as GameObject;
        cloneChar.transform.parent = transform;
    }
}
