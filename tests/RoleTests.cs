using Xunit;

/// <summary>The role's views, as the README's J11 row reaches them; the game starts once for the class.</summary>
public class RoleRun
{
    public const string V = "AppStart/uiroot(Clone)/viewtree/";
    public const string Role = V + "MiddleLayer/RoleView(Clone)/";
    public const string Closet = Role + "closet/main/";
    public readonly string Output, Wardrobe, WardrobeServer, Titles, TitlesServer;

    public RoleRun()
    {
        string server;
        // the head button: the role's properties and worn equipment, a piece's tips
        Output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/TopLeft/juese/btn_head\nwait 0.5\n" +
            "click " + Role + "pro/equip/EquipList(Clone)/Background/left/item1\nwait 0.3\ndump", out server);
        // the fashion pieces in the bag lead to the wardrobe: the worn fashion taken off, the other one put on
        const string goods = V + "MiddleLayer/GoodsView(Clone)/";
        Wardrobe = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/BottomRight/btn_beibao\nwait 0.5\nclick " + goods + "tabs/4\nclick " + goods + "items/Grid/5\nwait 0.3\n" +
            "click " + V + "MiddleLayer/GoodsDetailView(Clone)/btn_use\nwait 0.8\nclick " + Closet + "evolve/btn_equip\nwait 0.5\ndump\n" +
            "click " + Closet + "book/ScrollView/Grid/10004\nclick " + Closet + "evolve/btn_equip\nwait 0.5\ndump", out server);
        WardrobeServer = server;
        // the title button: the titles owned first, the chosen one worn
        const string title = V + "MiddleLayer/TitleView(Clone)/";
        Titles = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/TopRight/vertical/btn_gongneng/function/grid/btn_title\nwait 0.5\ndump\n" +
            "click " + title + "left/btn_ok\nwait 0.5\ndump", out server);
        TitlesServer = server;
    }
}

public class RoleTests : IClassFixture<RoleRun>
{
    private readonly RoleRun run;

    public RoleTests(RoleRun run)
    {
        this.run = run;
    }

    [Fact]
    public void TheHeadButtonShowsTheRoleAndItsWornEquipment()
    {
        Assert.Contains(RoleRun.Role + "pro/right/name | 云中君", run.Output);
        Assert.Contains("EquipList(Clone)/Background/left/item1/icon | UISprite(10001)", run.Output);
        Assert.Contains("EquipList(Clone)/Background/left/item1/stren | +3", run.Output);
        Assert.Contains("EquipList(Clone)/Background/left/item2/pos | " + Game.Word("Equip.Pos2"), run.Output);
        Assert.Contains("EquipmentTipsView(Clone)/equipTips/content/lblEquipmentName | [1094df]青锋剑[-][FED600] +3[-]", run.Output);
    }

    [Fact]
    public void TheWardrobeTakesTheWornFashionOffAndPutsTheOtherOn()
    {
        Assert.Contains("recv 5_7 0000271d", run.WardrobeServer);
        Assert.Contains("Message/message | " + Game.Word("ClosetControl_100"), run.Wardrobe);
        Assert.Contains("recv 5_6 0000271e08", run.WardrobeServer);
        Assert.Contains(RoleRun.Closet + "book/ScrollView/Grid/10004/name | 霓虹时装 +0", run.Wardrobe);
        Assert.Contains(RoleRun.Closet + "evolve/btn_equip/label | " + Game.Word("ClosetView_2700"), run.Wardrobe);
    }

    [Fact]
    public void TheTitlesListTheOwnedOnesFirstAndTheChosenOneIsWorn()
    {
        string[] dumps = run.Titles.Split("end dump");
        Assert.Contains("recv 42_1", run.TitlesServer);
        Assert.Contains("TitleView(Clone)/right/grid/2/name | 一代宗师", dumps[0]);
        Assert.Contains("TitleView(Clone)/left/btn_ok/label | " + Game.Word("TitleView_200"), dumps[0]);
        Assert.Contains("recv 42_2 0100002711", run.TitlesServer);
        Assert.Contains("TitleView(Clone)/left/btn_ok/label | " + Game.Word("TitleView_100"), dumps[1]);
    }
}
