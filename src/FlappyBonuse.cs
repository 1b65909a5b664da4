/*
 * Moves this object along +x at a slowly growing speed while the run is not over and time is not
 * paused. It also holds the player's vertical speed near ±8 and gives UI buttons a jump impulse
 * and a story loader.
 */
using UnityEngine;

public class FlappyBonuse : MonoBehaviour
{

    public GameObject player;
    private float speed = 0.1f;

    public bool dai;

    // Use this for initialization
    void Start()
    {

    }

    public void jumo()
    {
        player.GetComponent<Rigidbody>().AddForce(Vector3.up * 400);
    }
    public void Next()
    {
        Arcade arcade = new Arcade();
        arcade.LoadStory();
    }

    // Update is called once per frame
    void Update()
    {

        // With t = deltaTime * 0.00001, speed creeps toward 100 only very slowly.
        speed = Mathf.Lerp(speed, 100, Time.deltaTime * 0.00001f);  

        if (!dai && Time.timeScale > 0)
        {
            // The far target only fixes the direction; each frame's step is deltaTime plus the
            // unscaled speed.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x + 1000000000 , transform.position.y, transform.position.z), Time.deltaTime + speed);
        }

        // Vertical speed beyond ±8 is eased back by 1 per frame instead of being cut off.
        if (player.GetComponent<Rigidbody>().velocity.y > 8)
        {
            player.GetComponent<Rigidbody>().velocity -= new Vector3(0f, 1f, 0f);
        }


        if (player.GetComponent<Rigidbody>().velocity.y < -8)
        {
            player.GetComponent<Rigidbody>().velocity += new Vector3(0f, 1f, 0f);
        }
    }
}
