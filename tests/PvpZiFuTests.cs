using System;
using Xunit;

/// <summary>Zifu's attack and log, from ZiFuView (the last of the experience view's daily activities).</summary>
public class PvpZiFuTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string Z = V + "city/MiddleLayer/ZiFuView(Clone)/";
    private const string A = V + "city/MiddleLayer/ZiFuAttackView(Clone)/window/";
    private const string L = V + "city/MiddleLayer/ZiFuLogView(Clone)/window/";
    private const string F = V + "battle/BaseLayer/BattleView(Clone)/zifu/fight/";
    private const string ZiFu = PvpTests.ZiFu;

    [Fact]
    public void TheLogShowsBothSidesAndAnAttackOnAListedPlayerIsFoughtOnZifusMapByBothSidesTrumps()
    {
        string server;
        string output = Game.PlayFromCity(ZiFu + "dump\nclick " + Z + "right/record\nwait 0.5\ndump\nclick " + L + "menu/ckb_attack\nwait 0.3\ndump\nclick " +
            L + "btn_close\nclick " + Z + "right/btn_rob\nwait 0.5\ndump\nclick " + A + "1/bottom/btn_fight\nwait 0.2\nclick " +
            V + "TopUILabyer/LingBaoGroupPanel(Clone)/btn_ok\nwait 1.5\nclick " + F + "topLeft/pet/1\ndump\nwait 3.5\ndump\nwait 1.5\ndump\nwait 3\ndump", out server);
        string[] all = output.Split("end dump");
        // A defense log not yet seen (60_13 on entering the city) marks the log's button until the log's defense page is opened.
        Assert.Contains(Z + "right/record/tips", all[0]);
        Assert.DoesNotContain(Z + "right/record/tips", all[1]);
        // The players to attack (60_8): their names, guilds, goods to rob and trumps' fight; one has nothing to rob.
        Assert.Contains("recv 60_8", server);
        Assert.Contains(A + "1/name | 碧瑶", all[3]);
        Assert.Contains(A + "1/petFightValue/txt | " + string.Format(Game.Word("ZiFuRoleItemView_200"), 2600), all[3]);
        Assert.Contains(A + "1/guild | [FED600]" + string.Format(Game.Word("ZiFuRoleItemView_100"), "青云门") + "[-]", all[3]);
        Assert.Contains(A + "1/bottom/items/1/num | 200", all[3]);
        Assert.Contains(A + "1(Clone)/name | 林惊羽", all[3]);
        Assert.Contains(A + "1(Clone)/petFightValue/txt | " + string.Format(Game.Word("ZiFuRoleItemView_200"), 1800), all[3]);
        Assert.Contains(A + "1(Clone)/canotAttack", all[3]);
        Assert.Contains(A + "count | 2", all[3]);
        // The attack through the attack group (type 6) asks for the fight on the first player (id 30001).
        Assert.Contains("recv 38_14 06", server);
        Assert.Contains("recv 60_10 0000000000007531", server);
        // On zifu's fight map 96102 (the server's) both sides show, my trumps to follow, and the rival's trump (60_10) made at
        // his point; the two fight, his stronger one beats mine, so the side still standing is his (60_11 00): the result
        // shows and the role leaves (8_4) for the city with nothing robbed.
        Assert.Contains(F + "topLeft/role/name | 云中君", all[4]);
        Assert.Contains(F + "topRight/role/name | 碧瑶", all[4]);
        Assert.Contains(F + "topLeft/pet/1/trump/icon | UISprite(12001)", all[4]);
        Assert.Contains(F + "topLeft/pet/1/select", all[4]);
        Assert.Contains(F + "topRight/pet/31001/trump/icon | UISprite(12003)", all[4]);
        Assert.Contains("Map/Roles/402_31001 |", all[4]);
        // My trump starts at the attack group's start point (StartFight's meBornPosGo, give or take ResetPet's spread and its first
        // steps towards hers), not beside the hidden role at the map's born point.
        Func<string, float[]> at = name => Array.ConvertAll(all[4].Split("\n" + name + " |")[1].Split("at (")[1].Split(')')[0].Split(", "), v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
        float[] pet = at("Map/Roles/402_1"), born = at("meBornPosGo"), role = at("Map/Roles/100_10001");
        Assert.InRange(Math.Abs(pet[0] - born[0]) + Math.Abs(pet[2] - born[2]), 0f, Math.Abs(pet[0] - role[0]) + Math.Abs(pet[2] - role[2]));
        // Their hits show 5 s after the attack group's OK (each label lives 1.4 s): hers 30000 a hit on mine, mine 10000 on hers.
        Assert.Contains("label | -30061 |", all[5]);
        Assert.Contains("label | -9988 |", all[5]);
        Assert.Contains("recv 60_11 00", server);
        Assert.Contains(F + "result | " + Game.Word("ZiFuCopyTipsView_300"), all[6]);
        Assert.InRange(server.IndexOf("recv 8_4"), server.IndexOf("recv 60_11") + 1, int.MaxValue);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", all[7]);
        Assert.DoesNotContain("CommonNewItemsAlertView(Clone)", all[7]);
        Assert.DoesNotContain("Map/Roles/402_", all[7]); // the attack group's trumps gone: the role's own (none) are back
        Assert.DoesNotContain("Exception", all[6] + all[7]); // no fight trump's AI runs on once disposed by the way back
        // The log (60_12) shows the defense page first, the first entry's player beside it; then the attack page.
        Assert.Contains("recv 60_12 0101", server);
        Assert.Contains(L + "right/ScrollView/Grid/0/time | " + string.Format(Game.Word("TimeUtil_200"), 2), all[1]);
        Assert.Contains(L + "right/ScrollView/Grid/0/result | [db0d0d]" + Game.Word("ZiFuLogView_700") + Game.Word("ZiFuLogView_900") + "[-]", all[1]);
        Assert.Contains(L + "right/ScrollView/Grid/1/name | 林惊羽", all[1]);
        Assert.Contains(L + "right/ScrollView/Grid/1/lost | " + Game.Word("ZiFuDefenseView_300"), all[1]);
        Assert.Contains(L + "role/name | 碧瑶", all[1]);
        Assert.Contains("recv 60_12 0201", server);
        Assert.Contains(L + "bg/title_bg/title | " + Game.Word("ZiFuLogView_400"), all[2]);
        Assert.Contains(L + "right/ScrollView/Grid/0/result | [03cc04]" + Game.Word("ZiFuLogView_800") + Game.Word("ZiFuLogView_1000") + "[-]", all[2]);
        Assert.DoesNotContain(L + "right/ScrollView/Grid/1/", all[2]);
    }

    [Fact]
    public void WithNoAttacksLeftTheAttackIsRefusedAndTheListCanBeRefreshed()
    {
        string server;
        string list = Game.ShippedLine("on 60_8 ").Replace("send 60_8 u8:1 u8:3", "send 60_8 u8:3 u8:3");
        string output = Game.PlayInstead("on 60_8 ", list, ZiFu + "click " + Z + "right/btn_rob\nwait 0.5\nclick " + A + "1/bottom/btn_fight\nwait 0.1\ndump\nclick " +
            A + "btn_refresh\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(A + "count | 0", dumps[0]);
        Assert.Contains("viewtree/Message/message | " + Game.Word("ZiFuRoleItemView_300"), dumps[0]);
        Assert.DoesNotContain("LingBaoGroupPanel(Clone)", dumps[0]);
        Assert.DoesNotContain("recv 60_10", server);
        // The refresh (its price 2000 from config) asks for other players (60_9): one now, the second row hidden.
        Assert.Contains(A + "jinbi/num | 2000", dumps[0]);
        Assert.Contains("recv 60_9", server);
        Assert.Contains(A + "1/name | 陆雪琪", dumps[1]);
        Assert.DoesNotContain(A + "1(Clone)/name", dumps[1]);
    }

    [Fact]
    public void AnAttackIsBoughtAtItsPriceAndTheRulesAndTheExperienceRewardShow()
    {
        string server;
        string output = Game.PlayFromCity(ZiFu + "click " + Z + "btn_buyNum\nwait 0.3\ndump\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\n" +
            "click " + Z + "rule\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The experience reward shows its goods (900023); the attack's price (SysPriceVo 4603) is asked, then bought (60_14: max 4).
        Assert.Contains(Z + "left/baseAward/exp/icon | UISprite(900023)", dumps[0]);
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + Game.Word("ZiFuView_2700") + "20" + Game.Word("ZiFuView_2800"), dumps[0]);
        Assert.Contains("recv 60_14", server);
        Assert.Contains(Z + "right/desc/txt | " + string.Format(Game.Word("ZiFuView_1800"), 2) + string.Format(Game.Word("ZiFuView_1900"), 3), dumps[1]);
        Assert.Contains("RulesView(Clone)/tip/tip | 每天可淬炼紫府", dumps[1]);
    }

    [Fact]
    public void AnAttackOnARivalWeakerThanTheAttackGroupIsWonAndTheGoodsRobbedShowInTheCity()
    {
        // 碧瑶's trump weaker (60_10): her 混元伞 Lv.1 knowing 灵兽技能1 at level 1 (12012, 10000 a hit), fight 100.
        string rival = Game.ShippedLine("on 60_10 send 60_10 ").Replace("u16:20 u32:0 u32:1 u8:0 u8:0 u32:12011 u16:1 u32:12016 u32:3",
            "u16:1 u32:0 u32:1 u8:0 u8:0 u32:12011 u16:1 u32:12012 u32:1").Replace("u32:2600", "u32:100");
        string server;
        string output = Game.PlayInstead("on 60_10 ", rival + "\n" + Game.ShippedLine("on 60_10 send 38_13 ") + "\n" + Game.ShippedLine("on 60_10 send 4_2 "),
            ZiFu + "click " + Z + "right/btn_rob\nwait 0.5\nclick " + A + "1/bottom/btn_fight\nwait 0.2\nclick " + V + "TopUILabyer/LingBaoGroupPanel(Clone)/btn_ok\nwait 5\ndump\nwait 11\ndump", out server);
        // My trump's two skills (12012, 12013) outhit hers: hers falls first and the side still standing is mine (60_11 01);
        // back in the city (8_4) the goods robbed show as the attack's reward.
        string hits = output.Split("end dump")[0];
        Assert.Contains("label | -10064 |", hits);
        Assert.Contains("label | -9966 |", hits);
        Assert.Contains("recv 60_11 01", server);
        Assert.InRange(server.IndexOf("recv 8_4"), server.IndexOf("recv 60_11") + 1, int.MaxValue);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", output);
        Assert.Contains("CommonNewItemsAlertView(Clone)/win/title | " + Game.Word("ZiFuControl_400"), output);
        Assert.Contains("CommonNewItemsAlertView(Clone)/grid/1/item_name_1 | 灵宝经验丹", output);
        Assert.Contains("CommonNewItemsAlertView(Clone)/grid/1/num | 200", output);
        Assert.Contains("CommonNewItemsAlertView(Clone)/grid/2/num | 3", output);
    }
}
