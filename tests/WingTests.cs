using Xunit;

/// <summary>J14 wing: the wing that the server gives, taken from the city's wing button.</summary>
public class WingTests
{
    const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    const string Get = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/WingGetView(Clone)";

    [Fact]
    public void ThePlayerTakesTheGivenWingAndTheNextOneAsksForAPayment()
    {
        string server;
        string output = Game.PlayFromCity("click " + Main + "/TopRight/horizontal/btn_wing\nwait 1\n"
            + "click " + Get + "/btn_equip\nwait 0.5\ndump", out server);
        Assert.Contains("recv 51_1 01", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("WingControl_100"), output);
        Assert.Contains(Get + "/title | 凤凰之翼", output);
        Assert.Contains(Get + "/btn_equip/label | " + Game.Word("WingGetView_600"), output);
    }
}
