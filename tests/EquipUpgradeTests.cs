/*
 * Checks three upgrade screens opened from the main view's bottom right buttons. They are
 * equipment advance in the alchemy view, pet skill raising in the trump view, and mount advance
 * and making in the mount view. Entry adds server lines on 1_2 that put two worn items at +10 and
 * one material in the bag. With that, the sword can advance, but the armour, which needs two of
 * the material, cannot. The mount test passes PlayInstead a pattern naming 66_7 and 30_1 together
 * with its own reply lines, on top of MountTests.FirstTaskDone.
 */
using Xunit;

/// <summary>Equipment upgrade: a worn equipment strengthened full advances to the next one (14_6), and one whose materials fall short;
/// the pet's skills: a skill raised by a skill point (38_5), and without points the offer to buy them (38_12);
/// the mount's advance (66_7) and a mount made of its souls (66_2).</summary>
public class EquipUpgradeTests
{
    const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    const string View = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/Alchemy(Clone)";
    // At entry the worn sword 紫电剑 and armour 紫电甲 at +10 (their maximum), and one 进阶石.
    const string Entry = "on 1_2 send 5_1 u8:2 u16:2 u32:10011 u32:13001 u8:1 u16:1 u32:0 u16:1 u8:10 u8:0 u8:4 u32:2000 u16:0 u16:0 u16:0 u16:0"
        + " u32:10012 u32:13003 u8:5 u16:1 u32:0 u16:1 u8:10 u8:0 u8:4 u32:1800 u16:0 u16:0 u16:0 u16:0\n"
        + "on 1_2 send 5_1 u8:1 u16:1 u32:13908 u32:13011 u8:0 u16:1 u32:0 u16:0";

    [Fact]
    public void ThePlayerAdvancesTheFullSwordAndLacksTheArmoursMaterial()
    {
        string server;
        string right = View + "/EquipmentIntensify/right/";
        // The first upgrade works on the sword, which is shown on entry. item5 selects the armour
        // before the second upgrade.
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_lianbaolu\nwait 1\ndump\nclick " + right + "btn_upgrade\nwait 0.5\ndump\n"
            + "click " + View + "/EquipmentIntensify/EquipList(Clone)/Background/left/item5\nclick " + right + "btn_upgrade\nwait 0.5\ndump", out server, Entry);
        string[] dumps = output.Split("end dump");
        Assert.Contains(right + "levelAndName | [b258f7]紫电剑[-] [FED600]+10[-]", dumps[0]);
        Assert.Contains(right + "tip | " + Game.Word("AlchemyView_1900"), dumps[0]);
        Assert.Contains(right + "material1_count | 1/1", dumps[0]);
        Assert.Contains(right + "material1/icon | UISprite(13011)", dumps[0]);
        Assert.Contains(right + "btn_upgrade/label | 进阶", dumps[0]);
        Assert.Contains(right + "propValue | 攻击 560 + 140", dumps[0]);
        // Only the sword's advance sends 14_6. The armour's shortfall sends nothing, as the count
        // at the end shows.
        Assert.Contains("recv 14_6 0000271b", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("AlchemyControl_100"), dumps[1]);
        Assert.Contains(View + "/EquipmentUpAlert/info/name/label2 | [b258f7]紫电神剑[-]", dumps[1]);
        Assert.Contains(View + "/EquipmentUpAlert/info/fightValue/label2 | 2600", dumps[1]);
        // The advanced sword carries its new name and is back at +0.
        Assert.Contains(right + "levelAndName | [b258f7]紫电神剑[-] [FED600]+0[-]", dumps[1]);
        // The bag's only stone went into the sword, so the armour's need of two reads 0/2 and the
        // get-guide view opens.
        Assert.Contains(right + "material1_count | 0/2", dumps[2]);
        Assert.Contains("TopUILabyer/GoodsGuideToGetView(Clone)/msg | " + Game.Word("GoodsGuideToGetView_200") + "[FFde00]进阶石[-]", dumps[2]);
        Assert.Contains("TopUILabyer/GoodsGuideToGetView(Clone)/main/showMsg(Clone)/name | 通天塔", dumps[2]);
        // Split gives one more piece than there are matches, so a Length of 2 means exactly one
        // 14_6 request.
        Assert.Equal(2, server.Split("recv 14_6").Length);
    }

    [Fact]
    public void ThePlayerRaisesAPetSkillWithItsLastPointAndBuysMorePoints()
    {
        string server;
        string view = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/TrumpView(Clone)";
        string skill = view + "/trumpOperation/trumpinfo/skill/";
        // Container child 12001 selects the pet before the first dump.
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_fabao\nwait 1\nclick " + view + "/trumplist/pets/right/container/12001\nwait 0.5\ndump\n"
            + "click " + skill + "1/add\nwait 0.5\ndump\nclick " + skill + "2/add\nwait 0.3\ndump\n"
            + "click AppStart/uiroot(Clone)/viewtree/ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(skill + "pointvalue | 1", dumps[0]);
        Assert.Contains(skill + "1/level | Lv.1", dumps[0]);
        // Before raising, one point is held, skill 1 is Lv.1 and its add button shows the price
        // 100.
        Assert.Contains(skill + "1/add/label | 100", dumps[0]);
        // The raise takes the last point, and the next dump shows Lv.2 with 0 points.
        Assert.Contains("recv 38_5 000000000101", server);
        Assert.Contains(skill + "1/level | Lv.2", dumps[1]);
        Assert.Contains(skill + "pointvalue | 0", dumps[1]);
        // the skill's 100 gold paid, then the points' 20 diamonds
        Assert.Contains("TopLayer/MoneyView(Clone)/huangjin/value | 12245", dumps[1]);
        // With no points left, skill 2's add gives the no-points message and opens the buy
        // confirm, which shows the price and the buys left today.
        Assert.Contains("viewtree/Message/message | " + Game.Word("TrumpSkillView_700"), dumps[2]);
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | 是否花费20钻石购买10点技能点？今日还可购买3次", dumps[2]);
        Assert.Contains("recv 38_12", server);
        // The confirmed buy (38_12) brings the points to 10 and the diamonds to 658.
        Assert.Contains(skill + "pointvalue | 10", dumps[3]);
        Assert.Contains("TopLayer/MoneyView(Clone)/lingshi/value | 658", dumps[3]);
    }

    [Fact]
    public void ThePlayerAdvancesTheMountWithItsPillsAndMakesTheSecondOfItsSouls()
    {
        string server;
        string view = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/MountView(Clone)";
        // With two 进化丹 in the bag the server grants the advance (the shipped one refuses: the role has none); 20 souls of 赤焰麒麟.
        string output = Game.PlayInstead("on 66_7|on 30_1 ", MountTests.FirstTaskDone + "on 1_2 send 5_1 u8:1 u16:2 u32:15903 u32:15031 u8:0 u16:2 u32:0 u16:0 u32:15904 u32:15022 u8:0 u16:20 u32:0 u16:0\n"
            + "on 66_7 send 5_1 u8:1 u16:1 u32:15903 u32:15031 u8:0 u16:0 u32:0 u16:0\non 66_7 send 66_7 u16:0 u32:15001 u8:2\n"
            + "on 66_7 send 66_8 u32:15001 u32:2800 u32:0 u32:880 u32:0 u32:0 u32:165 u32:44" + string.Concat(System.Linq.Enumerable.Repeat(" u32:0", 26)),
            "click " + Main + "/BottomRight/btn_mount\nwait 1\nclick " + view + "/left/grid/0\nwait 0.3\ndump\nclick " + view + "/have/btn_Evolution\nwait 0.5\ndump\n"
            + "click " + view + "/left/grid/1\nwait 0.3\nclick " + view + "/noHave/btn_Evolution\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(view + "/have/item/num | 2/2", dumps[0]);
        // Star 1 shows star80_2 before the advance and star80 after it, while the pills go from
        // 2/2 to 0/3.
        Assert.Contains(view + "/have/stars/1 | UISprite(star80_2)", dumps[0]);
        Assert.Contains("recv 66_7 00003a9900", server);
        Assert.Contains(view + "/have/stars/1 | UISprite(star80)", dumps[1]);
        Assert.Contains(view + "/have/item/num | 0/3", dumps[1]);
        // 2800 is the second field of the 66_8 reply.
        Assert.Contains(view + "/left/grid/0/fightPoint | 战力：2800", dumps[1]);
        // Grid 1's noHave button sends 66_2. Afterwards, grid 0 reads 1200 and the noHave panel is
        // gone.
        Assert.Contains("recv 66_2 00003a9a", server);
        Assert.Contains(view + "/name | 赤焰麒麟", dumps[2]);
        Assert.Contains(view + "/left/grid/0/fightPoint | 战力：1200", dumps[2]);
        Assert.DoesNotContain(view + "/noHave/", dumps[2]);
    }
}
