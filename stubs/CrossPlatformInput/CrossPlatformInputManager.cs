// Stand-in for Unity Sample Assets' CrossPlatformInputManager (outside code): named virtual axes in memory.
using System.Collections.Generic;

namespace UnitySampleAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

        static void ResetState() { axes.Clear(); }

        // The registered axis's value; 0 when no axis has that name.
        public static float GetAxis(string name)
        {
            VirtualAxis axis;
            return axes.TryGetValue(name, out axis) ? axis.GetValue : 0f;
        }

        public class VirtualAxis
        {
            public string name { get; private set; }
            public bool matchWithInputManager { get; private set; }
            float value;

            // Registers the axis under its name (a later axis of the same name takes its place).
            public VirtualAxis(string name, bool matchToInputSettings)
            {
                this.name = name;
                matchWithInputManager = matchToInputSettings;
                axes[name] = this;
            }

            public void Update(float value) { this.value = value; }

            public float GetValue { get { return value; } }

            public void Remove() { axes.Remove(name); }
        }
    }
}
