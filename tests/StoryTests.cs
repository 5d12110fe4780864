/*
 * Each test opens a story from the city and follows it through dumps of the view tree. The output
 * is split on "end dump" so that each piece holds one dump, in order. Two tests get the story from
 * a level-up that the scenario sends, the third from entering a copy's map.
 */
using Xunit;

/// <summary>The story that a level-up starts plays its actions through StoryView to its end; its skip ends it.</summary>
public class StoryTests
{
    private const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    private const string Story = "AppStart/uiroot(Clone)/viewtree/HighLayer/StoryView(Clone)";
    // Opening the settings asks for the line (4_32); the scenario answers it with a level-up (3_11).
    private const string LevelUp = "click " + Main + "/TopRight/vertical/btn_gongneng/function/grid/btn_setting\nwait 2\n";

    [Fact]
    public void ALevelUpPlaysTheStoryWhoseTalksGoOnAtATapToItsEnd()
    {
        string server;
        // The last argument is a scenario rule: when the server receives 4_32 it sends 3_11 with
        // the listed typed fields.
        string output = Game.PlayFromCity(LevelUp + "dump\nclick " + Story + "/mask\nwait 0.2\ndump\nclick " + Story + "/mask\nwait 4.5\ndump\n", out server,
            "on 4_32 send 3_11 u8:36 u16:0 u64:0 u64:2000\n");
        string[] dumps = output.Split("end dump");
        Assert.Contains(Story + "/subtitle/text | 修为精进，天地灵气汇聚于身", dumps[0]);
        Assert.Contains(Story + "/talk/text | [03cc04]云中君[-]：境界又有突破了！", dumps[0]);
        Assert.Contains(Story + "/emotion/left | UISprite(bq3 (1))", dumps[1]);
        // After the second tap and 4.5 s the story has ended and StoryView is gone from the tree.
        Assert.DoesNotContain(Story, dumps[2]);
        Assert.DoesNotContain("[Exception]", output);
    }

    [Fact]
    public void TheSkipEndsTheStoryAtOnce()
    {
        string server;
        string output = Game.PlayFromCity(LevelUp + "dump\nclick " + Story + "/btn_skip\nwait 0.2\ndump\n", out server,
            "on 4_32 send 3_11 u8:36 u16:0 u64:0 u64:2000\n");
        string[] dumps = output.Split("end dump");
        Assert.Contains(Story + "/talk/text", dumps[0]);
        Assert.DoesNotContain(Story, dumps[1]);
    }

    [Fact]
    public void EnteringTheCopysMapPlaysItsStoryWhichEndsByItself()
    {
        const string V = "AppStart/uiroot(Clone)/viewtree/";
        string server;
        string output = Game.PlayFromCity("click " + Main + "/TopRight/btn_fuben\nwait 0.5\nclick " + V
            + "city/MiddleLayer/CopyView(Clone)/CopyPointView/panelMiddle/grid/1701/pointContianer/17001\nwait 0.3\nclick " + V
            + "HighLayer/CopyDetailView(Clone)/btn_fight\nwait 0.5\ndump\nwait 3\ndump\n", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 4_1 00004269", server);
        Assert.Contains(Story + "/subtitle/text | 青丘山道，妖气弥漫", dumps[0]);
        // No tap is made: 3 s after the first dump the story has left the tree by itself.
        Assert.DoesNotContain(Story, dumps[1]);
    }
}
