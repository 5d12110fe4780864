/*
 * Moves the role diagonally with held arrow keys until it reaches a herb near the start, then
 * checks the gather requests and their results in the dumps and the server text.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>A herb that the map places is gathered when the role walks up to it.</summary>
public class CollectTests
{
    [Fact]
    public void WalkingUpToTheHerbGathersItOnceAndItsGoodsShow()
    {
        string server;
        // Both arrows are held 0.6 seconds and then released. The 7 second wait covers the
        // gathering before the second dump.
        string output = Game.PlayFromCity("dump\nkey LeftArrow down\nkey DownArrow down\nwait 0.6\nkey LeftArrow up\nkey DownArrow up\nwait 7\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("Map/Roles/0_34101 |", dumps[0]);
        // Assert.Single counts matches over the whole transcript, so a second 62_1 with this
        // payload breaks the once-only rule.
        Assert.Single(Regex.Matches(server, "recv 62_1 00008535"));
        Assert.Contains("recv 62_2 00008535", server);
        Assert.Contains("CommonNewItemsAlertView(Clone)/grid/1/item_name_1 | 体力丹", dumps[1]);
        Assert.DoesNotContain("Map/Roles/0_34101 |", dumps[1]);
    }

    [Fact]
    public void AGatheringThatYieldsNothingSaysSoAndShowsNoGoods()
    {
        string server;
        // The extra strings alter the 62_2 reply for this run. The four dumps fall at 5, 6, 7 and
        // 8 seconds, and the checks search the whole output, so any dump may hold the message.
        string output = Game.PlayFromCity("key LeftArrow down\nkey DownArrow down\nwait 0.6\nkey LeftArrow up\nkey DownArrow up\nwait 5\ndump\nwait 1\ndump\nwait 1\ndump\nwait 1\ndump", out server,
            "on 62_2 send 62_2 u16:0 u32:34101 u16:0", "on 62_2 send 62_2 ");
        Assert.Contains("recv 62_2 00008535", server);
        Assert.Contains("viewtree/Message/message | " + Game.Word("CollectControl_100"), output);
        Assert.DoesNotContain("CommonNewItemsAlertView(Clone)/grid/1/item_name_1", output);
    }
}
