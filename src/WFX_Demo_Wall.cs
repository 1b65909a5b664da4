/*
 * When the collider is clicked, it spawns a particle from demo at the hit point, turned to face
 * along the surface normal.
 */
using UnityEngine;

public class WFX_Demo_Wall : MonoBehaviour {

    public WFX_Demo demo;

	void OnMouseDown () {
		RaycastHit hit = new RaycastHit();
		if (GetComponent<Collider>().Raycast (Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 9999)) {
			var go = demo.spawnParticle();
			go.transform.position = hit.point;
			go.transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);
		}
	}
}
