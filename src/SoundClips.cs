/*
 * Holds three arrays of audio clips assigned in the Inspector; it has no behaviour.
 */
using UnityEngine;

public class SoundClips : MonoBehaviour {


    public AudioClip[] tish;
    public AudioClip[] Hishh;
    public AudioClip[] die;

	}
