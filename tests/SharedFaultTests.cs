/*
 * Each fact starts its own run from the city and reads the server's log of received messages,
 * sometimes with dumps of the views. The first two facts tap an invite button right after entering
 * a team view and check what reaches the server. The third taps two buttons whose labels show they
 * cannot act and checks that their requests never appear. No state is shared between facts,
 * because each PlayFromCity call plays again from the start.
 */
using Xunit;

/// <summary>Faults that many jobs share: throttles counted from the game's start, and taps on buttons that the code disabled.</summary>
public class SharedFaultTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";

    [Fact]
    public void ATeamCopysWorldInviteIsSentAtOnceAfterEntryAndAnotherWaitsItsCooldown()
    {
        // C is the team copy view opened from the experience view's third grid entry, and M is the
        // match view that its multi-match confirmation opens.
        const string C = V + "city/MiddleLayer/TeamCopyView(Clone)/", M = V + "city/MiddleLayer/TeamCopyMatchView(Clone)/";
        string server;
        Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
            "click " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/3/join\nwait 0.5\n" +
            "click " + C + "btn_MultiMatch\nwait 0.2\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\n" +
            "click " + M + "btn_inviteworld\nwait 0.3\nclick " + M + "btn_inviteworld\nwait 0.3", out server);
        // Two taps on the world invite come 0.3 s apart, and Assert.Single needs exactly one 49_8
        // match. This means the first tap, right after entry, is sent, and the second is held back
        // by its cooldown.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(server, "recv 49_8 010000000000000000"));
    }

    [Fact]
    public void TheGuildBattleTeamsInviteIsSentAtOnceAfterEntry()
    {
        const string Panel = V + "city/MiddleLayer/GuildBattlePanel(Clone)";
        string server;
        // The third argument adds two scenario rules: on 1_2 the server also sends 31_16 and 55_2,
        // which the guild battle button and panel read before a team can be created.
        Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_act_guildBattle\nwait 0.5\n"
            + "click " + Panel + "/teamList/btn_create\nwait 0.3\nclick " + Panel + "/teamView/btn_c\nwait 0.3", out server,
            "on 1_2 send 31_16 u32:21001 str:\"青云门\"\non 1_2 send 55_2 u8:1 u8:1 u16:600");
        // Here the invite goes out once the team view's btn_c is tapped; it differs from the team
        // copy's invite in its first byte.
        Assert.Contains("recv 49_8 030000000000000000", server);
    }

    [Fact]
    public void ATapOnAButtonThatTheCodeDisabledSendsNothing()
    {
        const string Guild = V + "MiddleLayer/GuildView(Clone)", Activity = V + "city/MiddleLayer/ActivityView(Clone)";
        string server;
        // The full guild's 已满员 and the unmet fight point gift's 未达成.
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/BottomRight/btn_zongpai\nwait 0.5\n"
            + "click " + Guild + "/join/grid/1/btn_apply\nwait 0.3\ndump\nclick " + Guild + "/btn_close\n"
            + "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_denglujiangli\nwait 1\nclick " + Activity + "/left/grid/902tab_zl\nwait 0.5\n"
            + "click " + Activity + "/right_zl/grid/15000/btn_get\nwait 0.3\ndump", out server);
        // dumps[0] is taken after the guild apply tap and dumps[1] after the fight point gift tap,
        // so each label below is checked in the state its own tap left.
        string[] dumps = output.Split("end dump");
        // Without a 31_11 or a 29_42 in the log, the taps on the full guild's apply button and on
        // the unmet gift reached the view but sent nothing to the server.
        Assert.DoesNotContain("recv 31_11", server);
        Assert.Contains(Guild + "/join/grid/1/btn_apply/label | " + Game.Word("GuildItem_400"), dumps[0]);
        Assert.Contains(Activity + "/right_zl/grid/15000/btn_get/label | " + Game.Word("ActivityItem_900"), dumps[1]);
        Assert.DoesNotContain("recv 29_42", server);
    }
}
