using Xunit;

/// <summary>The player's run through the red packets, as the README's red packet row gives it; the game starts once for the class.</summary>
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
            + "click AppStart/uiroot(Clone)/viewtree/ConfirmView2(Clone)/tanchuang1/btn_ok\nwait 1\ndump", out server);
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
        // the packet sent (27002) opens as the role's own, not the one robbed
        Assert.Contains("recv 54_4 0000697a", run.Server);
        Assert.Contains("RedPacketRobView(Clone)/left/rob/name | 【云中君】", run.Dumps[3]);
        // its 100 diamonds paid
        Assert.Contains("MainView(Clone)/TopLeft/money/lingshi/value | 578", run.Dumps[3]);
    }

    [Fact]
    public void FewerThanFivePacketsAreRefusedAndRaisedToFive()
    {
        Assert.Contains("viewtree/Message/message | 红包个数不能少于5个", run.Dumps[2]);
        Assert.Contains(RedPacketRun.Send + "count | 5", run.Dumps[2]);
    }

    [Fact]
    public void SeeOtherShowsTheOthersSharesAndTheRecordsReadTheirStates()
    {
        string server, rob = RedPacketRun.City + "RedPacketRobView(Clone)/", records = RedPacketRun.City + "RedPacketView(Clone)/left/record/";
        string output = Game.PlayFromCity("click " + RedPacketRun.Main + "Bottom/hongbaoTips\nwait 0.5\nclick " + rob + "left/rob/seeOther\nwait 0.5\ndump\n" +
            "click " + rob + "left/rob/seeOther\nwait 0.3\ndump\nclick " + rob + "left/btn_close\nclick " + RedPacketRun.Main + "TopRight/vertical/btn_gongneng/function/grid/btn_hongbao\n" +
            "wait 0.5\nclick " + RedPacketRun.City + "RedPacketView(Clone)/left/function/record\nwait 0.5\ndump\nclick " + records + "receive\nwait 0.5\n" +
            "click " + records + "ScrollView/Grid/0001,27000\nwait 0.5\ndump\nclick " + rob + "left/btn_close\nclick " + records + "ScrollView/Grid/0000,27001\nwait 0.3\n" +
            "click " + rob + "left/rob/btn_action\nwait 0.5\ndump\nclick " + rob + "left/btn_close\nclick " + records + "ScrollView/Grid/0001,27000/name\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The shares asked for (54_6, page 1) slide in beside the packet; a second tap slides them away.
        Assert.Contains("recv 54_6 0000697901", server);
        Assert.Contains(rob + "right/num | " + string.Format(Game.Word("RedPacketRobView_400"), 2, 10), dumps[0]);
        Assert.Contains(rob + "right/ScrollView/Grid/0001/name | 【赵灵儿】", dumps[0]);
        Assert.DoesNotContain(rob + "right", dumps[1]);
                // The packets sent (54_7), then those received: the one not robbed yet (1) to take, the robbed one (2) by its money,
        // whose blessing is asked when it opens (54_5).
        Assert.Contains(records + "ScrollView/Grid/0000,26990/money | 200", dumps[2]);
        Assert.Contains(records + "ScrollView/Grid/0000,27001/status | [03cc04]" + Game.Word("RedPacketView_700") + "[-]", dumps[3]);
        Assert.Contains(records + "ScrollView/Grid/0001,27000/money | 66", dumps[3]);
        Assert.Contains("recv 54_5 00006978", server);
        Assert.Contains("RedPacketRobView(Clone)/left/alert/content | 新年快乐", dumps[3]);
        // The one to take opens with its rob button and is robbed (54_9), its record then by its money; a sender's name opens his info (3_3).
        Assert.Contains("recv 54_9 00006979", server);
        Assert.Contains(rob + "left/alert/num | 58", dumps[4]);
        Assert.Contains(records + "ScrollView/Grid/0000,27001/money | 58", dumps[4]);
        Assert.Contains("recv 3_3 0000000000004e22", server);
        Assert.Contains("RoleView(Clone)/EquipList(Clone)/Background/rname | Lv.38 赵灵儿", dumps[5]);
    }
}
