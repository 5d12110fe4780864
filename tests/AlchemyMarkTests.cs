/*
 * Runs one long script through the alchemy window's mark tab. In order: a ten-summon is confirmed,
 * the recycle is asked and confirmed, the first hole's mark is raised, then the armour is chosen,
 * summoned for and its mark set in hole 1. Each step's request is checked in the server log and
 * its result in the dump that follows it, dumps[0] to dumps[4].
 */
using Xunit;

/// <summary>Alchemy marks: ten summons of a mark, recycling the one not set, raising a set mark with spirit enough, and the armour's summon set in its hole.</summary>
public class AlchemyMarkTests
{
    const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    const string View = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/Alchemy(Clone)";
    /// <summary>
    /// Confirm boxes on this tab come from ConfirmView2, not the ConfirmView that AlchemyTests
    /// uses.
    /// </summary>
    const string Confirm = "AppStart/uiroot(Clone)/viewtree/ConfirmView2(Clone)/tanchuang1/";

    [Fact]
    public void ThePlayerSummonsTenTimesRecyclesTheRareMarkAfterAskingAndRaisesTheFirstMark()
    {
        string server;
        string mark = View + "/Mark/";
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_lianbaolu\nwait 1\nclick " + View + "/function/chb_menu_mark\nwait 1\n"
            + "click " + mark + "middle/summon/btn_summonTen\nwait 0.2\nclick " + Confirm + "btn_ok\nwait 0.5\ndump\n"
            + "click " + mark + "middle/recycle/btn_recycle\nwait 0.2\ndump\nclick " + Confirm + "btn_ok\nwait 0.5\n"
            + "click " + mark + "left/holeList/1/btn_up\nclick " + mark + "alert/btn_up\nwait 0.5\ndump\n"
            + "click " + mark + "alert/btn_close\nclick " + mark + "right/equipList/5\nwait 0.5\nclick " + mark + "middle/summon/btn_summon\nwait 0.5\ndump\n"
            + "click " + mark + "left/holeList/1/btn_replace\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 14_30 0000271b", server);
        // The message is two Game.Word texts with the counts 10 and 90 placed after each.
        Assert.Contains("viewtree/Message/message | " + Game.Word("MarkControl_100") + "10" + Game.Word("MarkControl_200") + "90", dumps[0]);
        Assert.Contains(mark + "middle/lingli/name | 灵力：100", dumps[0]);
        Assert.Contains(mark + "middle/recycle/info/name | [b258f7]天罡印[-]", dumps[0]);
        Assert.Contains(mark + "middle/recycle/num | 回收可得40灵力", dumps[0]);
        // dumps[1] is taken after the recycle click but before its confirm, so it still shows the
        // confirm's tips.
        Assert.Contains(Confirm + "tips | " + Game.Word("MarkView_1600"), dumps[1]);
        Assert.Contains("recv 14_15 0000271b", server);
        Assert.Contains(mark + "middle/summon/useDiam/num | 20", dumps[2]);
        Assert.Contains("recv 14_17 0000271b01", server);
        Assert.Contains(mark + "left/holeList/1/name | [03cc04]磐石印[-][03cc04] Lv.3/10[-]", dumps[2]);
        Assert.Contains(mark + "alert/attr/consume | 升级消耗20灵力\n当前灵力：[03cc04]125[-]", dumps[2]);
        // the armour's own summon is answered for the armour
        Assert.Contains("recv 14_14 0000271c", server);
        // Clicking equipList/5 switches the left panel's name to the armour before the single
        // summon is made.
        Assert.Contains(mark + "left/equipName/name | [03cc04]玄铁甲[-]", dumps[3]);
        Assert.Contains(mark + "middle/recycle/info/name | [1094df]破军印[-]", dumps[3]);
        // and set in the armour's first hole
        Assert.Contains("recv 14_16 0000271c01", server);
        Assert.Contains(mark + "left/holeList/1/name | [1094df]破军印[-][1094df] Lv.1/10[-]", dumps[4]);
    }
}
