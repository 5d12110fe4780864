/*
 * Checks the guild window end to end: it opens from the main screen and clicks through
 * applications, membership, worship, mail, skills, trump lending and prayer. It asserts on dumped
 * view text and on the requests the server log records. Scripts that need the role in a guild pass
 * Member, so the scenario's reply to 1_2 places it in guild 21001. Several scripts start from
 * Open, which also enters the manage page. Output is split on "end dump" so each dump is checked
 * against the state at its point in the script.
 */
using System;
using Xunit;

/// <summary>The guild window from the main screen's guild button, for a role with no guild and for a guild's president.</summary>
public class GuildTests
{
    private const string Guild = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/GuildView(Clone)";
    /// <summary>
    /// Opens the guild window, then its manage page; the half-second wait lets the window load
    /// before btn_manage is clicked.
    /// </summary>
    private const string Open = "click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/BottomRight/btn_zongpai\nwait 0.5\n"
        + "click " + Guild + "/btn_manage\nwait 0.1\n";
    // The role of the shipped scenario has no guild: this line makes it the president of the scenario's guild 21001.
    private const string Member = "on 1_2 send 31_16 u32:21001 str:\"青云门\"";

    [Fact]
    public void ARoleWithNoGuildSeesTheOtherGuildsAndMayNotReviewApplications()
    {
        string server;
        // Without a guild the other-guilds list still loads, while the applications button only
        // shows a message instead of a list.
        string output = Game.PlayFromCity(Open + "click " + Guild + "/manage/qita/btn_other\nwait 0.3\nclick " + Guild + "/manage/qita/btn_apply\nwait 0.1\ndump", out server);
        Assert.Contains("recv 31_6 00000000", server);
        Assert.Contains("recv 31_8 0001", server);
        Assert.Contains(Guild + "/manage/zplb/content/ScrolView/grid/item/xinxi/fmlname | 焚香谷", output);
        Assert.Contains(Guild + "/manage/zplb/content/ScrolView/grid/item/xinxi/num | 30/30", output);
        // No member rows show, since the role belongs to no guild.
        Assert.DoesNotContain(Guild + "/members/grid/item(Clone)", output);
        Assert.Contains("viewtree/Message/message | " + Game.Word("GuildManageView_800"), output);
    }

    [Fact]
    public void ARoleWithNoGuildAppliesToOneOfTheListedGuildsButNotToAFullOne()
    {
        string server;
        // The first dump comes before any apply, so both labels are seen in their starting state;
        // the second comes after applying to grid 0.
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/BottomRight/btn_zongpai\nwait 0.5\ndump\n" +
            "click " + Guild + "/join/grid/0/btn_apply\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(Guild + "/join/grid/0/xinxi/fmlname | 焚香谷", dumps[0]);
        Assert.Contains(Guild + "/join/grid/0/btn_apply/label | " + Game.Word("GuildItem_500"), dumps[0]);
        // Grid 1 starts with a different label from grid 0, and no apply is clicked on it.
        Assert.Contains(Guild + "/join/grid/1/btn_apply/label | " + Game.Word("GuildItem_400"), dumps[0]);
        Assert.Contains("recv 31_11 0000520a", server);
        // After the apply request, grid 0's label changes to a third word.
        Assert.Contains(Guild + "/join/grid/0/btn_apply/label | " + Game.Word("GuildItem_300"), dumps[1]);
    }

    [Fact]
    public void APresidentSeesTheMembersAppointsAcceptsAnApplicantAndReadsTheLog()
    {
        string server;
        // The script reviews the applications (dump 0), then accepts one and opens the log. It
        // opens a member's info and asks friendship twice, then opens the appoint page (dump 1)
        // and appoints office 10 (dump 2). Each member tap comes before a rule button to open that
        // member's menu.
        string output = Game.PlayFromCity(Open + "click " + Guild + "/manage/qita/btn_apply\nwait 0.3\ndump\nclick " + Guild + "/manage/rpsq/content/ScrolView/grid/item/btn_accept\n"
            + "click " + Guild + "/manage/qita/btn_log\nwait 0.3\nclick " + Guild + "/members/grid/item(Clone)\nclick " + Guild + "/rule/content/grid/btn_ziliao\nwait 0.5\n"
            + "click " + Guild + "/members/grid/item(Clone)\nclick " + Guild + "/rule/content/grid/btn_friend\nwait 0.3\nclick " + Guild + "/members/grid/item(Clone)\nclick " + Guild + "/rule/content/grid/btn_friend\n"
            + "click " + Guild + "/members/grid/item(Clone)\nclick " + Guild + "/rule/content/grid/btn_adjustpos\ndump\n"
            + "click " + Guild + "/adjustpos/content/pos/10/btn_oper\nwait 1.5\ndump", out server, Member);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 31_7 00005209", server);
        Assert.Contains("recv 31_13 000000000000526e01", server);
        Assert.Contains("recv 31_18 01000000000000526d0a", server);
        // These three are checked against the whole output, so any dump may hold them.
        Assert.Contains(Guild + "/members/grid/item(Clone)/xinxi/rolename | 碧瑶", output);
        Assert.Contains(Guild + "/members/grid/item(Clone)/xinxi/office | 宗主", output);
        Assert.Contains(Guild + "/manage/xiugai-menxun/inp_menxun | 同心协力", output);
        // The applicant 林惊羽 accepted leaves the applications and joins the members.
        Assert.Contains(Guild + "/manage/rpsq/content/ScrolView/grid/item/xinxi/rolename | 林惊羽", dumps[0]);
        Assert.DoesNotContain(Guild + "/manage/rpsq/content/ScrolView/grid/item/xinxi", dumps[1]);
        Assert.Contains(Guild + "/members/grid/item(Clone)/xinxi/rolename | 林惊羽", dumps[1]);
        // 碧瑶 asked to be a friend (7_2) agrees: asked again, she is one already.
        Assert.Contains("recv 7_2 000000000000526d", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("GuildRuleView_300"), dumps[1]);
        Assert.Contains("云中君将碧瑶任命为副宗主", output);
        // The member's info (3_3: 碧瑶 21101).
        Assert.Contains("recv 3_3 000000000000526d", server);
        Assert.Contains("RoleView(Clone)/EquipList(Clone)/Background/rname | Lv.40 碧瑶", output);
        // The appoint page is read from the whole output, before office 10 is given.
        Assert.Contains(Guild + "/adjustpos/content/pos/2/num | 0/2", output);
        // Appointed a guard (office 10), 碧瑶 is one in the members asked again (31_7).
        Assert.Contains(Guild + "/members/grid/item(Clone)/xinxi/office | 护法", dumps[2]);
    }

    [Fact]
    public void AMemberIsWorshippedFreeButNotForGoldTheRewardIsTakenAndThePresidentExpelsHer()
    {
        string server;
        // The worship page's item1 is free and item2 costs gold, and dump 0 follows both. Dump 1
        // follows taking the manage page's worship reward and expelling the member through
        // btn_assign.
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/BottomRight/btn_zongpai\nwait 0.5\n"
            + "click " + Guild + "/members/grid/item(Clone)/mobai\nclick " + Guild + "/mobai/content/item1/btn_reward\nwait 0.3\nclick " + Guild + "/mobai/content/item2/btn_reward\nwait 0.3\ndump\n"
            + "click " + Guild + "/mobai/content/btn_return\nclick " + Guild + "/btn_manage\nclick " + Guild + "/manage/mobai/btn_reward\nwait 0.3\n"
            + "click " + Guild + "/members/grid/item(Clone)\nclick " + Guild + "/rule/content/grid/btn_assign\nwait 1\ndump", out server, Member);
        string[] dumps = output.Split("end dump");
        // 碧瑶 (21101) worshipped free (31_21 type 1), then for gold, which the role lacks (26001).
        Assert.Contains("recv 31_21 000000000000526d01", server);
        // Format fills the times word with 2 and 3, the count the page must show after the two
        // worship clicks.
        Assert.Contains(Guild + "/mobai/content/time | " + string.Format(Game.Word("GuildView_2000"), 2, 3), dumps[0]);
        Assert.Contains("viewtree/Message/message | 金币不足", dumps[0]);
        // The refused gold worship must leave no waiting view behind in dump 0.
        Assert.DoesNotContain("WaitingView(Clone)", dumps[0]);
        // The worship reward taken (31_22) leaves none; expelled (31_18 type 3), she leaves the members (31_35).
        Assert.Contains("recv 31_22", server);
        Assert.Contains(Guild + "/manage/mobai/reward | 0", dumps[1]);
        Assert.Contains("recv 31_18 03000000000000526d00", server);
        // Once she is expelled, no member row of dump 1 names 碧瑶.
        Assert.DoesNotContain("xinxi/rolename | 碧瑶", dumps[1]);
    }

    [Fact]
    public void APresidentSendsAGuildMailButNotAnEmptyOneAndLearnsAGuildSkill()
    {
        const string Mail = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/GuildMailView(Clone)";
        const string Skill = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/GuildSkillView(Clone)";
        string server;
        // The first send has no content typed and is dumped to catch its refusal. The second comes
        // after typing, sends the mail and closes the view, before the skill page is opened and a
        // skill learned.
        string output = Game.PlayFromCity(Open + "click " + Guild + "/manage/qita/btn_mail\nwait 0.3\nclick " + Mail + "/btn_send\ndump\ninput " + Mail + "/ipt_content 今晚八点\n"
            + "click " + Mail + "/btn_send\nwait 0.3\nclick " + Guild + "/btn_skill\nwait 0.5\nclick " + Skill + "/right/learn/btn_learn\nwait 0.3\ndump", out server, Member);
        string[] dumps = output.Split("end dump");
        // All three sends remain before any mail goes out.
        Assert.Contains(Mail + "/lab_surplus | 3/3", dumps[0]);
        Assert.Contains("viewtree/Message/message | " + Game.Word("GuildMailView_100"), dumps[0]);
        Assert.Contains("recv 31_41 000ce4bb8ae6999ae585abe782b9", server);
        // The mail view is gone by dump 1, after the successful send.
        Assert.DoesNotContain(Mail, dumps[1]);
        Assert.Contains("recv 31_37 000de2b1", server);
        Assert.Contains(Skill + "/right/name | 天罡诀  Lv.2", dumps[1]);
        Assert.Contains(Skill + "/left/none/unlock/name | 宗派2级开放", dumps[1]);
    }
    [Fact]
    public void ATrumpLentToTheGuildIsCalledBackAndLendingItAgainIsRefused()
    {
        const string V = "AppStart/uiroot(Clone)/viewtree/";
        const string Rent = V + "MiddleLayer/TrumpRentView(Clone)/rent/";
        string server;
        // From the experience view's daily activity 妖界争霸: 12003 (id 2) is lent.
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\nclick " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/5/join\nwait 0.5\ndump\n"
            + "click " + Rent + "items/ScrolView/grid/item/rent/btn_return\nwait 0.3\nclick " + Rent + "myrents/ScrolView/grid/2\nwait 0.3\ndump\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 31_26", server);
        Assert.Contains(Rent + "myrents/rentnum | " + Game.Word("TrumpRentView_100") + "1/2", dumps[0]);
        Assert.Contains(Rent + "items/ScrolView/grid/item/item/lv/lv | Lv.5", dumps[0]);
        Assert.DoesNotContain(Rent + "myrents/ScrolView/grid/2", dumps[0]);
        // The rent time (12 minutes on) read as the lend's end and its start: a time left and a reward that agree.
        Assert.Matches(@"rent/renttime \| 剩余0小时1[12]分钟", dumps[0]);
        // The reward must fall between 290 and 309 and end its line; \r? allows either line
        // ending.
        Assert.Matches(@"rent/rewardvalue \| (29\d|30\d)\r?\n", dumps[0]);
        Assert.Contains("recv 31_24 00000002", server);
        // Calling back frees a slot, taking 1/2 to 0/2, yet the new lend is still refused in dump
        // 2.
        Assert.Contains(Rent + "myrents/rentnum | " + Game.Word("TrumpRentView_100") + "0/2", dumps[1]);
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + Game.Word("TrumpRentView_300"), dumps[1]);
        Assert.Contains("recv 31_23 00000002", server);
        Assert.Contains("viewtree/Message/message | 出租法宝已达上限", dumps[2]);
    }

    [Fact]
    public void ThePrayerShowsItsTimesGivesItsGoodsAndCloses()
    {
        string server;
        // Three dumps: the prayer page opened, after one prayer, and after its close.
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/BottomRight/btn_zongpai\nwait 0.5\nclick " + Guild + "/btn_qifu\nwait 0.3\ndump\n"
            + "click " + Guild + "/qifu/btn_pray\nwait 0.5\ndump\nclick " + Guild + "/qifu/btn_close\nwait 0.2\ndump", out server, Member);
        string[] dumps = output.Split("end dump");
        // The prayer page asks for its times today (31_39); a prayer (31_40) gives its goods and the times again; its close hides it.
        Assert.Contains("recv 31_39", server);
        Assert.Contains(Guild + "/qifu/times | " + string.Format(Game.Word("GuildView_2100"), 1, 3), dumps[0]);
        Assert.Contains("recv 31_40", server);
        Assert.Contains("CommonNewItemsAlertView(Clone)/grid/1/num | 500", dumps[1]);
        // The one prayer moves the times from 1 of 3 to 2 of 3.
        Assert.Contains(Guild + "/qifu/times | " + string.Format(Game.Word("GuildView_2100"), 2, 3), dumps[1]);
        Assert.DoesNotContain(Guild + "/qifu", dumps[2]);
    }
}
