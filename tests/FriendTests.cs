/*
 * Plays the chat view's private page from the city: talking to a friend, accepting and deleting
 * friends, searching by name, and a refused friend request. Each test joins the shared Open prefix
 * to its own clicks and compares the dumps with the GameServer log. In the log a player id such as
 * 20003 appears as the 8-byte hex 0000000000004e23, and text appears as a 16-bit UTF-8 byte count
 * followed by its bytes.
 */
using System;
using System.Text;
using Xunit;

/// <summary>Friends and the private chat, in the chat view's private page, from the main screen's chat button.</summary>
public class FriendTests
{
    private const string Chat = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/ChatView(Clone)";
    private const string Page = Chat + "/private";
    /// <summary>
    /// Clicks the main view's chat button, then tab 7 for the private page.
    /// </summary>
    private const string Open = "click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/Left/btn_liaotian\nwait 0.5\nclick " + Chat + "/tabs/7\nwait 0.3\n";

    [Fact]
    public void AFriendsWordIsAnsweredAnApplicationAcceptedAndAFriendDeleted()
    {
        string server;
        // A dump before Open catches the unread mark on the main view's chat button. The second
        // dump follows the sent message, and the third follows the add and the confirmed delete.
        string output = Game.PlayFromCity("dump\n" + Open + "input " + Page + "/right/bottom/inp_msg 你好\nclick " + Page + "/right/bottom/btn_send\nwait 0.3\ndump\n"
            + "click " + Page + "/left/btn_stranger\nwait 0.3\nclick " + Page + "/left/ScrollView/Grid/20003\nclick " + Page + "/right/btn_friend_add\nwait 0.3\n"
            + "click " + Page + "/left/btn_my_friend\nwait 0.3\nclick " + Page + "/left/ScrollView/Grid/20001\nclick " + Page + "/right/btn_friend_delete\nwait 0.3\n"
            + "click AppStart/uiroot(Clone)/viewtree/ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("MainView(Clone)/Left/btn_liaotian/hhhd", dumps[0]);
        // 10_1 carries a byte 07, the friend's id and the text. 你好 is two characters of three
        // UTF-8 bytes each, so the length is 0006.
        Assert.Contains("recv 10_1 07" + "0000000000004e21" + "0006" + Convert.ToHexString(Encoding.UTF8.GetBytes("你好")).ToLowerInvariant(), server);
        Assert.Contains(Page + "/right/name | [03cc04]VIP3[-] [FFFFFF]李逍遥[-]", dumps[1]);
        Assert.Contains(Page + "/right/TXT/left/content | 在吗？", dumps[1]);
        Assert.Contains(Page + "/right/TXT/right/content | 你好", dumps[1]);
        Assert.Contains(Page + "/left/ScrollView/Grid/20002/name", dumps[1]);
        Assert.Contains("recv 10_11", server);
        // The stranger clicked, 20003, is 0x4e23, followed by one byte 01.
        Assert.Contains("recv 7_4 0000000000004e2301", server);
        // Deleting friend 20001 (0x4e21) sends only its id.
        Assert.Contains("recv 7_7 0000000000004e21", server);
        Assert.Contains(Page + "/left/ScrollView/Grid/20003/desc | [03cc04]战力：45000[-]", dumps[2]);
        Assert.DoesNotContain(Page + "/left/ScrollView/Grid/20001", dumps[2]);
    }

    [Fact]
    public void TheIntimacysRulesShowAndANameOfOneLetterIsNotSearchedForAndAFullOneListsThePlayersFound()
    {
        string server;
        // The one-character search comes first and is dumped at once. The two-character search
        // follows, with a wait for the reply.
        string output = Game.PlayFromCity(Open + "click " + Page + "/right/btnIntimate\nwait 0.3\ninput " + Page + "/left/txt_found 酒\nclick " + Page + "/left/btn_search\ndump\n"
            + "input " + Page + "/left/txt_found 酒剑\nclick " + Page + "/left/btn_search\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("viewtree/Message/message | 请至少输入两个字", dumps[0]);
        Assert.Contains("viewtree/RulesView(Clone)/tip/tip | 好友之间互相赠送鲜花、组队打副本均可增加亲密度。", dumps[0]);
        Assert.Contains("recv 7_19 0006" + Convert.ToHexString(Encoding.UTF8.GetBytes("酒剑")).ToLowerInvariant(), server);
        // A one-character search would carry length 0003, as 酒 is three UTF-8 bytes. Its absence
        // shows the view refused the search before sending anything.
        Assert.DoesNotContain("recv 7_19 0003", server);
        Assert.Contains(Page + "/left/ScrollView/Grid/20005/name | [1094df]VIP5[-] [FFFFFF]酒剑仙[-]", dumps[1]);
        Assert.Contains(Page + "/left/ScrollView/Grid/20008/name | [03cc04]VIP0[-] [FFFFFF]酒剑客[-]", dumps[1]);
        Assert.Contains(Page + "/left/ScrollView/Grid/20008/desc | 陌生人", dumps[1]);
        Assert.DoesNotContain(Page + "/left/ScrollView/Grid/20001", dumps[1]);
    }

    [Fact]
    public void AskingAStrangerWithTheFriendsFullShowsTheServersError()
    {
        string server;
        // The extra line answers the 7_2 request with a 7_13 message carrying a u16 and the id
        // 20005. The view shows that reply's words.
        string output = Game.PlayFromCity(Open + "click " + Page + "/left/btn_stranger\nwait 0.3\nclick " + Page + "/left/ScrollView/Grid/20005\nclick " + Page + "/right/btn_friend_add\nwait 0.3\ndump",
            out server, "on 7_2 send 7_13 u16:24001 u64:20005");
        // 20005 is 0x4e25, the stranger clicked in the list.
        Assert.Contains("recv 7_2 0000000000004e25", server);
        Assert.Contains("viewtree/Message/message | 好友数量已达上限", output);
    }
}
