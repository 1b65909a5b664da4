using UnityEngine;
/// <summary>
/// Класс выключения обьекта при входе в тригер.
/// </summary>
public class DisabledTriggerStory : MonoBehaviour
{
    /// <summary>
    /// список и контейнер обектов.
    /// </summary>
    public GameObject[] dis;
    // Use this for initialization
    /// <summary>
    /// В начале вссех обектов выключаем.
    /// </summary>
    void Start()
    {
        // The objects start hidden and are shown only while a "dis" collider is inside this
        // trigger.
        for (int i = 0; i < dis.Length; i++)
        {
            dis[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag.Equals("dis"))
        {
            for (int i = 0; i < dis.Length; i++)
            {
                dis[i].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Two "dis" colliders overlapping the trigger hide the objects when the first one leaves, even
    /// though the other is still inside.
    /// </summary>
    private void OnTriggerExit(Collider col)
    {
        if (col.tag.Equals("dis"))
        {
            for (int i = 0; i < dis.Length; i++)
            {
                dis[i].SetActive(false);
            }
        }
    }
}
