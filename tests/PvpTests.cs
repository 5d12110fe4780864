using System;
using Xunit;

/// <summary>J20's duel, from the experience view's time-limited activities.</summary>
public class PvpTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string D = V + "city/MiddleLayer/PVPDuelView(Clone)/";
    private const string E = V + "MiddleLayer/ExperienceView(Clone)/";
    /// <summary>The duel is the third of the experience view's time-limited activities (after the star maze and the world boss).</summary>
    private const string Open = "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
        "click " + E + "left/ckb_xshd\nclick " + E + "right/Grid/2/join\nwait 0.5\n";

    [Fact]
    public void TheDuelShowsTheRanksAndAMatchWithNoDuelsLeftIsRefused()
    {
        string server;
        string output = Game.PlayInstead("on 36_5 ", "on 36_5 send 36_5 u16:20011 u16:0", Open + "dump\nclick " + D + "btn_start\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 36_1", server);
        Assert.Contains(D + "longhu/myjf | 1250", dumps[0]);
        Assert.Contains(D + "longhu/panel/list/01/name | 独孤剑", dumps[0]);
        Assert.Contains(D + "longhu/panel/list/02/time | 7" + Game.Word("PVPDuelView_400"), dumps[0]);
        Assert.DoesNotContain(D + "longhu/panel/list/03", dumps[0]);
        // Opened by the server's state (36_2), the start asks for a match; refused, no duels are left today.
        Assert.Contains("recv 36_5", server);
        Assert.Contains("viewtree/Message/message | 今日对决次数已用完", dumps[1]);
        Assert.DoesNotContain(D + "matching", dumps[1]);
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
    }

    /// <summary>The experience view's time-limited activities.</summary>
    private const string Limited = "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\nclick " + E + "left/ckb_xshd\n";

    [Fact]
    public void TheQuizIsRefusedBeforeItIsReady()
    {
        string server;
        string output = Game.PlayFromCity(Limited + "click " + E + "right/Grid/5/join\nwait 0.3\ndump", out server);
        // The quiz comes last of the time-limited activities; with no 46_10 (ready) from the server, joining is refused.
        Assert.Contains(E + "right/Grid/5/title | 长今榜", output);
        Assert.Contains("viewtree/Message/message | " + Game.Word("ExperienceMode_200"), output);
        Assert.DoesNotContain("recv 4_1 00009c43", server);
    }

    [Fact]
    public void OnceReadyTheQuizLeadsToItsMapAndEndsWithItsReward()
    {
        string server;
        string Q = V + "MiddleLayer/QuizRewardView(Clone)/";
        string output = Game.PlayFromCity(Limited + "click " + E + "right/Grid/1/join\nwait 1.5\ndump\nclick " + Q + "mask\nwait 1\ndump", out server,
            "on 1_2 send 46_10 u8:60");
        string[] dumps = output.Split("end dump");
        // Ready (46_10), the quiz is open and comes right after the star maze; joining asks for its map 40003.
        Assert.Contains(E + "right/Grid/1/title | 长今榜", dumps[0]);
        Assert.Contains("recv 4_1 00009c43", server);
        // The questions over (46_3), the reward: the right answers and the spirit stones won; its mask leaves the map.
        Assert.Contains(Q + "window/body/RemainTime/Value | 18/30 (60%)", dumps[0]);
        Assert.Contains(Q + "window/body/Award/item/num | 3000", dumps[0]);
        Assert.Contains("recv 8_4", server);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", dumps[1]);
        Assert.DoesNotContain(Q, dumps[1]);
    }

    private const string L = V + "city/MiddleLayer/PVPLDView(Clone)/";

    [Fact]
    public void TheLuandouShowsTheRanksMyScoreAndItsGoalsAndIsNotOpenYet()
    {
        string server;
        string output = Game.PlayFromCity(Limited + "click " + E + "right/Grid/6/join\nwait 1\ndump", out server);
        // The luandou comes last of the time-limited activities (after the quiz): its row opens the view by its guide id 99.
        Assert.Contains(E + "right/Grid/6/title | 大乱斗", output);
        Assert.Contains("recv 59_2 01", server);
        Assert.Contains(L + "panel/rankGrid/01/lab_name | [b258f7]李逍遥[-]", output);
        Assert.Contains(L + "MyRankItem/lab_rank | [ffffff]" + Game.Word("PVPLuanDouRankItem_100") + "[-]", output);
        Assert.Contains(L + "MyRankItem/lab_count | [ffffff]350[-]", output);
        // The goals reached (300 of 350; 100 taken) show their effect; the state at entry (59_1: not open) keeps the fight shut.
        Assert.Single(output.Split('\n'), l => l.StartsWith(L + "rewardGrid/reward(Clone)/effect/effect"));
        Assert.Contains(L + "lab_time | " + Game.Word("PVPLuanDouView_200"), output);
    }

    [Fact]
    public void OnceOpenTheLuandouMatchLeadsToItsMapWhoseQuitGoesBackToTheCity()
    {
        string server;
        string output = Game.PlayFromCity(Limited + "click " + E + "right/Grid/6/join\nwait 1\nclick " + L + "btn_startFight\nwait 1.5\ndump\n" +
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
}
