using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;

/// <summary>
/// Orbits its start point on an ellipse steered by the horizontal axis.
/// </summary>
public class SphereMove : MonoBehaviour
{
    public bool RotateUp { get; set; }
    public bool RotateRight { get; set; }

	// Use this for initialization
    public SphereMove()
    {
        this.RotateUp = false;
        this.RotateRight = false;
    }

    void Start()
    {
        Debug.Log("Curr level = " + MApplication.CurrentLevel);
        // The orbit centre is fixed at the start position.
        _center = this.transform.position;
    }

    private Vector3 _center;
    private float _angle = 0;
    private float _a = 5f;
    private float _b = 3f;
    private float _smooth = 1f;

    void FixedUpdate()
    {
        float h = CrossPlatformInputManager.GetAxis("Horizontal");
        // Moves by 0.5 * h per physics step; with h at 0 the angle holds, so the object rests
        // where it is on the ellipse.
        _angle += 0.5f * h;
        var newPos = _center
            + _a * Vector3.left * Mathf.Sin(_angle)
            + _b * Vector3.forward * Mathf.Cos(_angle);


        // Lerping by deltaTime eases toward the target instead of snapping.
        this.transform.position = Vector3.Lerp(this.transform.position, newPos, Time.deltaTime * _smooth);

        transform.rotation = Quaternion.Lerp(transform.rotation, transform.rotation *
            Quaternion.Euler(RotateUp ? _angle : 0, RotateRight ? _angle : 0, 0),
            Time.deltaTime * _smooth);

		
    }
}
