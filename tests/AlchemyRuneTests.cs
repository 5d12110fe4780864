/*
 * Works the alchemy rune tab through scripts that share the Open prefix. They inlay, raise and
 * remove runes, run the one-key inlay, and run the one-key raise with runes to raise and with
 * none. Each request is checked as a hex line in the server log, and each rune's place, name and
 * count in the dumps.
 */
using Xunit;

/// <summary>Alchemy's rune page: an inlaid rune raised and removed, another kind inlaid, the one-key inlay, and the one-key raise, with runes to raise and with none.</summary>
public class AlchemyRuneTests
{
    const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    const string Rune = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/Alchemy(Clone)/Rune/";
    /// <summary>
    /// Opens alchemy from the city button and switches to the rune tab, waiting one second after
    /// each click for the view to load.
    /// </summary>
    const string Open = "click " + Main + "/BottomRight/btn_lianbaolu\nwait 1\nclick AppStart/uiroot(Clone)/viewtree/MiddleLayer/Alchemy(Clone)/function/chb_menu_Fuwen\nwait 1\n";

    [Fact]
    public void ThePlayerRaisesTheInlaidRuneRemovesItAndInlaysAllByOneKey()
    {
        string server;
        // Order of steps: inlay bag rune 13904, raise it with btn_1, take it out, inlay rune 10003
        // and take that out, then run the one-key inlay. dumps 0 to 6 follow those steps.
        string output = Game.PlayFromCity(Open + "click " + Rune + "down/scrollView/Grid/13904\nclick " + Rune + "tips/btn_2\nwait 0.5\n"
            + "click " + Rune + "five/1/item\ndump\nclick " + Rune + "tips/btn_1\nwait 0.5\ndump\n"
            + "click " + Rune + "five/1/item\nclick " + Rune + "tips/btn_2\nwait 0.5\ndump\n"
            + "click " + Rune + "down/scrollView/Grid/10003\ndump\nclick " + Rune + "tips/btn_2\nwait 0.5\ndump\n"
            + "click " + Rune + "five/1/item\nclick " + Rune + "tips/btn_2\nwait 0.5\ndump\nclick " + Rune + "btn_onekey_on\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(Rune + "tips/btn_2/label | " + Game.Word("RuneView_900"), dumps[0]);
        Assert.Contains(Rune + "tips/btn_1/label | 升级", dumps[0]);
        Assert.Contains("recv 14_23 0000271b0000332d00003337", server);
        Assert.Contains(Rune + "five/1/attrs/title | [1094df]二级金之符文[-]", dumps[1]);
        Assert.Contains("recv 14_22 0000271b00003337", server);
        Assert.Contains(Rune + "five/1/attrs | [03cc04]" + Game.Word("RuneView_300") + "[-]", dumps[2]);
        Assert.Contains(Rune + "down/scrollView/Grid/13909/icon | UISprite(13101)", dumps[2]);
        Assert.Contains(Rune + "equipList/10011/desc1 | 符文总等级：0", dumps[2]);
        Assert.Contains(Rune + "tips/name | [03cc04]攻击符文[-]", dumps[3]);
        Assert.Contains(Rune + "tips/attr | 攻击：+20", dumps[3]);
        Assert.Contains("recv 14_21 0000271b00002713", server);
        Assert.Contains(Rune + "five/1/attrs/title | [03cc04]攻击符文[-]", dumps[4]);
        // taken out again, the 攻击符文 comes back as itself: three in the bag
        Assert.Contains("recv 14_22 0000271b0001ae7b", server);
        // The bag count of 3 is read after the removal, so the removed rune has been added back to
        // its own stack.
        Assert.Contains(Rune + "down/scrollView/Grid/10003/num | 3", dumps[5]);
        Assert.Contains("recv 14_24 0000271b010000", server);
        Assert.Contains(Rune + "equipList/10011/desc1 | 符文总等级：3", dumps[6]);
    }

    [Fact]
    public void TheOneKeyRaiseMakesTheSwordsTwoGoldRunesOneOfTheNextLevel()
    {
        string server;
        string output = Game.PlayFromCity(Open + "click " + Rune + "btn_onekey_off\nwait 0.2\ndump\n"
            + "click AppStart/uiroot(Clone)/viewtree/ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The cost 500 sits in green colour tags between two Game.Word texts. 14_24 is only sent
        // after ok, and its result is read in dumps[1].
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + Game.Word("RuneView_1500") + "[03cc04]500[-]" + Game.Word("RuneView_1600"), dumps[0]);
        Assert.Contains("recv 14_24 0000271b03000100010000333700000001", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("RuneControl_100"), dumps[1]);
        Assert.Contains(Rune + "down/scrollView/Grid/13909/icon | UISprite(13101)", dumps[1]);
    }

    [Fact]
    public void TheOneKeyRaiseOfTheArmourWithoutItsRunesSaysThereIsNothingToRaise()
    {
        string server;
        string output = Game.PlayFromCity(Open + "click " + Rune + "equipList/10012\nclick " + Rune + "btn_onekey_off\nwait 0.2\ndump", out server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("RuneView_1400"), output);
        // No 14_24 at all is logged, so the nothing-to-raise message is shown without asking the
        // server.
        Assert.DoesNotContain("recv 14_24", server);
    }
}
