using Xunit;

/// <summary>J6: the copy's monster, placed by the map, is killed by the role's skill and drops its goods.</summary>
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
            "click " + Skill + "\nwait 0.6\ndump\nwait 0.6\nclick " + Skill + "\nwait 2.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("Map/Roles/400_2 | ActionControler", dumps[0]);
        Assert.Contains("at (3.0, 0.0, 5.0)", dumps[0]);
        Assert.Contains("BattleView(Clone)/skills/jineng/btn_jineng1/icon | UISprite(17201)", dumps[0]);
        Assert.DoesNotContain("MainView(Clone)", dumps[0]);
        Assert.Contains("CopyTargetDescView(Clone)/copy_target_description | 击败所有怪物", dumps[0]);
        // The skill's hurt (no attack, 100 fixed) off the monster's 150: its number and the monster's bar show.
        Assert.Contains("HeadInfoItems/New Game Object/label | -100", dumps[1]);
        Assert.Contains("HudView/Monster_health/health | UISlider", dumps[1]);
        Assert.Contains("Map/Roles/400_2 | ActionControler", dumps[1]);
        // Each half of its health lost drops its goods (goods_normal), which fly to the role when picked up;
        // the second skill kills it.
        Assert.Contains("Map/3-610336-1 | DropGoodsController", dumps[1]);
        Assert.DoesNotContain("HudView/Monster_health", dumps[2]);
        Assert.DoesNotContain("Map/Roles/400_2", dumps[2]);
        Assert.DoesNotContain("Map/3-610336-1", dumps[2]);
        Assert.Contains("BattleView(Clone)/drop_item/num | 2", dumps[2]);
        Assert.Contains("recv 4_15", server);
    }
}
