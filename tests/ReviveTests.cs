using Xunit;

/// <summary>The role killed in a copy revives where it fell through ReviveView, paying the map's cost.</summary>
public class ReviveTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string Revive = V + "MiddleLayer/ReviveView(Clone)";
    private const string Skill = V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1";

    /// <summary>Into copy 17001 with 30 health, less than one bite of its monster, and the revive offered at the death.</summary>
    private static string DieAndRevive(string then, out string server, string drop = "", string extra = "")
    {
        string role = Game.ShippedLine("on 1_2 send 3_1 ").Replace("u8:0 u32:1000 u32:1000", "u8:0 u32:30 u32:1000");
        return Game.PlayInstead("on 1_2 send 3_1 " + drop, role + "\n" + extra,
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/btn_fuben\nwait 0.5\n" +
            "click " + V + "city/MiddleLayer/CopyView(Clone)/CopyPointView/panelMiddle/grid/1701/pointContianer/17001\nwait 0.3\n" +
            "click " + V + "HighLayer/CopyDetailView(Clone)/btn_fight\nwait 8\nclick " + V + "HighLayer/CopyFailView(Clone)/btn_revive\nwait 0.3\ndump\n" +
            "click " + Revive + "/btn_queding\nwait 0.5\n" + then, out server);
    }

    [Fact]
    public void TheRevivedRoleFightsOnAndWinsTheCopy()
    {
        string server;
        string output = DieAndRevive("click " + Skill + "\nwait 1.2\nclick " + Skill + "\nwait 3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(Revive + "/lab_num | 10", dumps[0]);
        Assert.Contains(Revive + "/lab_time | 10s", dumps[0]);
        Assert.Contains("recv 3_20 01", server);
        Assert.DoesNotContain(Revive, dumps[1]);
        Assert.Contains("recv 4_15", server);
        Assert.Contains(V + "MiddleLayer/CopyAwardView(Clone)", dumps[1]);
    }

    [Fact]
    public void WithoutTheDiamondsTheReviveIsRefusedWithItsMessage()
    {
        string server;
        string output = DieAndRevive("dump\nwait 11\ndump", out server, "|on 3_20/01", "on 3_20/01 send 3_20 u16:30001 u8:1 u64:10001 u16:0 u16:0");
        Assert.Contains("钻石不足", output.Split("end dump")[1]);
        Assert.Contains(Revive + "/btn_queding", output.Split("end dump")[1]);
        // The countdown run out revives the role in the city, as CopyFailView's return does.
        Assert.Contains("recv 3_20 03", server);
        Assert.DoesNotContain("CopyFailView", output.Split("end dump")[2]);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", output.Split("end dump")[2]);
    }
}
