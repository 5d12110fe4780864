using System;
using System.Text;
using Xunit;

/// <summary>J9: chat from the main screen's chat button.</summary>
public class ChatTests
{
    private const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    private const string Chat = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/ChatView(Clone)";
    private const string Send = "click " + Main + "/Left/btn_liaotian\nwait 0.5\ninput " + Chat + "/bottom/inp_msg 大家好 外挂\nclick " + Chat + "/bottom/btn_send\nwait 0.5\ndump";

    private static string Hex(string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        return bytes.Length.ToString("x4") + Convert.ToHexString(bytes).ToLowerInvariant();
    }

    [Fact]
    public void AMessageSentOnTheWorldChannelIsFilteredAndShowsWithTheOthers()
    {
        string server;
        string output = Game.PlayFromCity(Send, out server);
        Assert.Contains("recv 10_1 01" + "0000000000000000" + Hex("大家好 **"), server);
        Assert.Contains(Chat + "/msg/content | [世界][李逍遥]: 有人一起打副本吗\n[世界][赵灵儿]: 我来\n[世界][云中君]: 大家好", output.Replace("\r", ""));
        Assert.Contains(Chat + "/bottom/inp_msg | \n", output.Replace("\r", ""));
    }

    [Fact]
    public void TheMainScreensVoiceButtonCountsDownAndTheServersRefusalShowsItsErrorText()
    {
        string server;
        string output = Game.PlayFromCity("press " + Main + "/Left/btn_sound\nwait 1.2\ndump\n" + Send, out server, "on 10_1 send 10_1 u16:9001 u8:10");
        Assert.Contains(Main + "/soundBegin/label | 正在录音，还剩1", output);
        Assert.Contains("viewtree/Message/message | 发言过于频繁，请稍后再试", output);
    }
}
