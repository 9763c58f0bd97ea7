// Stand-in for Unity's Input (not the engine): axes, buttons and keys that the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Reads what the host presses; a Down is true in the first frame held only.
    /// </summary>
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<object> held = new HashSet<object>();
        private static readonly HashSet<object> heldLastFrame = new HashSet<object>();
        private static readonly HashSet<object> down = new HashSet<object>();

        public static float GetAxis(string axisName)
        {
            axes.TryGetValue(axisName, out float value);
            return System.Math.Clamp(value + (held.Contains(axisName) ? 1 : 0), -1f, 1f);
        }

        public static bool GetButton(string buttonName) => held.Contains(buttonName);

        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(held);
            down.ExceptWith(heldLastFrame);
            heldLastFrame.Clear();
            heldLastFrame.UnionWith(held);
        }

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            heldLastFrame.Clear();
            down.Clear();
        }
    }
}
