using System;
using Xunit;

/// <summary>The king war ranks and awards: the views that KingWarView's buttons open by the war's stage (65_1).</summary>
public class PvpKingWarRankTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string K = V + "city/MiddleLayer/KingWarView(Clone)/";
    private const string A = V + "city/MiddleLayer/KingWarAwardsShowView(Clone)/";
    private const string T = V + "city/MiddleLayer/KingWarTop3View(Clone)/";
    /// <summary>The king war is the last of the experience view's time-limited activities.</summary>
    private const string KingWar = PvpTests.KingWar;

    [Fact]
    public void InTheQualifyingTheRankButtonShowsTheCrossServerRanksAndTheAwardsButtonTheGradesAwards()
    {
        string server;
        string output = Game.PlayFromCity(KingWar + "click " + K + "left/btn_rank\nwait 0.5\ndump\n" +
            "click " + V + "city/MiddleLayer/KingWarCrossRankView(Clone)/btn_close\nclick " + K + "right_1/btn_see_awards\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The cross-server ranks (65_4 page 1): the first three by their medals, the rest by number, each with its server; my row marked.
        string C = V + "city/MiddleLayer/KingWarCrossRankView(Clone)/";
        Assert.Contains("recv 65_4 01", server);
        Assert.Contains(C + "desclbls/lab_myRank | " + Game.Word("PVPDuelRankView_200") + "3", dumps[0]);
        Assert.Contains(C + "panel/grid/001/icon | UISprite(icon_LVone)", dumps[0]);
        Assert.Contains(C + "panel/grid/001/fwq | 二区 星河", dumps[0]);
        Assert.Contains(C + "panel/grid/003/name | 云中君", dumps[0]);
        Assert.Contains(C + "panel/grid/003/select", dumps[0]);
        Assert.DoesNotContain(C + "panel/grid/001/select", dumps[0]);
        Assert.Contains(C + "panel/grid/004/rank | 4", dumps[0]);
        Assert.Contains(C + "panel/grid/004/name | 碧瑶", dumps[0]);
        // The qualifying awards: a row for each grade (config), my grade C级 marked.
        Assert.Contains(A + "title | " + Game.Word("KingWarAwardsShowView_400"), dumps[1]);
        Assert.Contains(A + "lab_myRank | " + Game.Word("KingWarAwardsShowView_500") + "C级", dumps[1]);
        Assert.Contains(A + "panel/grid/rankItem(Clone)/label | 王者", dumps[1]);
        Assert.Contains(A + "panel/grid/rankItem(Clone)/label | C级\n" + A + "panel/grid/rankItem(Clone)/select", dumps[1]);
        Assert.Single(dumps[1].Split('\n'), l => l.StartsWith(A + "panel/grid/rankItem(Clone)/select"));
        Assert.Contains(A + "panel/grid/rankItem(Clone)/items/btn_item1/num | 500", dumps[1]);
    }

    [Fact]
    public void TheCrossServerRanksMoreAsksForTheNextPageAndAddsItsRows()
    {
        string server;
        string C = V + "city/MiddleLayer/KingWarCrossRankView(Clone)/";
        string output = Game.PlayInstead("on 65_4 ",
            "on 65_4/01 send 65_4 u8:1 u8:2 u16:0 u16:2 u16:1 u64:20001 str:\"李逍遥\" u8:1 u32:3200 u16:2 u16:2 u64:30001 str:\"独孤剑\" u8:1 u32:3100 u16:2\n" +
            "on 65_4/02 send 65_4 u8:2 u8:2 u16:0 u16:1 u16:3 u64:20003 str:\"碧瑶\" u8:2 u32:2700 u16:1",
            KingWar + "click " + K + "left/btn_rank\nwait 0.5\ndump\nclick " + C + "panel/grid/more\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        // Page 1 of 2, I not ranked: the more label shows; it asks for page 2, whose row comes after the first page's.
        Assert.Contains(C + "desclbls/lab_myRank | " + Game.Word("PVPDuelRankView_200") + Game.Word("PVPDuelRankView_100"), dumps[0]);
        Assert.Contains(C + "panel/grid/more", dumps[0]);
        Assert.DoesNotContain(C + "panel/grid/003", dumps[0]);
        Assert.Contains("recv 65_4 02", server);
        Assert.Contains(C + "panel/grid/001/name | 李逍遥", dumps[1]);
        Assert.Contains(C + "panel/grid/003/name | 碧瑶", dumps[1]);
        Assert.DoesNotContain(C + "panel/grid/more", dumps[1]);
    }

    [Fact]
    public void OnceTheFinalsAreOverTheRankButtonShowsTheFinalsAwardsAndTheFightButtonTheWinners()
    {
        string server;
        string output = Game.PlayFromCity(KingWar + "dump\nclick " + K + "left/btn_rank\nwait 0.3\ndump\n" +
            "click " + A + "btn_close\nclick " + K + "left/btn_fight\nwait 1\ndump", out server, "on 1_2 send 65_1 u8:5");
        string[] dumps = output.Split("end dump");
        // In the finals (state 5, over) the view asks for the finals' info and ranks, and shows the first three's titles.
        Assert.Contains("recv 65_12", server);
        Assert.Contains("recv 65_13 01", server);
        Assert.Contains(K + "left/rank/myjf | " + Game.Word("KingWarView_900") + "860", dumps[0]);
        Assert.Contains(K + "left/rank/ScrollView/Grid/000/name | 李逍遥(2)", dumps[0]);
        Assert.Contains(K + "right_2/1/title/title/0/name | 王者至尊", dumps[0]);
        Assert.Contains(K + "left/btn_fight/label | " + Game.Word("KingWarView_400"), dumps[0]);
        // Its rank button shows the finals' awards (config), the first three by medals, my rank 5 in the band 第4-8名.
        Assert.Contains(A + "title | " + Game.Word("KingWarAwardsShowView_200"), dumps[1]);
        Assert.Contains(A + "lab_myRank | " + Game.Word("PVPDuelRankView_200") + "5", dumps[1]);
        Assert.Contains(A + "panel/grid/rankItem(Clone)/icon | UISprite(icon_LVthree)", dumps[1]);
        Assert.Contains(A + "panel/grid/rankItem(Clone)/items/btn_item2/icon | UISprite(12031)", dumps[1]);
        Assert.Contains(A + "panel/grid/rankItem(Clone)/label | 第4-8名\n" + A + "panel/grid/rankItem(Clone)/select", dumps[1]);
        Assert.Single(dumps[1].Split('\n'), l => l.StartsWith(A + "panel/grid/rankItem(Clone)/select"));
        // Its fight button shows the winners (65_20) with their titles, nothing to cheer.
        Assert.Contains("recv 65_20", server);
        Assert.DoesNotContain("recv 65_17", server);
        Assert.Contains(T + "top3/1/top/name | 独孤剑", dumps[2]);
        Assert.Contains(T + "top3/1/title/title/0/name | 王者至尊", dumps[2]);
        Assert.Contains(T + "top3/3/top/fightValue | " + Game.Word("KingWarTop3View_200") + "45000", dumps[2]);
        Assert.Contains(T + "top3/2/modeContainer/", dumps[2]);
        Assert.DoesNotContain(T + "top3/1/btn", dumps[2]);
    }

    [Fact]
    public void OnceTheQualifyingIsOverTheFightButtonShowsTheBestToCheerForWhomFlowersAreSent()
    {
        string server;
        string output = Game.PlayFromCity(KingWar + "click " + K + "left/btn_fight\nwait 1\ndump\nclick " + T + "top3/3/btn\nwait 0.5\ndump\n" +
            "click " + V + "city/MiddleLayer/FlowerView(Clone)/btn_close\nwait 0.2\ndump",
            out server, "on 1_2 send 65_1 u8:3");
        string[] dumps = output.Split("end dump");
        // The qualifying over (state 3), the fight button shows the finals' best three (65_17) with their flowers; I ask for help, the others get flowers.
        Assert.Contains(K + "left/btn_fight/label | " + Game.Word("KingWarView_300"), dumps[0]);
        Assert.Contains("recv 65_17", server);
        Assert.DoesNotContain("recv 65_20", server);
        Assert.Contains(T + "top3/1/top/name | 李逍遥", dumps[0]);
        Assert.Contains(T + "top3/1/desc | " + string.Format(Game.Word("KingWarTop3View_100"), 120, 0.05f), dumps[0]);
        Assert.Contains(T + "top3/1/btn/label | " + Game.Word("KingWarTop3View_400"), dumps[0]);
        Assert.Contains(T + "top3/2/btn/label | " + Game.Word("KingWarTop3View_300"), dumps[0]);
        Assert.Contains(T + "top3/1/modeContainer/", dumps[0]);
        // Flowers for the third (独孤剑) open FlowerView with his flowers, which hides the models under it till it closes.
        Assert.Contains("recv 52_4 0000000000007531", server);
        Assert.Contains(V + "city/MiddleLayer/FlowerView(Clone)/left/num | 520", dumps[1]);
        Assert.DoesNotContain(T + "top3/1/modeContainer", dumps[1]);
        Assert.Contains(T + "top3/1/modeContainer/", dumps[2]);
    }
}
