/*
 * Shows a countdown in a UI Text, one step per second, then hides its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TextTimer : MonoBehaviour
{
    public Text text;

    public void Countdown(float time)
    {
        if (!text)
        {
            text = GetComponent<Text>();
        }

        gameObject.SetActive(true);
        StartCoroutine(StartCountdown(time));
    }

    IEnumerator StartCountdown(float time)
    {
        // The loop includes zero: a time of 3 shows 3, 2, 1, 0 over four seconds.
        while(time >= 0)
        {
            text.text = time.ToString();
            yield return new WaitForSeconds(1);
            time--;
        }
        gameObject.SetActive(false);
    }
}
