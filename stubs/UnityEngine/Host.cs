// The host's side of the Unity stand-in (not Unity API): what the engine itself does around the scripts.
// The example and the tests use it to run frames, reset the scene, hold prefabs, set input and the
// screen, name the levels and build a level's objects when it loads.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 0.02f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        internal static readonly List<string> levels = new List<string>();

        // Builds the objects of the level with the given name when Application.LoadLevel loads it.
        public static Action<string> BuildLevel;
        public static bool QuitRequested { get { return Application.quitRequested; } }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static GameObject[] SceneObjects()
        {
            return objects.FindAll(go => !go.destroyed && !go.prefab).ToArray();
        }

        // Sends a message to every active object in the scene, as Unity does for network events.
        internal static void Broadcast(string message, object arg)
        {
            foreach (GameObject go in SceneObjects()) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        // Forgets every object and restores each stand-in's static state (every static ResetState method).
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            doomed.Clear();
            levels.Clear();
            BuildLevel = null;
            foreach (Type t in typeof(Host).Assembly.GetTypes())
            {
                MethodInfo m = t.GetMethod("ResetState", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m != null && !t.IsGenericTypeDefinition) m.Invoke(null, null);
            }
        }

        // Names the levels of the build by index; the running level is the one at Application.loadedLevel (0 at start).
        public static void SetLevels(params string[] names)
        {
            levels.Clear();
            levels.AddRange(names);
            Application.loadedLevelName = levels[Application.loadedLevel];
        }

        // Keeps an object out of the scene as a prefab: not updated, not found; Instantiate gives live copies.
        public static GameObject Prefab(string name) { GameObject go = new GameObject(name); MarkPrefab(go); return go; }
        public static GameObject Prefab(GameObject go) { MarkPrefab(go.transform.root.gameObject); return go; }
        internal static void MarkPrefab(GameObject go)
        {
            go.prefab = true;
            foreach (Transform child in go.transform) MarkPrefab(child.gameObject);
        }

        public static void SetMouse(Vector3 position) { Input.mousePosition = position; }
        public static void SetMouseButton(int button, bool down)
        {
            if (down && Input.buttons.Add(button)) Input.buttonsDown.Add(button);
            if (!down && Input.buttons.Remove(button)) Input.buttonsUp.Add(button);
        }
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && Input.keys.Add(key)) Input.keysDown.Add(key);
            if (!down && Input.keys.Remove(key)) Input.keysUp.Add(key);
        }
        public static void SetTouches(params Touch[] touches) { Input.touchList = touches; }
        public static void SetScreen(int width, int height, float dpi) { Screen.width = width; Screen.height = height; Screen.dpi = dpi; }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
        public static void Run(float seconds) { Frames((int)Math.Ceiling(seconds / Step - 1e-4)); }

        // One frame: Start where due, FixedUpdate, Update, due Invokes and coroutines, LateUpdate,
        // then the frame's Destroy calls and level load.
        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += Step;
            List<Component> live = new List<Component>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy) live.AddRange(go.components);
            foreach (Component c in live) Lifecycle.StartIfNeeded(c);
            if (Time.timeScale > 0f) Each(live, "FixedUpdate");
            Each(live, "Update");
            foreach (Component c in live)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                mb.RunInvokes();
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) mb.RunCoroutines();
            }
            Each(live, "LateUpdate");
            EndFrame();
        }

        static void Each(List<Component> live, string name)
        {
            foreach (Component c in live)
            {
                if (!Lifecycle.Runs(c)) continue;
                Lifecycle.StartIfNeeded(c);
                Lifecycle.Call(c, name);
            }
        }

        static void EndFrame()
        {
            foreach (KeyValuePair<Object, float> d in doomed.ToArray())
                if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
            if (Application.pendingLevel >= 0)
            {
                int index = Application.pendingLevel;
                Application.pendingLevel = -1;
                foreach (GameObject go in SceneObjects())
                    if (go.transform.parent == null && !go.keep) DestroyNow(go);
                Application.loadedLevel = index;
                Application.loadedLevelName = levels[index];
                if (BuildLevel != null) BuildLevel(levels[index]);
            }
            Input.buttonsDown.Clear(); Input.buttonsUp.Clear();
            Input.keysDown.Clear(); Input.keysUp.Clear();
        }

        internal static void ScheduleDestroy(Object obj, float at) { doomed.Add(new KeyValuePair<Object, float>(obj, at)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                go.destroyed = true;
                go.transform.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp == null || comp is Transform) { obj.destroyed = comp == null; return; }
            if (Lifecycle.Runs(comp)) Lifecycle.Call(comp, "OnDisable");
            if (comp.awoken) Lifecycle.Call(comp, "OnDestroy");
            comp.destroyed = true;
            comp.gameObject.components.Remove(comp);
            MonoBehaviour mb = comp as MonoBehaviour;
            if (mb != null) mb.StopAllCoroutines();
        }
    }
}
