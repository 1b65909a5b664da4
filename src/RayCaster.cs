/*
 * Casts a ray into the scene each frame from every touch point, or from the mouse while the left
 * button is held and there are no touches, and reacts to the first collider hit according to its
 * tag. HP and EP pickups raise the player's health or energy, spawn the Boom effect where the
 * pickup was, and destroy it. Only touches also handle coins and towers. The player's Stats are
 * found once in Start, so the object tagged "player" must already exist then.
 */
using UnityEngine;

public class RayCaster : MonoBehaviour
{

    /// <summary>
    /// Shared by both input paths; each Physics.Raycast call overwrites it with the newest hit.
    /// </summary>
    RaycastHit hit;
    Vector3 lostpos;
    Stats Player;

    public GameObject Boom;
    // Use this for initialization
    void Start()
    {
        // If no object carries the "player" tag, FindWithTag returns null and this line throws.
        Player = GameObject.FindWithTag("player").GetComponent<Stats>();
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.touchCount > 0)
        {
            // Every touch in the frame is tested on its own, so two fingers can trigger two
            // different pickups in one frame.
            for (var i = 0; i < Input.touches.Length; i++)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.touches[i].position);
                if (Physics.Raycast(ray.origin, ray.direction, out hit))
                {
                    // An object has one tag, so at most one of these tag branches runs for a hit.
                    if (hit.transform.gameObject.tag.Equals("HP"))
                    {

                        Player.hp += .1f;
                        Instantiate(Boom, hit.collider.gameObject.transform.position, transform.rotation);
                        Destroy(hit.collider.gameObject);
                    }
                    if (hit.transform.gameObject.tag.Equals("EP"))
                    {

                        // A UI Slider clamps its value to its range, so energy added when the bar
                        // is full is lost.
                        Player.EnergyBAr.value += .5f;
                        Instantiate(Boom, hit.collider.gameObject.transform.position, transform.rotation);
                        Destroy(hit.collider.gameObject);
                    }


                    if (hit.transform.gameObject.tag.Equals("coin"))
                    {
                        Instantiate(Boom, hit.collider.gameObject.transform.position, transform.rotation);
                        // A coin goes through its own DestroyCoin instead of a plain Destroy call.
                        hit.collider.gameObject.GetComponent<StoryCoin>().DestroyCoin();
                    }


                    if (hit.transform.gameObject.tag.Equals("tower"))
                    {
                        // A tower is not destroyed and gets no Boom effect; it is only told to
                        // open.
                        hit.collider.gameObject.GetComponent<StaticTowerController>().opne();

                    }

                }
            }
        }
        // Holding the button fires every frame, so an item under the cursor is collected once and
        // then destroyed. A touch device also reports a touch as the button, so the mouse path
        // runs only without touches.
        if (Input.touchCount == 0 && Input.GetMouseButton(0))
        {

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray.origin, ray.direction, out hit))
            {
                if (hit.transform.gameObject.tag.Equals("HP"))
                {

                    Player.hp += .1f;
                    Instantiate(Boom, hit.collider.gameObject.transform.position, transform.rotation);
                    Destroy(hit.collider.gameObject);
                }
                if (hit.transform.gameObject.tag.Equals("EP"))
                {

                    Player.EnergyBAr.value += .5f;
                    Instantiate(Boom, hit.collider.gameObject.transform.position, transform.rotation);
                    Destroy(hit.collider.gameObject);
                }
            }

        }
    }
}
