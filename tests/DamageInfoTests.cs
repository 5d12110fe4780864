/*
 * Checks the damage statistics view after two different wins: a story copy's award and the five
 * refine trial's reward. Both fights tap the same skill twice. The view is then opened from the
 * win screen's damage button, dumped, and switched or closed. The enemy tab refills the same Left
 * list that shows the role's side.
 */
using Xunit;

/// <summary>The damage statistics: the hurt that the role's hits dealt, from a won copy's award and from five refine's reward.</summary>
public class DamageInfoTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string Skill = V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1";
    private const string Damage = V + "TopUILabyer/DamageInfoView(Clone)/";

    [Fact]
    public void TheWonCopysDamageButtonShowsTheRolesHurtAndNoneOnTheEnemysSide()
    {
        string server;
        string output = Game.PlayFromCity(
            "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/btn_fuben\nwait 0.5\n" +
            "click " + V + "city/MiddleLayer/CopyView(Clone)/CopyPointView/panelMiddle/grid/1701/pointContianer/17001\nwait 0.3\n" +
            "click " + V + "HighLayer/CopyDetailView(Clone)/btn_fight\nwait 1\n" +
            "click " + Skill + "\nwait 1.2\nclick " + Skill + "\nwait 6\n" +
            "click " + V + "MiddleLayer/CopyAwardView(Clone)/win/bottom/btn_damage\nwait 0.2\ndump\n" +
            "click " + Damage + "function/enemy\ndump\nclick " + Damage + "btn_close\nwait 0.2\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 4_15", server);
        // Two skills of 100 hurt each, all of it the role's (the monster's bites on the role are not counted); no pet fought.
        Assert.Contains(Damage + "Left/title | 云中君 (100%)", dumps[0]);
        // 200 is the two skills' total. Its share is 100% because no one else on the role's side
        // dealt hurt.
        Assert.Contains(Damage + "Left/list/0/value | 200 (100%)", dumps[0]);
        Assert.Contains(Damage + "Right/title | " + Game.Word("DamageInfoView_200") + "[db0d0d]" + Game.Word("DamageInfoView_300") + "[-]）", dumps[0]);
        // After the enemy tab is clicked, the same first row reads 0 with no share.
        Assert.Contains(Damage + "Left/list/0/value | 0", dumps[1]);
        Assert.DoesNotContain("DamageInfoView(Clone)", dumps[2]);
        // Closing the statistics returns to the award, whose damage button is still listed.
        Assert.Contains("MiddleLayer/CopyAwardView(Clone)/win/bottom/btn_damage", dumps[2]);
    }

    [Fact]
    public void FiveRefinesRewardShowsTheTrialsDamageAndTakingTheRewardClearsAndClosesIt()
    {
        const string Reward = V + "city/MiddleLayer/FiveRefineRewardView(Clone)";
        string server;
        string output = Game.PlayFromCity("click " + V + "city/BaseLayer/MainView(Clone)/TopRight/horizontal/btn_lilian\nwait 0.5\n" +
            "click " + V + "MiddleLayer/ExperienceView(Clone)/right/Grid/7/join\nwait 0.5\n" +
            "click " + V + "city/MiddleLayer/FiveRefineView(Clone)/main/Items/Grid/item3/btn_enter\nwait 0.3\nclick " + V + "TopUILabyer/LingBaoGroupPanel(Clone)/btn_ok\nwait 1\n" +
            "click " + Skill + "\nwait 1.2\nclick " + Skill + "\nwait 3\nclick " + Reward + "/top/btn_damage\nwait 0.2\ndump\n" +
            "click " + Reward + "/top/rank_up/body/btn_danbei\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(Damage + "Left/list/0/value | 200 (100%)", dumps[0]);
        // The danbei button takes the reward with payload 00. The statistics view must be gone in
        // the dump that follows.
        Assert.Contains("recv 8_43 00", server);
        Assert.DoesNotContain("DamageInfoView(Clone)", dumps[1]);
    }
}
