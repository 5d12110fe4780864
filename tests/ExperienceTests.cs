using System;
using Xunit;

/// <summary>J17's other copies, from the main screen's experience button.</summary>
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
        string[] dumps = output.Split("end dump");
        Assert.Contains(E + "right/Grid/0/title | 通天塔", dumps[0]);
        Assert.Contains(E + "right/Grid/0/v0 | 次数: [FED600]1/3[-]", dumps[0]);
        Assert.Contains(E + "right/Grid/3/title | 多人副本", dumps[0]);
        Assert.Contains("recv 53_3 001e", server);
        Assert.Contains("CommonNewItemsAlertView(Clone)/grid/1/item_name_1 | 扫荡券", dumps[1]);
    }
}
