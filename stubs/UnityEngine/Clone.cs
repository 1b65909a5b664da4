// Stand-in for Unity 5's Instantiate: copies a hierarchy with its components and their serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>
        /// Fields are collected per class with DeclaredOnly because the loop in CopyFields walks
        /// the base types itself.
        /// </summary>
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (source == null)
            {
                // An Object that is neither a GameObject nor a Component is copied with
                // MemberwiseClone, so its reference-type fields, such as arrays and lists, are
                // shared with the original. Unity's Instantiate gives the copy its own serialized
                // data.
                Object copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<GameObject, bool>> made = new List<KeyValuePair<GameObject, bool>>();
            GameObject root = CopyObject(source, null, map, made);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = position ?? source.transform.position;
            root.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            foreach (KeyValuePair<GameObject, bool> pair in made) pair.Key.activeSelfFlag = pair.Value;
            foreach (KeyValuePair<GameObject, bool> pair in made)
                if (pair.Key.activeInHierarchy)
                    foreach (Component c in pair.Key.components.ToArray()) Lifecycle.Awaken(c);
            return map[original];
        }

        static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<GameObject, bool>> made)
        {
            GameObject go = new GameObject(source.name);
            go.activeSelfFlag = false;
            made.Add(new KeyValuePair<GameObject, bool>(go, source.activeSelfFlag));
            map[source] = go;
            go.tag = source.tag;
            go.layer = source.layer;
            if (source.transform.GetType() != typeof(Transform)) go.AddComponent(source.transform.GetType());
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(go);
                map[c] = copy;
            }
            foreach (Transform child in source.transform) CopyObject(child.gameObject, go.transform, map, made);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(Transform)) break;
                bool engineType = t.Assembly == engine;
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (!engineType && !Serializable(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, engineType, 0));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.Assembly == engine) return !typeof(Delegate).IsAssignableFrom(t);
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsInterface && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, bool engineType, int depth)
        {
            // A listener on a component inside the copied hierarchy calls the copy, as persistent listeners do.
            Delegate d = v as Delegate;
            if (d != null && d.Target is Object && map.ContainsKey((Object)d.Target) && d.GetInvocationList().Length == 1)
                return Delegate.CreateDelegate(d.GetType(), map[(Object)d.Target], d.Method);
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType) return v;
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            if (depth > 8) return null;
            Type t = v.GetType();
            if (t.IsArray)
            {
                Array a = (Array)v, copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, engineType, depth + 1), i);
                return copy;
            }
            if (v is IDictionary) return Activator.CreateInstance(t, v);
            if (v is IList)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) copy.Add(CopyValue(e, map, engineType, depth + 1));
                return copy;
            }
            if (t.Assembly != engine && !t.IsDefined(typeof(SerializableAttribute), false)) return engineType ? v : null;
            object obj = t.GetConstructor(Flags & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            // Every field of an engine type is copied here, even if it is readonly or private. So
            // listeners added to a UnityEvent with AddListener reach the copy, pointed at the
            // copied component when their target is inside the hierarchy. Unity's Instantiate
            // copies only persistent listeners.
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(Flags))
                {
                    if (f.IsLiteral) continue;
                    if (bt.Assembly == engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType)))
                        f.SetValue(obj, CopyValue(f.GetValue(v), map, engineType, depth + 1));
                }
            return obj;
        }
    }
}
