using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// класс что бы вывести хп на хп бар
/// </summary>
public class HpBarText : MonoBehaviour
{
    /// <summary>
    /// связь с текстом на сцене что бы его менять.
    /// </summary>
    public Text hp;

    // Use this for initialization
    /// <summary>
    /// Запуск всводил начилного кода.
    /// </summary>
    void Start()
    {

    }

    // Update is called once per frame
    /// <summary>
    /// постоянный цикл.
    /// </summary>
    void Update()
    {

        // Values are truncated to int, so 49.9 of 100 shows as "49 / 100".
        hp.text = ((int)GetComponent<Slider>().value).ToString() + " / " + ((int)GetComponent<Slider>().maxValue).ToString();
    }
}
