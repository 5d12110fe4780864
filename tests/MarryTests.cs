/*
 * Plays scripted sessions from the city and checks both the UI dumps in the output and the
 * requests the server logged as "recv". The tests answer a proposal from the main view's tip, make
 * a wedding wish, answer a partner's divorce in a confirmation, meet a server's refusal of a wish
 * and invite guests from the wedding button. Main and Middle prefix the click paths, and Wish is a
 * script fragment that two tests share. The extra string arguments are server rules of the form
 * "on request send reply".
 */
using Xunit;

/// <summary>A proposal answered from the main screen's tip; a wedding's wishes from its button.</summary>
public class MarryTests
{
    private const string Main = "AppStart/uiroot(Clone)/viewtree/city/BaseLayer/MainView(Clone)/";
    private const string Middle = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/";
    /// <summary>
    /// Opens the wedding from the main view's wedding button and presses MarryPray's send; its
    /// trailing wait lets the next command follow directly.
    /// </summary>
    private const string Wish = "click " + Main + "TopRight/horizontal/btn_wedding\nwait 0.5\nclick " + Middle + "MarryPray(Clone)/btn_send\nwait 0.5\n";

    [Fact]
    public void TheProposalIsAcceptedAndAWishIsMadeAtTheWedding()
    {
        string server;
        // Four dumps: the proposal before it is answered, the wedding after the wish, the chat
        // after pray1's wish, and the view after pray2 and the groom's head are tapped.
        string output = Game.PlayFromCity("click " + Main + "Bottom/marryTips\nwait 0.5\ndump\nclick " + Middle + "MarryPropose(Clone)/btn_agree\nwait 0.3\n"
            + Wish + "dump\nclick " + Middle + "MarryPrayChat(Clone)/pray1/btn_ok\nwait 0.5\ndump\nclick " + Middle + "MarryPrayChat(Clone)/pray2/btn_ok\n"
            + "click " + Middle + "MarryPray(Clone)/head1\nwait 1\ndump", out server);
        // Each dump ends with "end dump", so dumps[i] is the i-th dump's text.
        string[] dumps = output.Split("end dump");
        Assert.Contains("MarryPropose(Clone)/desc | [a500ce][1094df]李逍遥[-]向你求婚，你愿意吗？", dumps[0]);
        // Agreeing sends a 61_3 that starts 01 and ends 01; the divorce answer and the refusal in
        // the other tests change these bytes.
        Assert.Contains("recv 61_3 01" + "0000000000004e21" + "01", server);
        Assert.Contains("MarryPray(Clone)/desc | 第8对新人的婚礼", dumps[1]);
        Assert.Contains("MarryPrayChat(Clone)/chatList/grid/1/desc | 送上祝福：[1094df]白头偕老", dumps[1]);
        Assert.Contains("MarryPrayChat(Clone)/pray1/price | 20元宝", dumps[1]);
        Assert.Contains("MarryPrayChat(Clone)/pray2/item/icon | UISprite(610232)", dumps[1]);
        Assert.Contains("recv 61_10 02", server);
        Assert.Contains("CommonNewItemsAlertView(Clone)/grid/1/item_name_1 | 喜糖礼盒", dumps[2]);
        Assert.Contains("MarryPrayChat(Clone)/chatList/grid/0/name | [1094df]云中君", dumps[2]);
        // its 20 diamonds paid
        Assert.Contains("MainView(Clone)/TopLeft/money/lingshi/value | 658", dumps[2]);
        Assert.DoesNotContain("MarryPropose(Clone)", dumps[2]);
        // one wish only: the other buttons are shut; the groom's head shows his info (3_3)
        Assert.DoesNotContain("recv 61_10 03", server);
        // Tapping head1 asks 3_3 for the groom, whose equipment list the fourth dump shows.
        Assert.Contains("recv 3_3 0000000000004e23", server);
        Assert.Contains("EquipList(Clone)/Background/rname | Lv.36 林月如", dumps[3]);
    }

    [Fact]
    public void ADivorceAskedByThePartnerIsAnsweredInAConfirmation()
    {
        string server;
        // The proposal accepted marries the role (61_21 names the partner); the partner then asks for a divorce.
        string output = Game.PlayFromCity("click " + Main + "Bottom/marryTips\nwait 0.5\nclick " + Middle + "MarryPropose(Clone)/btn_agree\nwait 2\nclick " + Main + "Bottom/marryTips\nwait 0.5\n" +
            "dump\nclick AppStart/uiroot(Clone)/viewtree/ConfirmView(Clone)/tanchuang1/btn_cancel\nwait 0.3", out server, "on 61_3/010000000000004e2101 send 61_4 u8:2 u64:20001 str:\"李逍遥\"");
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | [1094df]李逍遥[-]向你提出离婚，是否同意？", output);
        Assert.DoesNotContain("MarryPropose(Clone)", output);
        // Cancel answers with a 61_3 that starts 02 and ends 00.
        Assert.Contains("recv 61_3 02" + "0000000000004e21" + "00", server);
    }

    [Fact]
    public void AWishRefusedShowsTheServersError()
    {
        string server;
        // PlayInstead swaps the shipped rule for "on 61_10/01" with one that answers with an
        // error, so pray0's 61_10 01 brings the message checked below.
        string output = Game.PlayInstead("on 61_10/01", "on 61_10/01 send 61_10 u16:26001 u8:1 u16:0", Wish + "click " + Middle + "MarryPrayChat(Clone)/pray0/btn_ok\nwait 0.5\ndump", out server);
        Assert.Contains("recv 61_10 01", server);
        Assert.Contains("viewtree/Message/message | 金币不足", output);
    }

    [Fact]
    public void TheGroomsWeddingButtonOpensTheInvitationsAndAFriendIsInvited()
    {
        string server;
        string invite = Middle + "MarryInvite(Clone)/";
        // 李逍遥's proposal refused first: he stays unmarried to the role, so he is still a friend to invite
        string output = Game.PlayFromCity("click " + Main + "Bottom/marryTips\nwait 0.5\nclick " + Middle + "MarryPropose(Clone)/btn_refuse\nwait 0.3\n" +
            "click " + Main + "TopRight/horizontal/btn_wedding\nwait 0.7\ndump\nclick " + invite + "panel0/scroll/grid/0/btn_ok\nwait 0.5\ndump\n" +
            "click " + invite + "btn_add\nwait 0.3\ndump\nclick AppStart/uiroot(Clone)/viewtree/ConfirmView(Clone)/tanchuang1/btn_ok\nwait 0.5\ndump\n" +
            "click " + invite + "left/ckb_sq\nwait 0.3\nclick " + invite + "panel1/scroll/grid/0/btn_ok\nwait 0.5\ndump", out server,
            "on 4_3 send 61_29 u8:1 u16:1 u64:10001 u8:1 u16:35 str:\"云中君\" u64:20007 u8:2 u16:34 str:\"林青儿\" u32:600 bool:1 u32:8");
        string[] dumps = output.Split("end dump");
        Assert.Contains("recv 61_3 01" + "0000000000004e21" + "00", server);
        Assert.Contains(invite + "myInvite | 我邀请了1人，已到场0人", dumps[0]);
        Assert.Contains(invite + "panel0/scroll/grid/0/name | 李逍遥", dumps[0]);
        Assert.Contains(invite + "btn_ok/label | 婚礼未开始", dumps[0]);
        // The first friend row's invite sends 61_15 with the same id that ends the refusal's 61_3;
        // the count then goes from 1 to 2, and another friend heads the list.
        Assert.Contains("recv 61_15 0000000000004e21", server);
        Assert.Contains(invite + "myInvite | 我邀请了2人，已到场0人", dumps[1]);
        Assert.Contains(invite + "panel0/scroll/grid/0/name | 赵灵儿", dumps[1]);
        // Another invitation's price (SysPriceVo 4506) asked, then bought (61_14: the limit 11, its 10 diamonds paid).
        Assert.Contains("ConfirmView(Clone)/tanchuang1/tips | " + string.Format(Game.Word("MarryInviteView_100"), "[FED600]10" + Game.Word("MarryInviteView_200") + "[-]"), dumps[2]);
        Assert.Contains("recv 61_14", server);
        Assert.Contains(invite + "btn_add/label | " + string.Format(Game.Word("MarryInviteView_600"), 2, 11), dumps[3]);
        Assert.Contains("MainView(Clone)/TopLeft/money/lingshi/value | 668", dumps[3]);
        // one asking to come (阿奴) invited from the applications: she leaves them for the guests
        Assert.Contains("recv 61_15 0000000000004e24", server);
        Assert.Contains(invite + "panel1/scroll/grid/0/name | 拜月", dumps[4]);
    }
}
