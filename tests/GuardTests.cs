/*
 * Tests the guard activity reached through the experience view's time-limited tab, each driven by
 * a Game.PlayFromCity script that starts with Open. Tests that need a guild's member answer 1_2
 * with 31_16; without it the activity is refused. Asserts read the dumps, split on "end dump", and
 * the server's recv log.
 */
using System;
using Xunit;

/// <summary>Guard shengzong from the experience view's time-limited activities.</summary>
public class GuardTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string E = V + "MiddleLayer/ExperienceView(Clone)/";
    private const string G = V + "city/MiddleLayer/GuardMainView(Clone)/all/";
    /// <summary>
    /// Open clicks the main view's experience button, the ckb_xshd tab and the fourth entry's join.
    /// </summary>
    private const string Open = "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\nclick " + E + "left/ckb_xshd\nclick " + E + "right/Grid/4/join\nwait 0.5\n";

    [Fact]
    public void AGuildsMemberChoosesAHelperAndEntersTheGuard()
    {
        const string Select = V + "city/MiddleLayer/GuardSelectView(Clone)/all/scrollView/grid/";
        string server;
        // Three dumps: after the first teammate slot is clicked, after a helper is chosen and
        // btn_kaisi clicked, and after the confirm.
        string output = Game.PlayFromCity(Open + "click " + G + "teammates/item1/button\nwait 0.3\ndump\nclick " + Select + "item000/btn_fight\nwait 0.3\n"
            + "click " + G + "btn_kaisi\nwait 0.2\ndump\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\nwait 1.5\ndump", out server, "on 1_2 send 31_16 u32:21001 str:\"青云门\"");
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 8_33", server);
        Assert.Contains(G + "time | " + Game.Word("GuardMainView_300") + "[03cc04]1/3[-]", dumps[0]);
        Assert.Contains("recv 8_34 01", server);
        Assert.Contains(Select + "item001/juese/name | 林惊羽", dumps[0]);
        Assert.Contains(G + "teammates/item1/line/name | 碧瑶", dumps[1]);
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + Game.Word("GuardMainView_200"), dumps[1]);
        // The helpers chosen (碧瑶 21101 and two empty places), then the guard's map.
        Assert.Contains("recv 8_35 0003000000000000526d", server);
        Assert.Contains(V + "battle/BaseLayer/BattleView(Clone) | UIPanel", dumps[2]);
    }

    [Fact]
    public void TheRulesAndAHelpersInfoShow()
    {
        string server;
        string output = Game.PlayFromCity(Open + "click " + G + "rule\nclick " + G + "teammates/item1/button\nwait 0.3\n" +
            "click " + V + "city/MiddleLayer/GuardSelectView(Clone)/all/scrollView/grid/item001/juese/touxiang\nwait 0.5\ndump", out server, "on 1_2 send 31_16 u32:21001 str:\"青云门\"");
        // The rules (SysGuideLimitVo 47); a helper's head asks for their info (3_3: 林惊羽 21102).
        Assert.Contains("RulesView(Clone)/tip/tip | 每天可邀请宗门成员协助守卫圣宗三次", output);
        Assert.Contains("recv 3_3 000000000000526e", server);
        Assert.Contains("RoleView(Clone)/EquipList(Clone)/Background/rname | Lv.33 林惊羽", output);
    }

    [Fact]
    public void ARoleWithNoGuildMayNotGuard()
    {
        string server;
        // With no guild line in the scenario, the join only shows a message, and the guard view
        // never opens.
        string output = Game.PlayFromCity(Open + "dump", out server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("ExperienceMode_100"), output);
        Assert.DoesNotContain("GuardMainView", output);
    }
    [Fact]
    public void ALevel48MemberSweepsTheGuardAndSeesItsRewards()
    {
        string role = Game.ShippedLine("on 1_2 send 3_1 ");
        string server;
        // ShippedLine gives the shipped role line, and Replace turns the value after the name's
        // u8:1 from 35 to 50. If that text is absent, Replace returns the line unchanged and the
        // test runs with the shipped value.
        string output = Game.PlayFromCity(Open + "click " + G + "teammates/sweep/btn_sweep\nwait 0.3\ndump\nclick " + V + "ConfirmView2(Clone)/tanchuang1/btn_ok\nwait 0.5\ndump", out server,
            role.Replace("str:\"云中君\" u8:1 u8:35", "str:\"云中君\" u8:1 u8:50") + "\non 1_2 send 31_16 u32:21001 str:\"青云门\"");
        string[] dumps = output.Split("end dump");
        // Without ten sweep tickets the sweep asks for diamonds; the guard's sweep (8_15 for map 40002) shows its 500 灵石.
        Assert.Contains(G + "teammates/sweep/info | " + Game.Word("GuardMainView_400") + "[db0d0d]0/10[-]", dumps[0]);
        // Only the tips' presence is checked, not their wording.
        Assert.Contains("ConfirmView2(Clone)/tanchuang1/tips", dumps[0]);
        Assert.Contains("recv 8_15 00009c4201", server);
        Assert.Contains("CommonNewItemsAlertView(Clone)/grid/", dumps[1]);
        Assert.Contains("/num | 500", dumps[1]);
    }
}
