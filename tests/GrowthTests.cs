using Xunit;

/// <summary>J16 growth: the state level, taken from the main screen's title button.</summary>
public class GrowthTests
{
    const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    const string Grid = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/StateLevelMenu(Clone)/StateLevelView/right/lingqu/scrollview/grid";

    [Fact]
    public void ThePlayerTakesAStateLevelRewardAndTheRefusedOneShowsTheServersReason()
    {
        string server;
        string output = Game.PlayFromCity("click " + Main + "/TopLeft/btn_chenghao\nwait 0.5\n"
            + "click " + Grid + "/2/btn_get_reward\nclick " + Grid + "/4/btn_get_reward\nwait 0.5\ndump", out server);
        Assert.Contains("recv 43_1", server);
        Assert.Contains("recv 43_3 02", server);
        Assert.Contains(Grid + "/1/btn_get_reward/label | " + Game.Word("StateLevelView_600"), output);
        Assert.Contains(Grid + "/2/yes_state | UISprite", output);
        Assert.DoesNotContain(Grid + "/2/btn_get_reward", output);
        Assert.Contains(Grid + "/4/btn_get_reward/label | " + Game.Word("StateLevelView_1600"), output);
        Assert.Contains("viewtree/Message/message | 法宝祭练尚未达到要求", output);
    }
}
