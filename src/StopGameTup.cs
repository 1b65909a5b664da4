using UnityEngine;

public class StopGameTup : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Freezes the whole game until Tap; FlappyBonuse also stops moving while timeScale is 0.
        Time.timeScale = 0f;
    }

    public void Tap()
    {
        Time.timeScale = 1f;
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
