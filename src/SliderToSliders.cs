using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Splits one value into two sliders around 0.5: value 0.2 sets slid_1 to 0.3, value 0.8 sets
/// slide_2 to 0.3.
/// </summary>
public class SliderToSliders : MonoBehaviour
{
    public Slider slid_1;
    public Slider slide_2;
    public float value;

    // Use this for initialization

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(value < 0.5f)
        {
            slid_1.value = 0.5f - value;
            slide_2.value = 0;
        }
        else
        {
            slide_2.value = value - 0.5f;
            slid_1.value = 0;
        }
    }
}
