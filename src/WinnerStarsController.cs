/*
 * Hides all stars on wake; SetStarts then shows the first starsCount stars in array order.
 */
using UnityEngine;

public class WinnerStarsController : MonoBehaviour {

    public GameObject[] Stars;

    void Awake()
    {
        foreach (var s in Stars)
            s.SetActive(false);
    }
	
    public void SetStarts(int starsCount)
    {
        foreach(var s in Stars)
        {
            // With starsCount 2, only the first two stars light up.
            if (--starsCount < 0)
                break;
            s.SetActive(true);
        }
    }
}
