// Part of the stand-in for the Unity engine: input devices (none here: nothing is ever pressed), gizmos and the handset.
namespace UnityEngine
{
    public enum KeyCode { None = 0, Space = 32, B = 98, I = 105, J, K, M = 109, N, O, U = 117, UpArrow = 273, DownArrow }

    public static partial class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static float GetAxis(string name) { return 0f; }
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
