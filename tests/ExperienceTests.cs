/*
 * Drives the Player from the city through the experience view with scripted clicks, waits and
 * dumps, then checks the dumped UI lines against what the GameServer process logged receiving.
 * Each test splits the output on "end dump", so each piece holds one dump. The two resource-fight
 * tests share the ResourceFight prefix, which opens the experience view and joins its grid entry
 * 8.
 */
using System;
using Xunit;

/// <summary>The other copies, from the main screen's experience button.</summary>
public class ExperienceTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string E = V + "MiddleLayer/ExperienceView(Clone)/";

    [Fact]
    public void TheActivitiesListAndALivenessRewardIsTaken()
    {
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\ndump\n" +
            "click " + E + "liveness/slider/items/30\nwait 0.5\ndump", out server);
        // The text up to each "end dump" marker is one dump: dumps[0] holds the first dump and
        // anything printed before it, dumps[1] the second.
        string[] dumps = output.Split("end dump");
        Assert.Contains(E + "right/Grid/0/title | 通天塔", dumps[0]);
        Assert.Contains(E + "right/Grid/0/v0 | 次数: [FED600]1/3[-]", dumps[0]);
        Assert.Contains(E + "right/Grid/3/title | 多人副本", dumps[0]);
        // Server log lines read "recv M_C HEX", so the liveness reward click is checked by its
        // message code and the body's hex.
        Assert.Contains("recv 53_3 001e", server);
        Assert.Contains("CommonNewItemsAlertView(Clone)/grid/1/item_name_1 | 扫荡券", dumps[1]);
    }

    [Fact]
    public void TheResourceFightShowsItsResourcesAndRewardsAndADrawIsMade()
    {
        string server;
        string output = Game.PlayFromCity(ResourceFight + "click " + R + "rule\nwait 0.2\ndump\nclick " + R + "btnDraw\nwait 7\ndump\nclick " + R + "0\nwait 2\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 80_1", server);
        Assert.Contains(R + "model1/name | 玄铁矿", dumps[0]);
        Assert.Contains(R + "items/3/icon | UISprite(610336)", dumps[0]);
        Assert.Contains("RulesView(Clone)/tip/tip | 在城外采集四种资源", dumps[0]);
        // itemCount's text comes from the shipped language file through Game.Word. It reads
        // ResourceFightView_600 before the draw and ResourceFightView_700 after it.
        Assert.Contains(R + "itemCount | " + Game.Word("ResourceFightView_600"), dumps[0]);
        // All four resources collected: the draw (80_2) runs the frame round to the drawn goods, which then show.
        Assert.Contains("recv 80_2 0101", server);
        // The drawn goods' alert is looked for in the whole output rather than in one dump.
        Assert.Contains("CommonNewItemsAlertView(Clone)/grid/1/item_name_1 | 法力瓶", output);
        Assert.Contains(R + "itemCount | " + Game.Word("ResourceFightView_700"), dumps[1]);
        // A resource's link takes the role to the map where it lies (城外), which it names alone: the role stays at its born point, short of the way back.
        Assert.Contains("recv 4_1 00001389", server);
        // Only the first map's 4_1 body appears in the log; the second never does.
        Assert.DoesNotContain("recv 4_1 00002710", server);
        Assert.Contains("Map/Roles/300_5002 |", dumps[2]);
        Assert.Matches(@"Map/Roles/100_10001 \|[^\n]* at \(5\.0, 0\.0, 5\.0\)", dumps[2]);
    }

    [Fact]
    public void WithNoDrawsLeftTheDrawIsRefused()
    {
        string server;
        string output = Game.PlayFromCity(ResourceFight + "click " + R + "btnDraw\ndump", out server,
            Game.ShippedLine("on 80_1 ").Replace("u8:1 u8:1 u16:4", "u8:1 u8:0 u16:4"));
        Assert.Contains("viewtree/Message/message | " + Game.Word("ResourceFightView_500"), output);
        Assert.DoesNotContain("recv 80_2", server);
    }

    private const string R = V + "MiddleLayer/ResourceFightView(Clone)/";
    private const string ResourceFight = "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
        "click " + E + "right/Grid/8/join\nwait 0.5\n";
}
