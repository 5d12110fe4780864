using Xunit;

/// <summary>The copy's monster, placed by the map, is killed by the role's skill and drops its goods.</summary>
public class FightTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string Skill = V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1";

    [Fact]
    public void TheRolesSkillKillsTheMonsterThatTheMapPlaces()
    {
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/btn_fuben\nwait 0.5\n" +
            "click " + V + "city/MiddleLayer/CopyView(Clone)/CopyPointView/panelMiddle/grid/1701/pointContianer/17001\nwait 0.3\n" +
            "click " + V + "HighLayer/CopyDetailView(Clone)/btn_fight\nwait 1\ndump\n" +
            "click " + Skill + "\nwait 0.6\ndump\nwait 0.6\nclick " + Skill + "\nwait 3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("Map/Roles/400_2 | ActionControler", dumps[0]);
        Assert.Contains("at (3.0, 0.0, 5.0)", dumps[0]);
        Assert.Contains("BattleView(Clone)/skills/jineng/btn_jineng1/icon | UISprite(17201)", dumps[0]);
        Assert.DoesNotContain("MainView(Clone)", dumps[0]);
        Assert.Contains("CopyTargetDescView(Clone)/copy_target_description | 击败所有怪物", dumps[0]);
        // The skill's hurt (the role's 300 attack at 100% and 100 fixed, less the monster's 300 defence) off its 150: its number and the bar show.
        Assert.Contains("HeadInfoItems/New Game Object/label | -100", dumps[1]);
        Assert.Contains("HudView/Monster_health/health | UISlider", dumps[1]);
        Assert.Contains("Map/Roles/400_2 | ActionControler", dumps[1]);
        // Each half of its health lost drops its goods (goods_normal), which fly to the role when picked up
        // (near the role or two seconds on); the second skill kills it.
        Assert.DoesNotContain("HudView/Monster_health", dumps[2]);
        Assert.DoesNotContain("Map/Roles/400_2", dumps[2]);
        Assert.Contains("BattleView(Clone)/drop_item/num | 2", dumps[2]);
        Assert.Contains("recv 4_15", server);
    }

    [Fact]
    public void TheHeldBigSkillButtonHitsTheMonsterAndTheRollCarriesTheRoleForward()
    {
        string server, jineng = V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/";
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/btn_fuben\nwait 0.5\n" +
            "click " + V + "city/MiddleLayer/CopyView(Clone)/CopyPointView/panelMiddle/grid/1701/pointContianer/17001\nwait 0.3\n" +
            "click " + V + "HighLayer/CopyDetailView(Clone)/btn_fight\nwait 1\npress " + jineng + "btn_bigjineng\nwait 1\nrelease " + jineng + "btn_bigjineng\nwait 0.3\ndump\n" +
            "click " + jineng + "btn_jineng_roll\nwait 1\ndump", out server);
        string[] dumps = output.Split("end dump");
        // Held, the normal attack (slot 0: 300 attack at 100% and 50 fixed, less the 300 defence) repeats on the monster beside the role.
        Assert.Contains("HeadInfoItems/New Game Object/label | -50 | at (3.0,", dumps[0]);
        Assert.Contains("Map/Roles/100_10001 | MeControler", dumps[0]);
        Assert.Contains("PlayerDeathController | MeAiController | at (2.0, 0.0, 5.0)", dumps[0]);
        // The roll (slot 8) carries the role its movement, 3 units, the way it faces.
        Assert.Contains("PlayerDeathController | MeAiController | at (2.0, 0.0, 8.0)", dumps[1]);
    }

    [Fact]
    public void CheeredTheAutoFightButtonLetsTheRoleFightTheMonsterByItself()
    {
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/btn_fuben\nwait 0.5\n" +
            "click " + V + "city/MiddleLayer/CopyView(Clone)/CopyPointView/panelMiddle/grid/1701/pointContianer/17001\nwait 0.3\n" +
            "click " + V + "HighLayer/CopyDetailView(Clone)/btn_fight\nwait 1\n" +
            "click " + V + "battle/BaseLayer/BattleView(Clone)/guwu/btn_guwu\nwait 0.3\nclick " + V + "ConfirmView(Clone)/tanchuang1/btn_ok\n" +
            "click " + V + "battle/BaseLayer/BattleView(Clone)/btn_half_entrust\nwait 4\ndump", out server);
        // The copy's cheer (embrave): asked for on entering (4_30), bought (4_31), its hurt bonus and time shown.
        Assert.Contains("recv 4_30 00004269", server);
        Assert.Contains("recv 4_31 00004269", server);
        Assert.Contains("BattleView(Clone)/guwu/btn_guwu/label | " + Game.Word("GuWuBattleView_700") + "10%", output);
        Assert.Contains("BattleView(Clone)/btn_half_entrust/highlight | UISprite()", output);
        Assert.DoesNotContain("Map/Roles/400_2", output);
        Assert.Contains("recv 4_15", server);
    }

    [Fact]
    public void TheRoleKilledByTheMonsterFailsTheCopyAndIsRevivedInTheCity()
    {
        // The role comes in with 30 health, less than one bite of the monster (150 attack and 10 fixed, less the role's 120 defence).
        string role = Game.ShippedLine("on 1_2 send 3_1 ");
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/btn_fuben\nwait 0.5\n" +
            "click " + V + "city/MiddleLayer/CopyView(Clone)/CopyPointView/panelMiddle/grid/1701/pointContianer/17001\nwait 0.3\n" +
            "click " + V + "HighLayer/CopyDetailView(Clone)/btn_fight\nwait 8\ndump\n" +
            "click " + V + "HighLayer/CopyFailView(Clone)/btn_return\nwait 1.5\ndump", out server,
            role.Replace("u8:0 u32:1000 u32:1000", "u8:0 u32:30 u32:1000"));
        string[] dumps = output.Split("end dump");
        Assert.Contains("CopyFailView(Clone)/reason | " + Game.Word("CopyFailView_2"), dumps[0]);
        Assert.Contains("recv 4_13 0000000000002711", server);
        Assert.Contains("recv 3_20 03", server);
        Assert.Contains(V + "city/BaseLayer/MainView(Clone)", dumps[1]);
        Assert.DoesNotContain("CopyFailView(Clone)", dumps[1]);
    }
}
