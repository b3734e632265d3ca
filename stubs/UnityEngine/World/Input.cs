// Stand-in for the engine: keyboard keys, named buttons and axes, fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27, H = 104, K = 107, L = 108, U = 117,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260,
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>(), downKeys = new HashSet<KeyCode>();
        private static readonly HashSet<string> heldButtons = new HashSet<string>(), downButtons = new HashSet<string>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => heldKeys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => downKeys.Contains(key);
        public static bool GetButtonDown(string buttonName) => downButtons.Contains(buttonName);
        /// <summary>
        /// The host's value comes back with no sensitivity or gravity smoothing, so GetAxisRaw
        /// equals GetAxis. An unknown axis or button name gives 0 or false here, whereas Unity
        /// throws an ArgumentException.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        // Host side: a press is "down" until the end of the frame it happens in, and held until released.
        public static void PressKey(KeyCode key) { if (heldKeys.Add(key)) downKeys.Add(key); }
        public static void ReleaseKey(KeyCode key) => heldKeys.Remove(key);
        public static void PressButton(string buttonName) { if (heldButtons.Add(buttonName)) downButtons.Add(buttonName); }
        public static void ReleaseButton(string buttonName) => heldButtons.Remove(buttonName);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame()
        {
            downKeys.Clear();
            downButtons.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            heldKeys.Clear();
            heldButtons.Clear();
            axes.Clear();
        }
    }
}
