/*
 * Keeps a health label placed hight units above its target and shows the slider's value over its
 * maximum. When the target is gone, the label destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class Stat_fly : MonoBehaviour
{
    public GameObject Target;
    public Slider hpBar;
    public Text txt;
    public Text level;
    public float hight;
    /// <summary>
    /// When notFly is set, the label stays where it is and only its text updates.
    /// </summary>
    public bool notFly;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!notFly)
        {
            if (!Target)
            {
                Destroy(gameObject);
            }
            else transform.position = new Vector3(Target.transform.position.x, Target.transform.position.y + hight, Target.transform.position.z);
        }
        int hp = (int)hpBar.value;
        // The shown value is never below 1, so a slider value of 0.4, truncated to 0, is shown as
        // 1.
        if(hp <= 1)
        {
            hp = 1;
        }
        txt.text = hp.ToString() + " / " + ((int)hpBar.maxValue).ToString();
    }
}
