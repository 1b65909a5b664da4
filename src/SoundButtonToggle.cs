/*
 * Keeps a toggle in step with one sound type's volume in SoundManager. It subscribes to that
 * type's changes in Awake and syncs once in Start; when the user flips it, it writes the new
 * volume back and adjusts an optional slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButtonToggle : MonoBehaviour
{

    public Slider ValueSlider;

    public SoundManager.SoundType Type;

    void Awake()
    {

        SoundManager.instance.AddValueChangeByType(Type, delegate(float value)
        {
            // Unity's null check on this skips the callback after this component is destroyed.
            if (this != null)
            {
                ValueChanged(value);
            }
        });
    }

    void Start()
    {
        ValueChanged(SoundManager.instance.GetValueByType(Type));
    }

    void ValueChanged(float value)
    {
        Toggle toggle = GetComponent<Toggle>();
        if (toggle != null)
        {
            toggle.isOn = value > 0f;
        }
    }

    public void ToggleAction(bool isChecked)
    {
        float newValue;
        if (isChecked)
        {
            float value = SoundManager.instance.GetValueByType(Type);
            // Turning on keeps the current volume, or uses 0.5 if it is zero: 0 becomes 0.5, 0.8
            // stays 0.8.
            newValue = value > 0 ? value : 0.5f;
        }
        else
        {
            newValue = 0f;
        }


        SoundManager.instance.SetValueByType(newValue, Type);

        if (ValueSlider != null)
        {
            if (!isChecked && ValueSlider.value > 0)
                ValueSlider.value = 0;

            if (isChecked && ValueSlider.value == 0)
                ValueSlider.value = newValue;
        }
    }
}
