/*
 * Keeps the music and effect volumes in the static DataBase fields, saves them through PlayerPrefs
 * and lets two sliders edit them. Awake sets defaults once, loads both values and syncs the
 * sliders. Fx and Music each save one slider's value and reload both statics. Update copies the
 * matching volume to the AudioSource every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Musik : MonoBehaviour {
    public bool isMusic;

    public float valueFx;
    public float valueMusic;

    public Slider sliderFx;
    public Slider sliderMusic;

    public AudioSource sorse;

	// Use this for initialization
	void Awake () {
        // The flag makes the 0.5 defaults apply only on the first run, so saved settings are not
        // overwritten.
        if(PlayerPrefs.GetInt("musikDetected") != 1)
        {
            PlayerPrefs.SetFloat("valueFx", 0.5f);
            PlayerPrefs.SetFloat("valueMusic", 0.5f);
            PlayerPrefs.SetInt("musikDetected", 1);
        }
        if(gameObject.GetComponent<AudioSource>())
        {
            sorse = GetComponent<AudioSource>();
        }
        DataBase.musik = PlayerPrefs.GetFloat("valueMusic");
        DataBase.fx = PlayerPrefs.GetFloat("valueFx");
        if (sliderFx && sliderMusic)
        {
            sliderFx.value = DataBase.fx;
            sliderMusic.value = DataBase.musik;
        }
    }
    public void Fx()
    {
        valueFx = sliderFx.value;
        PlayerPrefs.SetFloat("valueFx", valueFx);
        DataBase.musik = PlayerPrefs.GetFloat("valueMusic");
        DataBase.fx = PlayerPrefs.GetFloat("valueFx");
    }
    public void Music()
    {
        valueMusic = sliderMusic.value;
        PlayerPrefs.SetFloat("valueMusic", valueMusic);
        DataBase.musik = PlayerPrefs.GetFloat("valueMusic");
        DataBase.fx = PlayerPrefs.GetFloat("valueFx");

    }
    // Update is called once per frame
    void Update () {
        // Objects without an AudioSource still load and save settings but set no volume.
        if(sorse)
        {
            if(isMusic)
            {
                sorse.volume = DataBase.musik;
            }
            else
            {
                sorse.volume = DataBase.fx;
            }
        }
	}
}
