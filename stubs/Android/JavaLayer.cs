// Stand-in for the phone's Java layer of an Android build: the game's activity, the channel SDKs' Java classes and
// Android's utilities, compiled into the engine stand-in's assembly and reached by class name from AndroidJavaClass and
// AndroidJavaObject. As on a phone, a Java class answers the game later, through UnitySendMessage to a method of a named
// GameObject, delivered on the next frame. The package's channel (SDK type) and the account that the player signs in
// with are settings (the Player's --sdk and --account); a purchase is always answered unpaid; every call is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class JavaLayer
    {
        /// <summary>The package's channel, which the activity tells the game; the package without a channel SDK by default.</summary>
        public static string SDKType = "900000";
        /// <summary>The account that the player signs in with on the channel's sign-in screen.</summary>
        public static string Account = string.Empty;

        /// <summary>The GameObject to which the Java side sends (the first scene's, which holds AppStart and the SDK manager).</summary>
        private const string Receiver = "AppStart";
        private const string Activity = "com.syribex.game.GameActivity";
        private const string Sdk = "com.syribex.game.sdks.GameSDKManager";
        // The channels whose sign-in answers a JSON object, and those that answer the user id alone; the others answer userId_token.
        private static readonly string[] JsonLogin = { "000028", "020001", "020002", "020003", "020004", "020005", "020006", "020007", "020008", "020009", "002002", "002004", "002005", "002006", "002007", "002008", "000601", "000602", "000603", "290601" };
        private static readonly string[] IdLogin = { "000011", "000015", "000019", "000026", "000034", "010002" };
        internal static List<string[]> pending = new List<string[]>();

        /// <summary>A static method of a Java class; answers what the method returns.</summary>
        internal static object Call(string className, string method, object[] args)
        {
            Console.Out.WriteLine("java " + className + "." + method + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => "" + a)) + ")");
            Console.Out.Flush();
            if (className == Activity && method == "getSDKType")
            {
                UnitySendMessage(Receiver, "SetSDKType", SDKType);
            }
            else if (className == Activity && method == "getInstalledPackages")
            {
                return string.Empty;
            }
            else if (className == Sdk && method == "init")
            {
                UnitySendMessage(Receiver, "AnySDKCallBack", "1_0");
            }
            else if (className == Sdk && method == "login")
            {
                string token = Guid.NewGuid().ToString("N");
                string reply = Array.IndexOf(JsonLogin, SDKType) >= 0 ? "{\"loginUserId\":\"" + Account + "\",\"loginAuthToken\":\"" + token + "\"}"
                    : Array.IndexOf(IdLogin, SDKType) >= 0 ? Account : Account + "_" + token;
                UnitySendMessage(Receiver, "AnySDKCallBack", "2_" + reply);
            }
            else if (className == Sdk && method == "pay")
            {
                UnitySendMessage(Receiver, "AnySDKCallBack", "3_{\"retCode\":\"-1\",\"saveNum\":\"0\",\"accessToken\":\"\",\"billNo\":\"\"}");
            }
            return null;
        }

        /// <summary>Java's UnityPlayer.UnitySendMessage: the message reaches the GameObject on the next frame.</summary>
        public static void UnitySendMessage(string gameObject, string method, string message)
        {
            lock (pending) pending.Add(new string[] { gameObject, method, message });
        }

        /// <summary>At the start of a frame, hands the messages sent before it to their GameObjects.</summary>
        internal static void Deliver()
        {
            List<string[]> due;
            lock (pending)
            {
                due = pending;
                pending = new List<string[]>();
            }
            foreach (string[] m in due)
            {
                GameObject target = GameObject.Find("/" + m[0]);
                if (target == null) Debug.LogError("UnitySendMessage: no GameObject " + m[0]);
                else Host.SendMessage(target, m[1], m[2]);
            }
        }
    }
}
