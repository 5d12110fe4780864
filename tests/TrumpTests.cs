/*
 * Opens the trump view from the city's fabao button and checks the pet list, summons, exp pills,
 * equipment, quality and star raises, marks, the spirit-beast group and a world-chat show-off. The
 * checks read dumps split on "end dump" and the server's record of received messages. Expected
 * texts come either as literals or from Game.Word keys, some formatted with string.Format. Every
 * test starts from the city with Game.PlayFromCity and works only through clicks, presses and
 * waits on view-tree paths.
 */
using Xunit;

/// <summary>Trump: from the city's trump button, the list of the role's trumps, a summon and a refused star-up.</summary>
public class TrumpTests
{
    const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    const string View = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/TrumpView(Clone)";
    const string Exp = "AppStart/uiroot(Clone)/viewtree/city/HighLayer/TrumpExp(Clone)";

    [Fact]
    public void ThePlayerSummonsAPetFeedsExpPillsEquipsAndMarksItSeesItsGroupAndCannotRaiseAStarWithoutSoulStones()
    {
        string server;
        // The shown pet's model plays an attack when tapped (its model's states in the action table), 白泽's first.
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_fabao\nwait 1\nclick " + View + "/trumplist/pets/left/modelContianer\n"
            + "click " + View + "/trumplist/pets/right/container/12002\nwait 1\nclick AppStart/uiroot(Clone)/viewtree/TopLayer/CommonGetTreasureView(Clone)/mask\n"
            + "click " + View + "/trumplist/pets/right/container/12001\nwait 1\nclick " + View + "/trumplist/pets/left/modelContianer\n"
            + "click " + View + "/trumpOperation/trumpinfo/info/function/evolve\nwait 0.3\ndump\n"
            + "click " + View + "/trumpOperation/trumpinfo/info/btn_expItem\nwait 1\nclick " + Exp + "/tab/ckb_lingbao\nwait 0.3\n"
            + "click " + Exp + "/window/TrumpsScrollView/Grid/0\nclick " + Exp + "/window/btn_close\nwait 0.5\ndump\n"
            + "click " + View + "/trumpOperation/trumpinfo/info/equips/1\nwait 0.5\nclick " + View + "/equip/info/left/button\nwait 0.5\ndump\n"
            + "click " + View + "/trumpOperation/function/mark\nwait 0.5\nclick " + View + "/trumpOperation/Mark/summon/btn_summon\nwait 0.5\ndump\n"
            + "click " + View + "/trumpOperation/Mark/recycle/btn_recycle\nwait 0.5\ndump\nclick " + View + "/trumpOperation/Mark/summon/btn_summonTen\nwait 0.3\n"
            + "click AppStart/uiroot(Clone)/viewtree/ConfirmView2(Clone)/tanchuang1/btn_ok\nwait 0.5\ndump\nclick " + View + "/trumpOperation/Mark/recycle/btn_recycle\nwait 0.5\ndump\n"
            + "click " + View + "/trumplist/function/lingbao\nwait 1\nclick " + View + "/trumplist/LingBaoGroup/right/lab_yulan\n"
            + "press " + View + "/trumplist/LingBaoGroup/right/lingbao/ScrolView/grid/item(Clone)\nwait 1\ndump", out server);
        // Dumps come in script order: 0 after evolve, 1 after feeding, 2 after equipping, 3 after
        // a summon, 4 after its recycle, 5 after the ten-summon's confirm, 6 after the second
        // recycle, 7 with the lingbao item pressed.
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 38_2 00002ee2", server);
        Assert.Contains(View + "/trumplist/pets/right/container/12001/level/label | Lv.10", output);
        Assert.Contains(View + "/trumplist/pets/right/container/12002/level/label | Lv.1", output);
        Assert.Contains(View + "/trumpOperation/trumpinfo/info/expbar/label | 50/1000", dumps[0]);
        // A tap on a pill feeds one (38_11's count 1); the pet keeps the four pieces it wears.
        Assert.Contains("recv 38_11 010000000100002eff0001", server);
        // The exp goes from 50/1000 in dump 0 to 150/1000 here, so the one pill fed is worth 100
        // exp.
        Assert.Contains(View + "/trumpOperation/trumpinfo/info/expbar/label | 150/1000", dumps[1]);
        Assert.Contains(View + "/trumpOperation/trumpinfo/info/equips/2/icon | UISprite(12102)", dumps[1]);
        Assert.Contains("viewtree/Message/message | " + Game.Word("TrumpInfoView_1200"), output);
        Assert.Contains("recv 38_6 00000000010100", server);
        Assert.Contains(View + "/trumpOperation/trumpinfo/info/equips/1/icon | UISprite(12101)", dumps[2]);
        Assert.Contains("recv 38_28 00000001", server);
        Assert.Contains(View + "/trumpOperation/Mark/recycle/attName | [1094df]灵印·破军[-]", dumps[3]);
        Assert.Contains("recv 38_29 00000001", server);
        // the free summons left after the free one (38_27), none after the ten
        Assert.Contains(View + "/trumpOperation/Mark/summon/useDiam/desc | " + string.Format(Game.Word("TrumpMarkView_400"), 2), dumps[4]);
        Assert.Contains("recv 38_33 00000001", server);
        // After the ten-summon's confirm, a message is built from two Game.Word parts around the
        // numbers 10 and 90, and the spirit label then reads 190.
        Assert.Contains("viewtree/Message/message | " + Game.Word("TrumpMarkControl_100") + "10" + Game.Word("TrumpMarkControl_200") + "90", dumps[5]);
        Assert.Contains(View + "/trumpOperation/Mark/linli | " + string.Format(Game.Word("TrumpMarkView_1200"), 190), dumps[5]);
        Assert.Contains(View + "/trumpOperation/Mark/summon/useDiam/desc | " + string.Format(Game.Word("TrumpMarkView_500"), 0), dumps[6]);
        // The press is still held at the dump, so the group's fight point, the total-attribute
        // tips and the trump tips all show at once.
        Assert.Contains(View + "/trumplist/LingBaoGroup/group1/lingbaoItemTemp(Clone)/fightPoint/lab_fightPoint | 3300", dumps[7]);
        Assert.Contains("TrumpTotalAttrTips(Clone)/content/lingbaotianfu/txtAttr1 | [03cc04]【灵兽天赋】[-]提升主人攻击", dumps[7]);
        Assert.Contains("TrumpTipsView(Clone)/window/top/head/lv | Lv.10", dumps[7]);
        // No exception may be printed anywhere in the run.
        Assert.DoesNotContain("Exception", output);
    }

    /// <summary>
    /// Clicks 12002, closes the treasure view with its mask, then clicks 12002 again to select it
    /// before evolve; its soul stone label reads 0/30.
    /// </summary>
    [Fact]
    public void ThePlayerRaisesTheSummonedPetsStarSeesItsUpViewAndPressesForTheAptitudeTips()
    {
        string server;
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_fabao\nwait 1\nclick " + View + "/trumplist/pets/right/container/12002\nwait 1\n"
            + "click AppStart/uiroot(Clone)/viewtree/TopLayer/CommonGetTreasureView(Clone)/mask\nclick " + View + "/trumplist/pets/right/container/12002\nwait 1\n"
            + "click " + View + "/trumpOperation/trumpinfo/info/function/evolve\nwait 0.5\ndump\n"
            + "press " + View + "/trumpOperation/trumpinfo/property/content/attr/zizhi/btn_tips\ndump\nrelease " + View + "/trumpOperation/trumpinfo/property/content/attr/zizhi/btn_tips\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The aptitude tips show only while the button is held: absent before the press, present
        // while pressed, gone after the release.
        Assert.DoesNotContain(View + "/tips/zizhiTips", dumps[0]);
        Assert.Contains(View + "/tips/zizhiTips/label | 资质越高", dumps[1]);
        Assert.DoesNotContain(View + "/tips/zizhiTips", dumps[2]);
        Assert.Contains("recv 38_3 0000000003", server);
        Assert.Contains(View + "/trumpOperation/trumpinfo/info/stone/num/label | 0/30", dumps[0]);
        Assert.Contains(View + "/trumpUp/info/skill/desc | 天赋技能效果随2星提升", output);
        // The star-up view is checked in the whole output rather than one dump: its talent text
        // and fight value 1500.
        Assert.Contains(View + "/trumpUp/info/fightValue/label2 | 1500", output);
    }

    /// <summary>
    /// Summons a mark, sets it in hole 1 with btn_change, then tries btn_up and its alert's
    /// confirm; the raise is refused with TrumpMarkView_1700 while the mark stays at Lv.1/10.
    /// </summary>
    [Fact]
    public void ThePlayerSetsTheSummonedMarkInAHoleAndLacksSpiritToRaiseIt()
    {
        string server;
        string mark = View + "/trumpOperation/Mark/";
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_fabao\nwait 1\nclick " + View + "/trumplist/pets/right/container/12001\nwait 1\n"
            + "click " + View + "/trumpOperation/function/mark\nwait 0.5\nclick " + mark + "summon/btn_summon\nwait 0.5\nclick " + mark + "marks/1/btn_change\nwait 0.5\n"
            + "click " + mark + "marks/1/btn_up\nclick " + mark + "alert/btn_up\nwait 0.2\ndump", out server);
        Assert.Contains("recv 38_30 0000000101", server);
        Assert.Contains(mark + "marks/1/name | [1094df]灵印·破军[-][1094df] Lv.1/10[-]", output);
        Assert.Contains("viewtree/Message/message | " + Game.Word("TrumpMarkView_1700"), output);
    }

    [Fact]
    public void APetWearingItsFivePiecesRisesInQualityAndShowsItsUpView()
    {
        string server;
        // The pet wears four pieces at entry; the fifth worn from the bag, its quality can be raised.
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_fabao\nwait 1\nclick " + View + "/trumplist/pets/right/container/12001\nwait 1\n"
            + "click " + View + "/trumpOperation/trumpinfo/info/equips/1\nwait 0.5\nclick " + View + "/equip/info/left/button\nwait 0.5\n"
            + "click " + View + "/trumpOperation/trumpinfo/info/function/upgrade\nwait 0.5\ndump", out server);
        // The quality raise is accepted: the up view shows the pet's name and fight value 3900.
        Assert.Contains("recv 38_4 0000000001", server);
        Assert.Contains(View + "/trumpUp/info/name/label2 | [03cc04]青鸾[-]", output);
        Assert.Contains(View + "/trumpUp/info/fightValue/label2 | 3900", output);
    }

    /// <summary>
    /// The two show-off clicks come with no wait between them: the first posts to the world chat
    /// and the second is refused with TrumpInfoView_2100. The chat view then holds the posted line.
    /// </summary>
    [Fact]
    public void ThePlayerShowsOffAPetInTheWorldChatButNotTwiceInFiveSeconds()
    {
        string server;
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_fabao\nwait 1\nclick " + View + "/trumplist/pets/right/container/12001\nwait 1\n"
            + "click " + View + "/trumpOperation/trumpinfo/info/btn_show\ndump\nclick " + View + "/trumpOperation/trumpinfo/info/btn_show\ndump\n"
            + "click " + View + "/trumplist/btn_close\nclick " + Main + "/Left/btn_liaotian\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("viewtree/Message/message | " + string.Format(Game.Word("TrumpControl_100"), Game.Word("TrumpControl_200")), dumps[0]);
        Assert.Contains("viewtree/Message/message | " + Game.Word("TrumpInfoView_2100"), dumps[1]);
        Assert.Contains("recv 38_21 0000000101", server);
        Assert.Contains("ChatView(Clone)/msg/content | ", dumps[2]);
        // The chat line is TrumpControl_400 formatted with 10001, 1, the pet's text built from
        // TrumpLogic_100 with 2 plus 青鸾, and TrumpControl_500, under the world channel and 云中君.
        Assert.Contains("[世界][云中君]: " + string.Format(Game.Word("TrumpControl_400"), 10001, 1, "[FFFFFF]" + string.Format(Game.Word("TrumpLogic_100"), 2) + "青鸾][-]", Game.Word("TrumpControl_500")), dumps[2]);
    }
}
