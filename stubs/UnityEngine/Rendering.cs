// Stand-in for Unity 5's rendering types (Renderer, Material, textures, sprites, lines, lights,
// particles, meshes, render settings, gizmos): data only, draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Materials keep their properties in a dictionary keyed by name, and Renderer copies its
    /// materials into its own instances the first time material or materials is read. The texture,
    /// sprite and particle types keep only the state that this code reads back.
    /// </summary>
    public sealed class Shader : Object
    {
        // There is no shader library here: any name gives a shader of that name.
        public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties;
        readonly Shader shader;
        internal Renderer owner; // the renderer this material was instanced for by Renderer.material

        public Material(Shader shader) { this.shader = shader; name = ""; properties = new Dictionary<string, object>(); }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            properties = new Dictionary<string, object>(source.properties);
        }

        T Get<T>(string key) { object v; return properties.TryGetValue(key, out v) && v is T ? (T)v : default(T); }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetColor(string name, Color value) { properties[name] = value; }
        public Color GetColor(string name) { return Get<Color>(name); }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetVector(string name, Vector4 value) { properties[name] = value; }
        public Vector4 GetVector(string name) { return Get<Vector4>(name); }
        public void SetTexture(string name, Texture value) { properties[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name); }
    }

    public class Texture : Object
    {
        protected Texture() { }
    }

    public sealed class Texture2D : Texture
    {
        /// <summary>
        /// The width and height are dropped here, whereas a Unity texture keeps them as its width
        /// and height.
        /// </summary>
        public Texture2D(int width, int height) { name = ""; }
    }

    public sealed class WebCamTexture : Texture
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot is ignored here, whereas a Unity sprite keeps it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.name = "";
            s.texture = texture;
            s.rect = rect;
            return s;
        }
    }

    public class Renderer : Component
    {
        Material[] list = new Material[0];

        public bool enabled { get; set; } = true;

        // As in Unity, reading material(s) first gives this renderer its own copies, so changing
        // them leaves the assigned (shared) materials alone.
        public Material material
        {
            get { Own(); return list.Length > 0 ? list[0] : null; }
            set { if (list.Length == 0) list = new Material[1]; list[0] = value; }
        }
        public Material[] materials
        {
            get { Own(); return (Material[])list.Clone(); }
            set { list = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        void Own()
        {
            for (int i = 0; i < list.Length; i++)
                if (list[i] != null && list[i].owner != this)
                {
                    Material m = new Material(list[i]);
                    m.name = list[i].name + " (Instance)";
                    m.owner = this;
                    list[i] = m;
                }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 1f) };
        float startWidth = 1f, endWidth = 1f;

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class Light : Behaviour { }

    public class ParticleSystem : Component
    {
        float elapsed;

        public float duration { get; private set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only this system starts or stops here, whereas Unity's Play and Stop act on child
        /// systems by default.
        /// </summary>
        public void Play() { isPlaying = true; elapsed = 0f; }
        public void Stop() { isPlaying = false; }

        // Alive while playing: a looping system until stopped, another for its duration.
        public bool IsAlive(bool withChildren = true)
        {
            // This turns false as soon as the system stops, whereas in Unity it stays true while
            // particles already emitted are still alive.
            if (isPlaying) return true;
            if (withChildren)
                foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
                    if (p != this && p.IsAlive(false)) return true;
            return false;
        }

        void OnEnable() { if (playOnAwake) Play(); }
        void OnDisable() { Stop(); }

        void Update()
        {
            if (!isPlaying) return;
            elapsed += Time.deltaTime;
            if (!loop && elapsed >= duration) Stop();
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public Mesh mesh { get; set; }
    }

    public sealed class Mesh : Object
    {
        Vector3[] points = new Vector3[0];

        // Like Unity, vertices are copied in and out.
        public Vector3[] vertices
        {
            get { return (Vector3[])points.Clone(); }
            set { points = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        static void ResetState() { fog = false; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        static void ResetState() { color = Color.white; }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
