/*
 * Plays scripted UI sessions from the city through Game.PlayFromCity and checks the result in two
 * places. One is the view text captured at each dump step, returned as output. The other is the
 * log written to the out parameter server, whose lines are matched as "recv" followed by a message
 * id and a hex payload. Each script is one newline-separated string of click, press, release, wait
 * and dump commands on full scene paths built from the constants below. Asserts use Contains, so
 * each one checks a substring anywhere in the captured text, not its order or position.
 */
using Xunit;

/// <summary>Wing: the wing that the server gives, taken from the city's wing button.</summary>
public class WingTests
{
    /// <summary>
    /// Path prefixes for the scripts: Main and Get sit under viewtree/city, while Role and Confirm
    /// sit directly under viewtree, so the two groups cannot share one prefix.
    /// </summary>
    const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    const string Get = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/WingGetView(Clone)";
    const string Role = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/RoleView(Clone)";
    const string Confirm = "AppStart/uiroot(Clone)/viewtree/ConfirmView(Clone)/tanchuang1";

    [Fact]
    public void ThePlayerTakesTheGivenWingTrainsItBuysTheFeathersLackingForTenTrainingsAndAwakensIt()
    {
        string server;
        // The reward is pressed and dumped before it is released, so the first dump runs while it
        // is still held, when the EquipmentTipsView name asserted below is expected. btn_train10
        // is clicked twice: the first confirm is cancelled, and only the second, made after
        // ticking ckb_danxuan_gou, is accepted with btn_ok.
        string output = Game.PlayFromCity("click " + Main + "/TopRight/horizontal/btn_wing\nwait 1\npress " + Get + "/reward\nwait 0.3\ndump\nrelease " + Get + "/reward\n"
            + "click " + Get + "/btn_equip\nwait 0.5\ndump\n"
            + "click " + Main + "/TopLeft/juese/btn_head\nwait 1\nclick " + Role + "/tabs/ckb_wing\nwait 1\n"
            + "click " + Role + "/wing/advanced/train/btn_train\nwait 0.5\nclick " + Role + "/wing/advanced/train/btn_train10\nwait 0.5\ndump\n"
            + "click " + Confirm + "/btn_cancel\nclick " + Role + "/wing/advanced/train/ckb_danxuan_gou\nclick " + Role + "/wing/advanced/train/btn_train10\nwait 0.3\ndump\n"
            + "click " + Confirm + "/btn_ok\nwait 0.5\n"
            + "click " + Role + "/wing/tab/juexing\nwait 0.5\nclick " + Role + "/wing/awaken/btn_awaken\nwait 0.5\ndump", out server);
        Assert.Contains("recv 51_1 01", server);
        Assert.Contains("EquipmentTipsView(Clone)/equipTips/content/lblEquipmentName | [1094df]青云之翼[-]", output);
        Assert.Contains("viewtree/Message/message | " + Game.Word("WingControl_100"), output);
        Assert.Contains(Get + "/title | 凤凰之翼", output);
        Assert.Contains(Get + "/btn_equip/label | " + Game.Word("WingGetView_600"), output);
        Assert.Contains("recv 51_3 0100", server);
        Assert.Contains(Role + "/wing/advanced/train/0/slider/hh | 60/300", output);
        Assert.Contains("recv 51_6 000036b100", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("WingControl_400"), output);
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + Game.Word("WingAdvancedView_900") + "[db0d0d]灵羽[-]" + Game.Word("WingAdvancedView_1000"), output);
        Assert.Contains(Confirm + "/tips | " + string.Format(Game.Word("WingAdvancedView_600") + "[db0d0d]{0}[-]" + Game.Word("WingAdvancedView_700"), "灵羽", 5), output);
        // This payload differs from the one asserted after the single btn_train click, so the test
        // can tell the confirmed btn_train10 request apart from it.
        Assert.Contains("recv 51_3 0a01", server);
        Assert.Contains("MainView(Clone)/TopLeft/money/lingshi/value | 598", output);
    }

    [Fact]
    public void ThePlayerListsTheChangeWingsAndWearsTheOwnedOne()
    {
        string server;
        string output = Game.PlayFromCity("click " + Main + "/TopLeft/juese/btn_head\nwait 1\nclick " + Role + "/tabs/ckb_wing\nwait 1\n"
            + "click " + Role + "/wing/tab/huanhua\nwait 0.5\nclick " + Role + "/wing/change/scrollView/Grid/14003/item\nwait 0.3\n"
            + "click " + Role + "/wing/left/btn_equip\nwait 0.5\ndump", out server);
        // Item 31011 is never clicked, so this checks that the change list shows entries beyond
        // the one selected.
        Assert.Contains(Role + "/wing/change/scrollView/Grid/31011/name | [ff7616]金凤之翼[-]", output);
        Assert.Contains(Role + "/wing/change/scrollView/Grid/14003/attr | 攻击+80", output);
        Assert.Contains("recv 51_5 000036b3", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("WingControl_200"), output);
    }

    [Fact]
    public void AWingRisingToTheTenthLevelShowsTheUpAlertWithTheNewWing()
    {
        string server;
        // The third argument, an on/send line with typed u8, u16 and u32 fields, is handed to
        // PlayFromCity together with the script. After btn_up, the asserts expect the up alert to
        // show level 10 and the wing name.
        string output = Game.PlayFromCity("click " + Main + "/TopLeft/juese/btn_head\nwait 1\nclick " + Role + "/tabs/ckb_wing\nwait 1\n"
            + "click " + Role + "/wing/advanced/train/btn_up\nwait 0.5\ndump", out server,
            "on 51_2 send 51_2 u8:9 u16:3 u32:900 u32:360 u32:180 u16:0 u16:0 u16:1 u32:14001 u32:0 u16:0 u16:0");
        // With no payload after the id, this matches any logged 51_4 line.
        Assert.Contains("recv 51_4", server);
        Assert.Contains(Role + "/wing/WingUpAlert/info/name/label2 | [b258f7]凤凰之翼[-]", output);
        Assert.Contains(Role + "/wing/WingUpAlert/info/lv/label2 | 10", output);
    }
}
