/*
 * Hides itself in Awake, and shows the unspent point count whenever Character_Stat raises
 * AddPoint. It hides again at zero or fewer points, and raises its static Up event when pressed.
 */
using UnityEngine;
using UnityEngine.UI;
public class Character_abilityLevelUpButton : MonoBehaviour
{
    public delegate void upPressed();
    public static event upPressed Up;
    public Text count;   
    public int c;
    void Awake()
    {
        gameObject.SetActive(false);
        Character_Stat.AddPoint += StratUping; 
    }
    public void StratUping(int points)
    {
        gameObject.SetActive(true);
        c = points;
        count.text = c.ToString();
        if (points <= 0)
        {
            gameObject.SetActive(false);
        }
    }
    public void up()
    {
        if (Up != null)
        {
            Up.Invoke();
        }        
    }
    private void OnDestroy()
    {
        Character_Stat.AddPoint -= StratUping;
    }
}
