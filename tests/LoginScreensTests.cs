/*
 * Drives the login screens with Game.PlayFromLogin, loading a scenario file from the stubs folder.
 * It checks the server list, role creation, the loading view and a trump rename. Hex turns text
 * into the lowercase hex of its UTF-8 bytes, so expected request payloads are built from readable
 * strings. Two tests start from the city with PlayInstead or PlayFromCity instead of the login.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

/// <summary>The login's other screens: the server list and its choice, the role creation.</summary>
public class LoginScreensTests
{
    private const string Servers = "AppStart/uiroot(Clone)/viewtree/BaseLayer/ServerListView(Clone)";
    private const string Create = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/RoleCreateView(Clone)";

    /// <summary>
    /// Lowercase is used to match the server log's hex. 云风 is two characters of three UTF-8 bytes
    /// each, so it gives 12 hex digits.
    /// </summary>
    private static string Hex(string text)
    {
        return Convert.ToHexString(Encoding.UTF8.GetBytes(text)).ToLowerInvariant();
    }

    [Fact]
    public void TheServerListShowsTheServersAndTheChoiceIsTheOneTheLoginUses()
    {
        string server;
        // Choosing severList/1 sets the login view's server label, and the login that follows must
        // carry that choice in its request.
        string output = Game.PlayFromLogin("click " + Game.Login + "/btn_server\nwait 0.3\ndump\nclick " + Servers + "/severList/1\nwait 0.3\ndump\n"
            + "input " + Game.Login + "/inp_account player1\nclick " + Game.Login + "/btn_login\nwait 2\n", out server,
            File.ReadAllText(Path.Combine(Game.Root, "stubs", "GameServer", "example.scenario")));
        Assert.Contains(Servers + "/severList/0/name | 一区 云海", output);
        Assert.Contains(Servers + "/severList/1/name | 二区 星河", output);
        // The firstList/2 slot repeats the server of severList/0.
        Assert.Contains(Servers + "/firstList/2/name | 一区 云海", output);
        Assert.Contains(Game.Login + "/btn_server/name | 二区 星河", output);
        // 0007 is the byte count of player1, written before its bytes; the trailing 00000002 must
        // follow the chosen server.
        Assert.Contains("recv 1_1 0007" + Hex("player1") + "00000002", server);
    }

    /// <summary>A channel that the stand-in serves no list for: no new or recommended slot shows, and the last one's tap finds no server.</summary>
    [Fact]
    public void WithNoServerListTheSlotsHoldNoServerToTap()
    {
        string server;
        // The extra arguments pick a platform and sdk given no list, so the tap on firstList/0
        // must not throw.
        string output = Game.PlayFromLogin("click " + Game.Login + "/btn_server\nwait 1\nclick " + Servers + "/firstList/0\nwait 0.3\ndump\n", out server,
            File.ReadAllText(Path.Combine(Game.Root, "stubs", "GameServer", "example.scenario")), "--platform Android --sdk 555555");
        // Slot 0 exists as a bare Button, and slot 1 is never created.
        Assert.Contains(Servers + "/firstList/0 | Button", output);
        Assert.DoesNotContain(Servers + "/firstList/1", output);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void AnAccountWithoutARoleCreatesOneRefusingANameOfNoValidCharacter()
    {
        string server;
        // Three dumps: the create view after login, after the ★★ name is refused, and after the
        // job change and a valid name create the role and enter the city.
        string output = Game.PlayFromLogin("input " + Game.Login + "/inp_account player1\nclick " + Game.Login + "/btn_login\nwait 2\ndump\n"
            + "input " + Create + "/inp_name ★★\nclick " + Create + "/btn_create\nwait 0.3\ndump\n"
            + "click " + Create + "/jobs/3\nclick " + Create + "/jobs/2\ninput " + Create + "/inp_name 云风\nclick " + Create + "/btn_create\nwait 3\ndump\n", out server,
            File.ReadAllText(Path.Combine(Game.Root, "stubs", "GameServer", "newrole.scenario")));
        // The view opens with a random name of RandomName's pools and the job that goes without a choice (1) chosen.
        Assert.Matches(Create.Replace("(", "\\(").Replace(")", "\\)") + "/inp_name \\| \\S+\n", output.Split("end dump")[0].Replace("\r", ""));
        Assert.Contains(Create + "/jobs/1 | True", output.Split("end dump")[0]);
        Assert.Contains("viewtree/Message/message | " + Game.Word("RoleCreateView_100"), output);
        // 0006 is the six UTF-8 bytes of 云风, and the final 02 matches jobs/2, the job clicked
        // last.
        Assert.Contains("recv 1_3 0006" + Hex("云风") + "02", server);
        Assert.Contains("MainView(Clone)/TopLeft/juese/lv | 35", output);
    }

    [Fact]
    public void TheLoadingViewShowsAQuoteOfTheRolesLevel()
    {
        const string V = "AppStart/uiroot(Clone)/viewtree/";
        string server;
        // The copy's map change left unanswered keeps the loading view open.
        string output = Game.PlayInstead("on 4_1/00004269", "", "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/btn_fuben\nwait 0.5\nclick " + V
            + "city/MiddleLayer/CopyView(Clone)/CopyPointView/panelMiddle/grid/1701/pointContianer/17001\nwait 0.3\nclick " + V + "HighLayer/CopyDetailView(Clone)/btn_fight\nwait 0.5\ndump\n", out server);
        // Either of two quotes is accepted; \r is removed so the pattern's \n matches.
        Assert.Matches("HighLayer/LoadingView\\(Clone\\)/quote \\| (修行之路，始于足下|多做任务可以快速升级)\n", output.Replace("\r", ""));
    }

    [Fact]
    public void ATrumpsChangeOfNameAsksForANameThenForTheCostAndIsSent()
    {
        const string V = "AppStart/uiroot(Clone)/viewtree/", T = V + "city/MiddleLayer/TrumpView(Clone)/", C = V + "TopUILabyer/ChangeNameView(Clone)/";
        string server;
        // The first OK, with no name typed, only shows a message. The second, after typing 碧羽,
        // asks the cost, and the confirm's OK sends the rename.
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/BottomRight/btn_fabao\nwait 1\nclick " + T
            + "trumplist/pets/right/container/12001\nwait 0.3\nclick " + T + "trumpOperation/trumpinfo/info/btn_cn\nwait 0.5\nclick " + C + "btn_ok\nwait 0.2\n"
            + "input " + C + "input 碧羽\nclick " + C + "btn_ok\nwait 0.5\ndump\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\ndump\n", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("viewtree/Message/message | " + Game.Word("ChangeNameView_100"), dumps[0]);
        Assert.Contains(C + "money | 50", dumps[0]);
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + string.Format(Game.Word("ChangeNameControl_100"), 50), dumps[0]);
        // The trump id comes as four bytes, then 0006 and the name's six UTF-8 bytes.
        Assert.Contains("recv 38_25 00000001" + "0006" + Hex("碧羽"), server);
        // The change-name view is gone once the confirm is accepted.
        Assert.DoesNotContain(C, dumps[1]);
        // The trump updated with its new name (38_8) shows it in the list and the info.
        Assert.Contains(T + "trumplist/pets/right/container/12001/name | [FFFFFF]碧羽[-]", dumps[1]);
        Assert.Contains(T + "trumpOperation/info/name/label | [FFFFFF]碧羽[-]", dumps[1]);
        Assert.Contains("/lingshi/value | 628", dumps[1]);
    }
}
