/*
 * Covers the draw screens reached from the main view: the treasure pavilion's ranking, ten draw
 * and single draw, the soul chest bought from the reward view, the lucky roulette, the gold box
 * and digging. Each test clicks through a script, waits for replies and dumps. The checks read
 * both the dump text and the server's recv lines, where 33_2 carries a different payload for the
 * ten draw and the single draw.
 */
using Xunit;

/// <summary>Draws: the treasure pavilion's ten draws, the roulette, whose spin needs a draw left, the gold box and digging.</summary>
public class DrawTests
{
    const string V = "AppStart/uiroot(Clone)/viewtree/";

    [Fact]
    public void TheSpendingRankingShowsAndTenDrawsShowTheServersGiftsAroundTheWheel()
    {
        string server;
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/TopRight/vertical/btn_zhenbaoge\nwait 1\n" +
            "click " + V + "TopLayer/LuckDraw(Clone)/btn_rank\nwait 0.5\ndump\nclick " + V + "TopLayer/LuckDrawRankView(Clone)/btn_close\n" +
            "click " + V + "TopLayer/LuckDraw(Clone)/part1/btn_ten\nwait 1.5\ndump", out server);
        Assert.Contains("recv 33_2 02", server);
        Assert.Contains("TopLayer/LuckDraw(Clone)/part1/time | " + Game.Word("LuckDrawView_1000") + "3/5", output);
        // Slots are indexed from 0, so slot 9 is the tenth gift's.
        Assert.Contains("TopLayer/HunXiaRewardView(Clone)/icon/9/num | 10", output);
        Assert.Contains("recv 33_5", server);
        // The second rank row's name is wrapped in the colour tag [03cc04]…[-].
        Assert.Contains("LuckDrawRankView(Clone)/right/rank/rank2/name | [03cc04]云中君[-]", output);
    }

    [Fact]
    public void ASingleDrawShowsItsOneGiftAndTheSoulChestItsEight()
    {
        string server, r = V + "TopLayer/HunXiaRewardView(Clone)";
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/TopRight/vertical/btn_zhenbaoge\nwait 1\n" +
            "click " + V + "TopLayer/LuckDraw(Clone)/part1/btn_one\nwait 2\ndump\nclick " + r + "/btn_ok\nwait 0.3\ndump\n" +
            "click " + V + "TopLayer/LuckDraw(Clone)/part3/btn_buy\nwait 3.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 33_2 00", server);
        Assert.Contains(r + "/icon/0/icon | UISprite(31001)", dumps[0]);
        // The trailing space limits the check to slot 1 itself rather than slots such as 10. It
        // shows that the single draw fills only slot 0.
        Assert.DoesNotContain(r + "/icon/1 ", dumps[0]);
        // the again button buys the soul chest: its caption and the diamonds' icon beside its price
        Assert.Contains(r + "/btn_again/label | 再抽一次", dumps[0]);
        Assert.Contains(r + "/price/jb | UISprite(icon_ls_1)", dumps[0]);
        // its one gift shown, the button takes the player back to the draws
        Assert.DoesNotContain(r, dumps[1]);
        Assert.Contains("recv 33_4 00000001", server);
        // The soul chest's eight gifts take slots 0 to 7. Slot 7's num and slot 0's presence are
        // both checked.
        Assert.Contains(r + "/icon/7/num | 8", dumps[2]);
        Assert.Contains(r + "/icon/0 |", dumps[2]);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void TheRouletteWithNoDrawsLeftSaysSoAndTheOtherSpinsTenTimes()
    {
        // The trailing slash lets the control names below be appended directly.
        string server, r = V + "MiddleLayer/GiftLuckyRoulette(Clone)/";
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_roulette\nwait 1\n" +
            "click " + r + "btn_openOne\nwait 0.2\ndump\nclick " + r + "menu_grid/btn_menu(Clone)\nclick " + r + "btn_openOne\nwait 1.5\ndump", out server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("GiftLuckyRouletteView_400"), output);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 29_38 00007919", server);
        // The payload one higher must appear nowhere in the transcript, so only the chosen
        // roulette was asked for.
        Assert.DoesNotContain("0000791a", server);
        Assert.Contains("GiftLuckyRouletteRewardView(Clone)/icon/8/num | 3", output);
        // ten of its 12 draws spent: the server's count (29_35), before the spins' prizes, in both views
        Assert.Contains("GiftLuckyRoulette(Clone)/lab_surplus | " + string.Format(Game.Word("GiftLuckyRouletteView_300"), 2, 20), dumps[1]);
        Assert.Contains("GiftLuckyRouletteRewardView(Clone)/price | " + string.Format(Game.Word("GiftLuckyRouletteView_300"), 2, 20), dumps[1]);
    }

    [Fact]
    public void TheGoldBoxBuysOnceWithItsCritsAndRefusesABatchWithoutDiamonds()
    {
        string server, g = V + "MiddleLayer/GoldBoxView(Clone)/";
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/TopLeft/money/huangjin/btn_add\nwait 1\ndump\n" +
            "click " + g + "btn_buy\nwait 0.5\ndump\nclick " + g + "btn_batch\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        // Before buying, 8 of 10 buys are left and the gold label reads 10000.
        Assert.Contains(g + "times | 8/10", dumps[0]);
        Assert.Contains(g + "gold | 10000", dumps[0]);
        Assert.Contains("recv 3_43 01", server);
        // After one buy (payload 01), the first crit row shows 20000, the count falls from 8/10 to
        // 7/10, and the main view's gold reads 42345.
        Assert.Contains(g + "crits/01/gold | 20000", dumps[1]);
        Assert.Contains(g + "times | 7/10", dumps[1]);
        Assert.Contains("MainView(Clone)/TopLeft/money/huangjin/value | 42345", dumps[1]);
        // The batch asks with payload 02 and is refused with the diamonds-short message.
        Assert.Contains("recv 3_43 02", server);
        Assert.Contains("viewtree/Message/message | 钻石不足", dumps[2]);
    }

    [Fact]
    public void DiggingBesideTheCrystalSpinsTheServersTreasuresAndTakesOne()
    {
        string server;
        // Four dumps 1.5 seconds apart cover the spin. The checks search the whole output, so the
        // result may land in any of them.
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/Bottom/WabaoTips\nwait 1\ndump\n" +
            "click " + V + "MiddleLayer/DiggerRewardView(Clone)/btn_get\n" +
            "wait 1.5\ndump\nwait 1.5\ndump\nwait 1.5\ndump\nwait 1.5\ndump", out server);
        Assert.Contains("recv 67_2 00094fe5", server);
        // Only the presence of grid item 0017's name label is checked, not its text.
        Assert.Contains("DiggerRewardView(Clone)/content/grid/0017/name | ", output);
        Assert.Contains("recv 67_4", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("DiggerModle_300"), output);
    }
}
