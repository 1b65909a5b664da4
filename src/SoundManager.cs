/*
 * Keeps one lazily created SoundManager that reads and writes the sound and music volumes stored
 * in BaseProfile and notifies subscribers on every set. A sound change raises both SoundChanged
 * and GameSoundChanged, and a music change raises only MusicChanged. Callers pick a channel by
 * SoundType. For values, Music selects music, while Sound and GameSound both select the sound
 * value. AddValueChangeByType gives each of the three types its own event.
 */
using UnityEngine;

/// <summary>
/// Sound and music volumes, kept in BaseProfile; every change raises its event.
/// </summary>
public class SoundManager
{
    public enum SoundType
    {
        Sound,
        Music,
        GameSound
    }

    public delegate void ValueChanged(float value);

    public event ValueChanged SoundChanged;
    public event ValueChanged MusicChanged;
    /// <summary>
    /// GameSound has no setting of its own: it follows the sound value.
    /// </summary>
    public event ValueChanged GameSoundChanged;

    private static SoundManager _instance;

    private SoundManager() { }

    public static SoundManager instance
    {
        get
        {
            // Created on first access; because the constructor is private, this is the only place
            // an instance is made.
            if (_instance == null)
                _instance = new SoundManager();
            return _instance;
        }
    }

    public float GetSoundValue()
    {
        return BaseProfile.SoundVolume;
    }

    public void SetSoundValue(float value)
    {
        BaseProfile.SoundVolume = value;
        // The event is null when nobody has subscribed, and this check stops a set with no
        // listeners from throwing.
        if (SoundChanged != null)
            SoundChanged(value);
        if (GameSoundChanged != null)
            GameSoundChanged(value);
    }

    public float GetMusicValue()
    {
        return BaseProfile.MusicVolume;
    }

    public void SetMusicValue(float value)
    {
        BaseProfile.MusicVolume = value;
        if (MusicChanged != null)
            MusicChanged(value);
    }

    public float GetValueByType(SoundType type)
    {
        return type == SoundType.Music ? GetMusicValue() : GetSoundValue();
    }

    public void SetValueByType(float value, SoundType type)
    {
        if (type == SoundType.Music)
            SetMusicValue(value);
        else
            SetSoundValue(value);
    }

    public void AddValueChangeByType(SoundType type, ValueChanged callback)
    {
        switch (type)
        {
            case SoundType.Sound:
                SoundChanged += callback;
                break;
            case SoundType.Music:
                MusicChanged += callback;
                break;
            case SoundType.GameSound:
                GameSoundChanged += callback;
                break;
        }
    }
}
