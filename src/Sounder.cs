/*
 * Plays one of three clips through an AudioSource, chosen by number or at random when E is
 * pressed; Start takes the AudioSource from this object if one exists.
 */
using UnityEngine;

public class Sounder : MonoBehaviour
{
    public AudioClip soft;
    public AudioClip action;
    public AudioClip paus;
    public int index;
    public AudioSource Sorse;
	// Use this for initialization
	void Start () {
	    if (GetComponent<AudioSource>())
	    {
	        Sorse = GetComponent<AudioSource>();
	    }
	}


    /// <summary>
    /// Replaces the source's clip before playing; any number other than 1, 2 or 3 plays nothing.
    /// </summary>
    public void PlaySound(int index) 
    {
        switch (index)
        {
            case 1:
                Sorse.clip = soft;
                Sorse.Play();
                break;
            case 2:
                Sorse.clip = action;
                Sorse.Play();
                break;
            case 3:
                Sorse.clip = paus;
                Sorse.Play();
                break;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            // With integers the upper bound is exclusive, so this yields 1, 2 or 3.
            PlaySound(Random.Range(1,4));
        }
    }
}
