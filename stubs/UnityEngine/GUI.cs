// Part of the stand-in for the Unity engine: the immediate-mode GUI (no screen: state only).
namespace UnityEngine
{
    public partial class GUIContent
    {
        public string text;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
    }

    public partial class TextEditor
    {
        public GUIContent content = new GUIContent();
        public void OnFocus() { }
        public void Copy() { GUIUtility.systemCopyBuffer = content.text; }
    }

    public static partial class GUIUtility
    {
        /// <summary>
        /// Not the system clipboard, unlike Unity.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = "";
    }

    public static partial class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static void Box(Rect position, string text) { }
        /// <summary>
        /// Always false here, unlike Unity on a click.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
    }

    public static partial class GUILayout
    {
        public static void Label(string text) { }
    }
}
