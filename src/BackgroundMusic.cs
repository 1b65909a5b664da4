/*
 * Plays one persistent background track chosen by scene name. The first instance survives scene
 * loads, takes its volume from SoundManager and follows later music volume changes. Later copies
 * destroy themselves. Update compares the loaded level name every frame and swaps the clip when
 * the name changes.
 */
using UnityEngine;


public class BackgroundMusic : MonoBehaviour
{
    public AudioClip menu;
    public AudioClip game;
    public AudioClip bonus;
    public AudioClip Story;

    /// <summary>
    /// Set to the scene present at Awake, so no clip is chosen for that first scene and the
    /// AudioSource plays whatever it already holds.
    /// </summary>
    string lastLevelName;

    private static BackgroundMusic instance;

    void Awake()
    {
        lastLevelName = Application.loadedLevelName;

        if (instance == null)
        {
            DontDestroyOnLoad(this);

            if(GetComponent<AudioSource>()!=null)
            {
                GetComponent<AudioSource>().volume = SoundManager.instance.GetMusicValue();
            }

            SoundManager.instance.MusicChanged += (value) =>
            {
                if (GetComponent<AudioSource>() != null)
                {
                    GetComponent<AudioSource>().volume = value;
                }
            };
            instance = this;
        }
        else
        {
            // Это объект-дубликат! Нам он не нужен :) Удаляем!
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (!lastLevelName.Equals(Application.loadedLevelName))
        {
            if (Application.loadedLevelName.Equals("Menu"))
            {
                this.GetComponent<AudioSource>().clip = menu;
                this.GetComponent<AudioSource>().Play();;
            }

            // The checks run in order, so a name with both "bonus" and "Story" ends on the Story
            // clip, and a "Story" scene first starts the game clip and then restarts with Story.
            if (!Application.loadedLevelName.Equals("Menu") && !Application.loadedLevelName.Contains("bonus"))
            {
                this.GetComponent<AudioSource>().clip = game;
                this.GetComponent<AudioSource>().Play(); ;
            }

            if (Application.loadedLevelName.Contains("bonus"))
            {
                this.GetComponent<AudioSource>().clip = bonus;
                this.GetComponent<AudioSource>().Play(); ;
            }
            if (Application.loadedLevelName.Contains("Story"))
            {
                this.GetComponent<AudioSource>().clip = Story;
                this.GetComponent<AudioSource>().Play(); ;
            }
            lastLevelName = Application.loadedLevelName;
        }
    }

}
