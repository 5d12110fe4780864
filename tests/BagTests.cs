using System.Text.RegularExpressions;
using Xunit;

/// <summary>The player's run through the bag, as the README's bag row gives it; the game starts once for the class.</summary>
public class BagRun
{
    public const string V = "AppStart/uiroot(Clone)/viewtree/";
    public const string Goods = V + "MiddleLayer/GoodsView(Clone)/";
    public const string Detail = V + "MiddleLayer/GoodsDetailView(Clone)/";
    public readonly string Output, Server, Pills;

    public BagRun()
    {
        string server;
        // Other jobs serve goods at entry too: find this job's goods where the bag shows them.
        string[] first = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/BottomRight/btn_beibao\nwait 0.5\ndump\nclick " + Goods + "tabs/4\nwait 0.3\ndump\nclick " + Goods + "tabs/3\nwait 0.3\ndump", out server).Split("end dump");
        Pills = At(first[0], "110204");
        Output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/BottomRight/btn_beibao\nwait 0.5\ndump\n" +
            // the high-level gift bag: its tips on a press, then the level check
            "click " + Goods + "items/Grid/" + At(first[0], "110205") + "\nwait 0.3\npress " + Detail + "background/sprite_icon\nclick " + Detail + "btn_use\nclick " + Detail + "btn_close\n" +
            // the consumables' tab: several pills at once fill the bag
            "click " + Goods + "tabs/4\nclick " + Goods + "items/Grid/" + At(first[1], "110202") + "\nwait 0.3\nclick " + Detail + "background/numSelect/btn_all\nclick " + Detail + "btn_use\nwait 0.3\nclick " + Detail + "btn_close\n" +
            // one gift bag opened, then all the runes sold (the gift bag gave one more)
            "click " + Goods + "items/Grid/" + At(first[1], "110201") + "\nwait 0.3\nclick " + Detail + "btn_use\nwait 0.5\ndump\n" +
            "click " + Detail + "btn_close\nclick " + Goods + "tabs/3\nclick " + Goods + "items/Grid/" + At(first[2], "110203") + "\nwait 0.3\nclick " + Detail + "btn_sell\nwait 0.3\n" +
            "click " + V + "MiddleLayer/GoodsSellView(Clone)/btn_all\nclick " + V + "MiddleLayer/GoodsSellView(Clone)/btn_sell\nwait 0.5\ndump\n" +
            // the two 金之符文 combined into the next rune, then one 回春丹 used
            "click " + Goods + "items/Grid/" + At(first[2], "13101") + "\nwait 0.3\nclick " + Detail + "btn_use\nwait 0.5\ndump\n" +
            "click " + Goods + "tabs/4\nclick " + Goods + "items/Grid/" + At(first[1], "110202") + "\nwait 0.3\nclick " + Detail + "btn_use\nwait 0.5\ndump", out server);
        Server = server;
    }

    /// <summary>The bag slot that shows the goods' icon in a dump.</summary>
    private static string At(string dump, string icon)
    {
        return Regex.Match(dump, @"GoodsView\(Clone\)/items/Grid/(\d+)/icon \| UISprite\(" + icon + @"\)").Groups[1].Value;
    }
}

public class BagTests : IClassFixture<BagRun>
{
    private readonly BagRun run;

    public BagTests(BagRun run)
    {
        this.run = run;
    }

    [Fact]
    public void TheBagListsTheGoodsAndUsingOneShowsWhatItGave()
    {
        Assert.Contains(BagRun.Goods + "items/Grid/" + run.Pills + "/count | 10", run.Output);
        Assert.Contains("recv 5_3 000027110000", run.Server);
        Assert.Contains("CommonNewItemsAlertView(Clone)/grid/1/item_name_1 | 回春丹", run.Output);
        Assert.Contains(BagRun.Detail + "background/lblGoodsCount | " + Game.Word("GoodsDetailView_800") + "[03cc04]1[-]", run.Output);
        Assert.Contains("GetItemView(Clone)/obj(Clone)/name | [03cc04]回春丹[-]X2", run.Output);
        // a 回春丹 used is answered for itself: one fewer of the five, nothing given
        Assert.Contains("recv 5_3 000027120000", run.Server);
        Assert.Contains(BagRun.Detail + "background/lblGoodsCount | " + Game.Word("GoodsDetailView_800") + "[03cc04]4[-]", run.Output.Split("end dump")[4]);
    }

    [Fact]
    public void PressingAnItemShowsItsTips()
    {
        Assert.Contains("GoodsTipsView(Clone)/background/label_goods_name_value | 仙人礼包", run.Output);
    }

    [Fact]
    public void TooHighALevelOrAFullBagShowsTheMessageAndOnlyTheFullBagAsksTheServer()
    {
        Assert.Contains("Message/message | " + string.Format(Game.Word("GoodsDetailView_500"), 99), run.Output);
        Assert.DoesNotContain("recv 5_3 00002715", run.Server);
        Assert.Contains("recv 5_4 000027120005", run.Server);
        Assert.Contains("Message/message | 背包已满", run.Output);
    }

    [Fact]
    public void SellingSendsTheCountAndTheAnswerShows()
    {
        Assert.Contains("recv 5_5 000027130004", run.Server);
        Assert.Contains("Message/message | " + Game.Word("GoodsControl_200"), run.Output);
    }

    [Fact]
    public void CombiningTwoRunesAsksTheServerAndShowsTheRuneMade()
    {
        string last = run.Output.Split("end dump")[3];
        Assert.Contains("recv 5_8 000033370001", run.Server);
        Assert.Contains("Message/message | " + Game.Word("GoodsControl_400"), last);
        Assert.DoesNotContain(BagRun.Detail, last);
    }

    [Fact]
    public void TheFightsMpBottleSaysMpIsFullOrWithNoneLeftOffersToBuySome()
    {
        const string V = "AppStart/uiroot(Clone)/viewtree/";
        const string Bottle = V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_MP/item";
        const string Buy = V + "TopLayer/QuickBuyWindow(Clone)/";
        string server;
        // The skill costs 2 MP; with no bottles, the bottle offers to buy them, 10 more a tap.
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/btn_fuben\nwait 0.5\n" +
            "click " + V + "city/MiddleLayer/CopyView(Clone)/CopyPointView/panelMiddle/grid/1701/pointContianer/17001\nwait 0.3\n" +
            "click " + V + "HighLayer/CopyDetailView(Clone)/btn_fight\nwait 1\nclick " + Bottle + "\ndump\n" +
            "click " + V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1\nclick " + Bottle + "\nwait 0.3\n" +
            "click " + Buy + "num/btn_a\ndump\nclick " + Buy + "btn_buy\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("btn_MP/item/icon | UISprite(610336)", dumps[0]);
        Assert.Contains("Message/message | " + Game.Word("BattleMpBottle_100"), dumps[0]);
        Assert.Contains(Buy + "title/label | " + Game.Word("BattleMpBottle_200") + "法力瓶", dumps[1]);
        Assert.Contains(Buy + "num/lab_num | 20", dumps[1]);
        Assert.Contains(Buy + "need/value | 200", dumps[1]);
        Assert.Contains(Buy + "desc | 使用后回复法力", dumps[1]);
        Assert.Contains(Buy + "btn_buy/label | 购买", dumps[1]);
        Assert.Contains("recv 13_27 0014", server);
        Assert.DoesNotContain("QuickBuyWindow", dumps[2]);
        Assert.Contains(Bottle + "/num | 20", dumps[2]);
    }

    [Fact]
    public void PressingAMonstersHeadShowsItsTips()
    {
        const string V = "AppStart/uiroot(Clone)/viewtree/";
        string server;
        // The tower's layer shows its monsters' heads; a press shows the monster's tips.
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
            "click " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/0/join\nwait 0.5\n" +
            "click " + V + "city/MiddleLayer/ClimbTowerView(Clone)/Main/Items/Grid/1\nwait 0.3\n" +
            "press " + V + "city/MiddleLayer/ClimbTowerView(Clone)/Info/monsters/1\nwait 0.3\ndump", out server);
        Assert.Contains("MonsterTipsView(Clone)/background/label_monster_name_value | [ff7616]灵狐[-]", output);
        Assert.Contains("MonsterTipsView(Clone)/background/label_level_value | Lv.1", output);
    }
}
