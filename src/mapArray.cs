/*
 * Holds the map objects set in the inspector.
 */
using UnityEngine;

public class mapArray : MonoBehaviour
{

    public GameObject[] Maps;
}
