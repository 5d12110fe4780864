using Xunit;

/// <summary>Pet group: in the copy, the battle view's pet panel changes the fighting pet group.</summary>
public class PetGroupTests
{
    private const string V = "AppStart/uiroot(Clone)/viewtree/";
    private const string Pets = V + "battle/BaseLayer/BattleView(Clone)/pets/";
    private const string Skill = V + "battle/BaseLayer/BattleView(Clone)/skills/jineng/btn_jineng1";
    /// <summary>From the city into copy 17001's fight (the story copy).</summary>
    private const string Copy = "click " + V + "city/BaseLayer/MainView(Clone)/TopRight/btn_fuben\nwait 0.5\n" +
        "click " + V + "city/MiddleLayer/CopyView(Clone)/CopyPointView/panelMiddle/grid/1701/pointContianer/17001\nwait 0.3\n" +
        "click " + V + "HighLayer/CopyDetailView(Clone)/btn_fight\nwait 1\n";

    [Fact]
    public void TheTappedGroupFightsWithItsPetAndAnotherChangeWaitsForTheCoolDown()
    {
        string server;
        string output = Game.PlayFromCity(
            Copy + "dump\n" +
            "click " + Pets + "group2/bg\nwait 1.5\ndump\nclick " + Pets + "group1/bg\ndump\nclick " + Pets + "group2/item1/trump\ndump\n" +
            "click " + Skill + "\nwait 1\ndump\nwait 1\ndump",
            out server);
        string[] dumps = output.Split("end dump");
        // On entering, no group fights yet (38_13's group 0): no pet on the map, no group marked.
        Assert.DoesNotContain("Map/Roles/402_", dumps[0]);
        Assert.DoesNotContain("/chuzhan", dumps[0]);
        // Group 2 asked for (38_24) and granted: its trump fights, both groups' trumps show and group 2 is marked.
        Assert.Contains("recv 38_24 02", server);
        Assert.Contains("Map/Roles/402_2 | ActionControler", dumps[1]);
        Assert.Contains(Pets + "group2/item1/trump/icon | UISprite(12003)", dumps[1]);
        Assert.Contains(Pets + "group1/item1/trump/icon | UISprite(12001)", dumps[1]);
        Assert.Contains(Pets + "group2/chuzhan | UISprite()", dumps[1]);
        Assert.DoesNotContain(Pets + "group1/chuzhan", dumps[1]);
        Assert.Contains(Game.Word("BattlePetView_500"), dumps[1].Split(Pets + "group1/lab_qiehuan | ")[1].Split('\n')[0]);
        // Another change within the 30 s cool down is refused by the view: its message, no request.
        Assert.Contains("viewtree/Message/message | ", dumps[2]);
        Assert.Contains(Game.Word("BattlePetView_300"), dumps[2]);
        Assert.DoesNotContain("recv 38_24 01", server);
        // A tap on the fighting pet's icon calls it back (its model 12003 plays idle from the action table): from beside
        // the role at (1, 6), or from its way to a monster that bit the role or the pet, to the node at (2, 5).
        Assert.DoesNotContain("Exception", output);
        Assert.Contains("at (1.9, 0.0, 5.0)", dumps[3].Split("Map/Roles/402_2 | ")[1].Split('\n')[0]);
        // The monster that the role hits (-100), or that bit the role before, the pet fights with its skill 12012 (38_13), whose
        // 10000 and the pet's attack 74, less the monster's 300 defence, take 9774 off its health: the hit's label lives 1.4 s, so
        // one of the dumps at the skill's tap and a second and two after it shows it.
        Assert.Contains("label | -9774 | at (3.0,", dumps[3] + dumps[4] + dumps[5]);
    }

    [Fact]
    public void TheCopyWonAroundTheSkillsTapsStillPlaysTheVictoryToItsEndAndOpensTheAward()
    {
        // The role's skill (cd 1 s) tapped every 0.5 s around the kill, the pet's or its own: one tap falls in the 1 s victory
        // (8_5), which plays on to its end (WinCallBack) instead of giving way to the skill, and CopyAwardView opens.
        string taps = "";
        for (int i = 0; i < 10; i++)
        {
            taps += "click " + Skill + "\nwait 0.5\n";
        }
        string server;
        string output = Game.PlayFromCity(
            Copy + "click " + Pets + "group2/bg\nwait 1.5\n" + taps + "wait 1.5\ndump",
            out server);
        Assert.Contains("recv 4_15", server);
        Assert.Contains(V + "MiddleLayer/CopyAwardView(Clone)/win/top/title | " + Game.Word("CopyAwardView_500"), output);
    }

    [Fact]
    public void AGroupWhosePetsAllFellIsRefusedWhereTheMapRevivesNoPet()
    {
        // Group 2's trump comes in with no health left (38_13); copy 17001's pet_revive is 0.
        string groups = Game.ShippedLine("on 4_1/00004269 send 38_13 ");
        string server;
        string output = Game.PlayFromCity(
            Copy + "click " + Pets + "group2/bg\ndump", out server,
            groups.Replace("u8:2 u8:1 u32:300", "u8:2 u8:1 u32:0"), "on 4_1/00004269 send 38_13 ");
        Assert.Contains("viewtree/Message/message | " + Game.Word("BattlePetView_200"), output);
        Assert.DoesNotContain("recv 38_24", server);
    }

    [Fact]
    public void AGroupWithAnEmptySlotIsChangedToAndItsPetFights()
    {
        // Group 2's second slot comes in empty (38_13's entry with no trump): the tap still asks for the group, and its answer
        // brings its one pet onto the map.
        string groups = Game.ShippedLine("on 4_1/00004269 send 38_13 ");
        string server;
        string output = Game.PlayFromCity(
            Copy + "click " + Pets + "group2/bg\nwait 1.5\ndump", out server,
            groups.Replace("u32:17001 u8:0 u16:2 ", "u32:17001 u8:0 u16:3 ") + " u8:2 u8:2 u32:0 u16:0", "on 4_1/00004269 send 38_13 ");
        Assert.Contains("recv 38_24 02", server);
        Assert.Contains("Map/Roles/402_2 | ActionControler", output);
        Assert.DoesNotContain("Exception", output);
    }
}
