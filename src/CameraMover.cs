/*
 * Keeps the camera above the player and offset back along x, and eases toward mapTarget instead
 * whenever one is set.
 */
using UnityEngine;

public class CameraMover : MonoBehaviour
{
    public GameObject player;

    public GameObject mapTarget;

    public float higth;

    private bool started;

    private bool mov_x;

    private float y;
    private float x;

    void Start()
    {
        y = player.transform.position.y + 15;
        x = player.transform.position.x - 10;
        transform.position = new Vector3(x, y, player.transform.position.z);
    }

    void Update()
    {
        if(mapTarget)
        {
            // The factor is 10 times deltaTime, so at 60 fps about a sixth of the remaining gap
            // closes each frame.
            transform.position = Vector3.Lerp(transform.position, new Vector3(mapTarget.transform.position.x - (higth * 0.65f), mapTarget.transform.position.y + higth, mapTarget.transform.position.z), 10 * Time.deltaTime);
        }
        else if (!player.GetComponent<Character_Stat>().death)
        {
            // Snaps to the player with no smoothing, and the camera stays put once the player's
            // Character_Stat reports death.
            transform.position = new Vector3(player.transform.position.x - (higth * 0.65f), player.transform.position.y + higth, player.transform.position.z);
        }
    }
}
