/*
 * Shows the chosen wave number and steps it up or down between 1 and the stored "wavecount",
 * writing each change back to DataBase.wave.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectWaveController : MonoBehaviour
{
    public int wave;
    // Use this for initialization
    void Start()
    {
        wave = DataBase.wave;
        GetComponent<Text>().text = wave.ToString();
    }
    public void UPwave ()
    {
        // The wave can only rise while it is below the saved count, so with a wavecount of 5 the
        // highest wave is 5.
        if(PlayerPrefs.GetInt("wavecount")>wave)
        {
            wave += 1;
            GetComponent<Text>().text = wave.ToString();
            DataBase.wave = wave;
        }

    }
    public void DownWave()
    {
        if (wave > 1)
        {
            wave -= 1;
            GetComponent<Text>().text = wave.ToString();
            DataBase.wave = wave;
        }

    }
    // Update is called once per frame
    void Update()
    {

    }
}
