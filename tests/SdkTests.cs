using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Assets.Plugins.SDKManager;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>The channel SDK bridges on Android: sign-in through the channel's SDK, and pay, which is always unpaid.</summary>
public class SdkTests
{
    private static string Hex(string text)
    {
        return Convert.ToHexString(Encoding.UTF8.GetBytes(text)).ToLowerInvariant();
    }

    private static string Play(string commands, string sdkType, out string server)
    {
        // The login answer opens payment (its third field), which the pay page checks first.
        string scenario = File.ReadAllText(Path.Combine(Game.Root, "stubs", "GameServer", "example.scenario"))
            .Replace("on 1_1 send 1_1 u16:0 bool:0 bool:0", "on 1_1 send 1_1 u16:0 bool:0 bool:1");
        string output = Game.PlayFromLogin("click " + Game.Login + "/btn_login\n" + commands, out server, scenario, "--platform Android --sdk " + sdkType + " --account phone1");
        Assert.Contains("GET /android/update_" + sdkType + ".xml", server);
        Assert.Contains("recv 1_1 0006" + Hex("phone1"), server);
        Assert.Contains(Hex(sdkType), server);
        Assert.Contains("MainView(Clone)/TopLeft/juese/lv | 35", output);
        return output;
    }

    /// <summary>
    /// The plain and the traditional Chinese channel's managers sign in at the login button with the phone's account; where
    /// the settings offer to change account, that reaches the channel's user centre; where the main screen offers to share,
    /// the share reaches the channel's SDK, its image link ahead of the page's.
    /// </summary>
    [Theory]
    [InlineData("100007", "click $S/btn_gongneng/function/grid/btn_setting\nwait 0.5\nclick $V/MiddleLayer/SystemSettingView(Clone)/window/BtnChangeAccount\n",
        "java com.syribex.game.sdks.GameSDKManager.userCenter()")]
    [InlineData("000601", "", "platform role")]
    [InlineData("002002", "click $S/btn_tlfb\nwait 0.2\nclick $S/btn_tlfb/list/btn_fb_share\n",
        "java com.syribex.game.sdks.GameSDKManager.facebookShare(1สงครามจอมยุทธ์สุดมัน, https://mw.game-portal.example/share/myth_wars_share.png, https://mobile")]
    public void OnAPhoneTheChannelsSignInReachesTheCityWithTheSdksAccount(string sdkType, string commands, string shown)
    {
        string server, v = "AppStart/uiroot(Clone)/viewtree";
        commands = "wait 2.5\n" + commands.Replace("$S", v + "/city/BaseLayer/MainView(Clone)/TopRight/vertical").Replace("$V", v) + "dump";
        Assert.Contains(shown, Play(commands, sdkType, out server));
    }

    /// <summary>The English channel's own sign-in window, then a pay offer: its channels' choice, and the purchase answered unpaid.</summary>
    [Fact]
    public void OnAnEnglishPhoneTheSignInWindowLeadsToTheCityAndAPurchaseEndsUnpaid()
    {
        string server, v = "AppStart/uiroot(Clone)/viewtree/", eng = v + "EngLoginView(Clone)/login/", mall = v + "MiddleLayer/MallView(Clone)/";
        string output = Play("wait 0.5\nclick " + eng + "btn_login\nclick " + eng + "btn_facebookLogin\nwait 2.5\n" +
            "click " + v + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_shouchong\nwait 1\nclick " + mall + "function/grid/1btn_menu_chongzhi\n" +
            "click " + mall + "pay/scrollView/grid/0_60\nwait 0.5\ndump\nclick " + v + "TopLayer/PaySelectView(Clone)/GooglePayBtn\nwait 0.3\ndump", "001003", out server);
        Assert.Contains("java com.syribex.game.Utils.showTip(username is empty)", output);
        Assert.Contains("TopLayer/PaySelectView(Clone)/GooglePayBtn | Button", output);
        Assert.Matches("java com.syribex.game.sdks.GameSDKManager.pay\\(.*\"amount\":\"60\".*\"channel\":\"google\"", output);
        Assert.Contains("Android回调Unity:3_{\"retCode\":\"-1\"", output);
        string last = output.Substring(output.LastIndexOf("AppStart/uiroot(Clone)\n"));
        Assert.Contains("MainView(Clone)/TopLeft/money/lingshi/value | 678", last);
        Assert.DoesNotContain("EngLoginView(Clone)", last);
        Assert.DoesNotContain("PaySelectView(Clone)", last);
    }

    /// <summary>The English channel's account login, its service pointed at the stand-in: a wrong confirmation is the window's own tip; the account typed signs in with the service's id, and the phone keeps its name but not its password.</summary>
    [Fact]
    public void OnAnEnglishPhoneTheAccountTypedSignsIn()
    {
        string server, eng = "AppStart/uiroot(Clone)/viewtree/EngLoginView(Clone)/";
        string output = Game.PlayFromLogin("click " + Game.Login + "/btn_login\nwait 1\nclick " + eng + "login/btn_register\ninput " + eng + "register/inp_username phone2\n"
            + "input " + eng + "register/inp_psw a1\ninput " + eng + "register/inp_psw_confirm a2\nclick " + eng + "register/btn_register\nclick " + eng + "register/bg/btn_close\n"
            + "input " + eng + "login/inp_account phone2\ninput " + eng + "login/inp_psw a1\nclick " + eng + "login/btn_login\nwait 3\ndump", out server,
            File.ReadAllText(Path.Combine(Game.Root, "stubs", "GameServer", "example.scenario")), "--platform Android --sdk 001003 --host games.example=127.0.0.1:{http}");
        Assert.Contains("java com.syribex.game.Utils.showTip(two new password is not same)", output);
        Assert.Contains("account login phone2 code 0 id 1", server);
        Assert.Contains("recv 1_1 0001" + Hex("1"), server);
        Assert.Contains("MainView(Clone)/TopLeft/juese/lv | 35", output);
        string prefs = File.ReadAllText(Regex.Match(output, "currentSavePath:(.*)").Groups[1].Value.Trim() + ".prefs");
        Assert.Contains("s\tEngUserName\tphone2\n", prefs);
        Assert.DoesNotContain("\ta1\n", prefs);
    }

    /// <summary>On the Thai channel the main screen's Facebook menu opens the invite view: the server's invite rewards, one taken, and the invite reaching the SDK.</summary>
    [Fact]
    public void OnAThaiPhoneTheFacebookInviteShowsItsRewardsAndReachesTheSdk()
    {
        string server, s = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopRight/vertical/btn_tlfb", f = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/FbInviteView(Clone)/";
        string output = Play("wait 2.5\nclick " + s + "\nwait 0.2\nclick " + s + "/list/btn_fb_invite\nwait 0.5\ndump\nclick " + f + "right_invite/grid/3/btn_get\n"
            + "click " + f + "invitehead/btn_invite\nwait 0.5\ndump", "002002", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(f + "invitehead/num | Invited Friends: 3", dumps[0]);
        Assert.Contains(f + "right_invite/grid/3/item/icon | UISprite(29001)", dumps[0]);
        Assert.Contains(f + "right_invite/grid/5/btn_get/label | ยังไม่ถึง", dumps[0]);
        Assert.Contains("recv 29_46 0003", server);
        Assert.Contains("Message/message | " + Game.Word("ActivityControl_200"), dumps[1]);
        // the role's id and the server's month, the invite's link parts, reach the SDK's share
        Assert.Matches("java com.syribex.game.sdks.GameSDKManager.facebookShare\\(2Myth Wars, \\d+, 10001, play Myth Wars\\)", dumps[1]);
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
