/*
 * Scene-level relay to SoundManager: Start re-applies the current sound and music levels, and the
 * setters pass new values through, e.g. from UI controls.
 */
using UnityEngine;

public class LocalSoundManager : MonoBehaviour
{
    void Start()
    {
        SetSoundVolume(SoundManager.instance.GetSoundValue());
        SetMusicVolume(SoundManager.instance.GetMusicValue());
    }

    public void SetSoundVolume(float value)
    {
        SoundManager.instance.SetSoundValue(value);
    }

    public void SetMusicVolume(float value)
    {
        SoundManager.instance.SetMusicValue(value);
    }
}
