using System;
using Xunit;

/// <summary>The arena: from the main screen's arena button to the challengers, a refused challenge and a won fight.</summary>
public class ArenaTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";

    [Fact]
    public void TheArenaShowsTheNearestChallengersAndAChallengeWithNoneLeftIsRefused()
    {
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/vertical/btn_fengyunbang\nwait 1\ndump\n" +
            "click " + V + "MiddleLayer/ArenaView(Clone)/challengers/1/btn_challenge\nwait 0.5\ndump\nclick " + V + "MiddleLayer/ArenaView(Clone)/btn_close\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.DoesNotContain("ArenaView(Clone)", dumps[2]);
        Assert.Contains("recv 19_2", server);
        Assert.Contains("ArenaView(Clone)/challengers/0/name | 剑无痕", dumps[0]);
        Assert.Contains("ArenaView(Clone)/challengers/1/rank | " + string.Format(Game.Word("ArenaView_100"), 15), dumps[0]);
        Assert.DoesNotContain("ArenaView(Clone)/challengers/2/", dumps[0]);
        // The second challenger's id goes with the challenge; the stand-in answers that none are left today.
        Assert.Contains("recv 19_10 0000000000004e22", server);
        Assert.Contains("viewtree/Message/message | 今日挑战次数已用完", dumps[1]);
    }

    [Fact]
    public void TheChallengedHeroIsMetOnTheArenaMapFightsBackAndKilledItWinsTheChallenge()
    {
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/vertical/btn_fengyunbang\nwait 1\n" +
            "click " + V + "MiddleLayer/ArenaView(Clone)/challengers/0/btn_challenge\nwait 1.5\ndump\nwait 2.5\n" +
            "click " + V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1\nwait 1\ndump\nwait 4\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The first challenger's id goes with the challenge; granted, it leads to the arena's map 60001.
        Assert.Contains("recv 19_10 0000000000004e21", server);
        Assert.Contains("recv 4_1 0000ea61", server);
        Assert.Contains("Map/Roles/100_4294967295 | PlayerControler", dumps[0]);
        Assert.Contains("BattleView(Clone)", dumps[0]);
        Assert.Contains(V + "30021(Clone)", dumps[0]);
        // The countdown run, the hero fights back: the health the client tells the server back in the city is short of the role's 1000.
        string back = server.Substring(server.IndexOf("recv 19_5"));
        Assert.InRange(Convert.ToInt32(back.Substring(back.IndexOf("recv 3_6 ") + 9, 8), 16), 1, 999);
        // The skill takes its 100 off the hero's 100 health: the won fight goes to the server, then the arena is left.
        Assert.Contains("HeadInfoItems/New Game Object/label | -100", dumps[1]);
        Assert.InRange(server.IndexOf("recv 8_4"), server.IndexOf("recv 19_5 01") + 1, int.MaxValue);
        Assert.DoesNotContain("Map/Roles/100_4294967295", dumps[2]);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", dumps[2]);
    }
}
