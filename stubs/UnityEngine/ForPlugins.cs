// Stand-in for the engine members that only the plug-in stand-ins use (NGUI's label font, RealTime's clock).
namespace UnityEngine
{
    public partial class Font : Object
    {
    }

    public static partial class Time
    {
        public static float unscaledDeltaTime
        {
            get { return 1f / (Application.targetFrameRate <= 0 ? 30 : Application.targetFrameRate); }
        }
    }
}
