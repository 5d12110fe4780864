/*
 * Drives the activity screens by script and checks two results: the UI text the game dumps and the
 * messages the test server logs. Game.PlayFromCity or Game.PlayFromLogin runs click, wait, input
 * and dump steps, and the server log is matched as "recv <id> <hex>" lines. Each test splits the
 * output on "end dump", so dumps[i] holds what was printed up to the i-th dump. The View and Alert
 * paths are shared by the first two tests; the others build their own view paths.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The activity window from the main screen: the day's login gift and a CD key.</summary>
public class ActivityTests
{
    /// <summary>
    /// Scene path of the activity window. Tabs sit under /left/grid and each tab's page is a
    /// right_* child, so a page's presence or absence in a dump shows which tab is chosen.
    /// </summary>
    private const string View = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/ActivityView(Clone)";
    /// <summary>
    /// Pop-up on the top layer that lists goods just received. Its win/title text tells which claim
    /// it answers.
    /// </summary>
    private const string Alert = "AppStart/uiroot(Clone)/viewtree/TopUILabyer/CommonNewItemsAlertView(Clone)";

    [Fact]
    public void TheDaysLoginGiftAndACdKeyAreClaimedAndTheirGoodsShow()
    {
        string server;
        // The first btn_queding click comes while the CD key field is still empty. Only after the
        // input step types a code is it clicked again, and the single 29_18 match below relies on
        // that order.
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_denglujiangli\nwait 1\n"
            + "click " + View + "/left/grid/901tab_dl\nclick " + View + "/right_dl/grid/10002/btn_get\nwait 0.5\ndump\n"
            + "click " + View + "/left/grid/906tab_cdkey\nclick " + View + "/right_cdkey/btn_queding\n"
            + "input " + View + "/right_cdkey/inp_cdkey GIFT2026\nclick " + View + "/right_cdkey/btn_queding\nwait 0.5\ndump", out server);
        // Split gives one segment per dump plus a trailing remainder. dumps[0] covers everything
        // up to the first dump, and dumps[1] the steps between the first and second.
        string[] dumps = output.Split("end dump");
        Assert.Contains(View + "/right_dl/grid/10003/btn_get/label | " + Game.Word("ActivityItem_900"), dumps[0]);
        // Only the start of the logged payload is matched, so bytes after it do not affect the
        // check.
        Assert.Contains("recv 29_1 02", server);
        Assert.Contains(Alert + "/win/title | " + Game.Word("ActivityView_100"), dumps[0]);
        // the empty code asks nothing; the typed one is sent and its goods show
        Assert.Single(Regex.Matches(server, "recv 29_18 "));
        Assert.Contains("recv 29_18 01000847494654", server);
        Assert.Contains(Alert + "/win/title | " + Game.Word("CdKeyView_200"), dumps[1]);
        Assert.Contains(Alert + "/grid/3/num | 10", dumps[1]);
    }

    [Fact]
    public void EachTabShowsItsOwnPageTheRolesCodeIsCopiedAndTheLevelGiftTaken()
    {
        string server;
        // The extra scenario line makes the test server answer each 29_8 it receives by sending
        // 29_5 with the listed typed fields. That lets the last dump show the window's state after
        // news arrives right behind the level gift claim.
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_denglujiangli\nwait 1\ndump\n"
            + "click " + View + "/left/grid/999_yq\nclick " + View + "/right_yq/btnCopy\nwait 0.3\ndump\n"
            + "click " + View + "/right_yq/tg2/btnGet\nclick " + View + "/right_yq/tg1/btnGet\nwait 0.5\ndump\n"
            + "click " + View + "/left/grid/902tab_dj\nclick " + View + "/right_dj/grid/10030/btn_get\nwait 0.5\ndump", out server,
            "on 29_8 send 29_5 u8:1 u32:600 u16:0");
        string[] dumps = output.Split("end dump");
        // the online gifts' tab is chosen: its page alone, each tab with its name
        Assert.Contains(View + "/right_zx |", dumps[0]);
        Assert.DoesNotContain(View + "/right_dl ", dumps[0]);
        Assert.DoesNotContain(View + "/right_bind ", dumps[0]);
        // The tab's name is matched as literal text rather than through Game.Word.
        Assert.Contains(View + "/left/grid/901tab_dl/name | 登录奖励", dumps[0]);
        // the code that the server pushed at entry (89_1)
        Assert.Contains(View + "/right_yq/code | YZJ8K2Q", dumps[1]);
        Assert.Contains("viewtree/Message/message | " + Game.Word("ActivityInvitationCodeView_100"), dumps[1]);
        Assert.DoesNotContain(View + "/right_zx ", dumps[1]);
        // the invite targets pushed at entry (89_2): the reached one claimed (89_3) shows as complete, the other not asked
        Assert.Contains(View + "/right_yq/tg1/count/l2 | " + string.Format(Game.Word("ActivityInvitationCodeView_200"), 1, 30), dumps[1]);
        Assert.Contains(View + "/right_yq/tg2/count | (200/1000)", dumps[1]);
        // Both tg2 and tg1 buttons were clicked, yet exactly one 89_3 is logged, so the tap on the
        // unreached target sent nothing.
        Assert.Single(Regex.Matches(server, "recv 89_3 "));
        Assert.Contains(View + "/right_yq/complete1", dumps[2]);
        // Once claimed, the first target's count label is gone and complete1 shows in its place.
        Assert.DoesNotContain(View + "/right_yq/tg1/count", dumps[2]);
        Assert.Contains("recv 29_8 01", server);
        Assert.Contains(Alert + "/win/title | " + Game.Word("ActivityView_400"), dumps[3]);
        Assert.DoesNotContain(View + "/right_dj/grid/10030 ", dumps[3]);
        Assert.Contains(View + "/right_dj/grid/10040 ", dumps[3]);
        // the online gifts' news sent after the claim leaves the level tab chosen
        Assert.DoesNotContain(View + "/right_zx ", dumps[3]);
        // Checked against the whole output, not only the dumps, so an exception at any step fails
        // the test.
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void TheDaysSignInRewardGlowsAndIsTaken()
    {
        const string Sign = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/LoginAwardView(Clone)";
        string server;
        // The sign-in view opens on the middle layer outside the city tree. Cell 04 must glow
        // before the tap, with the slider at 4/28, and carry getTag after it.
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_qiandao\nwait 1\ndump\n"
            + "click " + Sign + "/content/grid/04\nwait 1\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(Sign + "/content/grid/04/outGlow |", dumps[0]);
        Assert.Contains(Sign + "/bottom/slider/label | 4/28", dumps[0]);
        // No payload is matched, so any logged 29_4 satisfies this check.
        Assert.Contains("recv 29_4", server);
        Assert.Contains(Alert + "/win/title | " + Game.Word("LoginAwardView_400"), dumps[1]);
        Assert.Contains(Sign + "/content/grid/04/getTag |", dumps[1]);
    }

    [Fact]
    public void TheMainScreensNoticeButtonShowsTheServersNoticesOneByOneAndThenGoes()
    {
        const string Tips = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/Bottom/gonggaoTips";
        const string Notice = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/ActivityNoticeView(Clone)";
        string server;
        // The notice button is used twice, with the notice closed in between, and the two dumps
        // show different notices. After the last close and a wait, the button's path must be gone
        // from the third dump.
        string output = Game.PlayFromCity("wait 1.5\nclick " + Tips + "\nwait 0.5\ndump\nclick " + Notice + "/btn_close\nclick " + Tips + "\nwait 0.5\ndump\n"
            + "click " + Notice + "/btn_close\nwait 1.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 29_40 02", server);
        Assert.Contains(Notice + "/titel | 开服庆典", dumps[0]);
        Assert.Contains(Notice + "/scrollview/txt | 活动期间充值返还钻石", dumps[1]);
        Assert.DoesNotContain(Tips, dumps[2]);
    }

    [Fact]
    public void AnActivitysTipsAndTheWeeksScheduleShowTheirConfig()
    {
        const string E = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/ExperienceView(Clone)", Tips = "AppStart/uiroot(Clone)/viewtree/TopUILabyer/ActivityTipsView(Clone)";
        string server;
        // The mask is clicked before ckb_schedule, so the second dump shows the week schedule
        // without the tips pop-up.
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n"
            + "click " + E + "/right/Grid/0/bg\nwait 0.3\ndump\nclick " + Tips + "/mask\nclick " + E + "/left/ckb_schedule\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(Tips + "/lab_level | " + string.Format(Game.Word("ActivityTipsView_300"), 20), dumps[0]);
        // Dumps show sprites as UISprite(name), so the reward icon is matched by its sprite name.
        Assert.Contains(Tips + "/grid/item(Clone)/icon | UISprite(610336)", dumps[0]);
        Assert.Contains(E + "/week/items/item/1/Label | 皇陵Boss", dumps[1]);
        // The first week row keeps the name item, while the later row is named item(Clone), so
        // each row is matched by its own path.
        Assert.Contains(E + "/week/items/item(Clone)/6/Label | 宗门战", dumps[1]);
    }

    /// <summary>The Thai channel's invite rewards (FbInviteView): one taken or not reached takes no tap; nothing asked, no waiting view.</summary>
    [Fact]
    public void TheFacebookInvitesRewardsTakenOrNotReachedTakeNoTap()
    {
        string server, s = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopRight/vertical/btn_tlfb", f = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/FbInviteView(Clone)/";
        // Starts at the login screen with the example.scenario file and command-line options for
        // platform, SDK and account. It logs in and waits, then opens the list under btn_tlfb.
        string output = Game.PlayFromLogin("click " + Game.Login + "/btn_login\nwait 2.5\nclick " + s + "\nwait 0.2\nclick " + s + "/list/btn_fb_invite\nwait 0.2\ndump\n"
            + "click " + f + "right_invite/grid/1/btn_get\nclick " + f + "right_invite/grid/5/btn_get\nclick " + f + "right_invite/grid/3/btn_get\nwait 0.5\ndump",
            out server, System.IO.File.ReadAllText(System.IO.Path.Combine(Game.Root, "stubs", "GameServer", "example.scenario")), "--platform Android --sdk 002002 --account phone1");
        string[] dumps = output.Split("end dump");
        Assert.Contains(f + "right_invite/grid/5/btn_get/label | ยังไม่ถึง", dumps[0]);
        // Checked in the first segment only, which covers opening the invite page.
        Assert.DoesNotContain("WaitingView(Clone)", dumps[0]);
        // Rows 1, 5 and 3 are tapped, yet only one 29_46 is logged, so the taps on rows 1 and 5
        // sent nothing.
        Assert.Single(Regex.Matches(server, "recv 29_46 "));
        Assert.Contains("recv 29_46 0003", server);
        Assert.Contains(f + "right_invite/grid/3/btn_get/label | ได้รับแล้ว", dumps[1]);
    }
}
