/*
 * Opens the daily goal view from the main screen. The first test checks the grow goals' progress,
 * takes a due reward and switches to the daily tab, whose go button leads to the experience view.
 * The second test replays the reward with an altered reply. Grid children are keyed by goal id, so
 * each path names the goal it checks.
 */
using Xunit;

/// <summary>The daily and grow goals from the main screen's daily button.</summary>
public class DailyGoalTests
{
    private const string View = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/DailyGoalView(Clone)";
    /// <summary>
    /// Open ends with a one second wait so the view is built before any click that follows it.
    /// </summary>
    private const string Open = "click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/BottomRight/btn_richang\nwait 1\n";

    [Fact]
    public void TheGrowGoalsListTheirProgressADueRewardIsTakenAndTheDailyGoalsLeadOn()
    {
        string server;
        string output = Game.PlayFromCity(Open + "dump\nclick " + View + "/contents/grid/1000001002/btn_join\nwait 0.5\ndump\n"
            + "click " + View + "/BG/function/chb_menu_daily\nwait 0.3\ndump\nclick " + View + "/contents/grid/2004/btn_go\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 48_1", server);
        Assert.Contains(View + "/contents/grid/2000001001/numlabel | 0/1", dumps[0]);
        Assert.Contains(View + "/contents/grid/1000001002/reward | " + Game.Word("GrowGoalObj_100") + "灵宝经验丹 X 2", dumps[0]);
        Assert.Contains(View + "/contents/grid/2000001001/item/icon | UISprite(15041)", dumps[0]);
        Assert.Contains("recv 48_3 000003ea", server);
        Assert.Contains("CommonNewItemsAlertView(Clone)/win/title | " + string.Format(Game.Word("DailyGoalView_200"), "灵宠召唤"), dumps[1]);
        // Once its reward is taken, the goal's row is gone from the grid.
        Assert.DoesNotContain(View + "/contents/grid/1000001002", dumps[1]);
        Assert.Contains(View + "/contents/grid/2004/numlabel | 1/2", dumps[2]);
        Assert.Contains(View + "/contents/grid/2004/item/icon | UISprite(100002)", dumps[2]);
        Assert.Contains(View + "/contents/grid/1005/btn_join", dumps[2]);
        // The go button closes the goal view and opens the experience view in its place.
        Assert.DoesNotContain(View, dumps[3]);
        Assert.Contains("MiddleLayer/ExperienceView(Clone)", dumps[3]);
    }

    [Fact]
    public void ARefusedRewardShowsTheServersError()
    {
        string server;
        // The 48_3 reply is replaced by one whose first field is 10001. For that reply the shown
        // text must be the bag-full message.
        string output = Game.PlayInstead("on 48_3", "on 48_3 send 48_3 u16:10001 u32:1002",
            Open + "click " + View + "/contents/grid/1000001002/btn_join\nwait 0.5\ndump", out server);
        Assert.Contains("背包已满", output);
        // The join button is still listed, so the goal was not taken.
        Assert.Contains(View + "/contents/grid/1000001002/btn_join", output);
    }
}
