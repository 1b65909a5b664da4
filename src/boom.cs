/*
 * Blows up once when a body tagged "Player" or "emenem" hits it: it pushes itself away, spawns
 * Explos, and is removed 0.6 seconds later.
 */
using UnityEngine;

public class boom : MonoBehaviour
{
    public GameObject Explos;
    bool blown;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    void OnCollisionEnter(Collision col)
    {
        if (!blown && (col.gameObject.tag.Equals("Player")|| col.gameObject.tag.Equals("emenem")))
        {
            // Set first, so further contacts during the delay do nothing.
            blown = true;
            Destroy(gameObject, 0.6f);
            // The centre sits 0.1 lower on each axis, so the push points toward +x, +y, +z.
            GetComponent<Rigidbody>().AddExplosionForce(500, new Vector3(transform.position.x - 0.1f, transform.position.y - 0.1f, transform.position.z - 0.1f), 2f);
            Instantiate(Explos, transform.position, transform.rotation);
        }

    }   
}
