// Stand-in for the engine members that only the game's framework uses (the listener's master volume, a material's main colour).
namespace UnityEngine
{
    public sealed partial class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public partial class Material : Object
    {
        public Color color { get { object v; return props.TryGetValue("_Color", out v) ? (Color)v : Color.white; } set { props["_Color"] = value; } }
    }
}
