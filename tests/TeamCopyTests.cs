using System;
using Xunit;

/// <summary>The team copy, from the experience view's team copy activity: the copies, the first killers, a team formed and matched, the copy fought and won.</summary>
public class TeamCopyTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string C = V + "city/MiddleLayer/TeamCopyView(Clone)/";
    private const string M = V + "city/MiddleLayer/TeamCopyMatchView(Clone)/";
    private const string K = V + "city/MiddleLayer/TeamCopyFirstKillView(Clone)/";
    private const string Award = V + "MiddleLayer/CopyAwardView(Clone)/";
    private const string Skill = V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1";

    [Fact]
    public void ATeamIsFormedMatchedAndTheCopyWon()
    {
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
            "click " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/3/join\nwait 0.5\n" +
            "click " + C + "rule\nclick " + C + "scrollView/grid/item(Clone)\nclick " + C + "scrollView/grid/item/firstkill\nwait 0.3\ndump\n" +
            "click " + K + "btn_close\nclick " + C + "scrollView/grid/item(Clone)/firstkill\nwait 0.3\ndump\nclick " + K + "btn_close\n" +
            "click " + C + "btn_MultiMatch\nwait 0.2\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\ndump\n" +
            // The award's close shows 4 to 5 s after the second skill (the monster's random start moves its death): it is clicked at 6.
            "click " + M + "btn_fight\nwait 1.5\nclick " + V + "battle/BaseLayer/BattleView(Clone)/pets/group2/bg\nwait 0.5\ndump\nclick " + Skill + "\nwait 1.2\nclick " + Skill + "\nwait 6\ndump\n" +
            "click " + Award + "win/bottom/btn_close\nwait 2\nclick " + Award + "cards/1/Beimian\nclick " + Award + "cards/2/Beimian\n" +
            "click " + Award + "cards/3/Beimian\nwait 0.5\nclick " + Award + "win/bottom/btn_close\nwait 2.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 49_1", server);
        Assert.Contains(C + "scrollView/grid/item/time | " + Game.Word("TeamCopyItem_200") + "2/3", dumps[0]);
        // The second copy needs level 50: its tip, and the click on it tells so.
        Assert.Contains("viewtree/Message/message | [db0d0d]50" + Game.Word("TeamCopyMode_500"), dumps[0]);
        Assert.Contains("RulesView(Clone)/tip/tip | 组队或匹配进入多人副本", dumps[0]);
        Assert.Contains("recv 49_11 00004651", server);
        Assert.Contains("TeamCopyFirstKillView(Clone)/has/item1/name | 李逍遥", dumps[0]);
        // The locked copy's first killers are its own (49_11 for 18002): none yet, its first-kill reward instead.
        Assert.Contains("recv 49_11 00004652", server);
        Assert.Contains(K + "title | 天魔洞·深处", dumps[1]);
        Assert.Contains(K + "none/item1/num | 10", dumps[1]);
        Assert.DoesNotContain(K + "has", dumps[1]);
        Assert.Contains("recv 49_4 00004651", server);
        Assert.Contains(M + "main/20001/has/name | 李逍遥", dumps[2]);
        Assert.Contains("recv 49_2 0200004651", server);
        Assert.Contains("BattleView(Clone)/teamcopy/list/1/name | 李逍遥", dumps[3]);
        // The copy's fighting groups came before its map (38_13): a tap on group 2 asks for it (38_24) and brings its trump out.
        Assert.Contains("recv 38_24 02", server);
        Assert.Contains("Map/Roles/402_2 | ActionControler", dumps[3]);
        Assert.DoesNotContain("Exception", output);
        Assert.Contains(Award + "win/top/title | " + Game.Word("CopyAwardView_500"), dumps[4]);
        // The match ended as the team's copy began (49_6): back in the city the team copy shows without the match view.
        Assert.Contains(C + "scrollView/grid/item/time", dumps[5]);
        Assert.DoesNotContain("TeamCopyMatchView", dumps[5]);
        // Its group's trump stays on the copy's map: the city's 38_13 (8_4) leaves the role with its own trumps, none.
        Assert.DoesNotMatch("402_|HudView/Pet_", dumps[5]);
    }

    [Fact]
    public void TheLeaderListsTheFriendsThatCanBeInvitedAndKicksAMemberOut()
    {
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
            "click " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/3/join\nwait 0.5\n" +
            "click " + C + "btn_MultiMatch\nwait 0.2\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\n" +
            "click " + M + "main/none/btn_invite\nwait 0.3\ndump\nclick " + M + "main/20001/has/btn_kick\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 49_12 00004651", server);
        Assert.Contains("TeamCopySelectView(Clone)/left/friend/scrollView/grid/20002/name | 赵灵儿", dumps[0]);
        // Kicked (49_10), 李逍遥 leaves the team that the server sends again (49_5): his place is free.
        Assert.Contains("recv 49_10 0000000000004e21", server);
        Assert.Contains("viewtree/Message/message | 李逍遥" + Game.Word("TeamCopyMode_100"), dumps[1]);
        Assert.DoesNotContain(M + "main/20001", dumps[1]);
        Assert.Contains(M + "main/10001/has/name | 云中君", dumps[1]);
    }

    [Fact]
    public void ATeamOfTheGuildBattlesListIsJoined()
    {
        const string Panel = V + "city/MiddleLayer/GuildBattlePanel(Clone)/";
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_act_guildBattle\nwait 0.5\n" +
            "click " + Panel + "teamList/panel/teamGrid/00/btn_join\nwait 0.5\ndump", out server,
            "on 1_2 send 31_16 u32:21001 str:\"青云门\"\non 1_2 send 55_2 u8:1 u8:1 u16:600");
        Assert.Contains("recv 49_9 000055f100009c49", server);
        Assert.Contains(Panel + "teamView/0/name | 碧瑶", output);
        Assert.Contains(Panel + "teamView/1/name | 云中君", output);
    }
}
