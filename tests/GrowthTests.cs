using Xunit;

/// <summary>J16 growth: the state level from the main screen's title button, the spirit from its spirit button.</summary>
public class GrowthTests
{
    const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    const string Spirit = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/PrimordialSpiritView(Clone)";
    const string Grid = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/StateLevelMenu(Clone)/StateLevelView/right/lingqu/scrollview/grid";

    [Fact]
    public void ThePlayerTakesAStateLevelRewardThenTrainsTheSpiritOnePoint()
    {
        string server;
        string output = Game.PlayFromCity("click " + Main + "/TopLeft/btn_chenghao\nwait 0.5\n"
            + "click " + Grid + "/2/btn_get_reward\nclick " + Grid + "/4/btn_get_reward\nwait 0.5\ndump\n"
            + "click " + Main + "/BottomRight/btn_yuanshen\nwait 0.5\nclick " + Spirit + "/tab/ckb_primordial\nwait 0.5\n"
            + "click " + Spirit + "/PrimordialSpirit/btn_upgrade\nwait 0.5\ndump", out server);
        Assert.Contains("recv 43_1", server);
        Assert.Contains("recv 43_3 02", server);
        Assert.Contains(Grid + "/1/btn_get_reward/label | " + Game.Word("StateLevelView_600"), output);
        Assert.Contains(Grid + "/2/yes_state | UISprite", output);
        Assert.DoesNotContain(Grid + "/2/btn_get_reward", output);
        Assert.Contains(Grid + "/4/btn_get_reward/label | " + Game.Word("StateLevelView_1600"), output);
        Assert.Contains("viewtree/Message/message | 法宝祭练尚未达到要求", output);
        Assert.Contains("recv 41_2", server);
        Assert.Contains(Spirit + "/PrimordialSpirit/sublevel_content | 元婴：初成", output);
        Assert.Contains(Spirit + "/PrimordialSpirit/slider/num | 4/64", output);
        Assert.Contains(Spirit + "/PrimordialSpirit/points/4/label | [03cc04]命中 + 10[-]", output);
    }
}
