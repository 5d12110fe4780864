/*
 * Opens the exploration activity from the experience view and checks its count, rules and copy
 * list. It tries a refresh that the server refuses, then fights the first copy with two skill
 * clicks and checks the win view.
 */
using System;
using Xunit;

/// <summary>The exploration, from the experience view's exploration activity.</summary>
public class ExplorationTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string X = V + "MiddleLayer/ExplorationView(Clone)/MianView/";
    private const string Skill = V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1";

    [Fact]
    public void TheCopiesListARefreshIsRefusedAndTheFirstIsWon()
    {
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
            "click " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/2/join\nwait 0.5\n" +
            "click " + X + "rule\nclick " + X + "btn_refresh\nwait 0.3\ndump\nclick " + X + "copy_1/btn_fight\nwait 1.5\n" +
            "click " + Skill + "\nwait 1.2\nclick " + Skill + "\nwait 5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(X + "count | 1/10", dumps[0]);
        Assert.Contains("RulesView(Clone)/tip/tip | 每日可挑战三个探索副本", dumps[0]);
        Assert.Contains(X + "copy_3/title | 断魂崖", dumps[0]);
        // The stand-in refuses the refresh: its error's words.
        Assert.Contains("recv 8_31", server);
        Assert.Contains("viewtree/Message/message | 金币不足，无法刷新", dumps[0]);
        // Entering the first copy is checked by its 4_1 request and body in the server log.
        Assert.Contains("recv 4_1 00004467", server);
        Assert.Contains(V + "MiddleLayer/CopyAwardView(Clone)/win/top/title | " + Game.Word("CopyAwardView_500"), dumps[1]);
    }
}
