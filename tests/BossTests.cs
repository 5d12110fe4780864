using System;
using Xunit;

/// <summary>J19's world boss, from the experience view's time-limited activities.</summary>
public class BossTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string B = V + "city/MiddleLayer/WorldBossView(Clone)/";

    [Fact]
    public void TheWorldBossShowsItsStateAndRanksAndEnteringIsRefused()
    {
        string E = V + "MiddleLayer/ExperienceView(Clone)/";
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
            "click " + E + "left/ckb_xshd\nclick " + E + "right/Grid/1/join\nwait 0.5\ndump\n" +
            "click " + B + "open/btn_start\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 22_1", server);
        Assert.Contains("recv 22_3", server);
        Assert.Contains(B + "open/leftTime | 剩余次数：2", dumps[0]);
        Assert.Contains(B + "topList/myNum | 2", dumps[0]);
        Assert.Contains(B + "topList/Items/grid/0/btn_name/label | [u]李逍遥[-]", dumps[0]);
        Assert.Contains(B + "topList/Items/grid/1/gold | 3000", dumps[0]);
        Assert.Contains("recv 4_1 00009c41", server);
        Assert.Contains("等级不足，无法进入皇陵", dumps[1]);
    }
}
