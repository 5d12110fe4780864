/*
 * Drives the tower from the city through scripted clicks, waits and dumps. It then checks the
 * dumped UI text and the server's recv lines. Each script is one string of newline-separated
 * commands. The output is split on "end dump", so dumps[n] is the text of the n-th dump command,
 * counted from zero. The first test chains the rule view, the refused reset, the layer info, the
 * trump rent and the group choice, then taps a skill twice to win the layer. The second test opens
 * the soul reward and takes it.
 */
using System;
using Xunit;

/// <summary>The tower, from the experience view's first activity: its layers, a refused reset, the first layer fought and won.</summary>
public class ClimbTowerTests
{
    /// <summary>
    /// Root of the UI tree. Every path below is built by concatenation on it, so a rename under
    /// viewtree breaks them all.
    /// </summary>
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string T = V + "city/MiddleLayer/ClimbTowerView(Clone)/";
    /// <summary>
    /// The fights tap this same button twice, 1.2 seconds apart.
    /// </summary>
    private const string Skill = V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1";
    private const string P = V + "TopUILabyer/LingBaoGroupPanel(Clone)/";
    private const string Pets = V + "battle/BaseLayer/BattleView(Clone)/pets/";

    [Fact]
    public void TheTowerListsItsLayersRefusesAResetAndItsFirstLayerIsWon()
    {
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
            "click " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/0/join\nwait 0.5\n" +
            "click " + T + "Main/rule\nclick " + T + "Main/btn_cxks\nwait 0.2\ndump\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.2\n" +
            "click " + T + "Main/Items/Grid/1\nwait 0.3\ndump\nclick " + T + "Info/btn_fight\nwait 0.3\n" +
            "click " + P + "function/rent\nwait 0.3\ndump\nclick " + P + "btn_ok\nwait 1\n" +
            "click " + Pets + "group2/bg\nwait 0.5\ndump\nclick " + Skill + "\nwait 1.2\nclick " + Skill + "\nwait 5\ndump", out server);
        // The text after the last dump becomes a final element, so index n matches the n-th dump
        // only while the dumps run in script order.
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 8_20", server);
        // The label wraps the layer numeral 一 between two looked-up words. It is checked in the
        // first dump, taken while the rule view and the reset confirm are both open.
        Assert.Contains(T + "Main/curLayer/label | 通天塔" + Game.Word("ClimbTowerMode_100") + "一" + Game.Word("ClimbTowerMode_200"), dumps[0]);
        Assert.Contains("RulesView(Clone)/tip/tip | 每层击败守关妖灵即可通关", dumps[0]);
        Assert.Contains(T + "Main/remain | " + Game.Word("ClimbTowerMainView_800") + "1", dumps[0]);
        // The price 50 sits between two looked-up words. The dump is taken before the confirm's ok
        // is clicked.
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + Game.Word("ClimbTowerMainView_100") + "50" + Game.Word("ClimbTowerMainView_200"), dumps[0]);
        // The stand-in refuses the reset: its error code's words.
        Assert.Contains("recv 8_22", server);
        // The refusal's message only shows in the second dump, after the ok click.
        Assert.Contains("viewtree/Message/message | 今日重置次数已用完", dumps[1]);
        Assert.Contains(T + "Info/fb_lvl | " + Game.Word("ClimbTowerInfoView_100") + "1", dumps[1]);
        // The group panel's rent tab asks for the trumps to rent (38_15) and lists them.
        Assert.Contains("recv 38_15", server);
        // No waiting view may remain once the rent list has arrived.
        Assert.DoesNotContain("WaitingView", dumps[2]);
        Assert.Contains(P + "LingBaoGroup/right/fabao/ScrolView/rent/item(Clone)/icon | UISprite(12003)", dumps[2]);
        Assert.Contains(P + "LingBaoGroup/right/fabao/ScrolView/rent/item(Clone)/lv/lv | Lv.15", dumps[2]);
        Assert.Contains("recv 4_1 0000445d", server);
        // The layer's fighting groups came on entry (38_13): a tap on group 2 asks for it (38_24) and brings its trump out.
        Assert.Contains("recv 38_24 02", server);
        Assert.Contains("Map/Roles/402_2 | ActionControler", dumps[3]);
        // This is checked on the whole output rather than one dump, so an exception anywhere in
        // the run fails the test.
        Assert.DoesNotContain("Exception", output);
        Assert.Contains("recv 4_15", server);
        // The last dump comes after a 5 second wait, which leaves time for the second skill to end
        // the fight.
        Assert.Contains(V + "MiddleLayer/CopyAwardView(Clone)/win/top/title | " + Game.Word("CopyAwardView_500"), dumps[4]);
    }

    [Fact]
    public void TheSoulsToTakeShowAndAreTaken()
    {
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
            "click " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/0/join\nwait 0.5\n" +
            "click " + T + "Main/btn_ljjl\ndump\nclick " + T + "Reward/btn_ok\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        // These counts, 20 and 10, are the same numbers the taken messages carry in the next dump.
        Assert.Contains(T + "Reward/cur_sh/value | 20", dumps[0]);
        Assert.Contains(T + "Reward/cur_sp/value | 10", dumps[0]);
        // Taken (8_21): each kind of soul taken shows its message.
        Assert.Contains("recv 8_21", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("ClimbTowerControl_100") + "20", dumps[1]);
        Assert.Contains("viewtree/Message/message | " + Game.Word("ClimbTowerControl_200") + "10", dumps[1]);
    }
}
