// Part of the stand-in for the Unity engine: input devices (the keys and taps that the host feeds in), gizmos and the handset.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Space = 32, B = 98, I = 105, J, K, M = 109, N, O, U = 117, UpArrow = 273, DownArrow, RightArrow, LeftArrow }

    // A key is held from its press to its release; a tap presses the one button for a frame and lets it go the next.
    public static partial class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        private static bool buttonHeld, buttonDown, buttonUp;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        public static bool GetMouseButton(int button) { return button == 0 && buttonHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }

        // The keyboard's axes, unsmoothed: the arrow keys give -1, 0 or 1.
        public static float GetAxis(string name)
        {
            KeyCode minus = name == "Horizontal" ? KeyCode.LeftArrow : KeyCode.DownArrow, plus = name == "Horizontal" ? KeyCode.RightArrow : KeyCode.UpArrow;
            return name != "Horizontal" && name != "Vertical" ? 0f : (held.Contains(plus) ? 1f : 0f) - (held.Contains(minus) ? 1f : 0f);
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key)) pressed.Add(key);
            else if (!down) held.Remove(key);
        }

        public static void Tap(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0f);
            buttonHeld = buttonDown = true;
        }

        internal static void EndFrame()
        {
            pressed.Clear();
            buttonUp = buttonHeld;
            buttonHeld = buttonDown = false;
        }
    }

    public static partial class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static partial class Handheld
    {
        public static void Vibrate() { }
    }
}
