using System;
using Xunit;

/// <summary>The adventure, from the experience view's adventure activity.</summary>
public class AdventureTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string A = V + "city/MiddleLayer/AdventureView(Clone)/";

    [Fact]
    public void TheAdventuresListAChestIsOpenedAndAResetIsRefused()
    {
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
            "click " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/1/join\nwait 0.5\n" +
            "click " + A + "MainView/btn_gz\nclick " + A + "MainView/copys/grid/1/chest\nwait 0.3\nclick " + A + "MainView/copys/grid/2\nwait 0.2\ndump\n" +
            "click " + A + "MainView/btn_cz\nwait 0.2\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 40_1", server);
        Assert.Contains("RulesView(Clone)/tip/tip | 每周可挑战奇遇对手", dumps[0]);
        Assert.Contains(A + "MainView/Background/restTimes | " + Game.Word("AdventureMainView_600") + "2", dumps[0]);
        Assert.Contains(A + "InfoView/name | LV.38赵灵儿  (2/15)", dumps[0]);
        Assert.Contains("recv 40_5 0000445d", server);
        Assert.Contains(A + "ChestView/gold/num | 3500", dumps[0]);
        // The reset's price is asked, then the stand-in refuses it: its error's words.
        Assert.Contains("recv 40_4", server);
        Assert.Contains("viewtree/Message/message | 本周重置次数已用完", dumps[1]);
    }

    [Fact]
    public void AFightIsBegunAgainstTheChosenOpponent()
    {
        string server;
        string output = Game.PlayFromCity(Fight, out server);
        Assert.Contains("recv 40_2 0000445e", server);
        const string F = V + "battle/BaseLayer/BattleView(Clone)/adventure/";
        Assert.Contains(F + "lv | 38", output);
        Assert.Contains(F + "sld_hp/hp | 100/5000", output);
        // Its pause button shows beside the time (the top bar with the copies' own is hidden).
        Assert.Contains(V + "battle/BaseLayer/BattleView(Clone)/btn_stop2 | Button", output);
        // The fight's time is set before it is first read: the fight is not lost on opening.
        Assert.DoesNotContain("recv 40_3", server);
    }

    [Fact]
    public void TheOpponentFightsBackKilledItWinsTheFightAndTheRoleLeavesForTheCity()
    {
        string server;
        string output = Game.PlayFromCity(Fight + "wait 2.5\nclick " + V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1\nwait 1\ndump\nwait 4\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("Map/Roles/100_4294967295 | PlayerControler", dumps[0]);
        Assert.Contains(V + "30021(Clone)", dumps[0]);
        Assert.Contains("BattleView(Clone)/adventure/sld_hp/hp | 0/5000", dumps[1]);
        // Won with time left on the server's clock (it ticks from 1_0): the won adventure comes back (40_3), then the city.
        // The countdown run, the opponent fights back: the role's health that goes with it is short of full (10000).
        Assert.InRange(Convert.ToInt32(server.Substring(server.IndexOf("recv 40_3 01") + 16, 8), 16), 1, 9999);
        Assert.InRange(server.IndexOf("recv 8_4"), server.IndexOf("recv 40_3") + 1, int.MaxValue);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", dumps[2]);
    }

    [Fact]
    public void TheFightsTimeRunningOutLosesIt()
    {
        string server;
        string output = Game.PlayFromCity(Fight + "wait 5\ndump", out server, Game.ShippedLine("on 40_1 ").Replace("u32:1800", "u32:2"));
        Assert.Contains("recv 40_3 000000", server);
        Assert.InRange(server.IndexOf("recv 8_4"), server.IndexOf("recv 40_3") + 1, int.MaxValue);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", output.Split("end dump")[1]);
    }

    private const string Fight = "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
        "click " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/1/join\nwait 0.5\n" +
        "click " + A + "MainView/copys/grid/1/chest\nwait 0.3\nclick " + A + "MainView/copys/grid/2\nclick " + A + "InfoView/btn_ks\nwait 0.3\n" +
        "click " + V + "TopUILabyer/LingBaoGroupPanel(Clone)/btn_ok\nwait 1.5\ndump\n";
}
