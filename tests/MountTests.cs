using Xunit;

/// <summary>Mount: from the city's mount button, the role's mounts, riding one and feeding it.</summary>
public class MountTests
{
    const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    const string View = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/MountView(Clone)";
    const string Feed = "AppStart/uiroot(Clone)/viewtree/TopUILabyer/MountFeedView(Clone)";
    const string Train = "AppStart/uiroot(Clone)/viewtree/HighLayer/MountTrainView(Clone)";
    const string Confirm = "AppStart/uiroot(Clone)/viewtree/ConfirmView2(Clone)/tanchuang1";
    /// <summary>The mount's button opens once the first main task is handed in (the newbie guide's condition for it): the list at entry has the next one.</summary>
    public const string FirstTaskDone = "on 30_1 send 30_1 u16:2 u32:5003 u8:1 bool:0 u16:0 u8:0 u32:5002 u8:1 bool:0 u16:0 u8:0 u8:0\n";

    [Fact]
    public void ThePlayerRidesAMountFeedsItOnlyWithFeedChosenTrainsItBuysWhatItsAdvanceLacksAndReadsItsRules()
    {
        string server;
        string output = Game.PlayInstead("on 30_1 ", FirstTaskDone, "click " + Main + "/BottomRight/btn_mount\nwait 1\n"
            + "click " + View + "/left/grid/0\nwait 0.3\nclick " + View + "/have/btn_on\nwait 0.5\n"
            + "click " + View + "/have/feed\nwait 1\nclick " + Feed + "/main/bottom/btn_feed\nwait 0.2\n"
            + "click " + Feed + "/main/bottom/btn_selected\nwait 0.2\nclick " + Feed + "/main/bottom/btn_feed\nwait 0.5\ndump\n"
            + "click " + View + "/have/btn_develop\nwait 1\nclick " + Train + "/train/btn_train\nwait 0.5\nclick " + Train + "/train/btn_save\nwait 0.5\ndump\n"
            + "click " + View + "/have/auto\nclick " + View + "/have/btn_Evolution\nwait 0.3\ndump\nclick " + Confirm + "/btn_ok\nwait 0.5\ndump\nclick " + View + "/rule\nwait 0.3\ndump", out server);
        Assert.Contains("recv 66_3 00003a9901", server);
        Assert.Contains("recv 66_4 00003a99000100003ac10000000c", server);
        Assert.Contains(View + "/left/grid/1/name | 赤焰麒麟", output);
        Assert.Contains(View + "/have/btn_on/label | " + Game.Word("MountView_800"), output);
        Assert.Contains(Feed + "/main/top/slider/hh | 170/600", output);
        Assert.Contains("viewtree/Message/message | " + Game.Word("MountFeedView_300"), output);
        Assert.Contains("recv 66_5 00003a9900", server);
        Assert.Contains(Train + "/train/property/0/slider/hh | 810/2000", output);
        Assert.Contains(Train + "/train/btn_auto/label | " + Game.Word("MonutTrainView_600"), output);
        // Auto buy ticked, the lacking 进化丹 are bought at the mall's price (page 1, id 97) and the advance goes on.
        Assert.Contains(Confirm + "/tips | " + string.Format(Game.Word("MountView_700"), "进化丹", 20), output);
        Assert.Contains("recv 66_7 00003a9901", server);
        Assert.Contains("MainView(Clone)/TopLeft/money/lingshi/value | 638", output);
        Assert.Contains(View + "/have/stars/1 | UISprite(star80)", output);
        Assert.Contains("viewtree/RulesView(Clone)/tip/tip | 喂养坐骑提升等级", output);
    }
}
