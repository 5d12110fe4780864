/*
 * One lazily played run goes through the mall, its exchange tab, its VIP page and its item page,
 * and every fact asserts on its output and server log. Two more facts play their own runs: one for
 * the NPC shop keeper, one for the bag's tokens. The mall facts search the whole unsplit output.
 * Because the run's steps happen in a fixed order, later values such as the diamond counts depend
 * on earlier purchases in the same script.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Shops: the city's shop button opens the mall; buying there and in its exchange tab.</summary>
public class ShopTests
{
    /// <summary>
    /// Mall starts at "viewtree/" so it matches dump lines as a substring; clicks prepend
    /// "AppStart/uiroot(Clone)/" to it to get the full path.
    /// </summary>
    const string Mall = "viewtree/TopLayer/MallShopView(Clone)";
    /// <summary>
    /// Store is the exchange store's first goods slot, grid/01; after a refresh the NPC and recycle
    /// shops also show a 01(Clone) slot.
    /// </summary>
    const string Store = Mall + "/duihuan/StoreView/mainView/right/goodsListContainer/grid/01";

    /// <summary>
    /// Lazy plays the script once, on the first fact that reads Run.Value, and every other mall
    /// fact reuses its output (Item1) and server log (Item2).
    /// </summary>
    static readonly Lazy<Tuple<string, string>> Run = new Lazy<Tuple<string, string>>(() =>
    {
        string m = "AppStart/uiroot(Clone)/" + Mall, server;
        // The eight dumps follow each step: mall buy, exchange buy, refresh price, refresh done,
        // VIP 2 refused, VIP 1 bought, duel tab, item page buy.
        string output = Game.PlayFromCity(
            "click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/BottomRight/btn_shangcheng\nwait 1\n" +
            "click " + m + "/mall/scrollView/grid/1:29121\nwait 0.2\nclick " + m + "/mall/buyMall/window/btn_buy\nwait 1\ndump\n" +
            "click " + m + "/function/grid/3btn_menu_duihuan\nwait 1\n" +
            "click AppStart/uiroot(Clone)/" + Store + "\nwait 0.2\nclick " + m + "/duihuan/StoreView/alertView/btn_buy\nwait 1\ndump\n" +
            "click " + m + "/duihuan/StoreView/mainView/btn_refresh\nwait 0.5\ndump\nclick AppStart/uiroot(Clone)/viewtree/ConfirmView(Clone)/tanchuang1/btn_ok\nwait 1\ndump\n" +
            "click " + m + "/function/grid/2btn_menu_vip\nwait 1\nclick " + m + "/vipMall/scrollView/grid/2:29132/btn_buy\nwait 0.2\ndump\n" +
            "click " + m + "/vipMall/scrollView/grid/1:29131/btn_buy\nwait 1\ndump\n" +
            "click " + m + "/function/grid/3btn_menu_duihuan\nwait 0.2\nclick " + m + "/duihuan/tab/scrollview/Grid/toggle2\nwait 1\ndump\n" +
            "click " + m + "/function/grid/0btn_menu_item\nwait 1\nclick " + m + "/mall/scrollView/grid/2:38\nwait 0.2\nclick " + m + "/mall/buyMall/window/btn_buy\nwait 1\ndump",
            out server);
        return Tuple.Create(output, server);
    });

    [Fact]
    public void TheMallShowsTheServersGoodsAndBuyingTakesOneOffTheLimit()
    {
        // Opening the mall asks for its goods with 15_2; the purchase that follows is 15_1 for the
        // slot 1:29121.
        Assert.Contains("recv 15_2 02", Run.Value.Item2);
        Assert.Contains("recv 15_1 02000071c100000001", Run.Value.Item2);
        Assert.Contains(Mall + "/mall/scrollView/grid/2:29122/name | 强化石礼包", Run.Value.Item1);
        // The limit reads 4/9 after the single purchase logged above.
        Assert.Contains(Mall + "/mall/scrollView/grid/1:29121/desc | VIP 2" + Game.Word("MallView_700") + "[03cc04]4/9[-]", Run.Value.Item1);
        // the 道具 page's 洗练石 bought is answered for itself, with its goods and the diamonds it took
        Assert.Contains("recv 15_1 010000002600000001", Run.Value.Item2);
        Assert.Matches(@"CommonNewItemsAlertView\(Clone\)/grid/\d+/item_name_\d+ \| 洗练石", Run.Value.Item1);
        Assert.Contains("MainView(Clone)/TopLeft/money/lingshi/value | 648", Run.Value.Item1);
    }

    [Fact]
    public void TheExchangeStoreListsItsGoodsAndTheServerRefusesWithoutEnoughCoin()
    {
        // The exchange buy goes to the server, which refuses it for lack of arena coin; the
        // refusal is the server's text, not a word entry.
        Assert.Contains("recv 5_10 02010000714a", Run.Value.Item2);
        Assert.Contains(Store + "/mz | 强化石×5", Run.Value.Item1);
        Assert.Contains("viewtree/Message/message | 竞技币不足", Run.Value.Item1);
        // the duel's store tab asks for its goods and lists them by its own config row
        Assert.Contains("recv 5_9 06", Run.Value.Item2);
        // Listing the duel tab must leave no StoreMode.GetGridNum line in the output.
        Assert.DoesNotContain("StoreMode.GetGridNum", Run.Value.Item1);
        // its refresh, its price asked first, answered with new goods for the diamonds
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + Game.Word("StoreShopView.refreshTip1") + "20" + Game.Word("VoUtils.MoneyType1"), Run.Value.Item1);
        Assert.Contains("recv 5_11 02", Run.Value.Item2);
        // After the refresh the first slot holds a different goods.
        Assert.Contains(Store + "/mz | 洗练石×1", Run.Value.Item1);
        Assert.Contains("MainView(Clone)/TopLeft/money/lingshi/value | 608", Run.Value.Item1);
    }

    [Fact]
    public void TheVipMallListsItsGiftsAndRefusesOneAboveTheRolesVip()
    {
        Assert.Contains(Mall + "/vipMall/scrollView/grid/1:29131/items/1/num | 5", Run.Value.Item1);
        // The VIP 2 gift is refused on the client with MallVipView_300, and no 15_1 for it appears
        // in the log.
        Assert.Contains("viewtree/Message/message | " + Game.Word("MallVipView_300"), Run.Value.Item1);
        Assert.DoesNotContain("recv 15_1 03000071cc", Run.Value.Item2);
        // the VIP1 gift bought is answered for itself
        Assert.Contains("recv 15_1 03000071cb00000001", Run.Value.Item2);
        // The diamond count is read after the VIP 1 purchase, which follows the earlier mall and
        // refresh spending.
        Assert.Contains("MainView(Clone)/TopLeft/money/lingshi/value | 528", Run.Value.Item1);
    }

    [Fact]
    public void TheShopKeepersNpcOpensHisShopWhereBuyingTakesOneOffAndNoRefreshIsLeft()
    {
        // This local Store shadows the class constant and points at the NPC shop's own store view.
        const string Store = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/NPCShopView(Clone)/duihuan/StoreView";
        string server;
        // The touch at 870 380 walks to the shop keeper and opens his shop. The refresh tap comes
        // first and gets the refreshOver message; then the first goods and the 01(Clone) goods are
        // each bought.
        string output = Game.PlayFromCity("touch 870 380\nwait 2\nclick " + Store + "/mainView/temp/btn_refresh\ndump\n" +
            "click " + Store + "/mainView/right/goodsListContainer/grid/01\nwait 0.2\nclick " + Store + "/alertView/btn_buy\nwait 0.2\n" +
            "click " + Store + "/mainView/right/goodsListContainer/grid/01(Clone)\nwait 0.2\nclick " + Store + "/alertView/btn_buy\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The NPC shop asks for its goods with 5_9 09, where the mall's duel tab used 06.
        Assert.Contains("recv 5_9 09", server);
        Assert.Contains(Store + "/mainView/right/goodsListContainer/grid/01(Clone)/mz | 洗练石×1", dumps[0]);
        Assert.Contains("viewtree/Message/message | " + Game.Word("StoreShopView.refreshOver"), dumps[0]);
        Assert.Contains("recv 5_10 09010000714a", server);
        // After one purchase the first goods' count reads 2/5.
        Assert.Contains(Store + "/mainView/right/goodsListContainer/grid/01/allNum | " + Game.Word("NPCShopView_100") + "[03cc04]2/5", dumps[1]);
        // The second goods bought (its place 2) is answered for itself: its message, sold out, the first's count kept.
        Assert.Contains("recv 5_10 09020000714b", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("StoreMode_200") + "洗练石[03cc04]X1", dumps[1]);
        // The second goods shows sellout, and the first goods keeps its own count.
        Assert.Contains(Store + "/mainView/right/goodsListContainer/grid/01(Clone)/sellout", dumps[1]);
        // each paid for: 678 diamonds less the first's 20 and the second's 50
        Assert.Contains(Store + "/mainView/temp/moneyValue | 608", dumps[1]);
    }

    [Fact]
    public void TheBagsTokensLeadToTheActivityExchangeAndTheRecycleShopWhichRefusesWithoutPieces()
    {
        // Bag is a command prefix that opens the bag; it is reused in both runs, and the second
        // run opens the bag a second time.
        const string V = "AppStart/uiroot(Clone)/viewtree/", Bag = "click " + V + "city/BaseLayer/MainView(Clone)/BottomRight/btn_beibao\nwait 0.5\n";
        // Use closes a tap on a bag slot by pressing the goods detail's use button.
        const string Use = "\nwait 0.3\nclick " + V + "MiddleLayer/GoodsDetailView(Clone)/btn_use\nwait 1\n";
        const string Row = V + "MiddleLayer/ActExchangeView(Clone)/all/scrollView/grid/item", Recycle = V + "MiddleLayer/RecycleShopView(Clone)/duihuan/StoreView";
        // A first run only dumps the bag, so the second run can tap the slots where the items
        // actually landed.
        string server, bag = Game.PlayFromCity(Bag + "dump", out server);
        // other jobs fill the bag too: find the exchange token and the recycle ticket where it shows them
        string token = Regex.Match(bag, @"GoodsView\(Clone\)/items/Grid/(\d+)/icon \| UISprite\(29901\)").Groups[1].Value;
        string ticket = Regex.Match(bag, @"GoodsView\(Clone\)/items/Grid/(\d+)/icon \| UISprite\(29902\)").Groups[1].Value;
        string output = Game.PlayFromCity(Bag + "click " + V + "MiddleLayer/GoodsView(Clone)/items/Grid/" + token + Use +
            "click " + Row + "/btn_exchange\nwait 0.2\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\ndump\n" +
            "click " + V + "MiddleLayer/ActExchangeView(Clone)/all/btn_close\n" + Bag + "click " + V + "MiddleLayer/GoodsView(Clone)/items/Grid/" + ticket + Use +
            "click " + Recycle + "/mainView/right/goodsListContainer/grid/01\nwait 0.2\nclick " + Recycle + "/alertView/btn_buy\nwait 0.5\ndump\n" +
            "click " + Recycle + "/mainView/temp/rule\nclick " + Recycle + "/mainView/temp/btn_refresh\nwait 0.2\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\ndump", out server);
        // dumps[0] comes after the exchange, dumps[1] after the refused recycle buy, and dumps[2]
        // after the rules and refresh.
        string[] dumps = output.Split("end dump");
        // redrawn with the bag's tokens after the exchange (5_1 before 16_2): 1 of the 2 it costs
        Assert.Contains(Row + "/num1 | 1/2", dumps[0]);
        // The exchange is sent as 16_2 after the confirmation; the row's count is redrawn from the
        // bag's tokens.
        Assert.Contains("recv 16_2 71490002", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("ExchangeControl_100"), dumps[0]);
        // Opening the recycle shop sends 5_13; buying sends 5_14, and the server refuses it for
        // lack of pieces.
        Assert.Contains("recv 5_13", server);
        Assert.Contains(Recycle + "/mainView/right/goodsListContainer/grid/01(Clone)/mz | 洗练石×5", dumps[1]);
        Assert.Contains("recv 5_14 010000714a", server);
        Assert.Contains("viewtree/Message/message | 碎片不足", dumps[1]);
        // its rules, and its refresh answered with the new pieces for the diamonds
        Assert.Contains("RulesView(Clone)/tip/tip | 将多余的碎片", dumps[2]);
        // The refresh, confirmed, sends 5_15; after it the first slot shows the new pieces, and
        // the money left is 658.
        Assert.Contains("recv 5_15", server);
        Assert.Contains(Recycle + "/mainView/right/goodsListContainer/grid/01/mz | 洗练石×5", dumps[2]);
        Assert.Contains(Recycle + "/mainView/temp/moneyValue | 658", dumps[2]);
    }
}
