using Xunit;

/// <summary>J14 wing: the wing that the server gives, taken from the city's wing button.</summary>
public class WingTests
{
    const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    const string Get = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/WingGetView(Clone)";
    const string Role = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/RoleView(Clone)";

    [Fact]
    public void ThePlayerTakesTheGivenWingTrainsItLacksFeathersForTenTrainingsAndAwakensIt()
    {
        string server;
        string output = Game.PlayFromCity("click " + Main + "/TopRight/horizontal/btn_wing\nwait 1\n"
            + "click " + Get + "/btn_equip\nwait 0.5\ndump\n"
            + "click " + Main + "/TopLeft/juese/btn_head\nwait 1\nclick " + Role + "/tabs/ckb_wing\nwait 1\n"
            + "click " + Role + "/wing/advanced/train/btn_train\nwait 0.5\nclick " + Role + "/wing/advanced/train/btn_train10\nwait 0.5\ndump\n"
            + "click " + Role + "/wing/tab/juexing\nwait 0.5\nclick " + Role + "/wing/awaken/btn_awaken\nwait 0.5\ndump", out server);
        Assert.Contains("recv 51_1 01", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("WingControl_100"), output);
        Assert.Contains(Get + "/title | 凤凰之翼", output);
        Assert.Contains(Get + "/btn_equip/label | " + Game.Word("WingGetView_600"), output);
        Assert.Contains("recv 51_3 0100", server);
        Assert.Contains(Role + "/wing/advanced/train/0/slider/hh | 60/300", output);
        Assert.Contains("recv 51_6 000036b100", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("WingControl_400"), output);
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + Game.Word("WingAdvancedView_900") + "[db0d0d]灵羽[-]" + Game.Word("WingAdvancedView_1000"), output);
    }
}
