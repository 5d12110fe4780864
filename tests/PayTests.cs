/*
 * Checks VIP and paying through scripted sessions from the city, reading the dumps in the output
 * and the server's "recv" log. The first three tests share one long session held in Run, which
 * plays the first pay's offer and its reward, the pay offers and the VIP view's reward. Each other
 * test plays its own session through the invest plan views. Vip and Mall are paths without the
 * root prefix, and the assertions match them as substrings of the dumped paths.
 */
using System;
using Xunit;

/// <summary>VIP and paying: the first pay's offer, paying, which stays unpaid, and the VIP view's due reward.</summary>
public class PayTests
{
    const string Vip = "viewtree/MiddleLayer/VIPView(Clone)";
    const string Mall = "viewtree/MiddleLayer/MallView(Clone)";

    /// <summary>
    /// Lazy runs the shared session once, on the first test that reads Value, and later tests reuse
    /// its record: Item1 is the output and Item2 the server's log.
    /// </summary>
    static readonly Lazy<Tuple<string, string>> Run = new Lazy<Tuple<string, string>>(() =>
    {
        // v is the root prefix that the click paths need; server sits on the same line for the out
        // argument.
        string v = "AppStart/uiroot(Clone)/", server;
        // Four dumps: the first pay view, the weapon's tips and the reward after the pay button,
        // the pay offers after one is chosen, and the VIP view after its reward is taken.
        string output = Game.PlayFromCity(
            "click " + v + "viewtree/city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_shouchong\nwait 1\ndump\n" +
            "click " + v + Mall + "/firstpay/left/weapon/weaponbg\nwait 0.3\nclick " + v + Mall + "/firstpay/right/btn_pay\nwait 1\ndump\n" +
            // the reward taken, the first pay's button goes: the diamonds' button leads to paying
            "click " + v + "viewtree/TopLayer/CommonGetTreasureView(Clone)/mask\nclick " + v + "viewtree/city/BaseLayer/MainView(Clone)/TopLeft/money/lingshi/btn_add\nwait 1\n" +
            "click " + v + Mall + "/function/grid/1btn_menu_chongzhi\nwait 0.2\nclick " + v + Mall + "/pay/scrollView/grid/0_60\nwait 0.2\ndump\n" +
            "click " + v + Mall + "/pay/vip/btn_vip\nwait 1\nclick " + v + Vip + "/right/btn_get\nwait 0.5\ndump",
            out server);
        return Tuple.Create(output, server);
    });

    [Fact]
    public void TheVipLevelsDueRewardIsTaken()
    {
        // The VIP view's get button sends 32_2, and the last dump shows the exp bar at 150/300.
        Assert.Contains("recv 32_2 02", Run.Value.Item2);
        Assert.Contains(Vip + "/vip_exp_panel/exp_progress_bar/progress_value | 150/300", Run.Value.Item1);
        Assert.Contains(Vip + "/right/desc | " + Game.Word("VIPView_800"), Run.Value.Item1);
    }

    [Fact]
    public void TheFirstPaysWeaponShowsItsTipsAndItsRewardTakenShowsIt()
    {
        const string Tips = "viewtree/TopUILabyer/EquipmentTipsView(Clone)/equipTips/content/";
        Assert.Contains(Tips + "lblEquipmentName | [ff7616]青锋剑[-]", Run.Value.Item1);
        Assert.Contains(Tips + "label_quality_value | " + Game.Word("EquipmentTipsView_100") + Game.Word("GoodsConst_500"), Run.Value.Item1);
        Assert.Contains("recv 29_10", Run.Value.Item2);
        Assert.Contains("CommonGetTreasureView(Clone)/info/desc | [FFFFFF]" + Game.Word("CommonGetTreasure_100") + "[-][03cc04]+288[-]", Run.Value.Item1);
        // Searches the whole shared output, so an exception logged at any step of the session
        // fails this test.
        Assert.DoesNotContain("Exception", Run.Value.Item1);
    }

    [Fact]
    public void PayingListsTheOffersAndStaysUnpaid()
    {
        Assert.Contains(Mall + "/pay/scrollView/grid/0_300/name | 3000" + Game.Word("PayView_600"), Run.Value.Item1);
        // Choosing an offer leaves it unpaid and shows this message instead.
        Assert.Contains("viewtree/Message/message | " + Game.Word("PayView_2800"), Run.Value.Item1);
        Assert.Contains(Mall + "/firstpay/right/btn_pay/label | " + Game.Word("FirstPayView_400"), Run.Value.Item1);
    }

    [Fact]
    public void TheInvestPlanViewsTakeWhatIsDueRefuseAPlanWithoutDiamondsAndLeaveAGiftUnpaid()
    {
        string server, i = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/InvestPlanView(Clone)/";
        // Plan 1001's button takes its due, plan 2001's confirm is refused for lack of diamonds,
        // and tabs 30301 and 30401 take an activity's reward and ask for a gift, which stays
        // unpaid.
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_czhd\nwait 1\n" +
            "click " + i + "function/grid/1001\nwait 0.2\nclick " + i + "investplan/scrollView/grid/item/btn_quxiao\nwait 0.3\nclick " + i + "function/grid/2001\nwait 0.2\n" +
            "click " + i + "investplan/head/btn_queding\nwait 0.3\ndump\n" +
            "click " + i + "function/grid/30301\nwait 0.2\nclick " + i + "activities/items/grid/0/btn_get\nwait 0.3\ndump\n" +
            "click " + i + "function/grid/30401\nwait 0.2\nclick " + i + "haoli/items/grid/0/btn_get\nwait 0.2\ndump", out server);
        Assert.Contains("recv 29_13 03e9", server);
        Assert.Contains("recv 29_12 07d1", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("InvestPlanControl_600") + "成长基金" + Game.Word("InvestPlanControl_700"), output);
        Assert.Contains("viewtree/Message/message | 钻石不足", output);
        Assert.Contains("InvestPlanView(Clone)/investplan/head/btn_queding/label | " + Game.Word("InvestPlanView_500"), output);
        Assert.Contains("recv 29_16 0000765d01", server);
        Assert.Contains("InvestPlanView(Clone)/activities/items/grid/0/hasget", output);
        Assert.Contains("InvestPlanView(Clone)/activities/value | " + Game.Word("ActivitiesView_500") + "500", output);
        Assert.Contains("InvestPlanView(Clone)/haoli/items/grid/0/numtip | " + string.Format(Game.Word("HaoliItem_400"), 0, 1, 1), output);
        Assert.Contains("viewtree/Message/message | " + Game.Word("PayView_1900"), output);
        // Only the log after the activity's 29_16 is searched, so no 45_ request may follow it;
        // the assertion before makes sure IndexOf is not -1, which Substring would reject.
        Assert.DoesNotContain("recv 45_", server.Substring(server.IndexOf("recv 29_16")));
    }

    [Fact]
    public void ThePayRankingListsItsRolesWithTheRolesOwnRankAndLeadsToPaying()
    {
        string server, i = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/InvestPlanView(Clone)/";
        // Three dumps: after tab 1, after tab 0 and after btn_go, which opens the mall.
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_czhd\nwait 1\n" +
            "click " + i + "function/grid/1\nwait 0.3\ndump\nclick " + i + "function/grid/0\nwait 0.3\ndump\nclick " + i + "payTopList/btn_go\nwait 1\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 29_51", server);
        Assert.Contains(i + "payTopList/items/grid/0/name | " + Game.Word("PayTopList_300"), dumps[0]);
        // The first dump's ranking reads 1+, with row 0 named by PayTopList_300 and no 云中君; after
        // tab 0 the rank is 2 and the rows hold the roles with their servers.
        Assert.Contains(i + "payTopList/ranking | 1+", dumps[0]);
        Assert.Contains(i + "payTopList/btn_go/label | " + Game.Word("PayTopList_800"), dumps[0]);
        Assert.Contains(i + "function/grid/0/name | 充值排行", dumps[1]);
        Assert.Contains(i + "payTopList/items/grid/1/name | 云中君", dumps[1]);
        Assert.Contains(i + "payTopList/items/grid/0/server | 一区 云海", dumps[1]);
        Assert.Contains(i + "payTopList/ranking | 2", dumps[1]);
        Assert.Contains(i + "payTopList/time | " + Game.Word("PayTopList_600"), dumps[1]);
        Assert.DoesNotContain(i + "payTopList/items/grid/1/name | 云中君", dumps[0]);
        Assert.Contains("viewtree/MiddleLayer/MallView(Clone) |", dumps[2]);
    }

    [Fact]
    public void TheMonthCardsRewardIsTakenAndACardNotBoughtLeadsToPaying()
    {
        string server, i = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/InvestPlanView(Clone)/";
        // Tab 17's card takes its reward (44_3), tab 18's card, not bought, leads to the mall, and
        // the mall closed and opened again lists its offers anew.
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_czhd\nwait 1\n" +
            "click " + i + "function/grid/17\nwait 0.2\nclick " + i + "mouthCard/item/btn_quxiao\nwait 0.5\ndump\n" +
            "click " + i + "function/grid/18\nwait 0.2\ndump\nclick " + i + "mouthCard/item/btn_quxiao\nwait 1\ndump\n" +
            // the pay view closed and opened again shows its offers anew
            "click AppStart/uiroot(Clone)/" + Mall + "/btn_close\nwait 0.5\nclick " + i + "mouthCard/item/btn_quxiao\nwait 1\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 44_3 11", server);
        Assert.Contains("CommonNewItemsAlertView(Clone)/win/title | " + Game.Word("CommonNewItemsAlertView_100"), dumps[0]);
        Assert.Contains(i + "mouthCard/item/hasget |", dumps[0]);
        Assert.Contains(i + "mouthCard/head/name | 至尊卡", dumps[1]);
        Assert.Contains(i + "mouthCard/item/btn_quxiao/label | " + Game.Word("MouthCardView_300"), dumps[1]);
        Assert.Contains("viewtree/MiddleLayer/MallView(Clone) |", dumps[2]);
        // The fourth dump, after the mall is reopened, still names the 60 offer.
        Assert.Contains(Mall + "/pay/scrollView/grid/0_60/name | 600" + Game.Word("PayView_600"), dumps[3]);
        Assert.DoesNotContain("Exception", output);
    }
}
