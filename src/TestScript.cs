/*
 * Toggles the SoundManager sound value: a value within 0.01 of 1 becomes 0, anything else becomes
 * 1.
 */
using UnityEngine;

public class TestScript : MonoBehaviour {

    public TestScript() { }


    public void Start()
    {
    }

    public void test()
    {
        if (System.Math.Abs(SoundManager.instance.GetSoundValue() - 1f) < 0.01f)
        {
            SoundManager.instance.SetSoundValue(0f);
        }
        else
        {
            SoundManager.instance.SetSoundValue(1f);
        }
    }
}
