/*
 * Tests the guild battle panel through Game.PlayFromCity. Scenario lines make the role a guild's
 * member and start a battle through 55_2. Scripts open the panel from the main view's button,
 * except in the strongholds' test, where it is already open. Asserts read the dump text and the
 * server's recv log, some split on "end dump" to look at one dump.
 */
using System;
using Xunit;

/// <summary>The guild battle from the main screen's button while the server says it runs: the scores, a team, the match.</summary>
public class GuildBattleTests
{
    private const string Panel = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/GuildBattlePanel(Clone)";
    // The role of the shipped scenario has no guild and no battle runs: these lines make it a guild's member, the battle started.
    private const string Running = "on 1_2 send 31_16 u32:21001 str:\"青云门\"\non 1_2 send 55_2 u8:1 u8:1 u16:600";

    [Fact]
    public void AMemberSeesTheScoresMakesATeamAndIsMatched()
    {
        string server;
        // One script opens the panel, creates a team, asks for a match and opens the rules, then
        // dumps once, so every assert reads that single dump.
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_act_guildBattle\nwait 0.5\n"
            + "click " + Panel + "/teamList/btn_create\nwait 0.3\nclick " + Panel + "/btn_match\nclick " + Panel + "/rule\nwait 0.5\ndump", out server, Running);
        // The four requests are checked only for presence in the log, not for their order.
        Assert.Contains("recv 55_8", server);
        Assert.Contains("recv 55_6 01", server);
        Assert.Contains("recv 49_4 00009c49", server);
        Assert.Contains("recv 55_4", server);
        Assert.Contains(Panel + "/rank/lab_myGuildScore | 150", output);
        Assert.Contains(Panel + "/rank/panel/grid/01/lab_guildName | 焚香谷", output);
        Assert.Contains(Panel + "/teamView/0/name | 云中君", output);
        Assert.Contains("viewtree/TopLayer/GuildBattleMatchSucc(Clone)/group2/item(Clone)/name | 李洵", output);
        Assert.Contains("RulesView(Clone)/tip/tip | 宗门成员组队参与匹配", output);
    }

    [Fact]
    public void ARoundsAndAFightsResultsShowAndTheEndOfTheBattleClosesThePanelForThePlaces()
    {
        string server;
        // All three extra replies fire on 55_7. Their values return in the asserts: 30 as the
        // round's score and the fight's +30, and item 110201 with 3 among the round's awards.
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_act_guildBattle\nwait 0.8\ndump", out server,
            Running + "\non 55_7 send 55_25 bool:1 u16:30 u16:2 u16:1 u16:1 u32:110201 u32:3\non 55_7 send 55_19 bool:0\non 55_7 send 55_12 u8:1 u8:3 u16:30 u16:20 u16:1 u32:110201 u32:2");
        Assert.Contains("viewtree/TopUILabyer/GuildBattleRoundResult(Clone)/awardItems/score | 30", output);
        Assert.Contains("viewtree/TopUILabyer/GuildBattleRoundResult(Clone)/awardItems/drogScrollView/grid/110201/num | 3", output);
        Assert.Contains("viewtree/battle/MiddleLayer/BattlelResultView(Clone)/lab_val2 | +30", output);
        Assert.Contains("recv 55_18", server);
        // There is one dump after the panel's opening, so the panel's path missing from the whole
        // output means it closed before that dump.
        Assert.DoesNotContain(Panel, output);
        Assert.Contains("viewtree/MiddleLayer/GuildBattleRank(Clone)/tb/1/name | 青云门", output);
    }

    [Fact]
    public void InTheStrongholdsBattleATeamsLeaderOccupiesAStrongholdButNotOneHeldAndSeesItsRoles()
    {
        const string Strongholds = "AppStart/uiroot(Clone)/viewtree/TopLayer/GuildStronghold(Clone)";
        string server;
        // The strongholds' battle (type 2) runs and a team on its map 40010 holds the role: the panel opens by itself.
        string output = Game.PlayFromCity("click " + Panel + "/btn_match\nwait 0.5\nclick " + Strongholds + "/1\nwait 0.1\ndump\nclick " + Strongholds + "/2\nwait 0.2\n"
            + "click AppStart/uiroot(Clone)/viewtree/ConfirmView(Clone)/tanchuang1/btn_ok\nclick " + Strongholds + "/1/btn_help\nwait 0.5\ndump\n"
            + "click AppStart/uiroot(Clone)/viewtree/TopLayer/GuildStrongholdInfoView(Clone)/btn_ok\nclick " + Strongholds + "/rule\nwait 0.5\ndump", out server,
            "on 1_2 send 31_16 u32:21001 str:\"青云门\"\non 1_2 send 55_2 u8:2 u8:1 u16:600\non 1_2 send 49_5 u32:22002 u32:40010 u16:1 u8:1 u64:10001 str:\"云中君\" u8:1 u8:1 u8:35 u32:8000 u32:0 u32:0 u32:0 u8:0 u8:0 u8:0");
        string[] dumps = output.Split("end dump");
        // dumps[0] comes after btn_match and a click on stronghold 1. Stronghold 2 is then clicked
        // and confirmed, and its count goes from 1 to 2.
        Assert.Contains(Strongholds + "/ljf | + 120", dumps[0]);
        Assert.Contains(Strongholds + "/2/lab_roleNum | 驻守1人", dumps[0]);
        Assert.Contains("viewtree/Message/message | " + Game.Word("GuildStrongholdView_200"), dumps[0]);
        Assert.Contains("recv 55_15 0002", server);
        // A dump line lists each component after the path, here the button and its sprite.
        Assert.Contains(Strongholds + "/2 | Button | UISprite(qizhi_1)", dumps[1]);
        Assert.Contains(Strongholds + "/2/lab_roleNum | 驻守2人", dumps[1]);
        Assert.Contains("recv 55_23 0001", server);
        Assert.Contains("viewtree/TopLayer/GuildStrongholdInfoView(Clone)/rightGrid/item(Clone)/lab_name | 李洵", dumps[1]);
        // The round's pairs (55_13) under the panel; the stronghold given up (55_24) closes its roles; its rules (panel 87).
        Assert.Contains(Panel + "/promotion/title | " + string.Format(Game.Word("GuildBattlePanel_500"), 1), dumps[0]);
        Assert.Contains(Panel + "/promotion/list/grid/1/rName | " + Game.Word("GuildBattleVsItem_100"), dumps[0]);
        Assert.Contains("recv 55_24 0001", server);
        // After the info view's btn_ok, its roles list is gone from the last dump, which holds the
        // rules.
        Assert.DoesNotContain("GuildStrongholdInfoView(Clone)", dumps[2]);
        Assert.Contains("RulesView(Clone)/tip/tip | 按对阵进入据点地图", dumps[2]);
    }
    [Fact]
    public void TheMatchLeadsToTheBattlesMapWhereItsTipsShowAndTheRoleIsReady()
    {
        string server;
        // The server puts the matched team on the match's map 40009 (4_2).
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_act_guildBattle\nwait 0.5\n"
            + "click " + Panel + "/teamList/btn_create\nwait 0.3\nclick " + Panel + "/btn_match\nwait 1.5\n"
            + "click AppStart/uiroot(Clone)/viewtree/battle/BaseLayer/BattleView(Clone)/pets/group2/bg\nwait 0.5\ndump", out server, Running + "\non 55_4 send 4_2 u32:40009 u16:1 u16:0 u16:0 u8:0");
        // The battle view shows its guildwar part without the promotion child that the panel
        // carries.
        Assert.Contains("AppStart/uiroot(Clone)/viewtree/battle/BaseLayer/BattleView(Clone)/guildwar", output);
        Assert.DoesNotContain("BattleView(Clone)/guildwar/promotion", output);
        Assert.Contains("recv 55_10", server);
        // Its fighting groups came on entering it (38_13 on 4_3): a tap on group 2 asks for it (38_24) and brings its trump out.
        Assert.Contains("recv 38_24 02", server);
        Assert.Contains("Map/Roles/402_2 | ActionControler", output);
        // Any exception text anywhere in the output fails the test.
        Assert.DoesNotContain("Exception", output);
    }
}
