/*
 * Opens alchemy, picks item2 and presses btn_cer on the strengthen page, then switches to the
 * polish and refine tabs. Each page's request is checked in the server log and its text in dumps 0
 * to 2. The strengthen and refine rates show a base plus an added part, such as 75% + 5%.
 */
using Xunit;

/// <summary>Alchemy pages: the answers the strengthen, polish and refine pages ask for at entry and after each strengthening.</summary>
public class AlchemyPagesTests
{
    const string View = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/Alchemy(Clone)";

    [Fact]
    public void TheStrengtheningShowsItsAddedRateThePolishPageTheSwordsOwnAndUnkeptAttributesAndTheRefinePageItsAddedRate()
    {
        string server;
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/BottomRight/btn_lianbaolu\nwait 1\n"
            + "click " + View + "/EquipmentIntensify/EquipList(Clone)/Background/left/item2\nclick " + View + "/EquipmentIntensify/right/btn_cer\nwait 0.5\ndump\nclick " + View + "/function/chb_menu_xilian\nwait 1\ndump\n"
            + "click " + View + "/function/chb_menu_refine\nwait 1\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The handler name must not show in any output before the first dump.
        Assert.DoesNotContain("onEquipClicked", dumps[0]);
        Assert.Contains("recv 14_2 0000271b", server);
        Assert.Contains(View + "/EquipmentIntensify/right/tip | 成功率：75% + 5%", dumps[0]);
        Assert.Contains("recv 14_10 00000000", server);
        Assert.Contains(View + "/Polish/right/attrs/1/txtattr1 | 攻击+30", dumps[1]);
        Assert.Contains(View + "/Polish/right/attrs/1/txtattr2 | 防御+25", dumps[1]);
        Assert.Contains(View + "/Polish/right/attrs/2/txtattr2 | 攻击+60", dumps[1]);
        Assert.Contains("recv 14_35", server);
        Assert.Contains(View + "/Refine/right/rate | 成功率：80%[03cc04]+5%[-]", dumps[2]);
    }
}
