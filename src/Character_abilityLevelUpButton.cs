using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows the count of unspent ability points and hides itself at zero or below; Up fires when the
/// button is pressed.
/// </summary>
public class Character_abilityLevelUpButton : MonoBehaviour
{
    public delegate void fuck();
    public static event fuck Up;
    public Text count;   
    public int c;
    void Awake()
    {
        // Subscribing in Awake after deactivation still works because Awake runs once regardless,
        // so the point event can reactivate the button.
        gameObject.SetActive(false);
        Character_Stat.AddPoint += StratUping; 
    }
    public void StratUping(int id)
    {
        gameObject.SetActive(true);
        c = id;
        count.text = c.ToString();
        if (id <= 0)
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
