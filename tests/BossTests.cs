using System;
using System.IO;
using Xunit;

/// <summary>The world boss, from the experience view's time-limited activities, the wild bosses and the random boss.</summary>
public class BossTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string B = V + "city/MiddleLayer/WorldBossView(Clone)/";
    private const string Open = "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
        "click " + V + "MiddleLayer/ExperienceView(Clone)/left/ckb_xshd\nclick " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/1/join\nwait 0.5\n";
    private const string Tips = V + "battle/BaseLayer/BattleView(Clone)/boss/";
    private const string R = V + "city/MiddleLayer/BossRandomView(Clone)/";
    /// <summary>The day's random bosses with the first out (state 2, 穷奇 and 梼杌 guessed at twice) rather than guessed: its row comes first.</summary>
    private const string Out = "on 47_1 send 47_1 u16:2 u16:1 u8:2 u32:19004 u8:12 u8:0 u8:2 u16:2 u32:19004 u32:19005 u8:2 u8:0 str:\"银两x1000\" " +
        "u16:2 u8:1 u32:0 u8:20 u8:0 u8:2 u16:0 u8:0 u8:0 str:\"银两x2000\"";
    private const string Join = "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
        "click " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/0/join\nwait 1\n";

    [Fact]
    public void TheWorldBossShowsItsStateAndRanksTakesACheerAndEnteringIsRefused()
    {
        string server;
        string output = Game.PlayInstead("on 4_1/00009c41 ", "on 4_1/00009c41 send 4_1 u16:19001 str:\"\"",
            Open + "dump\nclick " + B + "open/btn_guwu\nwait 0.3\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\n" +
            "click " + B + "open/btn_start\nwait 0.5\ndump\nclick " + B + "bg/rule\nclick " + B + "topList/Items/grid/0/btn_name\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 22_1", server);
        Assert.Contains("recv 22_3", server);
        Assert.Contains(B + "open/leftTime | 剩余次数：2", dumps[0]);
        Assert.Contains(B + "topList/myNum | 2", dumps[0]);
        Assert.Contains(B + "topList/Items/grid/0/btn_name/label | [u]李逍遥[-]", dumps[0]);
        Assert.Contains(B + "topList/Items/grid/1/gold | 3000", dumps[0]);
        Assert.Contains(B + "open/btn_guwu", dumps[0]);
        Assert.DoesNotContain(B + "open/fNum", dumps[0]);
        // The cheer bought (22_4) hides its button and shows the cheers.
        Assert.Contains("recv 22_4", server);
        Assert.Contains(B + "open/fNum", dumps[1]);
        Assert.DoesNotContain(B + "open/btn_guwu", dumps[1]);
        Assert.Contains("recv 4_1 00009c41", server);
        Assert.Contains("等级不足，无法进入皇陵", dumps[1]);
        // Its rules (SysGuideLimitVo 45); a ranked player's name asks for their info (3_3), which shows in OtherInfoView.
        Assert.Contains("RulesView(Clone)/tip/tip | 每天12:00-12:30开放", dumps[2]);
        Assert.Contains("recv 3_3 0000000000002712", server);
        Assert.Contains("RoleView(Clone)/EquipList(Clone)/Background/rname | Lv.40 李逍遥", dumps[2]);
    }

    // The boss, fought on the client, bites again once the revive's invincibility (its effect's two seconds) is over:
    // the role's attributes that the server sends at the revive (3_1) keep it alive to the end.
    static readonly string Revived = Game.ShippedLine("on 1_2 send 3_1 ").Replace("on 1_2 ", "on 3_20/04 ").Replace("u8:0 u32:1000 u32:1000 ", "u8:0 u32:100000 u32:100000 ");

    [Fact]
    public void TheRoleFightsTheWorldBossOnItsMapIsRevivedAndTakesTheReward()
    {
        string server;
        string output = Game.PlayFromCity(Open + "click " + B + "open/btn_start\nwait 1\ndump\n" +
            "click " + V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1\nwait 0.6\ndump\nwait 6\ndump\nwait 17\ndump\n" +
            "click " + V + "MiddleLayer/WorldBossRewardView(Clone)/mask\nwait 1\ndump", out server, Revived);
        string[] dumps = output.Split("end dump");
        string R = V + "MiddleLayer/WorldBossRewardView(Clone)/window/body/";
        // On its map the boss's board shows (BossTipsView in the battle view), the boss 饕餮 placed by the map.
        Assert.Contains("recv 4_1 00009c41", server);
        Assert.Contains(Tips + "my/name | " + Game.Word("BossTipsView_100"), dumps[0]);
        Assert.Contains("Map/Roles/400_2 | ActionControler", dumps[0]);
        Assert.Contains("HeadInfoItems/New Game Object/label | -100", dumps[1]);
        // The boss's bite kills the role: the ranks come (22_2) and the revive counts down...
        Assert.Contains("recv 4_13 0000000000002711", server);
        Assert.Contains(Game.Word("BossTipsView_700"), dumps[2]);
        Assert.Contains(Tips + "my/name | " + Game.Word("BossTipsView_500") + "2", dumps[2]);
        Assert.Contains(Tips + "list/1/name | 李逍遥", dumps[2]);
        // ...to the revive on the spot (3_20 type 4); the server ends the fight (22_6: the boss killed), the reward (22_5) opens three seconds on.
        Assert.Contains("recv 3_20 04", server);
        Assert.Contains(Tips + "over | " + Game.Word("BossTipsView_800"), dumps[3]);
        Assert.Contains(R + "Award/item/num | 50000", dumps[3]);
        Assert.Contains(R + "Award/itemName | 经验", dumps[3]);
        Assert.Contains(R + "Damage/Value | 100", dumps[3]);
        Assert.Contains(R + "RemainTime/Value | 2", dumps[3]);
        // Its mask leaves the map (8_4) for the city.
        Assert.Contains("recv 8_4", server);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", dumps[4]);
        Assert.DoesNotContain("WorldBossRewardView", dumps[4]);
    }

    [Fact]
    public void TheWildBossTabListsTheBossesAndItsFieldLinkWalksThroughThePointIntoTheField()
    {
        string W = V + "MiddleLayer/ExperienceView(Clone)/wildboss/";
        string server;
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
            "click " + V + "MiddleLayer/ExperienceView(Clone)/left/ckb_boss\nwait 0.5\ndump\nclick " + W + "panel/grid/item(Clone)/lab_map\nwait 3\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The tab lists the wild bosses of config (name, level, field, goods) and marks the dead one of 58_4.
        Assert.Contains("recv 58_4", server);
        Assert.Contains(W + "panel/grid/item(Clone)/lab_name | 九婴", dumps[0]);
        Assert.Contains(W + "panel/grid/item(Clone)/lab_lv | 45", dumps[0]);
        Assert.Contains(W + "panel/grid/item(Clone)/lab_map | [u]荒原[-]", dumps[0]);
        Assert.Single(dumps[0].Split('\n'), l => l.StartsWith(W + "panel/grid/item(Clone)/sp_dead"));
        // Its field link walks the role to the city's point, which takes it into the field 19101 with its battle view.
        Assert.Contains("recv 4_1 00004a9d", server);
        Assert.Contains(V + "battle/BaseLayer/BattleView(Clone)/wildboss/lab_roleNum | " + Game.Word("WildBossBattleView_500") + "0", dumps[1]);
        Assert.Contains("Map/Roles/400_3 | ActionControler", dumps[1]);
        Assert.DoesNotContain("ExperienceView(Clone)", dumps[1]);
    }

    [Fact]
    public void WalkingOntoTheWildBossPointOpensItsListAndEnteringIsRefused()
    {
        string server;
        string output = Game.PlayInstead("on 4_1/00004a9d ", "on 4_1/00004a9d send 4_1 u16:19002 str:\"\"",
            "key LeftArrow down\nwait 2\nkey LeftArrow up\nwait 1\ndump\nclick " + V + "MiddleLayer/WildBoss(Clone)/BossList/BossItem(Clone)/btn_enter\nwait 0.3\ndump\n" +
            "click " + V + "MiddleLayer/WildBoss(Clone)/gzsm\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        string L = V + "MiddleLayer/WildBoss(Clone)/";
        // The point's list (58_1, its list 1): the field, and each boss's fights and guilds, the dead one marked.
        Assert.Contains("recv 58_1 01", server);
        Assert.Contains(L + "lab_mapName | 荒原", dumps[0]);
        Assert.Contains(L + "lab_level | 30", dumps[0]);
        Assert.Contains(L + "BossList/BossItem(Clone)/lab_title | 荒原·相柳", dumps[0]);
        Assert.Contains(L + "BossList/BossItem(Clone)/lab_mapPNum | 本服人数：3/6", dumps[0]);
        Assert.Contains(L + "BossList/BossItem(Clone)/lab_guildPNum | 宗门数：2/4", dumps[0]);
        Assert.Single(dumps[0].Split('\n'), l => l.StartsWith(L + "BossList/BossItem(Clone)/kill"));
        Assert.Contains("recv 4_1 00004a9d", server);
        Assert.Contains("Message/message | Boss已被击杀，请等待刷新", dumps[1]);
        Assert.Contains("RulesView(Clone)/tip/tip | 野外Boss定时刷新", dumps[2]);
    }

    [Fact]
    public void TheRandomBossViewShowsTheDaysBossesAndTheOneOutAndEnteringIsRefused()
    {
        string server;
        string output = Game.PlayInstead("on 47_1 |on 4_1/00004b01 ", Out + "\non 4_1/00004b01 send 4_1 u16:19003 str:\"\"",
            Join + "dump\nclick " + R + "right/bottom/guessend/btn_history\nwait 0.5\ndump\nclick " + R + "right/reward/lbl_wintxt/reward_win\nwait 0.3\ndump\n" +
            "click " + R + "right/bottom/guessend/btn_into\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The day's bosses (47_1 at entry): the one out by its name, the next still guessed; the one out chosen (47_6):
        // its model, hp, time left and the win and comfort goods.
        Assert.Contains(R + "left/ScrolView/grid/1/reward | BOSS: 穷奇", dumps[0]);
        Assert.Contains(R + "left/ScrolView/grid/1/state | [03cc04]" + Game.Word("BossLeftItem_600") + "[-]", dumps[0]);
        Assert.Contains(R + "left/ScrolView/grid/2/reward | [03cc04]" + Game.Word("BossLeftItem_200") + "银两x2000[-]", dumps[0]);
        Assert.Contains("recv 47_6 0001", server);
        Assert.Contains(R + "right/bossinfo/bossname | 穷奇", dumps[0]);
        Assert.Contains(R + "right/bossinfo/modelContianer/400_0 | BaseControler", dumps[0]);
        Assert.Contains(R + "right/bossinfo/hp_progress/progress_value | 80%", dumps[0]);
        Assert.Contains(R + "right/bottom/guessend/boss_state | " + Game.Word("BossRandomView_1600"), dumps[0]);
        Assert.Contains(R + "right/reward/lbl_wintxt/reward_win/icon | UISprite(610336)", dumps[0]);
        // Guessed at, its history: the guess, the boss out, the guess's gain and cost.
        string H = V + "city/TopUILabyer/BossHistoryView(Clone)/scroll/";
        Assert.Contains(H + "title | [FED600]" + string.Format(Game.Word("BossHistoryView_100"), 1), dumps[1]);
        Assert.Contains(H + "txt | " + Game.Word("BossHistoryView_200") + "[03cc04]穷奇、 梼杌[-]", dumps[1]);
        Assert.Contains(Game.Word("BossHistoryView_600") + "2\n" + Game.Word("BossHistoryView_700") + "2", dumps[1]);
        // The win's reward taken (47_5: id, 1) leaves the rest's to take.
        Assert.Contains("recv 47_5 000101", server);
        Assert.DoesNotContain(R + "right/reward/lbl_wintxt/rewardimg", dumps[2]);
        Assert.Contains(R + "right/reward/lbl_failtxt/rewardimg/Label | " + string.Format(Game.Word("BossRandomView_1000"), 2), dumps[2]);
        // Entering asks for its map 19201, refused here.
        Assert.Contains("recv 4_1 00004b01", server);
        Assert.Contains("Message/message | 伏魔Boss今日进入次数已用完", dumps[3]);
    }

    [Fact]
    public void TheRoleFightsTheRandomBossOnItsMap()
    {
        string server;
        string G = V + "battle/BaseLayer/BattleView(Clone)/guildboss/";
        string W = V + "city/MiddleLayer/SummonBossRewardView(Clone)/";
        string output = Game.PlayInstead("on 47_1 ", Out + "\n" + Revived, Join + "click " + R + "right/bottom/guessend/btn_into\nwait 1\ndump\n" +
            "click " + V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1\nwait 0.6\ndump\nwait 6\ndump\nwait 2\ndump\nclick " + W + "mask\nwait 8\ndump", out server);
        string[] dumps = output.Split("end dump");
        // Its map 19201 (a summoned boss's) shows the guild boss's tips with the random boss's part, the boss 穷奇 placed.
        Assert.Contains("recv 4_1 00004b01", server);
        Assert.Contains(G + "BossRandom", dumps[0]);
        Assert.Contains("Map/Roles/400_2 | ActionControler", dumps[0]);
        Assert.Contains("HeadInfoItems/New Game Object/label | -100", dumps[1]);
        // Killed by its bite, the role counts down to its revive; the damage share comes (47_7).
        Assert.Contains("recv 4_13", server);
        Assert.Contains(Game.Word("GuildBossTipsView_400"), dumps[2]);
        Assert.Contains(G + "BossRandom/lab_myHUrt | " + Game.Word("BossRandomBattleView_100") + "12.34%", dumps[2]);
        Assert.Contains(G + "BossRandom/lab_rewardRate | " + Game.Word("BossRandomBattleView_200") + "50%", dumps[2]);
        // The round's reward (47_3, which the server sends when the round ends) shows the role's damage and its goods, until its mask is tapped.
        Assert.DoesNotContain("SummonBossRewardView", dumps[2]);
        Assert.Contains(W + "window/body/Damage/Value | 1234", dumps[3]);
        Assert.Contains(W + "window/body/Award0/itemName | 法力瓶", dumps[3]);
        Assert.Contains(W + "window/body/Award1/itemName | 扫荡券", dumps[3]);
        Assert.DoesNotContain(W + "window/body/Award2", dumps[3]);
        Assert.DoesNotContain("SummonBossRewardView", dumps[4]);
        // The role revived on the spot (3_20 type 4) gets no world boss's end (22_6), which this map has no board for.
        Assert.Contains("recv 3_20 04", server);
        Assert.DoesNotContain(Game.Word("GuildBossTipsView_400"), dumps[4]);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void TheDaysGuessIsMadeAndTheEndedBossShowsItsEnd()
    {
        string server;
        string output = Game.PlayFromCity(Join.Replace("Grid/0/join", "Grid/6/join") + "click " + R + "right/guessinfo/1/bossItem(Clone)\nclick " + R + "right/guessinfo/2/bossItem(Clone)\n" +
            "click " + R + "right/bottom/guessing/guessNum/btn_right\nclick " + R + "right/bottom/guessing/btn_buy\nwait 0.3\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\ndump\nclick " + R + "left/ScrolView/grid/2\n" +
            "click " + R + "title_bg/rule\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        // The guess twice over on 穷奇 and 梼杌 for the first boss (47_2: id, rate 2, the two) is taken: the board and the boss's row say so.
        Assert.Contains("recv 47_2 0001" + "02" + "0002" + "00004a3c" + "00004a3d", server);
        Assert.Contains(R + "right/bottom/guessing/btn_buy/label | " + Game.Word("BossRightItem_300"), dumps[0]);
        Assert.Contains(R + "left/ScrolView/grid/1/state | " + Game.Word("BossRightItem_300"), dumps[0]);
        // The second boss, over, shows its end (47_6 0002); the rules (SysGuideLimitVo 74).
        Assert.Contains("recv 47_6 0002", server);
        Assert.Contains(R + "right/bottom/guessend/boss_state | [db0d0d]" + Game.Word("BossRandomView_1700") + "[-]", dumps[1]);
        Assert.Contains("RulesView(Clone)/tip/tip | 每天出现多只伏魔Boss", dumps[1]);
    }
}
