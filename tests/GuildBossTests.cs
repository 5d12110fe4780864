/*
 * Drives the guild boss through scripted clicks from the city into the experience view, then
 * checks the dumped UI text and the requests in the server log. Each test passes one script to
 * Game.PlayFromCity and reads the server log from its out parameter. It splits the output on "end
 * dump", so each index is one dump in script order. The second test adds scenario lines that
 * answer chosen requests with chosen replies.
 */
using System;
using Xunit;

/// <summary>The guild boss, from the experience view's time-limited activities.</summary>
public class GuildBossTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string E = V + "MiddleLayer/ExperienceView(Clone)/";
    private const string B = V + "MiddleLayer/GuildBossView(Clone)/boss/Items/Grid/";
    /// <summary>
    /// Shared prefix for both tests: it opens the experience view, picks its time-limited tab and
    /// joins grid entry 3, which leads to the guild boss view. The waits let each view load before
    /// the next click.
    /// </summary>
    private const string Open = "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\nclick " + E + "left/ckb_xshd\nclick " + E + "right/Grid/3/join\nwait 0.5\n";

    [Fact]
    public void TheGuildBossShowsItsStateAndRanksAndIsEntered()
    {
        const string Enter = V + "HighLayer/GuildBossEnter(Clone)/";
        string server;
        string output = Game.PlayFromCity(Open + "click " + V + "MiddleLayer/GuildBossView(Clone)/boss/rule\nwait 0.3\ndump\nclick " + B + "item0/enter/btn_enter\nwait 0.3\ndump\nclick " + Enter + "part_3/btn_fight\nwait 0.3\n"
            + "click " + V + "TopUILabyer/LingBaoGroupPanel(Clone)/btn_ok\nwait 1.5\ndump", out server);
        // The three dumps give dumps[0] the boss list with its rules open, dumps[1] the entry
        // window and dumps[2] the battle after the group panel's OK.
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 31_27", server);
        Assert.Contains("GuildBossView(Clone)/boss/rule | " + Game.Word("RulesView_100"), dumps[0]);
        Assert.Contains("RulesView(Clone)/tip/tip | 宗门活跃度达到要求后", dumps[0]);
        Assert.Contains(B + "item0/enter/num | " + Game.Word("GuildBossItem_100") + "3/10", dumps[0]);
        Assert.Contains(B + "item0/enter/time | " + Game.Word("GuildBossItem_200") + "2/3", dumps[0]);
        Assert.Contains(B + "item1/open/condition | " + Game.Word("GuildBossItem_300") + "200" + Game.Word("GuildBossItem_400"), dumps[0]);
        Assert.Contains("recv 31_28 01", server);
        Assert.Contains(Enter + "part_3/ScrolView/grid/1/name | 碧瑶", dumps[1]);
        Assert.Contains(Enter + "part_3/ScrolView/grid/2/reward | 3000", dumps[1]);
        Assert.Contains("recv 4_1 00016761", server);
        // The battle view's guildboss node shows that the fight was entered, not just requested.
        Assert.Contains(V + "battle/BaseLayer/BattleView(Clone)/guildboss", dumps[2]);
        Assert.Contains("Map/Roles/400_2 | ActionControler", dumps[2]);
    }

    [Fact]
    public void APresidentsOpeningOfABossIsRefusedAndAFightsRewardShows()
    {
        string server;
        // The president of guild 21001 (its members fetched by the guild window), the boss not open yet; the server's reward of a fight.
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/BottomRight/btn_zongpai\nwait 0.5\ndump\nclick " + V + "MiddleLayer/GuildView(Clone)/btn_close\n"
            + Open + "click " + B + "item0/open/btn_open\nwait 0.3\ndump", out server,
            "on 1_2 send 31_16 u32:21001 str:\"青云门\"\non 31_27 send 31_27 u8:1 u8:0 u8:0 u8:10 u8:0 u8:3 u32:10000 u32:10000\non 4_3 send 31_31 u16:2 u32:8800 u32:5000");
        // dumps[0] is taken right after the guild button, yet it must already show the reward
        // view, which the added 31_31 rule supplies.
        string[] dumps = output.Split("end dump");
        Assert.Contains(V + "city/MiddleLayer/GuildBossRewardView(Clone)/window/body/Damage/Value | 8800", dumps[0]);
        Assert.Contains(V + "city/MiddleLayer/GuildBossRewardView(Clone)/window/body/Award/itemName | 灵石", dumps[0]);
        Assert.Contains("recv 31_29 01", server);
        // The refusal message appears in dumps[1], after item0's open button, because the 31_27
        // rule answers with a boss that is not open yet.
        Assert.Contains("viewtree/Message/message | 宗门活跃度不足，无法开启", dumps[1]);
    }
}
