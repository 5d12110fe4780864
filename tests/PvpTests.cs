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
}
