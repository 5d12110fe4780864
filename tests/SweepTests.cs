using Xunit;

/// <summary>Faults that the jobs ran into without their tests noticing: one test a mended fault.</summary>
public class SweepTests
{
    const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    const string Trump = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/TrumpView(Clone)";

    /// <summary>
    /// The trump view closes though its equipment page was never opened, and its list page, cleared
    /// as the view is destroyed, saves the pets' group once.
    /// </summary>
    [Fact]
    public void TheTrumpViewClosesAndSavesThePetsGroupOnce()
    {
        string server;
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_fabao\nwait 1\ndump\nclick " + Trump + "/trumplist/btn_close\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(Trump + "/trumplist", dumps[0]);
        Assert.DoesNotContain(Trump, dumps[1]);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(server, "recv 38_20 "));
    }
}
