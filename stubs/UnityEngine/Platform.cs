// Part of the stand-in for the Unity engine: time, application, log, screen and device.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [Flags]
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public static partial class Time
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static float mScale = 1f;
        public static float time { get { return (float)Host.time; } }
        /// <summary>
        /// This is a fixed step: timeScale divided by targetFrameRate, or by 30 when no rate is set
        /// (scale 1 gives 1/30 s). Unity instead measures the real length of the last frame.
        /// </summary>
        public static float deltaTime { get { return mScale / (Application.targetFrameRate <= 0 ? 30 : Application.targetFrameRate); } }
        public static int frameCount { get { return Host.frameCount; } }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        public static float timeScale { get { return mScale; } set { mScale = value; } }
    }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        private static LogCallback legacyLog;

        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsEditor;
        public static string dataPath { get; internal set; } = Path.GetFullPath("Assets").Replace('\\', '/');
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "unity-persistent").Replace('\\', '/');
        /// <summary>
        /// This is always true in this stub, whereas Unity gives false in the editor outside play
        /// mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string version { get; set; } = "1.0";

        /// <summary>
        /// This only logs the address, whereas Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        public static void Quit()
        {
            Debug.Log("Quit");
            Host.QuitRequested = true;
        }

        public static void RegisterLogCallback(LogCallback handler) { legacyLog = handler; }

        internal static void Log(string message, string stack, LogType type)
        {
            if (legacyLog != null) legacyLog(message, stack, type);
        }
    }

    public static partial class Debug
    {
        private static void Write(string tag, object message, LogType type, string stack = "")
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine("[" + tag + "] " + text.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ') + (stack.Length > 0 ? "\n" + stack : ""));
            Application.Log(text, stack, type);
        }

        public static void Log(object message) { Write("Log", message, LogType.Log); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write("Warning", message, LogType.Warning); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write("Error", message, LogType.Error); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Write("Exception", exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace ?? ""); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
    }

    public static partial class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static partial class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static partial class SystemInfo
    {
        /// <summary>
        /// These are fixed values, the same on every machine, whereas Unity reports the real device
        /// and system.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef"; } }
        public static string operatingSystem { get { return "Linux"; } }
        public static string deviceModel { get { return "PC"; } }
        public static bool supportsImageEffects { get { return false; } }
    }

    public partial class AndroidJavaObject : IDisposable
    {
        private readonly string className;
        /// <summary>
        /// The constructor arguments are ignored here, whereas Unity passes them to the Java
        /// constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string methodName, params object[] args) { JavaLayer.Call(className, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Cast<T>(JavaLayer.Call(className, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { JavaLayer.Call(className, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Cast<T>(JavaLayer.Call(className, methodName, args)); }
        /// <summary>
        /// This always returns default(T), whereas Unity reads the Java field.
        /// </summary>
        public T Get<T>(string fieldName) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Dispose() { }
        private static T Cast<T>(object value) { return value is T ? (T)value : default(T); }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
