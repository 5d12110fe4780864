/*
 * Each fact opens Shenmodian from the experience view's fourth grid entry in a fresh city run. It
 * then checks the layer views, refused purchases, layer arrows, rules, a killer's info and a whole
 * fight against a layer's defender. The checks use the server's log of received messages and the
 * dumps, which are split on "end dump" and indexed in script order. The view asks for a layer's
 * data with 64_1 and reports a won fight with 64_2.
 */
using System;
using Xunit;

/// <summary>Shenmodian from the experience view's daily activities.</summary>
public class ShenMoDianTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string S = V + "city/MiddleLayer/ShenMoDianView(Clone)/";

    [Fact]
    public void TheLayersDefenderShowsBuyingRunsIsRefusedAndTheChallengeAsksForItsMap()
    {
        string server;
        // The script taps add-runs, dumps while the price confirmation is open, confirms, dumps
        // the refusal, and then taps the challenge button.
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\nclick " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/4/join\nwait 0.5\n"
            + "click " + S + "btn_addNum\nwait 0.3\ndump\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.3\ndump\nclick " + S + "btn_ok\nwait 0.3", out server);
        string[] dumps = output.Split("end dump");
        // Opening the view sends 64_1 00; the arrows in the next fact send explicit layers
        // instead.
        Assert.Contains("recv 64_1 00", server);
        Assert.Contains(S + "lab_floor | " + Game.Word("ShenMoDianView_400") + "1" + Game.Word("ShenMoDianView_500"), dumps[0]);
        Assert.Contains(S + "lab_defName | [2]鬼厉", dumps[0]);
        Assert.Contains(S + "lab_attk_name | 碧瑶", dumps[0]);
        // The count 4/5 comes right after the ShenMoDianView_800 text, with no space between them.
        Assert.Contains(S + "lab_challengeNum | " + Game.Word("ShenMoDianView_800") + "4/5", dumps[0]);
        // The confirmation's price, 10, sits between two word entries, so the tip asks before
        // anything is sent.
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + Game.Word("ShenMoDianMode_100") + "10" + Game.Word("ShenMoDianMode_200"), dumps[0]);
        Assert.Contains("recv 64_3", server);
        // The refusal text is a plain string from the server's answer to 64_3, not a word entry.
        Assert.Contains("viewtree/Message/message | 钻石不足，无法购买挑战次数", dumps[1]);
        // The challenge button's map request goes out even after the refusal.
        Assert.Contains("recv 4_1 0000f230", server);
    }

    [Fact]
    public void TheNextLayerWithNoDefenderYetCannotBeChallenged()
    {
        string server;
        // The right arrow goes to the next layer; then the left arrow goes back, the rules link
        // opens, and the first killer's head is tapped, with one dump after each step.
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\nclick " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/4/join\nwait 0.5\n"
            + "click " + S + "arrowBtn/right\nwait 0.3\ndump\nclick " + S + "arrowBtn/left\nclick " + S + "lab_gzsm\nwait 0.5\ndump\nclick " + S + "sp_head\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 64_1 02", server);
        Assert.Contains(S + "lab_floor | " + Game.Word("ShenMoDianView_400") + "2" + Game.Word("ShenMoDianView_500"), dumps[0]);
        Assert.Contains(S + "lab_defName | " + Game.Word("ShenMoDianView_600"), dumps[0]);
        // A layer with no defender shows no challenge button at all, so it cannot be challenged.
        Assert.DoesNotContain(S + "btn_ok", dumps[0]);
        // The left arrow goes back to layer 1 (64_1 01) with its defender; its rules (SysGuideLimitVo 121); the first killer's
        // head asks for her info (3_3: 碧瑶 21101).
        Assert.Contains("recv 64_1 01", server);
        Assert.Contains(S + "lab_floor | " + Game.Word("ShenMoDianView_400") + "1" + Game.Word("ShenMoDianView_500"), dumps[1]);
        Assert.Contains(S + "lab_defName | [2]鬼厉", dumps[1]);
        Assert.Contains("RulesView(Clone)/tip/tip | 逐层挑战神魔殿守将", dumps[1]);
        Assert.Contains("recv 3_3 000000000000526d", server);
        Assert.Contains("RoleView(Clone)/EquipList(Clone)/Background/rname | Lv.40 碧瑶", dumps[2]);
    }

    [Fact]
    public void TheDefenderIsMetOnItsMapAfterTheCountdownAndKilledTheFightEndsWithItsResult()
    {
        string server;
        // After the challenge, dumps come at about 1.5 s (countdown), then 2 s later the first
        // skill is tapped; further dumps follow 1, 1.5, 2 and 6 s after the tap.
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\nclick " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/4/join\nwait 0.5\n"
            + "click " + S + "btn_ok\nwait 1.5\ndump\nwait 2\nclick " + V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1\n"
            + "wait 1\ndump\nwait 0.5\ndump\nwait 0.5\ndump\nwait 4\ndump", out server);
        string[] dumps = output.Split("end dump");
        // Its map 62000 granted, the layer's defender stands before the role while the countdown runs.
        Assert.Contains("Map/Roles/100_4294967295 | PlayerControler", dumps[0]);
        Assert.Contains(V + "30021(Clone)", dumps[0]);
        // The skill takes the defender's 100: the won fight goes to the server (layer 1, won), its result shows, then the map is left.
        Assert.Contains("HeadInfoItems/New Game Object/label | -100", dumps[1]);
        Assert.Contains("recv 64_2 0101", server);
        // Any dump may hold the result view, since the exact moment it opens after 64_2 is not
        // pinned down.
        Assert.Contains(dumps, d => d.Contains(V + "30002(Clone)"));
        // IndexOf returns -1 when 8_4 is missing, which falls below the lower bound; the lower
        // bound itself is one past the 64_2 line, so leaving the map must be logged after the won
        // fight.
        Assert.InRange(server.IndexOf("recv 8_4"), server.IndexOf("recv 64_2 0101") + 1, int.MaxValue);
        // The last dump, taken 4 s later, has the defender gone and the city's main view back.
        Assert.DoesNotContain("Map/Roles/100_4294967295", dumps[4]);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", dumps[4]);
    }
}
