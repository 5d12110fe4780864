/*
 * Checks the city's main screen. It clicks every button that the main view's bundle lists in one
 * script, and it opens the settings twice with changes between to show they are kept. The second
 * test's added rule answers 4_32 with a role update, which drives the level-up and the level in
 * the later dumps.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The city's main screens, their buttons, the settings, the update notice and the level-up.</summary>
public class MainScreensTests
{
    private const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    private const string Settings = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/SystemSettingView(Clone)";
    private const string SettingButton = Main + "/TopRight/vertical/btn_gongneng/function/grid/btn_setting";

    [Fact]
    public void EveryMainScreenButtonCallsItsViewWithoutThrowingAndTheNoticesShow()
    {
        string prefab = Path.Combine(Game.Root, "Assets", "StreamingAssets", "UI", "Main", "MainView.assetbundle");
        // Each bundle line ending in " Button" gives its first space-separated field as a node
        // path, so "TopRight/btn_x Button" becomes "click <Main>/TopRight/btn_x".
        string clicks = string.Concat(File.ReadAllLines(prefab).Where(l => l.EndsWith(" Button")).Select(l => "click " + Main + "/" + l.Split(' ')[0] + "\n"));
        string server;
        // Only one dump is taken, before the clicks; the exception check covers the clicks' output
        // as well.
        string output = Game.PlayFromCity("dump\n" + clicks + "wait 0.5\n", out server);
        Assert.Contains("HighLayer/UpdateAnnounceView(Clone)/title | 更新公告", output);
        Assert.Contains(Main + "/TopLeft/money/tili/value | 10/100", output);
        Assert.Contains(Main + "/notice/label | [ffd700]李逍遥[-]在寻宝中获得了[ff00ff]紫电青霜[-]", output);
        Assert.DoesNotContain("[Exception]", output);
    }

    [Fact]
    public void SettingsAreKeptAcrossOpeningsTheLineSwitchAsksForLevelFortyALevelUpShowsAndEnergyIsBought()
    {
        string server;
        // Four dumps: the settings as first opened, then reopened after music off, quality 0 and
        // the line switch. Then the energy cost is asked, and last the purchase is confirmed.
        string output = Game.PlayFromCity("click " + SettingButton + "\nwait 0.5\ndump\nclick " + Settings + "/window/chkMusic\nclick " + Settings + "/window/ckbQuality_0\nclick " + Settings
            + "/window/fenxianButton\nclick " + Settings + "/window/btn_close\nclick " + SettingButton + "\nwait 0.5\ndump\n"
            + "click " + Main + "/TopLeft/money/tili/btn_add\nwait 0.5\ndump\nclick AppStart/uiroot(Clone)/viewtree/ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\ndump\n", out server,
            "on 4_32 send 3_11 u8:36 u16:0 u64:0 u64:2000\n");
        Assert.Contains(Settings + "/window/chkMusic | False", output);
        Assert.Contains(Settings + "/window/chkAudio | True", output);
        // In dump 1, after reopening, quality 0 stays chosen; \r is removed so the two-line text
        // matches either line ending.
        Assert.Contains(Settings + "/window/ckbQuality_0 | True\n" + Settings + "/window/ckbQuality_1 | False", output.Split("end dump")[1].Replace("\r", ""));
        Assert.Contains(Settings + "/window/fenxianButton/Label | 1" + Game.Word("SystemSettingView_700"), output);
        Assert.Contains("viewtree/Message/message | " + Game.Word("SystemSettingView_200"), output);
        Assert.Contains("TopUILabyer/LevelUp(Clone)/LevelUp", output);
        // Opening the settings closes the other views, not the main screen's parts: the later dumps show the new level.
        Assert.Equal(5, output.Split("MainView(Clone)/TopLeft/juese/lv | 36").Length);
        // The energy bought: its cost asked, the purchase sent, the new energy shown.
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + string.Format(Game.Word("RoleControl_100"), 20), output);
        Assert.Contains("recv 3_40 00", server);
        Assert.Contains(Main + "/TopLeft/money/tili/value | 70/100", output);
        // Dump 3, after the confirm, shows the lingshi value left after the 20 paid.
        Assert.Contains(Main + "/TopLeft/money/lingshi/value | 658", output.Split("end dump")[3]);
        Assert.DoesNotContain("[Exception]", output);
    }
}
