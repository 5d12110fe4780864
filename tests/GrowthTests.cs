/*
 * Each test drives the running game through Game.PlayFromCity with a newline-separated script of
 * click, press, wait and dump commands. It gets back the dump text and, through the out parameter,
 * the server's log of received messages. An optional last argument adds scenario lines of the form
 * "on trigger send message values" that answer a message from the client. Asserts look for "path |
 * value" lines in the dumps and for "recv id payload" entries in the log. Contains needs only a
 * substring, so a line may carry more after the expected text. Where the moment matters, the text
 * is split on "end dump" so that one dump can be checked.
 */
using Xunit;

/// <summary>Growth: the state level from the main screen's title button, the spirit and the power from its spirit button.</summary>
public class GrowthTests
{
    /// <summary>
    /// Paths give full hierarchies under the UI root, and Unity names an instantiated prefab with
    /// "(Clone)". A path therefore only matches once the script has opened that view.
    /// </summary>
    const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    /// <summary>
    /// The spirit view hangs under viewtree/MiddleLayer with no city segment, unlike the main view,
    /// the bag and the power-up view.
    /// </summary>
    const string Spirit = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/PrimordialSpiritView(Clone)";
    const string Bag = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/PowerBagView(Clone)";
    const string Up = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/PowerUpView(Clone)";
    /// <summary>
    /// The reward list's rows are children named by number, so tests append "/2/btn_get_reward" and
    /// the like to reach one row's button.
    /// </summary>
    const string Grid = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/StateLevelMenu(Clone)/StateLevelView/right/lingqu/scrollview/grid";

    [Fact]
    public void ThePlayerTakesAStateLevelRewardThenTrainsTheSpiritOnePoint()
    {
        // PlayFromCity fills this through its out parameter with the server's log, one "recv"
        // entry per message.
        string server;
        // The script claims rows 2 and 4 and dumps, then opens the spirit view, switches to its
        // spirit tab, presses upgrade and dumps again. Each wait gives a view time to open before
        // the next click or dump.
        string output = Game.PlayFromCity("click " + Main + "/TopLeft/btn_chenghao\nwait 0.5\n"
            + "click " + Grid + "/2/btn_get_reward\nclick " + Grid + "/4/btn_get_reward\nwait 0.5\ndump\n"
            + "click " + Main + "/BottomRight/btn_yuanshen\nwait 0.5\nclick " + Spirit + "/tab/ckb_primordial\nwait 0.5\n"
            + "click " + Spirit + "/PrimordialSpirit/btn_upgrade\nwait 0.5\ndump", out server);
        // The claim is matched with its payload 02 for row 2; no entry is asserted for row 4.
        Assert.Contains("recv 43_1", server);
        Assert.Contains("recv 43_3 02", server);
        // Row 1 was never clicked, so its button keeps a label, whose expected text comes from
        // Game.Word by key rather than a literal.
        Assert.Contains(Grid + "/1/btn_get_reward/label | " + Game.Word("StateLevelView_600"), output);
        // The claimed row now shows a yes_state sprite and, as the next assert requires, no button
        // anywhere in the output.
        Assert.Contains(Grid + "/2/yes_state | UISprite", output);
        Assert.DoesNotContain(Grid + "/2/btn_get_reward", output);
        // Row 4 was clicked too but keeps its button and label, and the message below appears
        // instead.
        Assert.Contains(Grid + "/4/btn_get_reward/label | " + Game.Word("StateLevelView_1600"), output);
        Assert.Contains("viewtree/Message/message | 法宝祭练尚未达到要求", output);
        // 41_2 is the request that follows the upgrade click on the spirit tab.
        Assert.Contains("recv 41_2", server);
        // The spirit's tabs are one group: the medicine tab that the view opened on is off.
        Assert.Contains(Spirit + "/tab/ckb_medicine | False", output);
        Assert.Contains(Spirit + "/PrimordialSpirit/sublevel_content | 元婴：初成", output);
        // The slider's text reads current over maximum: 4 and 64 here.
        Assert.Contains(Spirit + "/PrimordialSpirit/slider/num | 4/64", output);
        // Colours use NGUI's inline markup: [03cc04] opens a colour and [-] closes it, so the
        // expected text must hold both tags.
        Assert.Contains(Spirit + "/PrimordialSpirit/points/4/label | [03cc04]命中 + 10[-]", output);
    }

    /// <summary>
    /// This is the shared opening for the power tests: the spirit button, then the spirit view's
    /// power tab. As a const it joins the other consts and literals into each script.
    /// </summary>
    const string PowerTab = "click " + Main + "/BottomRight/btn_yuanshen\nwait 0.5\nclick " + Spirit + "/tab/ckb_power\nwait 0.5\n";

    [Fact]
    public void AnEmptyHoleOpensThePowerBagWhoseTipsEmbedThePower()
    {
        string server;
        // The veins and the bag's tabs are groups each: the first vein and the hole's tab are chosen back.
        string output = Game.PlayFromCity(PowerTab + "click " + Spirit + "/Power/right/xuemaiList/2\nclick " + Spirit + "/Power/right/xuemaiList/1\nwait 0.3\n"
            + "click " + Spirit + "/Power/left/holeList/3\nwait 0.3\nclick " + Bag + "/bag/function/1\nclick " + Bag + "/bag/function/3\nclick " + Bag + "/bag/btn_onekey_combian\ndump\n"
            + "click " + Bag + "/bag/ScrollView/Grid/0000\nwait 0.3\nclick " + Bag + "/left/PowerTipsView(Clone)/power_item/btn_embed\nwait 0.5\ndump", out server);
        // The vein's power before the embed reads 200. The same label reads 290 at the end, so
        // putting one power into hole 3 adds 90.
        Assert.Contains(Spirit + "/Power/middle/title/name | 雷界战力：200", output);
        Assert.Contains(Spirit + "/Power/left/holeList/3/desc | [03cc04]可镶嵌[-]", output);
        // A dump line can carry the sprite's name in brackets after the component, which is how
        // icons are told apart.
        Assert.Contains(Bag + "/bag/ScrollView/Grid/0000/icon | UISprite(16303)", output);
        // Split on "end dump" gives one part per dump plus the trailing rest. Part [0] holds
        // everything up to the first dump, and there the second cell's count is 3.
        Assert.Contains(Bag + "/bag/ScrollView/Grid/0001/num | 3", output.Split("end dump")[0]);
        // The newline right after "| " pins an empty label: after the embed the second cell's
        // count text must be empty, and any digit would fail this.
        Assert.Contains(Bag + "/bag/ScrollView/Grid/0001/num | \n", output.Split("end dump")[1]);
        // This is checked against the whole output, so the message may appear before either dump.
        Assert.Contains("viewtree/Message/message | " + Game.Word("PowerBagView_100"), output);
        Assert.Contains(Bag + "/left/PowerTipsView(Clone)/top/name | [b258f7]雷霆之甲[-]", output);
        // Only a prefix of the suit line is asserted; more attributes may follow on the same line.
        Assert.Contains(Bag + "/left/PowerTipsView(Clone)/power_item/attr/suitAttr | [a3a3a3]2件：攻击 +50", output);
        // 56_4 is the request sent by btn_embed in the tips view opened from cell 0000. Its
        // payload is matched whole.
        Assert.Contains("recv 56_4 0100004075", server);
        Assert.Contains(Spirit + "/Power/left/holeList/3/name | [b258f7]雷霆之甲[-]", output);
        Assert.Contains(Spirit + "/Power/middle/title/name | 雷界战力：290", output);
    }

    [Fact]
    public void AVeinsPowerIsFedACrystalTheTooBigOneRefused()
    {
        string server;
        // Hole 1 already holds a power, so clicking it opens the bag with that power's tips.
        // btn_up leads to the power-up view, where cell 0000 is chosen and dumped, then cell 0001
        // is added and btn_eat pressed.
        string output = Game.PlayFromCity(PowerTab + "click " + Spirit + "/Power/left/holeList/1\nwait 0.3\nclick " + Bag + "/left/PowerTipsView(Clone)/power_item/btn_up\nwait 0.3\n"
            + "click " + Up + "/right/ScrollView/Grid/0000\ndump\nclick " + Up + "/right/ScrollView/Grid/0001\nclick " + Up + "/right/btn_eat\nwait 0.5\ndump", out server);
        Assert.Contains(Up + "/left/top/name | [1094df]雷霆之力[-]", output);
        // Experience reads current over needed: 30 of 200 here and 80 of 200 at the end, so the
        // eating adds 50.
        Assert.Contains(Up + "/left/top/exp/txt | 30/200", output);
        Assert.Contains(Up + "/right/ScrollView/Grid/0000/icon | UISprite(16399)", output);
        Assert.Contains(Up + "/right/ScrollView/Grid/0001/icon | UISprite(16398)", output);
        Assert.Contains("viewtree/Message/message | " + Game.Word("PowerUpView_600"), output);
        // The payload is matched whole, so any change in the chosen cells or in their encoding
        // fails this.
        Assert.Contains("recv 56_6 010000407f00010000407700000001", server);
        Assert.Contains(Up + "/left/top/exp/txt | 80/200", output);
    }

    [Fact]
    public void AVeinsPowersAreEmbeddedAtOneKeyAndAllTakenOff()
    {
        const string Power = Spirit + "/Power";
        string server;
        // btn_onekey_off is clicked twice. The second click, on a vein already emptied, is
        // followed by the third dump with no wait.
        string output = Game.PlayFromCity(PowerTab + "click " + Power + "/middle/btn_onekey_on\nwait 0.5\ndump\n"
            + "click " + Power + "/middle/btn_onekey_off\nwait 0.5\ndump\nclick " + Power + "/middle/btn_onekey_off\ndump", out server);
        // Three dumps give four parts; dumps[3] is the rest after the last dump and is not
        // checked.
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 56_5 01", server);
        Assert.Contains(Power + "/left/holeList/3/name | [b258f7]雷霆之甲[-]", dumps[0]);
        // Both one-key requests are matched only for presence in the log, which keeps no order
        // here.
        Assert.Contains("recv 56_3 0100030000407f0000408000004075", server);
        // Once emptied, hole 1 shows its name in grey, and hole 3 shows the grey description keyed
        // PowerView_500 instead of the power's name seen in dumps[0].
        Assert.Contains(Power + "/left/holeList/1/name | [a3a3a3]天雷孔[-]", dumps[1]);
        Assert.Contains(Power + "/left/holeList/3/desc | [a3a3a3]" + Game.Word("PowerView_500") + "[-]", dumps[1]);
        // Looking in dumps[2] alone means the message must be in the dump that follows the second
        // take-off click.
        Assert.Contains("viewtree/Message/message | " + Game.Word("PowerView_200"), dumps[2]);
    }

    [Fact]
    public void ThePowerStarsAreRefreshedAndAStarMapIsBought()
    {
        // Confirm ends with a slash, so the script and the asserts append child names straight
        // onto it.
        const string Star = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/PowerStar(Clone)";
        const string Confirm = "AppStart/uiroot(Clone)/viewtree/ConfirmView(Clone)/tanchuang1/";
        string server;
        // Hole 3 opens the bag, whose btn_goto_collect leads to the star view. A refresh needs an
        // OK in ConfirmView2, and btn_addStarMap is clicked twice with a dump after each, the
        // first purchase being confirmed between them.
        string output = Game.PlayFromCity(PowerTab + "click " + Spirit + "/Power/left/holeList/3\nwait 0.3\nclick " + Bag + "/bag/btn_goto_collect\nwait 0.5\n"
            + "click " + Star + "/btn_refresh\nwait 0.2\nclick AppStart/uiroot(Clone)/viewtree/ConfirmView2(Clone)/tanchuang1/btn_ok\nwait 0.5\n"
            + "click " + Star + "/btn_addStarMap\nwait 0.2\ndump\nclick " + Confirm + "btn_ok\nwait 0.5\nclick " + Star + "/btn_addStarMap\nwait 0.2\ndump", out server,
            "on 57_1 send 57_1 u8:5 u8:4 u8:0 u16:3 u16:16601 u16:16602 u16:16603 u16:2 u16:16601 u16:16602 u8:0");
        string[] dumps = output.Split("end dump");
        // 57_3 is the request that follows the refresh confirmed in ConfirmView2.
        Assert.Contains("recv 57_3", server);
        Assert.Contains(Star + "/worldPos/item1/name | 天权", dumps[0]);
        // xh_val reads 20, the same first value the confirm tips are formatted with below.
        Assert.Contains(Star + "/xh_val | 20", dumps[0]);
        // The tips text is built from the keyed format with 20 and 4, so the assert follows
        // whatever wording that key holds.
        Assert.Contains(Confirm + "tips | " + string.Format(Game.Word("PowerStarView_600"), 20, 4), dumps[0]);
        Assert.Contains("recv 57_4", server);
        // After the first purchase is confirmed, the tips are formatted with 50 and 3: both values
        // shown change between the two dumps.
        Assert.Contains(Confirm + "tips | " + string.Format(Game.Word("PowerStarView_600"), 50, 3), dumps[1]);
    }

    [Fact]
    public void WithEveryRecommendedStarLitTheStarsAreRefreshedAndOneIsLit()
    {
        const string Star = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/PowerStar(Clone)";
        string server;
        // PlayInstead takes the prefix "on 57_1 " and a full line for it, then the script. Here no
        // dump text is read, only the server's log.
        Game.PlayInstead("on 57_1 ", "on 57_1 send 57_1 u8:5 u8:0 u8:0 u16:3 u16:16601 u16:16602 u16:16603 u16:2 u16:16601 u16:16602 u8:2",
            PowerTab + "click " + Spirit + "/Power/left/holeList/3\nwait 0.3\nclick " + Bag + "/bag/btn_goto_collect\nwait 0.5\n"
            + "click " + Star + "/btn_refresh\nwait 0.5\nclick " + Star + "/worldPos/item1\nwait 0.5", out server);
        // The log must hold the refresh's 57_3, then 57_2 for the star lit by clicking item1.
        Assert.Contains("recv 57_3", server);
        // 57_2's payload here differs from the 40d9 of the next test, where item1 is clicked on
        // stars that were not refreshed.
        Assert.Contains("recv 57_2 40dc", server);
    }

    [Fact]
    public void ThePowerBagLeadsToThePowerStarWhereAStarIsLit()
    {
        const string Star = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/PowerStar(Clone)";
        string server;
        // ruleBtn opens the rules, btn_help is pressed rather than clicked to show a star's tips,
        // and item1 is clicked to light it.
        string output = Game.PlayFromCity(PowerTab + "click " + Spirit + "/Power/left/holeList/3\nwait 0.3\nclick " + Bag + "/bag/btn_goto_collect\nwait 0.5\n"
            + "click " + Star + "/ruleBtn\nclick " + Star + "/btn_addStarMap\ndump\npress " + Star + "/worldPos/item2/btn_help\nclick " + Star + "/worldPos/item1\nwait 0.5\ndump", out server);
        // No override is given here, so 57_1 is answered by the shipped scenario alone.
        Assert.Contains("recv 57_1", server);
        // Both counts are found in the whole output: the free count goes from 5/10 to 4/10 between
        // the dumps, after item1 is clicked.
        Assert.Contains(Star + "/leftTop/lab_freeNum | 今日免费次数：5/10", output);
        Assert.Contains(Star + "/worldPos/item1/name | 天枢", output);
        Assert.Contains(Star + "/worldPos/item3/value | 20", output);
        Assert.Contains("RulesView(Clone)/tip/tip | 每日有免费点亮次数", output);
        Assert.Contains(Star + "/worldOrder/icon2/name | 天璇", output);
        Assert.Contains("viewtree/Message/message | " + Game.Word("PowerStarView_500"), output);
        Assert.Contains("viewtree/TopUILabyer/PowerStarTips(Clone)/lab_desc | 天璇星，产出雷霆甲片", output);
        Assert.Contains("recv 57_2 40d9", server);
        Assert.Contains(Star + "/leftTop/lab_freeNum | 今日免费次数：4/10", output);
        Assert.Contains(Star + "/worldPos/item3/name | 天权", output);
    }

    /// <summary>
    /// Menu holds both tabs, and Guard is its guard page. GuardTab opens the menu from the main
    /// view's title button and switches to the guard tab; two tests share it.
    /// </summary>
    const string Menu = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/StateLevelMenu(Clone)";
    const string Guard = Menu + "/GuardSpriteView";
    const string GuardTab = "click " + Main + "/TopLeft/btn_chenghao\nwait 0.5\nclick " + Menu + "/tab/ckb_guard\nwait 0.5\n";

    [Fact]
    public void TheGuardTabListsTheGuardsAndTheActivatedOneGoesOut()
    {
        string server;
        // There are three dumps: the guard list as opened, after btn_state on the guard item, and
        // after switching back to the state level tab.
        string output = Game.PlayFromCity(GuardTab + "dump\nclick " + Guard + "/panel/grid/GuardItem(Clone)/btn_state\nwait 0.5\ndump\n"
            + "click " + Menu + "/tab/ckb_stateLevel\nwait 0.3\ndump", out server);
        // The active count reads activated over total: 1 of 3.
        Assert.Contains(Guard + "/lab_activeNum | 已激活：1/3", output);
        Assert.Contains(Guard + "/panel/grid/GuardItem(Clone)/btn_state/label | 出战", output);
        Assert.Contains(Guard + "/panel/grid/GuardItem(Clone)/lab_EquiptAttr | 出战加成：气血 +2.5%", output);
        Assert.Contains(Guard + "/panel/grid/GuardItem(Clone)/lab_desc | 境界达到筑基期可激活", output);
        // 63_3 is what btn_state sends in this run, and lab_active then reads 已出战.
        Assert.Contains("recv 63_3 01", server);
        Assert.Contains(Guard + "/panel/grid/GuardItem(Clone)/lab_active | 已出战", output);
        // The menu's two tabs are one group: the state level's tab chosen back shows its page alone.
        string[] dumps = output.Split("end dump");
        Assert.Contains(Menu + "/tab/ckb_guard | False", dumps[2]);
        Assert.Contains(Menu + "/StateLevelView/right", dumps[2]);
        // The guard's panel must be absent from the last dump alone; the earlier dumps contain it.
        Assert.DoesNotContain(Guard + "/panel", dumps[2]);
    }

    [Fact]
    public void AGuardsActivationRefusedShowsTheServersReason()
    {
        string server;
        // In this run btn_state is followed by an OK in ConfirmView2, with the override's 63_1
        // reply given to 1_2.
        string output = Game.PlayFromCity(GuardTab + "click " + Guard + "/panel/grid/GuardItem(Clone)/btn_state\nwait 0.3\n"
            + "click AppStart/uiroot(Clone)/viewtree/ConfirmView2(Clone)/tanchuang1/btn_ok\nwait 0.5\ndump", out server, "on 1_2 send 63_1 u8:0 u16:0");
        // The log holds 63_2 here rather than the 63_3 of the previous test, and the server's
        // answer shows as a message.
        Assert.Contains("recv 63_2 01", server);
        Assert.Contains("viewtree/Message/message | 钻石不足，无法激活守护", output);
    }

    [Fact]
    public void TheExperiencesFiveRefineListsTheTrialsAndEnteringOneIsRefused()
    {
        // This is the grid of the five trials, whose items are named item1 to item5.
        const string Trials = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/FiveRefineView(Clone)/main/Items/Grid";
        string server;
        // The experience view's seventh entry opens the trials. item1's pic is pressed and the
        // rule shown before the first dump. btn_enter then opens the group panel, whose btn_ok
        // tries to enter.
        string output = Game.PlayFromCity("click " + Main + "/TopRight/horizontal/btn_lilian\nwait 0.5\nclick AppStart/uiroot(Clone)/viewtree/MiddleLayer/ExperienceView(Clone)/right/Grid/7/join\nwait 0.5\n"
            + "press " + Trials + "/item1/pic\nclick AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/FiveRefineView(Clone)/head/rule\ndump\nclick " + Trials + "/item1/btn_enter\nwait 0.3\ndump\nclick AppStart/uiroot(Clone)/viewtree/TopUILabyer/LingBaoGroupPanel(Clone)/btn_ok\nwait 0.5\ndump", out server);
        // 8_41 is asked when the trials view opens.
        Assert.Contains("recv 8_41", server);
        Assert.Contains("FiveRefineView(Clone)/head/info/jingli | 精力：[03cc04]150/200[-]", output);
        // Wave text reads reached over total, and a cleared trial shows 已通关 instead.
        Assert.Contains(Trials + "/item1/sldWave/wave | 波数：3/10", output);
        Assert.Contains(Trials + "/item2/sldWave/wave | 已通关", output);
        Assert.Contains(Trials + "/item1/tips/txt | 金灵守关，十波妖灵", output);
        Assert.Contains("RulesView(Clone)/tip/tip | 五行试炼每次进入消耗精力", output);
        // Each of the five items must hold a 400_0 model with a BaseControler; the loop fails at
        // the first one missing.
        for (int i = 1; i <= 5; i++)
        {
            Assert.Contains(Trials + "/item" + i + "/modelContainer/400_0 | BaseControler", output);
        }
        Assert.Contains("LingBaoGroupPanel(Clone)/function/all/label | 全部", output);
        Assert.Contains("LingBaoGroupPanel(Clone)/function/rent/label | 租赁", output);
        // 4_1 is the enter request sent on btn_ok. Its payload differs per trial, as the next
        // test's 4_1 for item3 and item4 shows.
        Assert.Contains("recv 4_1 00016b49", server);
        Assert.Contains("viewtree/Message/message | 精力不足，无法进入试炼", output);
    }

    [Fact]
    public void AFiveRefineTrialIsFoughtAndItsRewardTaken()
    {
        // V ends with a slash so paths join straight onto it. Skill is the battle view's first
        // skill button, pressed twice per fight.
        const string V = "AppStart/uiroot(Clone)/viewtree/";
        const string Skill = V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1";
        const string Reward = V + "city/MiddleLayer/FiveRefineRewardView(Clone)";
        string server;
        // Two fights run the same way: enter, confirm the group, press the skill twice with waits,
        // dump, then take the reward. The first reward is taken by btn_danbei, the second by
        // btn_duobei.
        string output = Game.PlayFromCity("click " + Main + "/TopRight/horizontal/btn_lilian\nwait 0.5\nclick " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/7/join\nwait 0.5\n"
            + "click " + V + "city/MiddleLayer/FiveRefineView(Clone)/main/Items/Grid/item3/btn_enter\nwait 0.3\nclick " + V + "TopUILabyer/LingBaoGroupPanel(Clone)/btn_ok\nwait 1\ndump\n"
            + "click " + Skill + "\nwait 1.2\nclick " + Skill + "\nwait 3\ndump\nclick " + Reward + "/top/rank_up/body/btn_danbei\nwait 1\ndump\n"
            + "click " + V + "city/MiddleLayer/FiveRefineView(Clone)/main/Items/Grid/item4/btn_enter\nwait 0.3\nclick " + V + "TopUILabyer/LingBaoGroupPanel(Clone)/btn_ok\nwait 1\n"
            + "click " + Skill + "\nwait 1.2\nclick " + Skill + "\nwait 3\ndump\nclick " + Reward + "/top/rank_up/body/btn_duobei\nwait 1\ndump", out server);
        // Five dumps: on the first map, after the first fight, after its reward, after the second
        // fight, after its reward.
        string[] dumps = output.Split("end dump");
        // The trial's map: the battle view with the trial's part, its guard 水灵 placed by the map.
        Assert.Contains("recv 4_1 00016b4b", server);
        Assert.Contains(V + "battle/BaseLayer/BattleView(Clone)/fiverefine", dumps[0]);
        Assert.Contains("Map/Roles/400_2 | ActionControler", dumps[0]);
        // The guard killed ends the fight (4_15); the server's reward (8_42) shows: energy spent, waves, goods.
        Assert.Contains("recv 4_15", server);
        // 20 energy is spent: the previous test, with the same shipped scenario, reads 150/200,
        // and dumps[2] reads 130/200.
        Assert.Contains(Reward + "/top/energy | 20", dumps[1]);
        Assert.Contains(Reward + "/top/wave | 2/10", dumps[1]);
        Assert.Contains(Reward + "/top/rank_up/body/item1/name | 扫荡券", dumps[1]);
        Assert.Contains(Reward + "/top/rank_up/body/btn_duobei/reward/num | 19", dumps[1]);
        // 8_43 00 follows btn_danbei; the later 8_43 01 follows btn_duobei.
        Assert.Contains("recv 8_43 00", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("FiveRefineControl_100"), dumps[2]);
        // Once taken, the reward view is closed and absent from dumps[2].
        Assert.DoesNotContain("FiveRefineRewardView(Clone)", dumps[2]);
        // The trial's map left: the city with the trials, no battle view.
        Assert.Contains(V + "city/MiddleLayer/FiveRefineView(Clone)", dumps[2]);
        Assert.Contains("FiveRefineView(Clone)/head/info/jingli | 精力：[03cc04]130/200[-]", dumps[2]);
        Assert.DoesNotContain("BattleView(Clone)", dumps[2]);
        // The fire trial (93004) is entered and won the same way, its reward shown.
        Assert.Contains("recv 4_1 00016b4c", server);
        // dumps[3] holds the second fight's reward view, with the same 2/10 waves.
        Assert.Contains(Reward + "/top/wave | 2/10", dumps[3]);
        // Its double reward taken (8_43 01) takes its 19 diamonds: 678 less 19.
        Assert.Contains("recv 8_43 01", server);
        Assert.Contains("MainView(Clone)/TopLeft/money/lingshi/value | 659", dumps[4]);
    }

    [Fact]
    public void TheTianGongTabListsTheRoomsAndPutsATrumpInOne()
    {
        // Rooms is the spirit view's TianGong page, and LevelUp and Select are views opened from
        // it.
        const string Rooms = Spirit + "/TianGongView";
        const string LevelUp = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/TangongLevlUp(Clone)";
        const string Select = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/TianGongSelectTrumpView(Clone)";
        string server;
        // btn_upLevel opens the level-up view, whose btn_use is pressed and then closed. The box's
        // select view picks the first btn_fabao and confirms. btn_wenhao and btn_showCompent come
        // last, and the last dump holds TianGongProperty and TianGongSuitView.
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_yuanshen\nwait 0.5\nclick " + Spirit + "/tab/ckb_tiangong\nwait 0.5\n"
            + "click " + Rooms + "/btn_upLevel\nwait 0.3\npress " + LevelUp + "/panel/grid/GoodsItemView(Clone)/btn_use\ndump\nclick " + LevelUp + "/btn_close\n"
            + "click " + Rooms + "/fabaoBox\nwait 0.3\nclick " + Select + "/panel/grid/btn_fabao(Clone)/item\nclick " + Select + "/btn_ok\nwait 0.5\ndump\n"
            + "click " + Rooms + "/btn_wenhao\nwait 0.3\nclick " + Rooms + "/btn_showCompent\nwait 0.3\ndump", out server);
        // 50_1 is asked when the TianGong tab opens.
        Assert.Contains("recv 50_1", server);
        Assert.Contains(Rooms + "/lab_tiangongName | Lv.2 青龙阁", output);
        Assert.Contains(Rooms + "/lab_fabaoNextRate | 下级加成：8% [03cc04]+2%[-]", output);
        Assert.Contains(Rooms + "/itemGrid/TianGongItem(Clone)/lab_name | 白虎阁", output);
        Assert.Contains(Rooms + "/itemGrid/TianGongItem(Clone)/suo/lab_jiesuo | 99级解锁", output);
        Assert.Contains(LevelUp + "/panel/grid/GoodsItemView(Clone)/lab_effect | +100经验", output);
        Assert.Contains("viewtree/Message/message | " + Game.Word("TianGongGoodsView_200"), output);
        // 50_3 follows btn_ok in the select view, after which the box's icon and the power read
        // 12003 and 800.
        Assert.Contains("recv 50_3 0100000002", server);
        Assert.Contains(Rooms + "/fabaoBox/icon | UISprite(12003)", output);
        Assert.Contains(Rooms + "/lab_tiangongPower | 天工战力：800", output);
        Assert.Contains("TianGongProperty(Clone)/lab_prop1 | 气血: 57", output);
        Assert.Contains("TianGongSuitView(Clone)/suitPanel/grid/SuitItem(Clone)/lab_effect | 套装效果：攻击+100", output);
        Assert.Contains("TianGongSuitView(Clone)/suitPanel/grid/SuitItem(Clone)/lab_name | [1094df]白虎套[-]", output);
        Assert.Contains("SuitItem(Clone)/grid/fabaoItem(Clone)/item/icon | UISprite(101)", output);
    }

    [Fact]
    public void ALevel80RolesEquipmentOpensTheTopLevelWhoseSkillIsUpgraded()
    {
        const string Top = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/TopLevel(Clone)";
        string server;
        // The override answers 1_2 with 3_11 carrying u8:80 and u16:85, and lab_level then shows
        // 85. The reset's confirm is the last step before the final dump.
        string output = Game.PlayFromCity("click " + Main + "/TopLeft/juese/btn_head\nwait 0.5\nclick AppStart/uiroot(Clone)/viewtree/MiddleLayer/RoleView(Clone)/pro/equip/EquipList(Clone)/Background/toplvl\nwait 0.5\ndump\n"
            + "click " + Top + "/skillList/item(Clone)/btn_ok\nwait 0.5\nclick " + Top + "/btn_reset\nwait 0.2\nclick AppStart/uiroot(Clone)/viewtree/ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.3\ndump",
            out server, "on 1_2 send 3_11 u8:80 u16:85 u64:0 u64:1000");
        Assert.Contains("recv 3_52", server);
        Assert.Contains(Top + "/lab_level | 85级巅峰", output);
        Assert.Contains(Top + "/lab_Point | 剩余巅峰点：5/6", output);
        Assert.Contains(Top + "/skillList/item(Clone)/lab_name | 破军[ffff00](1/ 50)[-]", output);
        Assert.Contains(Top + "/skillList/item(Clone)/btn_ok/label | 激活", output);
        // 3_54 follows the skill's btn_ok, and the count in the skill's name goes from 1/ 50 to 2/
        // 50.
        Assert.Contains("recv 3_54 000041a1", server);
        Assert.Contains(Top + "/skillList/item(Clone)/lab_name | 破军[ffff00](2/ 50)[-]", output);
        // 3_55 00 follows the reset confirmed in ConfirmView, and the server's refusal shows as a
        // message.
        Assert.Contains("recv 3_55 00", server);
        Assert.Contains("viewtree/Message/message | 钻石不足，无法重置巅峰点", output);
    }

    [Fact]
    public void AllConditionsMetTheBreakthroughsBlessingIsRefusedAndItsFightEntered()
    {
        const string Dujie = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/StateLevelMenu(Clone)/StateLevelView/right/dujie";
        string server;
        // Three dumps: the breakthrough page as opened, after btn_qifu is confirmed, and after
        // btn_fight. In the override's 43_1 reply, u16:4 is followed by four groups of three
        // values.
        string output = Game.PlayFromCity("click " + Main + "/TopLeft/btn_chenghao\nwait 0.5\ndump\nclick " + Dujie + "/btn_qifu\nwait 0.2\n"
            + "click AppStart/uiroot(Clone)/viewtree/ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.3\ndump\nclick " + Dujie + "/btn_fight\nwait 1\ndump", out server,
            "on 43_1 send 43_1 u16:16001 u16:4 u8:1 u32:16213 u8:1 u8:2 u32:3 u8:1 u8:4 u32:20 u8:1 u8:5 u32:30 u8:1");
        string[] dumps = output.Split("end dump");
        Assert.Contains(Dujie + "/title | 渡劫·心魔", dumps[0]);
        Assert.Contains(Dujie + "/desc2 | 战胜心魔，方可突破境界", dumps[0]);
        // With this reply the page shows the breakthrough part and no reward list.
        Assert.DoesNotContain("StateLevelView/right/lingqu", dumps[0]);
        // The blessing's 43_5 and the fight's 4_1 carry the same payload.
        Assert.Contains("recv 43_5 00003eb3", server);
        Assert.Contains("viewtree/Message/message | 今日已祈福", dumps[1]);
        Assert.Contains("recv 4_1 00003eb3", server);
        Assert.Contains("viewtree/battle/BaseLayer/BattleView(Clone)", dumps[2]);
        Assert.Contains("Map/Roles/400_2 | ActionControler", dumps[2]);
    }

    [Fact]
    public void AStateLevelRaisedByTheServerOpensTheLevelUpView()
    {
        const string Up = "AppStart/uiroot(Clone)/viewtree/TopUILabyer/StateLevelUpView(Clone)/window/body";
        string server;
        // The trigger names 43_3 with payload 02 after a slash, the same 02 that row 2's claim
        // sends in the first test.
        string output = Game.PlayFromCity("click " + Main + "/TopLeft/btn_chenghao\nwait 0.5\nclick " + Grid + "/2/btn_get_reward\nwait 0.5\ndump", out server,
            "on 43_3/02 send 43_1 u16:16002 u16:0");
        // The title is the keyed format filled with the state's name.
        Assert.Contains(Up + "/info/txt_title | " + string.Format(Game.Word("StateLevelUpView_100"), "筑基期"), output);
        Assert.Contains(Up + "/info/zhanli | 300", output);
        Assert.Contains(Up + "/reward/1/icon | UISprite(16101)", output);
        Assert.Contains(Up + "/reward/2/num | 2", output);
    }
}
