/*
 * Makes the particle mesh face the camera. It keeps the original vertices and, before each render,
 * rotates them to the camera's orientation and then cancels the object's own rotation.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystemRenderer))]
public class WFX_ParticleMeshBillboard : MonoBehaviour {

	Mesh mesh;
	Vector3[] vertices;
	Vector3[] rvertices;

	void Awake () {
		// The copied mesh belongs to this renderer alone, so rewriting its vertices leaves the
		// shared mesh asset unchanged.
		mesh = (Mesh)Instantiate(GetComponent<ParticleSystemRenderer>().mesh);
		GetComponent<ParticleSystemRenderer>().mesh = mesh;

		vertices = new Vector3[mesh.vertices.Length];
		for (int n=0; n<vertices.Length; n++) {
			vertices[n] = mesh.vertices[n];
		}
		rvertices = new Vector3[vertices.Length];
	}
	
	void OnWillRenderObject() {
		if (mesh == null || Camera.current == null) return;
		
		Quaternion rot = Quaternion.LookRotation(Camera.current.transform.forward, Camera.current.transform.up);
		Quaternion irot = Quaternion.Inverse(transform.rotation);

		for (int n=0; n<rvertices.Length; n++) {
			rvertices[n] = rot * vertices[n];
			rvertices[n] = irot * rvertices[n];
		}

		mesh.vertices = rvertices;
	}
}
