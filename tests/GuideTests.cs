using Xunit;

/// <summary>The main task passing a guide's condition opens its button with the guide, whose click ends it, once.</summary>
public class GuideTests
{
    private const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    private const string Guide = "AppStart/uiroot(Clone)/viewtree/TopUILabyer/GuideView(Clone)";
    private const string Settings = "click " + Main + "/TopRight/vertical/btn_gongneng/function/grid/btn_setting\n";

    [Fact]
    public void HandingInTheFirstTaskFliesTheMountButtonInAndItsClickEndsTheGuideForGood()
    {
        string server;
        // Opening the settings asks for the line (4_32); the scenario answers it with the first main task handed in (5001 gone, 5003 next).
        string output = Game.PlayFromCity("dump\n" + Settings + "wait 0.5\ndump\nwait 2\ndump\nclick " + Main + "/BottomRight/btn_beibao\nwait 0.3\n"
            + Settings + "wait 0.5\ndump\nclick " + Main + "/BottomRight/btn_mount\nwait 0.3\ndump\n" + Settings + "wait 0.5\ndump\n", out server,
            "on 4_32 send 30_2 u16:2 u32:5001 u8:0 bool:0 u16:0 u8:0 u32:5003 u8:1 bool:0 u16:0 u8:0\n");
        string[] dumps = output.Split("end dump");
        // At the city's entry the buttons show by their open status: the mount waits for the first task.
        Assert.DoesNotContain(Main + "/BottomRight/btn_mount", dumps[0]);
        Assert.Contains(Main + "/BottomRight/btn_fabao | Button", dumps[0]);
        Assert.DoesNotContain(Guide, dumps[0]);
        Assert.Contains(Guide + " | UIPanel", dumps[1]);
        Assert.DoesNotContain(Guide + "/arrow", dumps[1]);
        Assert.Contains(Guide + "/arrow", dumps[2]);
        Assert.Contains(Main + "/BottomRight/btn_mount | Button", dumps[2]);
        Assert.Contains(Main + "/BottomRight/btn_zongpai | Button", dumps[2]);
        // The bag opened instead closes the guide, undone: the next task update points at the mount again.
        Assert.Contains(Guide + "/arrow", dumps[3]);
        Assert.DoesNotContain(Guide, dumps[4]);
        Assert.DoesNotContain(Guide, dumps[5]);
        Assert.DoesNotContain("[Exception]", output);
    }
}
