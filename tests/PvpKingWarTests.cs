using System;
using Xunit;

/// <summary>The king war fight: once started, the match leads to map 65001, where the server ends the fight with its result.</summary>
public class PvpKingWarTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string E = V + "MiddleLayer/ExperienceView(Clone)/";
    private const string K = V + "city/MiddleLayer/KingWarView(Clone)/";
    private const string R = V + "battle/MiddleLayer/KingWarResultView(Clone)/";
    private const string Started = "on 65_2 send 65_1 u8:2";
    /// <summary>The king war's row (the time-limited list's last), its fight asked for and the map entered.</summary>
    private const string Fight = PvpTests.KingWar + "click " + K + "left/btn_fight\nwait 1.5\n";

    [Fact]
    public void TheWonFightShowsItsResultAndTheGradeUpAndGoesBackToTheCity()
    {
        string server;
        string output = Game.PlayFromCity(Fight + "click " + V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1\nwait 2\ndump\nclick " +
            R + "AutoGoCity/btn_back\nwait 1\ndump", out server, Started);
        string[] dumps = output.Split("end dump");
        // The countdown over (65_9), the skill hits the opponent (400: the role's attack 300 and 100 fixed; 4_4 gives him no defence); the server ends the fight (65_10: won) and raises my grade (65_11).
        Assert.Contains(V + "battle/BaseLayer/BattleView(Clone)/kingwar/sld_hp/hp | 1600/2000", dumps[0]);
        Assert.Contains(R + "title | " + Game.Word("PvPDuelResultView_100"), dumps[0]);
        Assert.Contains(R + "jifen | [03cc04]+200", dumps[0]);
        Assert.Contains(R + "phase | 7/11", dumps[0]);
        Assert.Contains(R + "grid/item(Clone)/icon | UISprite(12031)", dumps[0]);
        // Its back button leaves the map (8_4) for the city, where the king war's view shows the grade up till tapped.
        Assert.InRange(server.IndexOf("recv 8_4"), server.IndexOf("recv 65_5") + 1, int.MaxValue);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", dumps[1]);
        Assert.DoesNotContain(R, dumps[1]);
        Assert.Contains(K + "PhaseUp/info/name | " + string.Format(Game.Word("KingWarPhaseUp_100"), "B级"), dumps[1]);
    }

    [Fact]
    public void ALostFightShowsItsLossAndItsCountdownGoesBackToTheCity()
    {
        string server;
        string output = Game.PlayInstead("on 65_5 after 3 send 65_1", Started + "\non 65_5 after 2 send 65_10 u8:2 u16:6 u16:11 bool:0 u32:10 u16:0",
            Fight + "wait 1\ndump\nwait 11\ndump", out server);
        string[] dumps = output.Split("end dump");
        // Lost (65_10 result 2), the score goes down, no rewards and no grade up.
        Assert.Contains(R + "title | " + Game.Word("PvPDuelResultView_200"), dumps[0]);
        Assert.Contains(R + "jifen | [03cc04]-10", dumps[0]);
        Assert.DoesNotContain(R + "grid/item(Clone)", dumps[0]);
        Assert.DoesNotContain(K + "PhaseUp/info", dumps[0]);
        // Untouched, the result's countdown goes back to the city by itself.
        Assert.Contains("recv 8_4", server);
        Assert.DoesNotContain(R, dumps[1]);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", dumps[1]);
    }

    [Fact]
    public void TheFinalsWinnersOfMyServerShowOneAlertEachFromTheMainScreen()
    {
        string server, A = V + "city/MiddleLayer/KingWarAlertView(Clone)/window/", T = V + "city/BaseLayer/MainView(Clone)/Bottom/kingwarTips";
        string output = Game.PlayFromCity("click " + T + "\nwait 0.3\ndump\nclick " + A + "btn_close\nclick " + T + "\nwait 0.3\nclick " + A + "btn_flower\nwait 1.2\ndump", out server,
            "on 1_2 send 65_19 u16:2 u64:20001 u64:30001 u16:2 u8:1 u64:20001 str:\"李逍遥\" u8:1 u8:1 u8:60 u32:52000 u32:0 u32:0 u32:0 u8:0 u8:0 u8:0 " +
            "u8:2 u64:30001 str:\"独孤剑\" u8:1 u8:2 u8:58 u32:48000 u32:0 u32:0 u32:0 u8:0 u8:0 u8:0");
        string[] dumps = output.Split("end dump");
        // The finals' result (65_19) names two winners of my server: the main screen's button shows the first, its rank and its server's rewards (config).
        Assert.Contains(A + "name | 李逍遥", dumps[0]);
        Assert.Contains(A + "rank | [FFFFFF]" + Game.Word("KingWarAlert_300") + "[-][FED600]" + Game.Word("KingWarAlert_400") + "[-]", dumps[0]);
        Assert.Contains(A + "item1/icon | UISprite(100002)", dumps[0]);
        Assert.Contains(A + "item2/num | 3", dumps[0]);
        // Then the second (独孤剑); its flower button sends them flowers (FlowerView for their id), and with none left the button goes.
        Assert.Contains("recv 52_4 0000000000007531", server);
        Assert.Contains(V + "city/MiddleLayer/FlowerView(Clone)/left/num | 520", dumps[1]);
        Assert.DoesNotContain(A, dumps[1]);
        Assert.DoesNotContain(T, dumps[1]);
    }

    [Fact]
    public void TheFinalsFightShowsItsRecordAndWhenTheFinalsAreOverGoesBackToTheCity()
    {
        string server, F = V + "battle/BaseLayer/BattleView(Clone)/kingwarfinal/";
        // In the finals (65_1 stage 4) the king war is open, so second of the time-limited list.
        string output = Game.PlayFromCity(PvpTests.Limited + "click " + E + "right/Grid/1/join\nwait 1\nclick " + K + "left/btn_fight\nwait 2\ndump\nwait 2\ndump\nwait 14\ndump", out server,
            "on 1_2 send 65_1 u8:4");
        string[] dumps = output.Split("end dump");
        // The finals' match (65_16) puts the role on their map 65002, whose panel shows the record (65_14).
        Assert.Contains("recv 65_16", server);
        Assert.Contains(F + "lab_roleNum | " + Game.Word("PVPLuanDouBattleView_900") + "6", dumps[0]);
        Assert.Contains(F + "lab_kill | " + Game.Word("PVPLuanDouBattleView_1200") + "2", dumps[0]);
        Assert.DoesNotContain(F + "timeover", dumps[0]);
        // The finals over (65_1 stage 5), it says so, and its countdown leaves the map (8_4) for the city.
        Assert.Contains(F + "timeover | " + Game.Word("KingWarFinalFightView_100"), dumps[1]);
        Assert.Contains("recv 8_4", server);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", dumps[2]);
        Assert.DoesNotContain(F, dumps[2]);
    }
}
