/*
 * Ties the object's AudioSource volume to SoundManager. The volume starts at the sound level and
 * then follows either the game-sound or the general sound change event, chosen by IsInGameSound.
 */
using UnityEngine;

public class BaseSoundController : MonoBehaviour
{
    public bool IsInGameSound;

    void Awake()
    {
        var audioSource = GetComponent<AudioSource>();
        if (audioSource != null)
        {
            audioSource.volume = SoundManager.instance.GetSoundValue();
            SoundManager.ValueChanged callback = (value) =>
            {
                // Unity's null check is true once the source is destroyed, so the handler skips it
                // while staying subscribed.
                if (audioSource != null)
                {
                    audioSource.volume = value;
                }
            };
            if (IsInGameSound)
            {
                SoundManager.instance.GameSoundChanged += callback;
            }
            else
            {
                SoundManager.instance.SoundChanged += callback;
            }
        }
    }
}
