using Xunit;

/// <summary>J13 alchemy: from the city's alchemy button, the worn equipment strengthened, and one that the alchemy refuses.</summary>
public class AlchemyTests
{
    const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)";
    const string View = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/Alchemy(Clone)";

    [Fact]
    public void ThePlayerStrengthensTheWornSwordAndCannotStrengthenAFashion()
    {
        string server;
        string output = Game.PlayFromCity("click " + Main + "/BottomRight/btn_lianbaolu\nwait 1\ndump\n"
            + "click " + View + "/EquipmentIntensify/right/btn_cer\nwait 0.5\n"
            + "click " + View + "/EquipmentIntensify/EquipList(Clone)/Background/left/item8\nwait 0.3\ndump", out server);
        string[] dumps = output.Split("end dump");
        Assert.Contains(View + "/EquipmentIntensify/right/levelAndName | [1094df]青锋剑[-] [FED600]+3[-]", dumps[0]);
        Assert.Contains(View + "/EquipmentIntensify/right/material1_count | 10/4", dumps[0]);
        Assert.Contains("recv 14_1 0000271b01", server);
        Assert.Contains(View + "/EquipmentIntensify/right/levelAndName | [1094df]青锋剑[-] [FED600]+4[-]", dumps[1]);
        Assert.Contains("viewtree/Message/message | " + Game.Word("EquipList_700"), dumps[1]);
    }
}
