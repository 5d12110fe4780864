using System;
using System.IO;
using System.Text;
using System.Threading;
using Assets.Plugins.SDKManager;
using com.game;
using com.game.module.PaySelect;
using com.game.module.test;
using com.game.start;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>The channel SDK bridges on Android (J2): sign-in through the channel's SDK, and pay, which is always unpaid.</summary>
public class SdkTests
{
    private static string Hex(string text)
    {
        return Convert.ToHexString(Encoding.UTF8.GetBytes(text)).ToLowerInvariant();
    }

    /// <summary>Each channel's manager (plain, traditional Chinese, English with its own sign-in window) signs in with the phone's account.</summary>
    [Theory]
    [InlineData("000014", "", "java com.syribex.game.sdks.GameSDKManager.login()")]
    [InlineData("000601", "", "platform role")]
    [InlineData("001003", "wait 0.5\nclick EngLoginView(Clone)/login/btn_login\nclick EngLoginView(Clone)/login/btn_facebookLogin\n", "java com.syribex.game.Utils.showTip(username is empty)")]
    public void OnAPhoneTheChannelsSignInReachesTheCityWithTheSdksAccount(string sdkType, string signIn, string shown)
    {
        string server;
        string output = Game.PlayFromLogin("click " + Game.Login + "/btn_login\n" + signIn.Replace("click ", "click AppStart/uiroot(Clone)/viewtree/") + "wait 2.5\ndump",
            out server, File.ReadAllText(Path.Combine(Game.Root, "stubs", "GameServer", "example.scenario")), "--platform Android --sdk " + sdkType + " --account phone1");
        Assert.Contains("GET /android/update_" + sdkType + ".xml", server);
        Assert.Contains(shown, output);
        Assert.Contains("recv 1_1 0006" + Hex("phone1"), server);
        Assert.Contains(Hex(sdkType), server);
        Assert.Contains("MainView(Clone)/TopLeft/juese/lv | 35", output);
        Assert.DoesNotContain("EngLoginView(Clone)", output.Substring(output.LastIndexOf("AppStart/uiroot(Clone)\n")));
    }

    [Fact]
    public void APurchaseChosenOnThePaySelectViewEndsUnpaid()
    {
        JsonData answer = null;
        lock (Game.InProcess)
        {
            int runMode = AppStart.RunMode;
            string sdkType = AppStart.SDKType;
            SDKManager sdk = Main.MySDKManager, instance = SDKManager.instance;
            Game.NewScene();
            Host.Init(Path.Combine(Game.Root, "Assets"), Game.NewFolder(), RuntimePlatform.Android);
            try
            {
                AppStart.RunMode = 1;
                AppStart.SDKType = SDKChannelConstants.SDK_OFFICIAL_ENGLISH;
                EngAndroidSDKManager manager = new GameObject("AppStart").AddComponent<EngAndroidSDKManager>();
                SDKManager.instance = Main.MySDKManager = manager;
                // PayView is internal to the game's assembly: reached as the Mall's pay page reaches it.
                Type payView = typeof(PaySelectView).Assembly.GetType("com.game.module.Mall.PayView");
                object pay = typeof(Singleton<>).MakeGenericType(payView).GetProperty("Instance").GetValue(null);
                payView.GetMethod("GoToPay").Invoke(pay, new object[] { 10, 10, "100", "gold", false });
                PaySelectView view = Singleton<PaySelectView>.Instance;
                for (int i = 0; i < 300 && view.gameObject == null; i++)
                {
                    Host.Frame();
                    Thread.Sleep(5);
                }
                view.gameObject.transform.Find("GooglePayBtn").gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                Assert.Equal("google", payView.GetField("PayChannel").GetValue(pay));
                SDK_PayCallback game = manager.payCallback;
                manager.payCallback = data => { answer = data; game(data); };
                Host.Frame();
            }
            finally
            {
                AppStart.RunMode = runMode;
                AppStart.SDKType = sdkType;
                Main.MySDKManager = sdk;
                SDKManager.instance = instance;
            }
        }
        Assert.Equal("-1", answer["retCode"].ToString());
        Assert.Equal("0", answer["saveNum"].ToString());
    }

    [Theory]
    [InlineData("000014", "2_123_ab_cd", "123", "ab_cd")]
    [InlineData("000011", "2_u9_x", "u9_x", null)]
    [InlineData("000028", "2_{\"loginUserId\":\"q1\",\"loginAuthToken\":\"t\"}", "q1", "t")]
    public void AnAndroidSignInIsReadAsTheChannelAnswersIt(string sdkType, string reply, string user, string token)
    {
        JsonData result = null;
        lock (Game.InProcess)
        {
            Game.NewScene();
            AndroidSDKManager manager = new GameObject("AppStart").AddComponent<AndroidSDKManager>();
            manager.SetSDKType(sdkType);
            manager.SDKLogin(new SDKLoginData(), data => result = data);
            manager.AnySDKCallBack(reply);
        }
        Assert.Equal(user, result["loginUserId"].ToString());
        Assert.Equal(token, result.ContainsKey("loginAuthToken") ? result["loginAuthToken"].ToString() : null);
    }
}
