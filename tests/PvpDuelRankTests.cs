using System;
using Xunit;

/// <summary>The duel: the cross-server ranks from the duel's view, its dragon cards, trumps and rules, a cancelled match, a lost fight.</summary>
public class PvpDuelRankTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string D = V + "city/MiddleLayer/PVPDuelView(Clone)/";
    private const string C = V + "TopLayer/PVPDuelRankCrossView(Clone)/";
    /// <summary>The duel's view from the experience view's time-limited activities, then its cross-server ranks button.</summary>
    private const string Open = PvpTests.Open;
    private const string OpenCrossRank = Open + "click " + D + "longhu/btn_kfph\nwait 0.5\ndump\n";

    [Fact]
    public void TheCrossRankButtonListsTheServersRanksWithMineMarkedAndItsNextPage()
    {
        string server;
        string output = Game.PlayFromCity(OpenCrossRank + "click " + C + "panel/grid/more\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The duel's view shows my dragon cards (36_12); its button asks for the first page of the cross ranks (36_13).
        Assert.Contains(D + "longhu/num | 35", dumps[0]);
        Assert.Contains("recv 36_13 01", server);
        Assert.Contains(C + "desclbls/lab_myRank | " + Game.Word("PVPDuelRankView_200") + "2", dumps[0]);
        Assert.Contains(C + "panel/grid/001/name | 独孤剑", dumps[0]);
        Assert.Contains(C + "panel/grid/001/fwq | 二区 星河", dumps[0]);
        Assert.Contains(C + "panel/grid/002/fwq | 一区 云海", dumps[0]);
        // The first three by their medals, the others by number; the first's title is the champion's.
        Assert.Contains(C + "panel/grid/001/icon | UISprite(icon_LVone)", dumps[0]);
        Assert.Contains(C + "panel/grid/001/titleParent/title/0/name | 巅峰王者", dumps[0]);
        Assert.Contains(C + "panel/grid/004/rank | 4", dumps[0]);
        Assert.DoesNotContain(C + "panel/grid/004/icon", dumps[0]);
        Assert.Contains(C + "panel/grid/004/titleParent/title/0/name | 巅峰强者", dumps[0]);
        // My own entry (10001) alone is marked.
        Assert.Single(dumps[0].Split('\n'), l => l.StartsWith(C + "panel/grid/") && l.Contains("/select"));
        Assert.Contains(C + "panel/grid/002/select", dumps[0]);
        // One page of two: more asks for the second, which adds the fifth and leaves no more.
        Assert.Contains(C + "panel/grid/more", dumps[0]);
        Assert.Contains("recv 36_13 02", server);
        Assert.Contains(C + "panel/grid/005/name | 李逍遥", dumps[1]);
        Assert.Contains(C + "panel/grid/001/name | 独孤剑", dumps[1]);
        Assert.DoesNotContain(C + "panel/grid/more", dumps[1]);
    }

    [Fact]
    public void OutOfTheCrossRanksNoEntryIsMarkedAndMyRankSaysSo()
    {
        string server;
        string output = Game.PlayInstead("on 36_13/01 ", "on 36_13/01 send 36_13 u8:1 u8:1 u16:0 u16:2 u16:1 u64:30001 str:\"独孤剑\" u32:3600 u16:2 u16:2 u64:30002 str:\"剑无痕\" u32:2900 u16:2",
            OpenCrossRank, out server);
        Assert.Contains(C + "desclbls/lab_myRank | " + Game.Word("PVPDuelRankView_200") + Game.Word("PVPDuelRankView_100"), output);
        Assert.Contains(C + "panel/grid/002/name | 剑无痕", output);
        Assert.DoesNotContain(output.Split('\n'), l => l.StartsWith(C) && l.Contains("/select"));
        Assert.DoesNotContain(C + "panel/grid/more", output);
    }

    [Fact]
    public void TheDuelShowsItsTrumpsAndRulesAndAWaitingMatchIsCancelled()
    {
        string server;
        string output = Game.PlayInstead("on 36_5 send 36_7|on 36_5 send 4_2", "", Open + "click " + D + "rule\nwait 0.3\ndump\n" +
            "click " + V + "RulesView(Clone)/btn_close\nclick " + D + "btn_start\nwait 0.3\ndump\nclick " + D + "matching/btn_cel\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The duel's trump group (38_14 type 4) fills the view's first slot; the rule button shows the duel's rules (panel 61).
        Assert.Contains("recv 38_14 04", server);
        Assert.Contains(D + "right/group/1/lv/lv | Lv.10", dumps[0]);
        Assert.Contains(V + "RulesView(Clone)/tip/tip | 每天21:00-21:30开放", dumps[0]);
        // A granted match waits with no opponent yet; cancelled (36_6), the waiting goes.
        Assert.Contains(D + "matching/time | " + Game.Word("PVPDuelView_100"), dumps[1]);
        Assert.Contains("recv 36_6", server);
        Assert.DoesNotContain(D + "matching", dumps[2]);
        Assert.DoesNotContain(D + "matchOk/", dumps[2]);
    }

    [Fact]
    public void ALostDuelShowsTheLossAndTheScoreTakenOff()
    {
        string server;
        string output = Game.PlayInstead("on 36_10 send 36_9", "on 36_10 send 36_9 u8:2 u16:4 u8:0 u32:0 u32:0 u8:0 u32:20 u16:1 u32:12031 u32:1",
            Open + "click " + D + "btn_start\nwait 3\ndump", out server);
        string R = V + "battle/MiddleLayer/PVPDuelResultView(Clone)/";
        Assert.Contains("recv 36_10", server);
        Assert.Contains(R + "title | " + Game.Word("PvPDuelResultView_200"), output);
        Assert.Contains(R + "jifen | [03cc04]-20", output);
        Assert.Contains(R + "times | 4", output);
    }
}
