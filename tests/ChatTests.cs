/*
 * Each test plays a script of clicks, presses, key inputs, waits and dumps from the city, then
 * checks two things: the packets the server received, as "recv" lines in hex, and the view lines
 * each dump printed. Splitting the output on "end dump" gives one piece per dump, in script order.
 * Hex builds the hex the chat packets carry, and the refusal test passes Game.PlayInstead its own
 * 10_1 answer to send back.
 */
using System;
using System.Text;
using Xunit;

/// <summary>Chat from the main screen's chat button.</summary>
public class ChatTests
{
    private const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    private const string Chat = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/ChatView(Clone)";
    private const string Small = Main + "/Left/MainChat/ChatSmallView(Clone)";
    /// <summary>
    /// Opens the chat, types a greeting along with a word the filter masks, sends it and dumps; the
    /// tests append their own steps after it.
    /// </summary>
    private const string Send = "click " + Main + "/Left/btn_liaotian\nwait 0.5\ninput " + Chat + "/bottom/inp_msg 大家好 外挂\nclick " + Chat + "/bottom/btn_send\nwait 0.5\ndump";

    /// <summary>
    /// Returns a two-byte length as four hex digits, then the UTF-8 bytes in lowercase hex; for
    /// "你好" that is 6 bytes, so "0006" followed by twelve digits.
    /// </summary>
    private static string Hex(string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        return bytes.Length.ToString("x4") + Convert.ToHexString(bytes).ToLowerInvariant();
    }

    [Fact]
    public void AMessageSentOnTheWorldChannelIsFilteredAndShowsWithTheOthersInBothChatViews()
    {
        string server;
        string output = Game.PlayFromCity(Send + "\nclick " + Chat + "/btn_close\nwait 0.3\ndump\nclick " + Small + "/background2\nwait 0.5\ndump", out server);
        // Carriage returns are removed so the expected multi-line content, joined with "\n",
        // matches.
        string[] dumps = output.Replace("\r", "").Split("end dump");
        // Channel 01 with a zero id goes out already filtered: the masked word is sent as **.
        Assert.Contains("recv 10_1 01" + "0000000000000000" + Hex("大家好 **"), server);
        Assert.Contains(Chat + "/msg/content | [世界][李逍遥]: 有人一起打副本吗\n[世界][赵灵儿]: 我来\n[世界][云中君]: 大家好 **\n[世界][李逍遥]: 走，去副本", dumps[0]);
        // Nothing follows the separator on this line, so the input box was emptied after sending.
        Assert.Contains(Chat + "/bottom/inp_msg | \n", dumps[0]);
        Assert.Contains(Small + "/TXT/zy/content | [世界][云中君]: 大家好 **", dumps[1]);
        Assert.Contains(Small + "/TXT/zy(Clone)/content | [世界][李逍遥]: 走，去副本", dumps[1]);
        Assert.DoesNotContain(Chat, dumps[1]);
        Assert.Contains(Chat + "/msg/content | [世界][李逍遥]: 有人一起打副本吗", dumps[2]);
    }

    [Fact]
    public void TheMainScreensVoiceButtonCountsDownAndTheServersRefusalShowsItsErrorText()
    {
        string server;
        // The second string is the 10_1 answer the server sends back here, a refusal.
        string output = Game.PlayInstead("on 10_1 send 10_1 |on 10_1/", "on 10_1 send 10_1 u16:9001 u8:10", "press " + Main + "/Left/btn_sound\nwait 1.2\ndump\n" + Send
            + "\nclick " + Chat + "/tabs/7\nwait 0.5\ninput " + Chat + "/private/right/bottom/inp_msg 你好\nclick " + Chat + "/private/right/bottom/btn_send\nwait 0.5\ndump", out server);
        Assert.Contains(Main + "/soundBegin/label | 正在录音，还剩1", output);
        Assert.Contains("viewtree/Message/message | 发言过于频繁，请稍后再试", output);
        // Refused, the text stays to be sent again, not shown as sent.
        Assert.Contains(Chat + "/bottom/inp_msg | 大家好 外挂", output);
        Assert.DoesNotContain("[世界][云中君]", output);
        Assert.DoesNotContain(Chat + "/private/right/TXT/right/content | 你好", output);
    }

    [Fact]
    public void AGuildMembersPrivateChatOpensOnThatMemberAmongTheStrangers()
    {
        string server, guild = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/GuildView(Clone)/";
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_zongpai\nwait 1\nclick " + guild + "members/grid/item(Clone)\nwait 0.5\nclick "
            + guild + "rule/content/grid/btn_siliao\nwait 1.5\ndump", out server, "on 1_2 send 31_16 u32:21001 str:\"青云门\"");
        // The selected member's id, 21101, is 0x526d.
        Assert.Contains("recv 10_10 000000000000526d", server);
        Assert.Contains(Chat + "/private/left/ScrollView/Grid/21101/select", output);
        Assert.Contains(Chat + "/private/right/name | [03cc04]VIP3[-] [FFFFFF]碧瑶[-]", output);
    }

    [Fact]
    public void ThePrivatePagesSendAndEmoticonsUseItsOwnInput()
    {
        string server, page = Chat + "/private/right/bottom/";
        string output = Game.PlayFromCity("click " + Main + "/Left/btn_liaotian\nwait 0.5\nclick " + Chat + "/tabs/7\nwait 0.5\ninput " + page + "inp_msg 你好\nclick "
            + page + "btn_send\nwait 0.5\nclick " + page + "btn_biaoqing\nclick " + Chat + "/emotion/1\ndump", out server);
        // The private channel 07 carries the target's id, 0x4e21 (20001), ahead of the text.
        Assert.Contains("recv 10_1 07" + "0000000000004e21" + Hex("你好"), server);
        // Tapping the first emoticon writes #1 into the private page's input.
        Assert.Contains(page + "inp_msg | #1\n", output.Replace("\r", ""));
        // the private page's own bar and lines only: none of the channels'
        Assert.DoesNotContain(Chat + "/bottom/", output);
        Assert.DoesNotContain(Chat + "/msg/", output);
    }
}
