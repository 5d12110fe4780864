using Xunit;

/// <summary>The role's views, as the README's role rows reach them; the game starts once for the class.</summary>
public class RoleRun
{
    public const string V = "AppStart/uiroot(Clone)/viewtree/";
    public const string Role = V + "MiddleLayer/RoleView(Clone)/";
    public const string Closet = Role + "closet/main/";
    public const string Other = V + "city/MiddleLayer/RoleView(Clone)/";
    private const string Packet = "click " + V + "city/BaseLayer/MainView(Clone)/Bottom/hongbaoTips\nwait 0.5\n" +
        "click " + V + "city/MiddleLayer/RedPacketRobView(Clone)/left/head\nwait 0.5\nclick " + V + "city/TopUILabyer/PlayerMenuView(Clone)/btn_xiangxi\nwait 1\n";
    private const string Rank = "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/vertical/btn_gongneng/function/grid/btn_paihang\nwait 1\n" +
        "click " + V + "MiddleLayer/TopListView(Clone)/role/right/container/oncenter/0000/name\nwait 1\n";
    public readonly string[] Dumps;
    public readonly string Server;

    public RoleRun()
    {
        string server;
        string output = Game.PlayFromCity(
            // the head button: the role's properties and worn equipment, an empty slot's tap, a piece's tips
            "click " + V + "city/BaseLayer/MainView(Clone)/TopLeft/juese/btn_head\nwait 0.5\nclick " + Role + "pro/equip/EquipList(Clone)/Background/left/item2\n" +
            "click " + Role + "pro/equip/EquipList(Clone)/Background/left/item1\nwait 0.3\ndump\n" +
            // the light weapon, its pieces too few: where they come from
            "click " + Role + "tabs/ckb_lightWeapon\nwait 0.5\nclick " + Closet + "active/btn_up\nwait 0.5\ndump\n" +
            "click " + V + "TopUILabyer/GoodsGuideToGetView(Clone)/btn_close\n" +
            // the wardrobe: the worn fashion taken off, the other one put on and then worn in its slot
            "click " + Role + "tabs/ckb_fashion\nwait 0.5\nclick " + Closet + "evolve/btn_equip\nwait 0.5\ndump\n" +
            "click " + Closet + "book/ScrollView/Grid/10004\nclick " + Closet + "evolve/btn_equip\nwait 0.5\n" +
            "click " + Role + "tabs/ckb_pro\nwait 0.3\ndump\n" +
            // the title button: the titles owned first, the chosen one worn
            "click " + Role + "btn_close\nwait 0.2\nclick " + V + "city/BaseLayer/MainView(Clone)/TopRight/vertical/btn_gongneng/function/grid/btn_title\nwait 0.5\ndump\n" +
            "click " + V + "MiddleLayer/TitleView(Clone)/left/btn_ok\nwait 0.5\ndump\n" +
            // another player: the red packet's sender, from its menu (the red packets' way in)
            "click " + V + "MiddleLayer/TitleView(Clone)/btn_close\nwait 0.2\n" + Packet + "click " + Other + "EquipList(Clone)/Background/left/item2\n" +
            "click " + V + "city/MiddleLayer/RoleView(Clone)/Property/right/showFiveViewBtn\nwait 0.2\ndump\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\n" +
            // blocked on closing his info; the same player standing in the city (4_4), left of the born point: a tap on them
            "click " + Other + "Property/right/chkBlock\nclick " + Other + "btn_close\nwait 0.2\ntouch 532 365\nwait 0.3\ndump\n" +
            // the skill page: 剑气 raised to its next level
            "click " + V + "city/BaseLayer/MainView(Clone)/TopLeft/juese/btn_head\nwait 0.5\nclick " + Role + "tabs/ckb_skill\nwait 0.3\nclick " + Role + "skill/detail/btn_upgrade\nwait 0.5\ndump\n" +
            "click " + Role + "tabs/ckb_pro\nwait 0.3\nclick " + Role + "pro/right/showDescViewBtn\nwait 0.2\ndump\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\n" +
            // the worn other fashion advanced for 5 of its 8 pieces; the first one's advance (3/15), its pieces too few: where they come from
            "click " + Role + "tabs/ckb_fashion\nwait 0.5\nclick " + Closet + "book/ScrollView/Grid/10004\nclick " + Closet + "evolve/btn_up\nwait 0.5\nclick " + Closet + "book/ScrollView/Grid/10003\nclick " + Closet + "evolve/btn_up\nwait 0.5\ndump\n" +
            // the armour's tips; the love and flower tips held
            "click " + V + "TopUILabyer/GoodsGuideToGetView(Clone)/btn_close\nclick " + Role + "tabs/ckb_pro\nwait 0.3\nclick " + Role + "pro/equip/EquipList(Clone)/Background/left/item5\nwait 0.3\n" +
            "press " + Role + "pro/equip/EquipList(Clone)/Background/love\npress " + Role + "pro/equip/EquipList(Clone)/Background/flower\ndump\n" +
            // the worn title taken off
            "click " + Role + "btn_close\nwait 0.2\nclick " + V + "city/BaseLayer/MainView(Clone)/TopRight/vertical/btn_gongneng/function/grid/btn_title\nwait 0.5\n" +
            "click " + V + "MiddleLayer/TitleView(Clone)/left/btn_ok\nwait 0.5\ndump\n" +
            // a ranked role (the rankings' way in) asked as a friend and blocked on closing his info, which then opens again
            "click " + V + "MiddleLayer/TitleView(Clone)/btn_close\nwait 0.2\n" + Rank + "click " + Other + "Property/right/btn_ly\nclick " + Other + "Property/right/chkBlock\n" +
            "click " + Other + "btn_close\nwait 0.5\n" + Rank + "dump\n" +
            // the red packet's sender blocked above: his info again
            "click " + Other + "btn_close\nwait 0.2\n" + Packet + "dump", out server);
        Dumps = output.Split("end dump");
        Server = server;
    }
}

public class RoleTests : IClassFixture<RoleRun>
{
    private readonly RoleRun run;

    public RoleTests(RoleRun run)
    {
        this.run = run;
    }

    [Fact]
    public void TheHeadButtonShowsTheRoleAndItsWornEquipment()
    {
        Assert.Contains(RoleRun.Role + "pro/right/name | 云中君", run.Dumps[0]);
        // the role's fight point, attack and defence as the server sends them (3_1), its equipment worn
        Assert.Contains(RoleRun.Role + "pro/right/fight | 2600", run.Dumps[0]);
        Assert.Contains(RoleRun.Role + "pro/right/gj | 300", run.Dumps[0]);
        Assert.Contains(RoleRun.Role + "pro/right/fy | 120", run.Dumps[0]);
        Assert.Contains("EquipList(Clone)/Background/left/item1/icon | UISprite(10001)", run.Dumps[0]);
        Assert.Contains("EquipList(Clone)/Background/left/item1/stren | +3", run.Dumps[0]);
        Assert.Contains("EquipList(Clone)/Background/left/item2/pos | " + Game.Word("Equip.Pos2"), run.Dumps[0]);
        Assert.Contains("EquipmentTipsView(Clone)/equipTips/content/lblEquipmentName | [1094df]青锋剑[-][FED600] +3[-]", run.Dumps[0]);
        Assert.DoesNotContain(RoleRun.Role + "left/", run.Dumps[0]);
        Assert.DoesNotContain("onEquipClicked", run.Dumps[0]);
        Assert.Contains("EquipmentTipsView(Clone)/equipTips/content/lblEquipmentName | [03cc04]玄铁甲[-][FED600] +0[-]", run.Dumps[11]);
        // the love and flower tips list their targets
        Assert.Contains("Background/loveTips/txt/attrList | [a3a3a3]气血+500（亲密度50激活）", run.Dumps[11]);
        Assert.Contains("Background/flowerTips/txt/attrList | [a3a3a3]攻击+50（魅力99激活）", run.Dumps[11]);
    }

    [Fact]
    public void TheWardrobeTakesTheWornFashionOffAndPutsTheOtherOn()
    {
        Assert.Contains("recv 5_7 0000271d", run.Server);
        Assert.Contains("Message/message | " + Game.Word("ClosetControl_100"), run.Dumps[2]);
        Assert.Contains(RoleRun.Closet + "evolve/btn_equip/label | " + Game.Word("ClosetView_2800"), run.Dumps[2]);
        Assert.Contains("recv 5_6 0000271e08", run.Server);
        Assert.Contains("EquipList(Clone)/Background/left/item8/icon | UISprite(10004)", run.Dumps[3]);
    }

    [Fact]
    public void TheSkillPageRaisesASkillToItsNextLevelAndThePropertiesAreExplained()
    {
        Assert.Contains("recv 6_2 00004331", run.Server);
        Assert.Contains(RoleRun.Role + "skill/skills/0/level | 2", run.Dumps[8]);
        Assert.Contains(RoleRun.Role + "skill/detail/desc | 剑气斩出，伤害更高", run.Dumps[8]);
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + Game.Word("RoleControl_200"), run.Dumps[9]);
    }

    [Fact]
    public void TooFewPiecesForTheLightWeaponOrTheFashionsAdvanceShowWhereTheyComeFrom()
    {
        Assert.Contains(RoleRun.Closet + "info/name | 赤霄神兵", run.Dumps[1]);
        Assert.Contains("GoodsGuideToGetView(Clone)/msg | " + Game.Word("GoodsGuideToGetView_200") + "[FFde00]神兵碎片[-]", run.Dumps[1]);
        Assert.Contains("GoodsGuideToGetView(Clone)/main/showMsg(Clone)/name | 历练", run.Dumps[1]);
        Assert.Contains("GoodsGuideToGetView(Clone)/msg | " + Game.Word("GoodsGuideToGetView_200") + "[FFde00]时装碎片[-]", run.Dumps[10]);
        // the worn other fashion advanced (14_8: id, worn) for 5 of the 8 pieces: at one star, 3 pieces left
        Assert.Contains("recv 14_8 0000271e02", run.Server);
        Assert.Contains(RoleRun.Closet + "book/ScrollView/Grid/10004/name | 霓虹时装 +1", run.Dumps[10]);
        Assert.Contains(RoleRun.Closet + "evolve/exp/label | 3/15", run.Dumps[10]);
        Assert.Contains("GoodsGuideToGetView(Clone)/main/showMsg(Clone)/name | 普通副本", run.Dumps[10]);
    }

    [Fact]
    public void TheTitlesListTheOwnedOnesFirstAndTheChosenOneIsWorn()
    {
        Assert.Contains("recv 42_1", run.Server);
        Assert.Contains("TitleView(Clone)/right/grid/2/name | 一代宗师", run.Dumps[4]);
        Assert.Contains("TitleView(Clone)/left/btn_ok/label | " + Game.Word("TitleView_200"), run.Dumps[4]);
        Assert.Contains("recv 42_2 0100002711", run.Server);
        Assert.Contains("TitleView(Clone)/left/btn_ok/label | " + Game.Word("TitleView_100"), run.Dumps[5]);
        Assert.Contains("recv 42_2 0000002711", run.Server);
        Assert.Contains("TitleView(Clone)/left/btn_ok/label | " + Game.Word("TitleView_200"), run.Dumps[12]);
    }

    [Fact]
    public void AnotherPlayersInfoShowsWhatTheServerAnswersOfThem()
    {
        const string other = RoleRun.Other;
        Assert.Contains("recv 3_3 0000000000004e21", run.Server);
        Assert.Contains(other + "EquipList(Clone)/Background/rname | Lv.40 李逍遥", run.Dumps[6]);
        Assert.Contains(other + "EquipList(Clone)/Background/left/item1/icon | UISprite(10001)", run.Dumps[6]);
        Assert.Contains(other + "Property/right/labsm | " + Game.Word("RolePropView.shengming"), run.Dumps[6]);
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + Game.Word("RoleControl_300"), run.Dumps[6]);
        Assert.DoesNotContain(other + "tabs/", run.Dumps[6]);
        Assert.DoesNotContain("onEquipClicked", run.Dumps[6]);
        Assert.DoesNotContain(other + "EquipList(Clone)/Background/flowerTips", run.Dumps[6]);
        // the ranked role: asked (7_2), he accepts; blocked (10_36); his info opens once again with both
        Assert.Contains("recv 7_2 00000000000080e9", run.Server);
        Assert.Contains("recv 10_36 00000000000080e9", run.Server);
        Assert.Contains(other + "Property/right/btn_ly/label | " + Game.Word("OtherPropertyView_200"), run.Dumps[13]);
        Assert.Contains(other + "Property/right/chkBlock | True", run.Dumps[13]);
        Assert.Single(run.Dumps[13].Split('\n'), l => l.StartsWith(other + "Property/right/chkBlock"));
        // the red packet's sender, blocked too (10_36 for him), reads so when his info opens again
        Assert.Contains("recv 10_36 0000000000004e21", run.Server);
        Assert.Contains(other + "EquipList(Clone)/Background/rname | Lv.40 李逍遥", run.Dumps[14]);
        Assert.Contains(other + "Property/right/chkBlock | True", run.Dumps[14]);
    }

    [Fact]
    public void TappingAnotherPlayerInTheCityShowsTheirInfo()
    {
        Assert.Contains("Map/Roles/100_20001 | PlayerControler", run.Dumps[7]);
        Assert.Contains("OtherInfoAlertView(Clone)/window/name | 李逍遥", run.Dumps[7]);
        Assert.Contains("OtherInfoAlertView(Clone)/window/head/lv | 40", run.Dumps[7]);
    }
}
