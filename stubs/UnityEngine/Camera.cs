// Stand-in for Unity 5's UnityEngine.Camera: renders nothing; finds the main camera and turns
// screen points into world rays from its pose, projection and the screen size.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float near = 0.3f; // Unity's default near clip plane, where screen rays start

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float far { get; set; } = 1000f;
        public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

        // The first enabled camera tagged MainCamera in the scene.
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        // Only set while Unity renders; here the main camera, else the last enabled one.
        public static Camera current
        {
            get
            {
                Camera m = main, last = null;
                if (m != null) return m;
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled) last = c;
                return last;
            }
        }

        // The ray through a pixel (z ignored), starting on the near plane.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = Screen.width > 0 ? 2f * position.x / Screen.width - 1f : 0f;
            float y = Screen.height > 0 ? 2f * position.y / Screen.height - 1f : 0f;
            Quaternion rot = transform.rotation;
            Vector3 pos = transform.position;
            if (orthographic)
            {
                Vector3 offset = new Vector3(x * orthographicSize * aspect, y * orthographicSize, near);
                return new Ray(pos + rot * offset, rot * new Vector3(0f, 0f, 1f));
            }
            float tan = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
            Vector3 dir = new Vector3(x * tan * aspect, y * tan, 1f);
            return new Ray(pos + rot * (dir * near), (rot * dir).normalized);
        }
    }
}
