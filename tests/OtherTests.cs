using Xunit;

/// <summary>"I want strong" lists the config's ways to grow at the role's level and leads to each.</summary>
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
        Assert.Contains(View + "/Container/grid/0(Clone)/name | 培养法宝", dumps[0]);
        Assert.DoesNotContain(View, dumps[1]);
        Assert.Contains("viewtree/MiddleLayer/Alchemy(Clone) |", dumps[1]);
        // the view it leads to names the role's properties, each of them in the language file
        Assert.DoesNotContain("missing word: PlayerConst_", output);
    }
}

/// <summary>The QQ invite that the login's config turns on.</summary>
public class QQInviteTests
{
    private const string Alert = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/QQInviteAlert(Clone)";

    [Fact]
    public void TheInviteButtonAsksForTheInviteAndWithoutTheStoreAppSaysSo()
    {
        string server;
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopRight/vertical/btn_gongneng/function/grid/btn_QQInvite\nwait 1\n"
            + "click " + Alert + "/btn_invite\nwait 0.3\ndump", out server);
        Assert.Contains("recv 29_39", server);
        Assert.Contains(Alert + "/name | 邀请QQ好友一起修仙，领取好礼", output);
        Assert.Contains(Alert + "/grid/item(Clone)/num | 2", output);
        Assert.Contains("viewtree/Message/message | " + Game.Word("QQInviteFriendView_100"), output);
    }
}
