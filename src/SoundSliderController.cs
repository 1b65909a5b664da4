/*
 * Sets this object's slider to the stored volume of its sound type when it wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSliderController : MonoBehaviour
{

    public SoundManager.SoundType SoundType;

    void Awake()
    {
        Slider slider = GetComponent<Slider>();
        if (slider != null)
        {
            slider.value = SoundManager.instance.GetValueByType(SoundType);
        }
    }
}
