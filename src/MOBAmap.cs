/*
 * Watches both castles and ends the match when either object is gone. It shows the win or lose
 * panel, points the camera at the fallen castle's cached position, and freezes time shortly after.
 */
using UnityEngine;

public class MOBAmap : MonoBehaviour
{
    public CameraMover cam;

    public GameObject winPanel;
    public GameObject loosePanel;

    public GameObject GamePanel;


    /// <summary>
    /// These positions are cached in Start so they are still known after a castle object has been
    /// destroyed and reads as null.
    /// </summary>
    private Vector3 gCastlePos;
    private Vector3 rCastlePos;
    public GameObject gCastle;
    public GameObject rCastle;

    public GameObject[] gTowerLine_1;
    public GameObject[] gTowerLine_2;
    public GameObject[] gTowerLine_3;
    public GameObject[] rTowerLine_1;
    public GameObject[] rTowerLine_2;
    public GameObject[] rTowerLine_3;


    /// <summary>
    /// Turns off the DestroitObject component on every tower in all six lane arrays.
    /// </summary>
    void DisableAll()
    {
        for (int i = 0; i < gTowerLine_1.Length; i++)
        {
            gTowerLine_1[i].GetComponent<DestroitObject>().enabled = false;
        }
        for (int i = 0; i < gTowerLine_2.Length; i++)
        {
            gTowerLine_2[i].GetComponent<DestroitObject>().enabled = false;
        }
        for (int i = 0; i < gTowerLine_3.Length; i++)
        {
            gTowerLine_3[i].GetComponent<DestroitObject>().enabled = false;
        }
        for (int i = 0; i < rTowerLine_1.Length; i++)
        {
            rTowerLine_1[i].GetComponent<DestroitObject>().enabled = false;
        }
        for (int i = 0; i < rTowerLine_2.Length; i++)
        {
            rTowerLine_2[i].GetComponent<DestroitObject>().enabled = false;
        }
        for (int i = 0; i < rTowerLine_3.Length; i++)
        {
            rTowerLine_3[i].GetComponent<DestroitObject>().enabled = false;
        }

    }
    /// <summary>
    /// Runs before the first Update, so the castle positions are cached before any end-of-match
    /// check.
    /// </summary>
    private void Start()
    {
        gCastlePos = gCastle.transform.position;
        rCastlePos = rCastle.transform.position;
    }
    void Update()
    {
        // This branch runs once when a castle falls; it then disables this component.
        if (!gCastle || !rCastle)
        {
            
            GamePanel.SetActive(false);
            // A surviving green castle means the red one fell, which counts as a win.
            if (gCastle)
            {
                winPanel.SetActive(true);
                // Win means the red castle fell, so the camera goes to its cached position rCastlePos.
                cam.mapTarget = Instantiate(new GameObject(), rCastlePos, transform.rotation) as GameObject;
                Debug.Log("win");
            }

            else
            {
                // Otherwise the green castle fell, so the camera target is placed at gCastlePos.
                loosePanel.SetActive(true);
                cam.mapTarget = Instantiate(new GameObject(), gCastlePos, transform.rotation) as GameObject;
                Debug.Log("loose");
            }
            // After 1.5 seconds of scaled time, stop sets the time scale to 0, which pauses
            // physics and scaled-time updates.
            Invoke("stop", 1.5f);
            enabled = false;
        }
    }
    void stop ()
    {
        Time.timeScale = 0;
    }
}
