/*
 * Plays flower exchanges from the city: a received flower is answered from the bag, and a missing
 * flower asks for VIP. Flowers are sent with or without typed words, and the chat, the log tabs
 * and the ranks each ask the server for their own data. The shared Answer prefix opens the
 * received-flower alert, dumps, then picks a flower slot and confirms. Some tests add a scenario
 * line that answers 4_3 with a 5_1 message, and some swap the slot by string replace.
 */
using Xunit;

/// <summary>A flower received, answered with one from the bag; the shop-less case; the log.</summary>
public class FlowerTests
{
    private const string City = "AppStart/uiroot(Clone)/viewtree/city/MiddleLayer/";
    private const string Flower = City + "FlowerView(Clone)/";
    /// <summary>
    /// Answer's two dumps become dumps[0] (the alert) and dumps[1] (after sending). A test that
    /// appends more commands finds its own dumps from dumps[2] on.
    /// </summary>
    private const string Answer = "click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/Bottom/flowerTips\nwait 0.5\ndump\n"
        + "click " + City + "FlowerReceiveAlert(Clone)/btn_flower\nwait 0.5\nclick " + Flower + "bottom/1/btn_ok\nwait 0.5\ndump\n";

    [Fact]
    public void AFlowerReceivedIsAnsweredWithOneFromTheBagAndFalls()
    {
        string server;
        // The extra scenario line makes the GameServer answer a 4_3 request with this 5_1 message,
        // each field written as type:value.
        string output = Game.PlayFromCity(Answer, out server, "on 4_3 send 5_1 u8:1 u16:1 u32:25001 u32:100060 u8:0 u16:5 u32:0 u16:0");
        string[] dumps = output.Split("end dump");
        Assert.Contains("FlowerReceiveAlert(Clone)/content | 12-0605:46赠送了你[b258f7]九十九朵玫瑰[-]×1，你的魅力增加了[03cc04]10[-]，快去感谢她吧！", dumps[0]);
        Assert.Contains("recv 52_4 0000000000004e22", server);
        // Going by the body layout noted in a later test, this is the receiver's 8-byte id, the
        // from-the-bag byte 01, type 01 and a 16-bit word length of 0000, as no words were typed.
        Assert.Contains("recv 52_3 0000000000004e2201010000", server);
        Assert.Contains(Flower + "left/num | 1314", dumps[1]);
        Assert.Contains(Flower + "history/1/num | [03cc04]红玫瑰[-] X3", dumps[1]);
        Assert.Contains("viewtree/Message/message | 赠送成功", dumps[1]);
        // The remaining count is FlowerView_700's word followed by the number in a colour tag:
        // green 4 here, red 0 in the ninety-nine-roses test.
        Assert.Contains(Flower + "bottom/1/txt/left | " + Game.Word("FlowerView_700") + "[03cc04]4[-]", dumps[1]);
        Assert.Contains("TopUILabyer/FlowerDropView(Clone)", dumps[1]);
    }

    [Fact]
    public void TheReceivedFlowersChatButtonOpensTheSendersPrivateChat()
    {
        string server;
        string page = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/ChatView(Clone)/private/right/";
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/Bottom/flowerTips\nwait 0.5\nclick " + City + "FlowerReceiveAlert(Clone)/btn_chat\nwait 0.5\n"
            + "input " + page + "bottom/inp_msg 谢谢\nclick " + page + "bottom/btn_send\nwait 0.3\ndump", out server);
        Assert.Contains("recv 10_10 0000000000004e22", server);
        Assert.Contains(page + "name | [03cc04]VIP0[-] [FFFFFF]赵灵儿[-]", output);
        Assert.Contains(page + "TXT/right/content | 谢谢", output);
    }

    [Fact]
    public void WithoutTheFlowerBelowVip4ItAsksForVipAndTheLogListsTheFlowers()
    {
        string server;
        // Without the extra 5_1 line the bag lacks the chosen flower. So the second dump is a
        // confirm asking to buy it, and the third dump comes after the log is opened.
        string output = Game.PlayFromCity(Answer + "click " + Flower + "left/btn_my_flower\nwait 0.5\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | 背包中没有该鲜花，需花费9元宝购买，VIP4开放", dumps[1]);
        // Nothing is sent to the server while the purchase confirm is showing.
        Assert.DoesNotContain("recv 52_3", server);
        Assert.Contains("recv 52_11 0101", server);
        Assert.Contains(City + "FlowerLogView(Clone)/top/my_num | 520", dumps[2]);
        Assert.Contains(City + "FlowerLogView(Clone)/list/grid/0(Clone)/num | 赠送[03cc04]红玫瑰[-] X 9", dumps[2]);
    }

    [Fact]
    public void NinetyNineRosesAreSentWithTheWordsTyped()
    {
        string server;
        // Replacing the slot path picks the second flower slot instead of the first. The expected
        // length field is 000c: 百年好合 is four characters of three UTF-8 bytes each, 12 bytes.
        string output = Game.PlayFromCity(Answer.Replace("bottom/1/btn_ok", "bottom/2/btn_ok") + "input " + Flower + "alert/inp_msg 百年好合\nclick " + Flower + "alert/btn_send\nwait 0.5\ndump",
            out server, "on 4_3 send 5_1 u8:1 u16:1 u32:25002 u32:100061 u8:0 u16:1 u32:0 u16:0");
        // The words typed (alert/inp_msg's label) go with the flower from the bag (52_3: id, from the bag, type 2, words).
        Assert.Contains("recv 52_3 0000000000004e22" + "0102" + "000c" + System.Convert.ToHexString(System.Text.Encoding.UTF8.GetBytes("百年好合")).ToLowerInvariant(), server);
        Assert.Contains(Flower + "bottom/2/txt/left | " + Game.Word("FlowerView_700") + "[db0d0d]0[-]", output);
        Assert.DoesNotContain("Exception", output);
    }
    [Fact]
    public void NinetyNineRosesSentWithNoWordsTypedGoWithoutTheHint()
    {
        string server;
        // No input command runs before the send, so the word length in 52_3 is 0000.
        Game.PlayFromCity(Answer.Replace("bottom/1/btn_ok", "bottom/2/btn_ok") + "click " + Flower + "alert/btn_send\nwait 0.5",
            out server, "on 4_3 send 5_1 u8:1 u16:1 u32:25002 u32:100061 u8:0 u16:1 u32:0 u16:0");
        // The alert's hint (FlowerView_100) shows in the empty field; the flower goes with no words.
        Assert.Contains("recv 52_3 0000000000004e22" + "0102" + "0000", server);
    }
    [Fact]
    public void EachPlayerEachLogTabAndEachRankIsAnsweredForItself()
    {
        string server, chat = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/ChatView(Clone)/", ranks = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/TopListView(Clone)/role/right/";
        // Each step opens another source of data: the chat's private tab 7, its flower button, and
        // the flower rank, with a dump. Then the rank view is closed and the log's third tab and
        // the weekly rank are opened, with a final dump.
        string output = Game.PlayFromCity("click AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/Left/btn_liaotian\nwait 0.5\nclick " + chat + "tabs/7\nwait 0.5\n"
            + "click " + chat + "private/right/btn_flower\nwait 1\nclick " + Flower + "left/rank\nwait 1\ndump\nclick AppStart/uiroot(Clone)/viewtree/MiddleLayer/TopListView(Clone)/btn_close\nclick " + Flower + "left/btn_my_flower\nwait 1\n"
            + "click " + City + "FlowerLogView(Clone)/tab/3\nwait 1\nclick " + City + "FlowerLogView(Clone)/top/rank_week\nwait 1\ndump", out server);
        string[] dumps = output.Split("end dump");
        // 李逍遥's own flowers (52_4 for 4e21), then the flower rank (20_1 type 5) with them
        Assert.Contains(Flower + "left/name | 李逍遥", dumps[0]);
        Assert.Contains(Flower + "left/num | 999", dumps[0]);
        Assert.Contains("recv 20_1 000501", server);
        Assert.Contains(ranks + "container/oncenter/0000/zhanli | 1314", dumps[0]);
        Assert.Contains(ranks + "self/numvalue | 3", dumps[0]);
        // the log's third tab its own list (52_11 type 3), the week's rank its own (20_1 type 0x51)
        Assert.Contains(City + "FlowerLogView(Clone)/list/grid/0(Clone)/name | [FED600][u]拜月[-]", dumps[1]);
        // The third tab shows a list of its own, so a name from the other list is absent.
        Assert.DoesNotContain("[u]赵灵儿", dumps[1]);
        Assert.Contains(ranks + "container/oncenter/0001/name | [u]林月如[-]", dumps[1]);
        Assert.Contains(ranks + "fenlei/zhanli | 周鲜花", dumps[1]);
    }
}
