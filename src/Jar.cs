using UnityEngine;

/// <summary>
/// Holds no logic; it may serve only as a component marker.
/// </summary>
public class Jar : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
