using Xunit;

/// <summary>The player's run through the red packets, as the README's J27 row gives it; the game starts once for the class.</summary>
public class RedPacketRun
{
    public const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/";
    public const string City = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/";
    public const string Send = City + "RedPacketView(Clone)/left/sendRedPacket/";
    public readonly string[] Dumps;
    public readonly string Server;

    public RedPacketRun()
    {
        string server;
        string output = Game.PlayFromCity("click " + Main + "Bottom/hongbaoTips\nwait 0.5\ndump\nclick " + City + "RedPacketRobView(Clone)/left/rob/btn_action\nwait 0.3\ndump\n"
            + "click " + City + "RedPacketRobView(Clone)/left/btn_close\nclick " + Main + "TopRight/vertical/btn_gongneng/function/grid/btn_hongbao\nwait 0.5\n"
            + "input " + Send + "count 3\nclick " + Send + "btn_send\nwait 0.2\ndump\nclick " + Send + "btn_send\nwait 0.3\n"
            + "click AppStart/uiroot(Clone)/viewtree/ConfirmView2(Clone)/tanchuang1/btn_ok\nwait 0.5", out server);
        Dumps = output.Split("end dump");
        Server = server;
    }
}

public class RedPacketTests : IClassFixture<RedPacketRun>
{
    private readonly RedPacketRun run;

    public RedPacketTests(RedPacketRun run)
    {
        this.run = run;
    }

    [Fact]
    public void TheAnnouncedPacketIsRobbedAndOneIsSent()
    {
        Assert.Contains("recv 54_4 00006979", run.Server);
        Assert.Contains("RedPacketRobView(Clone)/left/rob/desc | 发了一个世界红包", run.Dumps[0]);
        Assert.Contains("recv 54_9 00006979", run.Server);
        Assert.Contains("RedPacketRobView(Clone)/left/alert/num | 58", run.Dumps[1]);
        Assert.Contains("RedPacketView(Clone)/right/numedu | 今日可发红包额度：5000", run.Dumps[2]);
        Assert.Contains("RedPacketView(Clone)/right/send | 已发出300元宝，共2个红包", run.Dumps[2]);
        Assert.Contains("recv 54_2 01" + "00000064" + "05", run.Server);
    }

    [Fact]
    public void FewerThanFivePacketsAreRefusedAndRaisedToFive()
    {
        Assert.Contains("viewtree/Message/message | 红包个数不能少于5个", run.Dumps[2]);
        Assert.Contains(RedPacketRun.Send + "count | 5", run.Dumps[2]);
    }
}
