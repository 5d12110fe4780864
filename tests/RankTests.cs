/*
 * Each test plays the game from the city through a script of clicks, waits and dumps, splits the
 * output on "end dump" so each dump can be checked on its own, and matches the requests the server
 * received against the view tree shown. Every test starts its own play, so nothing carries over
 * between them. The last test rewrites the ranking reply to prove that a further page is asked for
 * only while the reply says one is left.
 */
using Xunit;

/// <summary>The rankings, from the main screen's function menu.</summary>
public class RankTests
{
    private const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    /// <summary>
    /// The ranking view sits under the root's MiddleLayer, not under city like Main, so its paths
    /// are built from this prefix.
    /// </summary>
    private const string Rank = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/TopListView(Clone)";

    [Fact]
    public void TheRankButtonAsksForTheFirstPageAndListsItsRoles()
    {
        string server;
        // One dump, taken a second after the ranking button, so the first page's reply has had
        // time to fill the list.
        string output = Game.PlayFromCity("click " + Main + "/TopRight/vertical/btn_gongneng/function/grid/btn_paihang\nwait 1\ndump", out server);
        Assert.Contains("recv 20_1 000101", server);
        Assert.Contains("TopListView(Clone)/role/right/container/oncenter/0000/name | [u]青云子[-]", output);
        Assert.Contains("TopListView(Clone)/role/right/container/oncenter/0001/zhanli | 52", output);
        // The role's own place comes from the same reply as the list rows.
        Assert.Contains("TopListView(Clone)/role/right/self/numvalue | 5", output);
    }

    [Fact]
    public void TheOpenServerPetRankingsLookListsItsPetsAndShowsTheChosenOne()
    {
        const string Acts = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/TopListActivitiesView(Clone)", Pet = Rank + "/pet";
        string server;
        // The open-server activities tab 20021 is chosen before its look, so the rankings opened
        // are that tab's pet rankings; the second row is then tapped and shown before the second
        // dump.
        string output = Game.PlayFromCity("click " + Main + "/TopRight/horizontal/btn_kfhd\nwait 1\nclick " + Acts + "/function/grid/20021\n"
            + "click " + Acts + "/activities/look\nwait 1\ndump\nclick " + Pet + "/right/list/container/oncenter/0001\nclick " + Pet + "/left/btn_show\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 20_1 001501", server);
        Assert.Contains(Pet + "/right/list/container/oncenter/0001/petName | [FFFFFF]小伞[-]", dumps[0]);
        // The role itself has no pet in this ranking, so its place reads as the out-of-rank word,
        // not a number.
        Assert.Contains(Pet + "/right/self/numvalue | " + Game.Word("TopListVIew.OutRank"), dumps[0]);
        // the first is chosen at once: its stars, its talent and embedded goods; a tap on the second shows its own, and its properties
        Assert.Contains(Pet + "/left/top/stars/3", dumps[0]);
        Assert.Contains(Pet + "/left/zhuanbei/1/icon | UISprite(12101)", dumps[0]);
        Assert.Contains(Pet + "/left/zhuanbei/2/Label | 未装备", dumps[0]);
        Assert.Contains(Pet + "/left/top/name | [FFFFFF]小伞[-]", dumps[1]);
        Assert.DoesNotContain(Pet + "/left/top/stars/3", dumps[1]);
        Assert.Contains(Pet + "/property/content/txt1 | 混元伞法宝", dumps[1]);
    }

    [Fact]
    public void TheOpenServerFightRankingsLookOpensItAndARankedRolesNameShowsItsInfo()
    {
        const string Acts = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/TopListActivitiesView(Clone)", Role = Rank + "/role/right";
        const string Other = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/RoleView(Clone)";
        string server;
        // Four dumps: the activities, the ranking opened by its look, the ranked role's info from
        // the first row's name, and the flower view from that info's flower button.
        string output = Game.PlayFromCity("click " + Main + "/TopRight/horizontal/btn_kfhd\nwait 1\ndump\nclick " + Acts + "/activities/look\nwait 1\ndump\n"
            + "click " + Role + "/container/oncenter/0000/name\nwait 1\ndump\nclick " + Other + "/Property/right/btn_flower\nwait 1\ndump", out server);
        string[] dumps = output.Split("end dump");
        // the first activity is the fight ranking's: its look asks for that ranking and shows it
        Assert.Contains(Acts + "/activities/title | " + Game.Word("TopListActivitiesView_500"), dumps[0]);
        Assert.Contains("recv 20_1 000201", server);
        Assert.Contains(Role + "/fenlei/zhanli | " + Game.Word("RoleRankView_100"), dumps[1]);
        Assert.Contains(Role + "/container/oncenter/0000/zhanli | 98000", dumps[1]);
        // The 3_3 info request and the 52_4 flower request below carry the same role id, so the
        // flower view opens on the role whose info is shown.
        Assert.Contains("recv 3_3 00000000000080e9", server);
        Assert.Contains(Other + "/EquipList(Clone)/Background/rname | Lv.60 青云子", dumps[2]);
        Assert.Contains(Other + "/EquipList(Clone)/Background/zl | 98000", dumps[2]);
        // the role's own page, which the view's prefab shares, stays hidden
        Assert.DoesNotContain(Other + "/pro/right/name", dumps[2]);
        // his flowers asked by its 送花 (52_4) open the flower view on him
        Assert.Contains("recv 52_4 00000000000080e9", server);
        Assert.Contains("FlowerView(Clone)/left/name | 青云子", dumps[3]);
        Assert.Contains("FlowerView(Clone)/left/num | 2400", dumps[3]);
    }

    [Fact]
    public void TheOpenServerRankingsTabWithFewerRewardsShowsOnlyItsOwn()
    {
        const string Acts = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/TopListActivitiesView(Clone)", Row = Acts + "/activities/items/grid/0/";
        string server;
        // The first dump is the first tab; clicking tab 20001 changes the reward rows in place,
        // and the second dump shows them.
        string output = Game.PlayFromCity("click " + Main + "/TopRight/horizontal/btn_kfhd\nwait 1\ndump\nclick " + Acts + "/function/grid/20001\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        // the first tab's first rank gives two goods; the next tab's only one, and its row shows no other
        Assert.Contains(Row + "item1/icon | UISprite(30001)", dumps[0]);
        Assert.Contains(Row + "item0/num | 8", dumps[1]);
        Assert.DoesNotContain(Row + "item1", dumps[1]);
    }

    [Fact]
    public void AFurtherPageIsAskedForOnlyWhileOneIsLeftAndItsRolesFollowTheFirst()
    {
        const string List = Rank + "/role/right/container/oncenter";
        // The rank string is one extra row; the second page's handler below adds it after a count
        // of 1.
        string first = Game.ShippedLine("on 20_1/0001 send 20_1 "), rank = " u16:1 u64:20003 str:\"玄机子\" u8:2 u8:48 u8:0 u32:52000 str:\"\" u16:1 u32:48 u16:0 u16:0 u16:5";
        string server;
        // The first reply is rewritten to say page 1 of 2 (u8:2 u8:1), which puts the "z" load
        // item at the list's end; the added handler answers page 2 of 2 (u8:2 u8:2) with the extra
        // row.
        string output = Game.PlayFromCity("click " + Main + "/TopRight/vertical/btn_gongneng/function/grid/btn_paihang\nwait 1\ndump\nclick " + List + "/z\nwait 1\ndump", out server,
            first.Replace("on 20_1/0001 send 20_1 u16:0 u16:1 u8:1 u8:1", "on 20_1/000101 send 20_1 u16:0 u16:1 u8:2 u8:1") + "\non 20_1/000102 send 20_1 u16:0 u16:1 u8:2 u8:2 u16:1" + rank,
            "on 20_1/0001 send ");
        string[] dumps = output.Split("end dump");
        Assert.Contains(List + "/z | UIWidgetContainer", dumps[0]);
        Assert.Contains("recv 20_1 000102", server);
        Assert.Contains(List + "/0000/name | [u]青云子[-]", dumps[1]);
        // The new row takes index 0002, after the first page's two rows, rather than replacing
        // them.
        Assert.Contains(List + "/0002/name | [u]玄机子[-]", dumps[1]);
        // With page 2 of 2 reached, no page is left, so the load item is gone.
        Assert.DoesNotContain(List + "/z |", dumps[1]);
    }
}
