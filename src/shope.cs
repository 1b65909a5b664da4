using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's money, saved as the PlayerPrefs int "many", so a shope made with new works too.
/// </summary>
public class shope : MonoBehaviour
{
    public Text manyText;

    void Start()
    {
        if (manyText) ShowMany();
    }

    public void AddMany(int count)
    {
        PlayerPrefs.SetInt("many", PlayerPrefs.GetInt("many") + count);
        PlayerPrefs.Save();
    }

    public int getMany()
    {
        return PlayerPrefs.GetInt("many");
    }

    public void ShowMany()
    {
        manyText.text = getMany().ToString();
    }
}
