using System;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The stand-in engine is one global scene: every test starts from a reset scene and reset game statics.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
        foreach (Type t in typeof(MApplication).Assembly.GetTypes())
        {
            if (t.IsGenericTypeDefinition) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (t.TypeInitializer == null) continue;
            // Runs the static constructor again (a plain Invoke is ignored once it has run).
            DynamicMethod cctor = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
            ILGenerator il = cctor.GetILGenerator();
            il.Emit(OpCodes.Call, t.TypeInitializer);
            il.Emit(OpCodes.Ret);
            ((Action)cctor.CreateDelegate(typeof(Action)))();
        }
    }

    // An inactive object with the given components, woken once the test activates it.
    protected static GameObject Off(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    // An object of the scene with the given components, as the scene file would hold it.
    protected static GameObject Make(string name, params Type[] components)
    {
        return new GameObject(name, components);
    }
}
