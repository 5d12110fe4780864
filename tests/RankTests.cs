using Xunit;

/// <summary>J33: the rankings, from the main screen's function menu.</summary>
public class RankTests
{
    private const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    private const string Rank = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/TopListView(Clone)";

    [Fact]
    public void TheRankButtonAsksForTheFirstPageAndListsItsRoles()
    {
        string server;
        string output = Game.PlayFromCity("click " + Main + "/TopRight/vertical/btn_gongneng/function/grid/btn_paihang\nwait 1\ndump", out server);
        Assert.Contains("recv 20_1 000101", server);
        Assert.Contains("TopListView(Clone)/role/right/container/oncenter/0000/name | [u]青云子[-]", output);
        Assert.Contains("TopListView(Clone)/role/right/container/oncenter/0001/zhanli | 52", output);
        Assert.Contains("TopListView(Clone)/role/right/self/numvalue | 5", output);
    }
}
