using Xunit;

/// <summary>J34: "I want strong" lists the config's ways to grow at the role's level and leads to each.</summary>
public class IWantStrongTests
{
    private const string View = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/IWantStrong(Clone)";

    [Fact]
    public void TheButtonListsTheWaysOfTheRolesLevelAndEachLeadsOn()
    {
        string server;
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopLeft/btn_bq\nwait 0.5\ndump\n"
            + "click " + View + "/Container/grid/0/btn_ok\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(View + "/Container/grid/0/name | 强化装备", dumps[0]);
        Assert.Contains(View + "/Container/grid/0(Clone)/slider/label | 4700/3000", dumps[0]);
        Assert.DoesNotContain(View, dumps[1]);
    }
}
