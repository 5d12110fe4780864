using System;
using Xunit;

/// <summary>J20's arena: from the main screen's arena button to the challengers and a refused challenge.</summary>
public class ArenaTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";

    [Fact]
    public void TheArenaShowsTheNearestChallengersAndAChallengeWithNoneLeftIsRefused()
    {
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/vertical/btn_fengyunbang\nwait 1\ndump\n" +
            "click " + V + "MiddleLayer/ArenaView(Clone)/challengers/1/btn_challenge\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 19_2", server);
        Assert.Contains("ArenaView(Clone)/challengers/0/name | 剑无痕", dumps[0]);
        Assert.Contains("ArenaView(Clone)/challengers/1/rank | " + string.Format(Game.Word("ArenaView_100"), 15), dumps[0]);
        Assert.DoesNotContain("ArenaView(Clone)/challengers/2/", dumps[0]);
        // The second challenger's id goes with the challenge; the stand-in answers that none are left today.
        Assert.Contains("recv 19_10 0000000000004e22", server);
        Assert.Contains("viewtree/Message/message | 今日挑战次数已用完", dumps[1]);
    }
}
