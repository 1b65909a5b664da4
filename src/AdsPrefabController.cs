/*
 * Keeps the first instance across scene loads and destroys every later copy.
 */
using UnityEngine;

public class AdsPrefabController : MonoBehaviour
{
    static bool created = false;

    void Awake()
    {
        if (!created) { DontDestroyOnLoad(this.gameObject); created = true; }
        else Destroy(this.gameObject);
    }
}
