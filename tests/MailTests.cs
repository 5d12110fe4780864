/*
 * Opens the mail box from the function menu, reads mail 1 and takes its attachments. It then
 * checks the requests logged and the views dumped. The second test adds a rule that answers the
 * take with an error.
 */
using System;
using Xunit;

/// <summary>The mail box from the main screen's function menu.</summary>
public class MailTests
{
    private const string Mail = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/MailView(Clone)";
    /// <summary>
    /// Shared prefix: it opens the box, selects mail 1 and takes its attachments, so every test
    /// starts after a take.
    /// </summary>
    private const string Open = "click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/TopRight/vertical/btn_gongneng/function/grid/btn_youjian\nwait 0.5\n"
        + "click " + Mail + "/list/grid/1\nwait 0.1\nclick " + Mail + "/detail/btn_take\nwait 0.3\n";

    [Fact]
    public void MailsListReadTakeTheirAttachmentsAndDelete()
    {
        string server;
        string output = Game.PlayFromCity(Open + "dump\nclick " + Mail + "/list/grid/2\nwait 0.1\nclick " + Mail + "/detail/btn_delete\nwait 0.3\ndump", out server);
        Assert.Contains("recv 12_1", server);
        Assert.Contains("recv 12_2 00000001", server);
        Assert.Contains("recv 12_4 00000001", server);
        Assert.Contains("recv 12_3 000100000002", server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(Mail + "/detail/content | 欢迎来到仙界，请收下礼物。", dumps[0]);
        Assert.Contains(Mail + "/detail/attach/0 | 强化石×5", dumps[0]);
        Assert.Contains(Mail + "/list/grid/2/title | 维护公告", dumps[0]);
        // After the take, both the detail's take button and the list's attach mark are gone from
        // dump 0.
        Assert.DoesNotContain(Mail + "/detail/btn_take", dumps[0]);
        Assert.DoesNotContain(Mail + "/list/grid/1/attach", dumps[0]);
        // Once deleted, mail 2 leaves the list in dump 1.
        Assert.DoesNotContain(Mail + "/list/grid/2", dumps[1]);
    }

    [Fact]
    public void TakingAttachmentsIntoAFullBagShowsTheServersError()
    {
        string server;
        // The rule answers 12_4 with an error code and a number, and the client shows that error's
        // text.
        string output = Game.PlayFromCity(Open + "dump", out server, "on 12_4 send 12_4 u16:28001 u32:1");
        Assert.Contains("viewtree/Message/message | 背包已满，请先整理背包", output);
    }
}
