using System;
using System.IO;
using Xunit;

/// <summary>J19's world boss, from the experience view's time-limited activities.</summary>
public class BossTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string B = V + "city/MiddleLayer/WorldBossView(Clone)/";
    private const string Open = "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
        "click " + V + "MiddleLayer/ExperienceView(Clone)/left/ckb_xshd\nclick " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/1/join\nwait 0.5\n";
    private const string Tips = V + "battle/BaseLayer/BattleView(Clone)/boss/";

    /// <summary>As Game.PlayFromCity, the shipped scenario's lines that start with `drop` left out for the extra ones.</summary>
    private static string PlayInstead(string drop, string extra, string commands, out string server)
    {
        string[] shipped = File.ReadAllLines(Path.Combine(Game.Root, "stubs", "GameServer", "example.scenario"));
        return Game.PlayFromLogin("input " + Game.Login + "/inp_account player1\nclick " + Game.Login + "/btn_login\nwait 5\n" + commands, out server,
            string.Join("\n", Array.FindAll(shipped, l => !l.StartsWith(drop))) + "\n" + extra);
    }

    [Fact]
    public void TheWorldBossShowsItsStateAndRanksTakesACheerAndEnteringIsRefused()
    {
        string server;
        string output = PlayInstead("on 4_1/00009c41 ", "on 4_1/00009c41 send 4_1 u16:19001 str:\"\"",
            Open + "dump\nclick " + B + "open/btn_guwu\nwait 0.3\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\n" +
            "click " + B + "open/btn_start\nwait 0.5\ndump", out server);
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
    }

    [Fact]
    public void TheRoleFightsTheWorldBossOnItsMapIsRevivedAndTakesTheReward()
    {
        string server;
        string output = Game.PlayFromCity(Open + "click " + B + "open/btn_start\nwait 1\ndump\n" +
            "click " + V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1\nwait 0.6\ndump\nwait 6\ndump\nwait 15\ndump\n" +
            "click " + V + "MiddleLayer/WorldBossRewardView(Clone)/mask\nwait 1\ndump", out server);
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
        // ...to the revive on the spot (3_20 type 4); the boss killed (22_6), the reward (22_5) opens three seconds on.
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
}
