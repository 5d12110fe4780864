using System;
using Xunit;

/// <summary>J20's duel, from the experience view's time-limited activities.</summary>
public class PvpTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string D = V + "city/MiddleLayer/PVPDuelView(Clone)/";

    [Fact]
    public void TheDuelShowsTheRanksAndAMatchWithNoDuelsLeftIsRefused()
    {
        string E = V + "MiddleLayer/ExperienceView(Clone)/";
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
            "click " + E + "left/ckb_xshd\nclick " + E + "right/Grid/2/join\nwait 0.5\ndump\n" +
            "click " + D + "btn_start\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The duel is the third of the time-limited activities (after the star maze and the world boss).
        Assert.Contains("recv 36_1", server);
        Assert.Contains(D + "longhu/myjf | 1250", dumps[0]);
        Assert.Contains(D + "longhu/panel/list/01/name | 独孤剑", dumps[0]);
        Assert.Contains(D + "longhu/panel/list/02/time | 7" + Game.Word("PVPDuelView_400"), dumps[0]);
        Assert.DoesNotContain(D + "longhu/panel/list/03", dumps[0]);
        // Opened by the server's state (36_2), the start asks for a match; the stand-in refuses it.
        Assert.Contains("recv 36_5", server);
        Assert.Contains("viewtree/Message/message | 今日对决次数已用完", dumps[1]);
        Assert.DoesNotContain(D + "matching", dumps[1]);
    }

}
