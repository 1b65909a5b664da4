/*
 * Plays the logo intro only while DataBase.logo is false. The explosion turns on once the audio
 * passes 3.5 seconds; when the audio ends, fog goes off, sound and canvas are enabled, the flag is
 * set and this object is destroyed. With the flag already set, the first Update skips straight to
 * that finish, leaving fog as it is.
 */
using UnityEngine;

public class LogoManeger : MonoBehaviour
{

    public GameObject Explosion;
    public GameObject Sound;
    public GameObject canvas;
    public GameObject logoImage;
    
    void Start()
    {

    }

    /// <summary>
    /// Ends the intro at once, doing the same finishing steps as the end of the audio.
    /// </summary>
    public void DestroyLogo()
    {
        Sound.SetActive(true);
        canvas.SetActive(true);
        DataBase.logo = true;
        RenderSettings.fog = false;
        Destroy(gameObject);
    }

     void Update()
     {
         if (!DataBase.logo)
         {
             if (GetComponent<AudioSource>().time >= 3.5f)
             {
                 Explosion.SetActive(true);
             }

             if (!GetComponent<AudioSource>().isPlaying)
             {
                 RenderSettings.fog = false;
                 Sound.SetActive(true);
                 canvas.SetActive(true);
                 DataBase.logo = true;
                 Destroy(gameObject);
             }
         }
         else 
         {
             Sound.SetActive(true);
             canvas.SetActive(true);
             DataBase.logo = true;
             Destroy(gameObject);
         }
     }


}
