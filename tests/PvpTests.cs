using System;
using Xunit;

/// <summary>The duel, from the experience view's time-limited activities.</summary>
public class PvpTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string D = V + "city/MiddleLayer/PVPDuelView(Clone)/";
    private const string E = V + "MiddleLayer/ExperienceView(Clone)/";
    /// <summary>The duel is the third of the experience view's time-limited activities (after the star maze and the world boss).</summary>
    internal const string Open = "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
        "click " + E + "left/ckb_xshd\nclick " + E + "right/Grid/2/join\nwait 0.5\n";

    [Fact]
    public void TheDuelShowsTheRanksAndAMatchWithNoDuelsLeftIsRefused()
    {
        string server;
        string output = Game.PlayInstead("on 36_5 ", "on 36_5 send 36_5 u16:20011 u16:0", Open + "dump\nclick " + D + "btn_start\nwait 0.3\ndump\nclick " + D + "longhu/btn_jl\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 36_1", server);
        Assert.Contains(D + "longhu/myjf | 1250", dumps[0]);
        Assert.Contains(D + "longhu/panel/list/01/name | 独孤剑", dumps[0]);
        Assert.Contains(D + "longhu/panel/list/02/time | 7" + Game.Word("PVPDuelView_400"), dumps[0]);
        Assert.DoesNotContain(D + "longhu/panel/list/03", dumps[0]);
        Assert.DoesNotContain(D + "longhu/panel/list/itemTemplate", dumps[0]);
        // Opened by the server's state (36_2), the start asks for a match; refused, no duels are left today.
        Assert.Contains("recv 36_5", server);
        Assert.Contains("viewtree/Message/message | 今日对决次数已用完", dumps[1]);
        Assert.DoesNotContain(D + "matching", dumps[1]);
        // The rewards button lists the rank rewards (config), my rank 2 marked in its band.
        string R = V + "TopLayer/PVPDuelRankView(Clone)/";
        Assert.Contains(R + "lab_myRank | " + Game.Word("PVPDuelRankView_200") + "2", dumps[2]);
        Assert.Contains(R + "panel/grid/rankItem(Clone)/label | 第4-10名", dumps[2]);
        Assert.Single(dumps[2].Split('\n'), l => l.StartsWith(R + "panel/grid/rankItem(Clone)/select"));
    }

    [Fact]
    public void AGrantedMatchLeadsToTheDuelsMapWhoseFightEndsWithTheResultAndTheCity()
    {
        string server;
        string output = Game.PlayFromCity(Open + "click " + D + "btn_start\nwait 0.1\ndump\nwait 1.5\ndump\nwait 12\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The match (36_7) shows the opponent by name, and the server puts both on the duel's map 61001.
        Assert.Contains("recv 36_5", server);
        Assert.Contains(D + "matchOk/headEnemy/name | 李逍遥", dumps[0]);
        // There the fight's panel shows the opponent in sight and asks for the fight (36_10); its end (36_9) shows the result.
        string F = V + "battle/BaseLayer/BattleView(Clone)/pvp/", R = V + "battle/MiddleLayer/PVPDuelResultView(Clone)/";
        Assert.Contains("Map/Roles/100_20001 | PlayerControler", dumps[1]);
        Assert.Contains(F + "sld_hp/hp | 2000/2000", dumps[1]);
        Assert.Contains(F + "lv | 40", dumps[1]);
        Assert.Contains("recv 36_10", server);
        Assert.Contains(R + "title | " + Game.Word("PvPDuelResultView_100"), dumps[1]);
        Assert.Contains(R + "jifen | [03cc04]+30", dumps[1]);
        Assert.Contains(R + "grid/item(Clone)/icon | UISprite(12031)", dumps[1]);
        // Its countdown leaves the map (8_4) for the city.
        Assert.InRange(server.IndexOf("recv 8_4"), server.IndexOf("recv 36_10") + 1, int.MaxValue);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", dumps[2]);
        Assert.DoesNotContain(R, dumps[2]);
        Assert.DoesNotContain(D + "matchOk", dumps[2]);
    }

    /// <summary>The experience view's time-limited activities.</summary>
    internal const string Limited = "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\nclick " + E + "left/ckb_xshd\n";

    [Fact]
    public void TheQuizIsRefusedBeforeItIsReady()
    {
        string server;
        string output = Game.PlayFromCity(Limited + "click " + E + "right/Grid/5/join\nwait 0.3\ndump", out server);
        // The quiz is the sixth of the time-limited activities (after 守卫圣宗); with no 46_10 (ready) from the server, joining is refused.
        Assert.Contains(E + "right/Grid/5/title | 长今榜", output);
        Assert.Contains("viewtree/Message/message | " + Game.Word("ExperienceMode_200"), output);
        Assert.DoesNotContain("recv 4_1 00009c43", server);
    }

    [Fact]
    public void OnceReadyTheQuizLeadsToItsMapAndEndsWithItsReward()
    {
        string server;
        string Q = V + "MiddleLayer/QuizRewardView(Clone)/";
        string output = Game.PlayFromCity(Limited + "dump\nclick " + E + "right/Grid/1/join\nwait 1.5\ndump\nclick " + Q + "mask\nwait 1\ndump", out server,
            "on 1_2 send 46_10 u8:60");
        string[] dumps = output.Split("end dump");
        // Ready (46_10), the quiz is open and comes right after the star maze; joining asks for its map 40003.
        Assert.Contains(E + "right/Grid/1/title | 长今榜", dumps[0]);
        Assert.Contains("recv 4_1 00009c43", server);
        // The questions over (46_3), the reward: the right answers and the spirit stones won; its mask leaves the map.
        Assert.Contains(Q + "window/body/RemainTime/Value | 18/30 (60%)", dumps[1]);
        Assert.Contains(Q + "window/body/Award/item/num | 3000", dumps[1]);
        Assert.Contains("recv 8_4", server);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", dumps[2]);
        Assert.DoesNotContain(Q, dumps[2]);
    }

    private const string L = V + "city/MiddleLayer/PVPLDView(Clone)/";

    [Fact]
    public void TheLuandouShowsTheRanksMyScoreAndItsGoalsAndIsNotOpenYet()
    {
        string server;
        string output = Game.PlayFromCity(Limited + "click " + E + "right/Grid/6/join\nwait 1\nclick " + L + "lab_guize\nwait 0.3\ndump", out server);
        // The luandou comes last of the time-limited activities (after the quiz): its row opens the view by its guide id 99.
        Assert.Contains(E + "right/Grid/6/title | 大乱斗", output);
        Assert.Contains("recv 59_2 01", server);
        Assert.Contains(L + "panel/rankGrid/01/lab_name | [b258f7]李逍遥[-]", output);
        Assert.Contains(L + "MyRankItem/lab_rank | [ffffff]" + Game.Word("PVPLuanDouRankItem_100") + "[-]", output);
        Assert.Contains(L + "MyRankItem/lab_count | [ffffff]350[-]", output);
        // The goals reached (300 of 350; 100 taken) show their effect; the state at entry (59_1: not open) keeps the fight shut.
        Assert.Single(output.Split('\n'), l => l.StartsWith(L + "rewardGrid/reward(Clone)/effect/effect"));
        Assert.Contains(L + "lab_time | " + Game.Word("PVPLuanDouView_200"), output);
        Assert.Contains("RulesView(Clone)/tip/tip | 每天19:00-19:30开放", output);
    }

    [Fact]
    public void OnceOpenTheLuandouMatchLeadsToItsMapWhoseQuitGoesBackToTheCity()
    {
        string server;
        string output = Game.PlayFromCity(Limited + "click " + E + "right/Grid/6/join\nwait 2\nclick " + L + "btn_startFight\nwait 1.5\ndump\n" +
            "click " + V + "battle/BaseLayer/BattleView(Clone)/top/btn_stop\nwait 7\ndump", out server, "on 59_3 send 59_1 u8:1 u32:600");
        string[] dumps = output.Split("end dump");
        // Open now (59_1, ten minutes left), the start asks for a match (59_10) and the server puts the role on map 59001.
        Assert.Contains("recv 59_10", server);
        string B = V + "battle/BaseLayer/BattleView(Clone)/luandou/";
        Assert.Contains(B + "lab_currCount | " + Game.Word("PVPLuanDouBattleView_1000") + "120", dumps[0]);
        Assert.Contains(B + "lab_hurtAdd | " + Game.Word("PVPLuanDouBattleView_1100") + "5%", dumps[0]);
        // The battle's stop button counts five seconds down, then leaves the map (8_4) for the city.
        Assert.InRange(server.IndexOf("recv 8_4"), server.IndexOf("recv 59_10") + 1, int.MaxValue);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", dumps[1]);
        Assert.DoesNotContain(B, dumps[1]);
    }

    private const string Z = V + "city/MiddleLayer/ZiFuView(Clone)/";
    /// <summary>Zifu is the last of the experience view's daily activities.</summary>
    internal const string ZiFu = "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\nclick " + E + "right/Grid/9/join\nwait 1\n";

    [Fact]
    public void ZifuShowsItsHolesStartsARefineAndGivesItsRewardsOnceDone()
    {
        string server;
        string output = Game.PlayFromCity(ZiFu + "click " + Z + "left/Grid/0\nwait 0.3\ndump\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\n" +
            "click " + Z + "left/btn_start\nwait 0.3\ndump\nwait 4\nclick " + Z + "left/refresh/btn_refresh\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        // Its row (guide id 108) opens the view: the state asked for (60_1) shows the level, the refines left and the holes' goods.
        Assert.Contains(E + "right/Grid/9/title | 紫府", dumps[0]);
        Assert.Contains("recv 60_1", server);
        Assert.Contains(Z + "left/holenum | " + string.Format(Game.Word("ZiFuView_400"), 2, 4), dumps[0]);
        Assert.Contains(Z + "left/Grid/item/icon | UISprite(12022)", dumps[0]);
        Assert.Contains(Z + "left/Grid/item/lockdesc | " + string.Format(Game.Word("ZiFuView_1200"), 40), dumps[0]);
        Assert.Contains(Z + "right/slider/time | [FED600]" + Game.Word("ZiFuView_2100") + "[-]", dumps[0]);
        // The locked diamond hole asks its price (SysZifuUnlockVo 4) and opens (60_7): its goods show, 578 diamonds left.
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + string.Format(Game.Word("ZiFuView_1400"), 100, 1), dumps[0]);
        Assert.Contains("recv 60_7 01", server);
        Assert.Contains(Z + "left/holenum | " + string.Format(Game.Word("ZiFuView_400"), 3, 4), dumps[1]);
        Assert.Contains(Z + "left/Grid/0/icon | UISprite(12022)", dumps[1]);
        Assert.Contains("MainView(Clone)/TopLeft/money/lingshi/value | 578", dumps[1]);
        // With a trump in its defense group (38_14 type 5), the start sends it (60_3); the refine runs its three seconds.
        Assert.Contains("recv 60_3 0001010100010100000001", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("ZiFuControl_100"), dumps[1]);
        Assert.Contains(Z + "right/slider/time | [FED600]" + string.Format(Game.Word("ZiFuView_2000"), "00:00:03") + "[-]", dumps[1]);
        // Done, the refresh button takes the rewards (60_5): the experience and spirit stones show.
        Assert.Contains("recv 60_5", server);
        string A = V + "TopUILabyer/CommonNewItemsAlertView(Clone)/";
        Assert.Contains(A + "win/title | " + Game.Word("ZiFuControl_300"), dumps[2]);
        Assert.Contains(A + "grid/2/num | 3000", dumps[2]);
    }

    [Fact]
    public void AZifuRefineWithNoneLeftTodayIsRefused()
    {
        string server;
        string output = Game.PlayInstead("on 60_1 ", Game.ShippedLine("on 60_1 ").Replace("u8:0 u8:2 u32:20", "u8:2 u8:2 u32:20"),
            ZiFu + "click " + Z + "left/btn_start\nwait 0.3\ndump", out server);
        Assert.Contains(Z + "right/desc/txt | " + string.Format(Game.Word("ZiFuView_1800"), 0), output);
        Assert.Contains("viewtree/Message/message | " + Game.Word("ZiFuView_1600"), output);
        Assert.DoesNotContain("recv 60_3", server);
    }

    [Fact]
    public void AZifuRerollWithAnEmptyPlacedHoleIsSent()
    {
        string server;
        string output = Game.PlayInstead("on 60_1 ", Game.ShippedLine("on 60_1 ").Replace("u16:1 u32:12031 u32:5 u8:1 u8:0 u16:1 u32:12022 u32:8", "u16:1 u32:12022 u32:8 u8:1 u8:0 u16:0"),
            ZiFu + "click " + Z + "left/refresh/btn_refresh\nwait 0.3\ndump", out server);
        // Free, the refresh rerolls the holes' goods (60_6), the second placed hole holding none.
        Assert.Contains(Z + "left/Grid/item/icon | UISprite(12022)", output);
        Assert.Contains("recv 60_6", server);
    }

    private const string K = V + "city/MiddleLayer/KingWarView(Clone)/";
    /// <summary>The king war comes last of the time-limited activities (after the luandou).</summary>
    internal const string KingWar = Limited + "click " + E + "right/Grid/7/join\nwait 1\n";

    [Fact]
    public void TheKingWarShowsItsQualifyingRanksAndMyGradeAndIsNotStartedYet()
    {
        string server;
        string output = Game.PlayFromCity(KingWar + "click " + K + "rule\nwait 0.3\ndump", out server);
        // Its row (guide id 122) opens the view; at entry (65_1) the war has not started: the fight button says so.
        Assert.Contains(E + "right/Grid/7/title | 王者之战", output);
        Assert.Contains("recv 65_2", server);
        Assert.Contains("recv 65_3 01", server);
        Assert.Contains(K + "left/rank/ScrollView/Grid/000/name | 李逍遥", output);
        Assert.Contains(K + "left/rank/ScrollView/Grid/001/txt1 | A级", output);
        Assert.Contains(K + "right_1/txts/duanwei | " + Game.Word("KingWarView_1200") + "C级", output);
        Assert.Contains(K + "right_1/txts/nextScore | " + string.Format(Game.Word("KingWarView_1000"), 1500), output);
        Assert.Contains(K + "left/desc | " + Game.Word("KingWarView_600"), output);
        Assert.Contains("RulesView(Clone)/tip/tip | 每天20:30-21:00开放", output);
    }

    [Fact]
    public void OnceStartedTheKingWarMatchMeetsTheOpponentOnItsMap()
    {
        string server;
        string output = Game.PlayFromCity(KingWar + "click " + K + "left/btn_fight\nwait 0.1\ndump\nwait 1.5\ndump", out server, "on 65_2 send 65_1 u8:2");
        string[] dumps = output.Split("end dump");
        // Started (65_1 state 2), the fight asks for a match (65_5); the opponent (65_7) shows and the server puts both on map 65001.
        Assert.Contains("recv 65_5", server);
        Assert.Contains(K + "matchOk/headEnemy/name | 李逍遥", dumps[0]);
        string F = V + "battle/BaseLayer/BattleView(Clone)/kingwar/";
        Assert.Contains("Map/Roles/100_20001 | PlayerControler", dumps[1]);
        Assert.Contains(F + "sld_hp/hp | 2000/2000", dumps[1]);
    }
}
