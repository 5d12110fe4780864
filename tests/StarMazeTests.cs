/*
 * Drives the game from the city through the experience view's activity list into the star maze,
 * opens its rules and dumps the view tree. It then checks the server's record, the shown maze
 * entry and the rule tip.
 */
using System;
using Xunit;

/// <summary>The star maze, from the experience view's timed activities.</summary>
public class StarMazeTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";

    [Fact]
    public void TheMazesOfTheActivityListWithTheirGuardsAndPlaces()
    {
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
            "click " + V + "MiddleLayer/ExperienceView(Clone)/left/ckb_xshd\nwait 0.3\n" +
            "click " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/0/join\nwait 0.5\nclick " + V + "MiddleLayer/StarMazeActivityView(Clone)/rule\nwait 0.2\ndump", out server);
        // The server's record must show a 74_8 message received; the other checks read the single
        // dump.
        Assert.Contains("recv 74_8", server);
        const string Grid = V + "MiddleLayer/StarMazeActivityView(Clone)/panel/grid/item(Clone)/";
        Assert.Contains(Grid + "lab_name | 长老", output);
        Assert.Contains(Grid + "lab_map | [u]城外[-]", output);
        Assert.Contains(Grid + "lab_lv | 3/3", output);
        Assert.Contains("RulesView(Clone)/tip/tip | 每天20:00-20:30开放", output);
    }
}
