// Stand-in for Unity 5's Animator (parameter values only: no controller, clips or events),
// PlayerPrefs (kept in memory) and Debug (writes to the console).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Without a controller every parameter exists; bools and triggers are kept as 0 or 1.
        // Readonly, so Instantiate does not copy it: a copy starts with default values, as in Unity.
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        float Get(string name) { float v; return parameters.TryGetValue(name, out v) ? v : 0f; }

        public void SetBool(string name, bool value) { parameters[name] = value ? 1f : 0f; }
        public bool GetBool(string name) { return Get(name) != 0f; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return (int)Get(name); }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return Get(name); }
        // A trigger stays set (GetBool reads true) until it is reset.
        public void SetTrigger(string name) { parameters[name] = 1f; }
    }

    public static class PlayerPrefs
    {
        // Each value keeps its type: a Get of another type gives the default, as in Unity.
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        static void ResetState() { prefs.Clear(); }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static int GetInt(string key) { return Get(key, 0); }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static string GetString(string key) { return Get(key, ""); }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }
}
