using UnityEngine;

public class Emenem_transform : MonoBehaviour {
    public float Higt;
    public float speed;
    Vector3 startPosition;
	// Use this for initialization
	void Start () {
        startPosition = transform.position;
        transform.position = new Vector3(transform.position.x, transform.position.y - Higt, transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
        // Eases up from Higt below back to the start point; a higher speed rises faster.
        transform.position = Vector3.Lerp(transform.position, startPosition, speed * Time.deltaTime);
	}
}
