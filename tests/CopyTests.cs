using System;
using Xunit;

/// <summary>The story copy: from the main screen's copy button to a won copy's award and back to the city, then won again.</summary>
public class CopyTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string Points = V + "city/MiddleLayer/CopyView(Clone)/CopyPointView/panelMiddle/grid/1701/pointContianer/";
    private const string Award = V + "MiddleLayer/CopyAwardView(Clone)/";
    private const string Chest = V + "city/MiddleLayer/CopyView(Clone)/CopyPointView/panelTop/jiangli/box/1";
    private const string Skill = V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1";
    private const string Stop = V + "battle/BaseLayer/BattleView(Clone)/top/btn_stop";

    [Fact]
    public void APointIsEnteredWonAndLeftForTheCity()
    {
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/btn_fuben\nwait 0.5\nclick " + Chest + "\n" +
            "click " + Points + "17003\nwait 0.2\ndump\n" +
            "click " + Points + "17001\nwait 0.3\ndump\n" +
            "click " + V + "HighLayer/CopyDetailView(Clone)/btn_fight\nwait 1\n" +
            "click " + Skill + "\nwait 1.2\nclick " + Skill + "\nwait 6\ndump\n" +
            "click " + Award + "win/bottom/btn_close\nwait 2\n" +
            "click " + Award + "cards/1/Beimian\nclick " + Award + "cards/2/Beimian\nclick " + Award + "cards/3/Beimian\nwait 0.5\n" +
            "click " + Award + "win/bottom/btn_close\nwait 1.5\ndump\n" +
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/btn_fuben\nwait 0.5\nclick " + Points + "17002\nwait 0.3\n" +
            "click " + V + "HighLayer/CopyDetailView(Clone)/btn_fight\nwait 1\nclick " + Stop + "\ndump\nwait 2.5\ndump\nclick " + Stop + "\nwait 0.2\ndump\n" +
            "click " + Skill + "\nwait 1.2\nclick " + Skill + "\nwait 5\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The chapter's three stars open its first chest: taken (8_26), it shows as taken.
        Assert.Contains("recv 8_26 000006a501", server);
        Assert.Contains(Chest + "/hightlight", dumps[0]);
        Assert.DoesNotContain("CopyPointView/other/", dumps[0]);
        // The third point needs level 40: the role (35) is told so.
        Assert.Contains("viewtree/Message/message | " + Game.Word("CopyPointView_600") + "40" + Game.Word("CopyPointView_700"), dumps[0]);
        Assert.Contains("CopyDetailView(Clone)/name | 青丘·山道", dumps[1]);
        Assert.Contains("CopyDetailView(Clone)/count | 4/5", dumps[1]);
        Assert.Contains("recv 4_1 00004269", server);
        Assert.Contains(Award + "win/top/title | " + Game.Word("CopyAwardView_500"), dumps[2]);
        Assert.Contains(Award + "win/top/time | " + Game.Word("CopyAwardView_600") + "00:42", dumps[2]);
        Assert.Contains("recv 8_24", server);
        Assert.Contains("recv 8_4", server);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", dumps[3]);
        Assert.DoesNotContain("CopyAwardView(Clone)", dumps[3]);
        // The next copy 青丘·狐林 (17002), paused on entering, the fight stands still: the roles neither move nor bite (no new hurt), the
        // numbers do not float on; resumed, the clock goes on from where it stood and the copy is won with the skills.
        Func<string, string[]> fight = dump => Array.FindAll(dump.Split('\n'), l => l.StartsWith("Map/Roles/") || l.StartsWith("HeadInfoItems"));
        Assert.Contains("recv 4_1 0000426a", server);
        Assert.Contains("MonsterAiController | at (3.0, 0.0, 5.0)", dumps[4]);
        Assert.Equal(fight(dumps[4]), fight(dumps[5]));
        Assert.Matches("BattleView\\(Clone\\)/top/time \\| 02:5[89]", dumps[6]);
        Assert.Contains(Award + "win/top/title | " + Game.Word("CopyAwardView_500"), dumps[7]);
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(server, "recv 4_15").Count);
    }

    [Fact]
    public void SweepingAllTheRunsLeftBuysTheVigourItWantsAndGoesOnToPayForTheTicketsInDiamonds()
    {
        const string Detail = V + "HighLayer/CopyDetailView(Clone)/";
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/btn_fuben\nwait 0.5\nclick " + Points + "17001\nwait 0.5\n" +
            "click " + Detail + "btn_fast_fight10\nwait 0.3\ndump\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\n" +
            "wait 0.5\ndump\nclick " + V + "ConfirmView2(Clone)/tanchuang1/btn_ok\nwait 1\ndump", out server);
        string[] dumps = output.Split("end dump");
        // Four runs left at 6 vigour each, 10 held: the buy-vigour offer at the stand-in's price.
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + string.Format(Game.Word("RoleControl_100"), 20), dumps[0]);
        // Bought for the sweep (3_40 from 1), the sweep goes on by itself: vigour enough now, no ticket in the bag: the four
        // tickets' price in diamonds (SysPriceVo 1100).
        Assert.Contains("recv 3_40 01", server);
        Assert.Contains("ConfirmView2(Clone)/tanchuang1/tips | " + string.Format(Game.Word("FastFightView_700"), "扫荡券", 40), dumps[1]);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(server, "recv 8_15"));
        Assert.Contains("recv 8_15 0000426904", server);
        Assert.Contains("CommonNewItemsAlertView(Clone)/win/title | " + Game.Word("CopyControl_100"), dumps[2]);
        Assert.Contains("CommonNewItemsAlertView(Clone)/grid/2/item_name_2 | 法力瓶", dumps[2]);
    }
}
