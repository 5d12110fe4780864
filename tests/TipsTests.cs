using Xunit;

/// <summary>Tips: the raised attributes of a pet (AttributeTipsView) and a widget's text (TextTipsView).</summary>
public class TipsTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string T = V + "city/MiddleLayer/TrumpView(Clone)/trumpOperation/trumpinfo/info/";
    private const string X = V + "city/HighLayer/TrumpExp(Clone)/";
    private const string A = V + "TopUILabyer/AttributeTipsView(Clone)/";

    [Fact]
    public void APetsRaisedQualityShowsItsRaisedAttributesAndExpWithinItsLevelShowsNone()
    {
        // The pet keeps the four pieces it wears when fed (38_8); the fifth worn from the bag, its quality can be raised.
        string server;
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/BottomRight/btn_fabao\nwait 1\nclick " + V + "city/MiddleLayer/TrumpView(Clone)/trumplist/pets/right/container/12001\nwait 1\n"
            + "click " + T + "btn_expItem\nwait 1\nclick " + X + "tab/ckb_lingbao\nwait 0.3\nclick " + X + "window/TrumpsScrollView/Grid/0\nclick " + X + "window/btn_close\nwait 0.5\ndump\n"
            + "click " + T + "equips/1\nwait 0.5\nclick " + V + "city/MiddleLayer/TrumpView(Clone)/equip/info/left/button\nwait 0.5\n"
            + "click " + T + "function/upgrade" + string.Concat(System.Linq.Enumerable.Repeat("\nwait 0.5\ndump", 9)), out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(T + "expbar/label | 150/1000", dumps[0]);
        Assert.DoesNotContain(A + "Label", dumps[0]);
        // Quality 0 to 10: each raised attribute in turn, half a second apart.
        Assert.Contains("recv 38_4 0000000001", server);
        // (the fifth piece's own 生命+10 may still hold the first label)
        Assert.Matches(System.Text.RegularExpressions.Regex.Escape(A) + @"Label\S* \| 生命\+8", output);
        Assert.Matches(System.Text.RegularExpressions.Regex.Escape(A) + @"Label\S* \| 命中\+8", output);
        // the pet has no mark (none set) to add its attack to the raised one
        Assert.Matches(System.Text.RegularExpressions.Regex.Escape(A) + @"Label\S* \| 攻击\+8", output);
    }

    [Fact]
    public void AResourcePressedShowsWhereItIsFoundUntilLetGo()
    {
        string model = V + "MiddleLayer/ResourceFightView(Clone)/model1";
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n"
            + "click " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/8/join\nwait 0.5\npress " + model + "\nwait 0.3\ndump\nrelease " + model + "\ndump", out _);
        string[] dumps = output.Split("end dump");
        Assert.Contains(V + "TopUILabyer/TextTipsView(Clone)/content | 玄铁矿" + Game.Word("ResourceFightView_100") + "城外 " + Game.Word("ResourceFightView_200"), dumps[0]);
        Assert.DoesNotContain("TextTipsView(Clone)/btn_close", dumps[0]);
        Assert.DoesNotContain("TextTipsView(Clone)", dumps[1]);
    }
}
