/*
 * Runs alchemy and primordial spirit scripts from the city's main view: strengthen, refine,
 * polish, rune inlay, mark summon and raise, pill absorbing, and colour raising. Each test checks
 * the request it expects in the server log and the view text in the dump that follows each step.
 * Refusals are checked as Game.Word messages on viewtree/Message, and purchases through the spirit
 * stone count in the main view's top left.
 */
using Xunit;

/// <summary>Alchemy: from the city's alchemy button, the worn equipment strengthened, and one that the alchemy refuses.</summary>
public class AlchemyTests
{
    const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    const string View = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/Alchemy(Clone)";
    /// <summary>
    /// Confirm box used by the refine, polish and one-key paths. Its tips, btn_ok and btn_cancel
    /// are read or clicked under this path.
    /// </summary>
    const string Confirm = "AppStart/uiroot(Clone)/viewtree/ConfirmView(Clone)/tanchuang1";

    [Fact]
    public void ThePlayerStrengthensTheWornSwordCannotStrengthenAFashionAndBuysTheLackingRefiningStone()
    {
        string server;
        // Order of steps: open and dump; strengthen; click item8; go to the refine tab and refine
        // with the stone lacking; cancel, tick autoBuy and refine again; then confirm the
        // purchase. dumps 0 to 4 follow those points.
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_lianbaolu\nwait 1\ndump\n"
            + "click " + View + "/EquipmentIntensify/right/btn_cer\nwait 0.5\n"
            + "click " + View + "/EquipmentIntensify/EquipList(Clone)/Background/left/item8\nwait 0.3\ndump\n"
            + "click " + View + "/function/chb_menu_refine\nwait 1\nclick " + View + "/Refine/right_NO/refineBtn\nwait 0.5\ndump\n"
            + "click " + Confirm + "/btn_cancel\nclick " + View + "/Refine/right_NO/autoBuy\nclick " + View + "/Refine/right_NO/refineBtn\nwait 0.3\ndump\nclick " + Confirm + "/btn_ok\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(View + "/EquipmentIntensify/right/levelAndName | [1094df]青锋剑[-] [FED600]+3[-]", dumps[0]);
        Assert.Contains(View + "/EquipmentIntensify/right/material1_count | 10/4", dumps[0]);
        Assert.Contains("recv 14_1 0000271b01", server);
        Assert.Contains(View + "/EquipmentIntensify/right/levelAndName | [1094df]青锋剑[-] [FED600]+4[-]", dumps[1]);
        Assert.Contains("viewtree/Message/message | " + Game.Word("EquipList_700"), dumps[1]);
        Assert.Contains(View + "/Refine/right/rate | 成功率：80%", dumps[2]);
        // Without autoBuy the confirm only names the lacking 精炼石. With it ticked, the next confirm
        // is formatted with that name and 10.
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + Game.Word("RefineView_300") + "精炼石" + Game.Word("RefineView_400"), dumps[2]);
        Assert.Contains(Confirm + "/tips | " + string.Format(Game.Word("RefineView_500"), "精炼石", 10), dumps[3]);
        Assert.Contains("recv 14_3 0000271b01", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("RefineControl_100"), dumps[4]);
        // The spirit stone count is read after the bought refine, in the same dump as the success
        // message.
        Assert.Contains("MainView(Clone)/TopLeft/money/lingshi/value | 668", dumps[4]);
    }

    [Fact]
    public void ThePlayerPolishesTheSwordKeepsTheNewAttributesBuysTheLackingLockAndCannotPolishTheFashion()
    {
        string server, right = View + "/Polish/right/";
        // Order of steps: polish, then replace; tick ckb_danxuan_gou and polish, then confirm;
        // lock attributes 1 and 2, polish and confirm; finally click item8. That gives dumps 0 to
        // 6.
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_lianbaolu\nwait 1\nclick " + View + "/EquipmentIntensify/right/btn_cer\nwait 0.5\n"
            + "click " + View + "/function/chb_menu_xilian\nwait 1\n"
            + "click " + right + "btn_polish\nwait 0.5\ndump\nclick " + right + "btn_replace\nwait 0.5\ndump\n"
            + "click " + right + "ckb_danxuan_gou\nclick " + right + "btn_polish\nwait 0.3\ndump\nclick AppStart/uiroot(Clone)/viewtree/ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\ndump\n"
            + "click " + right + "attrs/1/ckb_lock\nclick " + right + "attrs/2/ckb_lock\nclick " + right + "btn_polish\nwait 0.3\ndump\n"
            + "click AppStart/uiroot(Clone)/viewtree/ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\ndump\n"
            + "click " + View + "/Polish/EquipList(Clone)/Background/left/item8\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(right + "attrs/2/txtattr1 | 气血+200", dumps[0]);
        // The three polish requests differ only in their trailing bytes, which follow the auto-buy
        // tick and the two locks set before the last one.
        Assert.Contains("recv 14_11 0000271b000000", server);
        Assert.Contains(right + "attrs/1/txtattr2 | 攻击+60", dumps[0]);
        Assert.Contains(right + "item1/num | 0/1", dumps[0]);
        Assert.Contains("recv 14_12 0000271b", server);
        Assert.Contains(right + "attrs/1/txtattr1 | 攻击+60", dumps[1]);
        Assert.Contains("viewtree/Message/message | " + Game.Word("PolishControl_100"), dumps[1]);
        // the kept attributes leave the sword as the strengthening and the colour (the README row's) left it
        Assert.Contains(right + "equipName | [b258f7]青锋剑[-] [FED600]+4[-]", dumps[1]);
        // the stone used up: auto buy buys the mall's (page 1, id 38), then with two locked and one lock in the bag the lock (id 39) too
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + string.Format(Game.Word("PolishView_1200"), "[db0d0d]洗练石[-]", 30), dumps[2]);
        Assert.Contains("recv 14_11 0000271b010000", server);
        Assert.Contains("money/lingshi/value | 638", dumps[3]);
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + string.Format(Game.Word("PolishView_1200"), "[db0d0d]锁定符[-]", 20), dumps[4]);
        Assert.Contains("recv 14_11 0000271b010002", server);
        Assert.Contains(right + "txtLockItemNum | 锁定符：0", dumps[5]);
        // The drop from 638 to 588 is 50, equal to the 30 and 20 formatted into the two buy
        // confirms.
        Assert.Contains("money/lingshi/value | 588", dumps[5]);
        Assert.Contains("viewtree/Message/message | " + Game.Word("EquipList_800"), dumps[6]);
    }

    [Fact]
    public void ThePlayerInlaysARuneInTheSwordAndCannotInlayTheSameRuneTwice()
    {
        string server;
        // Bag rune clicked twice, each time followed by btn_2. The second attempt with the same
        // rune is refused.
        string rune = View + "/Rune/down/scrollView/Grid/13904";
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_lianbaolu\nwait 1\nclick " + View + "/function/chb_menu_Fuwen\nwait 1\ndump\n"
            + "click " + rune + "\nclick " + View + "/Rune/tips/btn_2\nwait 0.5\ndump\nclick " + rune + "\nclick " + View + "/Rune/tips/btn_2\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(View + "/Rune/equipList/10012/posName1 | 护甲", dumps[0]);
        // Two of this rune are in the bag before the first inlay.
        Assert.Contains(rune + "/num | 2", dumps[0]);
        Assert.Contains(View + "/Rune/rule | 规则说明", dumps[0]);
        Assert.Contains("recv 14_21 0000271b00003650", server);
        Assert.Contains(View + "/Rune/five/1/attrs/title | [03cc04]金之符文[-]", dumps[1]);
        Assert.Contains(View + "/Rune/equipList/10011/desc1 | 符文总等级：1", dumps[1]);
        Assert.Contains("viewtree/Message/message | " + Game.Word("RuneView_1300"), dumps[2]);
    }

    [Fact]
    public void ThePlayerSummonsAMarkSetsItInTheSecondHoleAndLacksSpiritToRaiseTheFirst()
    {
        string server;
        string mark = View + "/Mark/left/holeList/";
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_lianbaolu\nwait 1\nclick " + View + "/function/chb_menu_mark\nwait 1\ndump\n"
            + "click " + View + "/Mark/middle/summon/btn_summon\nwait 0.5\nclick " + mark + "2/btn_replace\nwait 0.5\n"
            + "click " + mark + "1/btn_up\nclick " + View + "/Mark/alert/btn_up\nwait 0.2\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(mark + "1/name | [03cc04]磐石印[-][03cc04] Lv.2/10[-]", dumps[0]);
        // Hole 3 shows its opening level in grey instead of a mark.
        Assert.Contains(mark + "3/status | [a3a3a3]40级开启[-]", dumps[0]);
        Assert.Contains("recv 14_14 0000271b", server);
        Assert.Contains("recv 14_16 0000271b02", server);
        Assert.Contains(mark + "2/attr | 攻击：50", dumps[1]);
        // The alert shows a cost of 15 while the message from MarkView_2000 refuses the raise.
        Assert.Contains(View + "/Mark/alert/attr/consume | 升级消耗15灵力", dumps[1]);
        Assert.Contains("viewtree/Message/message | " + Game.Word("MarkView_2000"), dumps[1]);
    }

    [Fact]
    public void ThePlayerAbsorbsTheAttackPillsAndWithoutPillsIsShownWhereToGetThem()
    {
        string server;
        string medicine = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/PrimordialSpiritView(Clone)/Medicine/";
        // Absorb is pressed twice. The first press logs 39_3 and lifts the attack line from +40 to
        // +60. The second, after noneTip shows, opens the guide view listing where to get pills.
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_yuanshen\nwait 1\ndump\nclick " + medicine + "right/btn_absorb\nwait 0.5\ndump\n"
            + "click " + medicine + "right/btn_absorb\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(medicine + "left/content/grid/icon1(Clone)/lable_attr | 攻击 +40", dumps[0]);
        Assert.Contains(medicine + "left/content/grid/icon1(Clone)/lable_attr | 气血 +200", dumps[0]);
        Assert.Contains(medicine + "right/content/grid/item1(Clone)/num | 3", dumps[0]);
        Assert.Contains("recv 39_3", server);
        Assert.Contains(medicine + "left/content/grid/icon1(Clone)/lable_attr | 攻击 +60", dumps[1]);
        Assert.Contains(medicine + "right/txt1 | " + Game.Word("MedicineView_100") + "5200", dumps[1]);
        Assert.Contains(medicine + "right/noneTip | " + Game.Word("MedicineMode_200"), dumps[1]);
        // The guide's message joins two Game.Word texts, the second in colour tags, and its first
        // place's name is checked.
        Assert.Contains("TopUILabyer/GoodsGuideToGetView(Clone)/msg | " + Game.Word("GoodsGuideToGetView_200") + "[FFde00]" + Game.Word("GoodsGuideToGetView_100") + "[-]", dumps[2]);
        Assert.Contains("TopUILabyer/GoodsGuideToGetView(Clone)/main/showMsg(Clone)/name | 历练", dumps[2]);
    }

    [Fact]
    public void TheAbsorbedAttackPillsShowTheAttackGained()
    {
        string server;
        string medicine = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/PrimordialSpiritView(Clone)/Medicine/";
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_yuanshen\nwait 1\nclick " + medicine + "right/btn_absorb\nwait 0.5\ndump", out server);
        // 攻击 +40 at level 2, +60 at level 3: the gain rises beside it
        Assert.Contains(medicine + "left/content/grid/icon1(Clone)/lable_attr_add | +20", output);
    }

    [Fact]
    public void ThePlayerRaisesTheStrengthenedSwordsColourAndTheUpAlertShowsItsOldAndNewFight()
    {
        string server;
        // The sword is strengthened once before btn_color, so the up alert and item1 show the
        // strengthened +4.
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_lianbaolu\nwait 1\ndump\nclick " + View + "/EquipmentIntensify/right/btn_cer\nwait 0.5\n"
            + "click " + View + "/EquipmentIntensify/right/colorUp/btn_color\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The colour bar reads 2/2 before the raise.
        Assert.Contains(View + "/EquipmentIntensify/right/colorUp/psb_gundongtiao/value | 2/2", dumps[0]);
        Assert.Contains("recv 14_7 0000271b", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("AlchemyControl_200"), dumps[1]);
        Assert.Contains(View + "/EquipmentUpAlert/info/name/label2 | [b258f7]40%" + Game.Word("EquipmentUpAlert_300") + "[-]", dumps[1]);
        // The up alert shows the old fight value 1300 in label1 and the new one, 1400, in label2.
        Assert.Contains(View + "/EquipmentUpAlert/info/fightValue/label1 | " + Game.Word("EquipmentUpAlert_100") + "1300", dumps[1]);
        Assert.Contains(View + "/EquipmentIntensify/EquipList(Clone)/Background/left/item1/stren | +4", dumps[1]);
        Assert.Contains(View + "/EquipmentUpAlert/info/fightValue/label2 | 1400", dumps[1]);
    }
}
