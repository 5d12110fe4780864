using System;
using Xunit;

/// <summary>The luandou: its record, rank rewards and kill alert, and the match's cooldown.</summary>
public class PvpLuanDouTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string E = V + "MiddleLayer/ExperienceView(Clone)/";
    private const string L = V + "city/MiddleLayer/PVPLDView(Clone)/";
    /// <summary>The luandou's view from the experience view's time-limited activities, open (59_1: ten minutes left).</summary>
    private const string Open = PvpTests.Limited + "click " + E + "right/Grid/6/join\nwait 2\n";
    private const string IsOpen = "on 59_3 send 59_1 u8:1 u32:600";

    [Fact]
    public void TheRecordAndTheRankRewardsShowAndATitleOnTheMapShowsTheKillAlert()
    {
        string server;
        string output = Game.PlayFromCity(Open + "click " + L + "btn_log\nwait 0.5\ndump\nclick " + L + "btn_rankReward\nwait 0.5\ndump\n" +
            "click " + L + "btn_startFight\nwait 2\ndump", out server, IsOpen);
        string[] dumps = output.Split("end dump");
        // The log button asks for today's record (59_4), which opens PvpLdRecordView: the totals, and a line for each log entry
        // (a kill takes two: the one killed, then the title won).
        string R = V + "city/TopUILabyer/PvpLdRecordView(Clone)/part/", I = R + "bg/scrollView/item";
        Assert.Contains("recv 59_4", server);
        Assert.Contains(R + "score | 今日积分：[FFBA00]350[-]", dumps[0]);
        Assert.Contains(R + "time | 参与时间：[FFBA00]10:05[-]", dumps[0]);
        Assert.Contains(I + "/name | [1094df]独孤剑[-]([FFBA00]初入仙途[-])", dumps[0]);
        Assert.Contains(I + "(Clone)/name | [FFBA00]降妖除魔[-]", dumps[0]);
        Assert.Contains(I + "(Clone)/time | 02:10", dumps[0]);
        Assert.Contains(I + "(Clone)/action | 被[1094df]云中君[-]([FFBA00]一代宗师[-])击败", dumps[0]);
        // The rank rewards (config): the first three by their sprites, the others by their text; unranked, the last band is marked.
        string K = V + "TopUILabyer/PVPLDRewardRankView(Clone)/";
        Assert.Contains(K + "lab_myRank | " + Game.Word("PVPDuelRankView_200") + Game.Word("PVPDuelRankView_100"), dumps[1]);
        Assert.Contains(K + "panel/grid/rankItem(Clone)/icon | UISprite(icon_LVthree)", dumps[1]);
        Assert.Contains(K + "panel/grid/rankItem(Clone)/label | 第4-10名", dumps[1]);
        string select = Assert.Single(dumps[1].Split('\n'), l => l.StartsWith(K + "panel/grid/rankItem(Clone)/select"));
        Assert.InRange(dumps[1].IndexOf(select), dumps[1].IndexOf(K + "panel/grid/rankItem(Clone)/label | 10名以后"), int.MaxValue);
        // On the luandou's map the server's update (59_6) counts the kills and gives a title, which the kill alert shows.
        Assert.Contains(V + "battle/BaseLayer/BattleView(Clone)/luandou/lab_kill | " + Game.Word("PVPLuanDouBattleView_1200") + "3", dumps[2]);
        Assert.Contains(V + "TopUILabyer/KillAlert(Clone)/lab_title | 降妖除魔！", dumps[2]);
    }

    [Fact]
    public void AMatchAskedForTooSoonShowsTheCooldown()
    {
        string server;
        string output = Game.PlayInstead("on 59_10 ", IsOpen + "\non 59_10 send 59_10 u16:5903 u32:25", Open + "click " + L + "btn_startFight\nwait 0.3\ndump", out server);
        // Refused with code 5903, the start shows the reply's seconds to wait, and no match is waited for.
        Assert.Contains("recv 59_10", server);
        Assert.Contains("viewtree/Message/message | 25" + Game.Word("PVPLuanDouControl_400"), output);
        Assert.DoesNotContain("MatchingView(Clone)", output);
    }
}
