using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Walking by keys, taps and tasks, NPC dialogs, map change, and the action table that the role's clips follow.</summary>
public class MapTests
{
    private const string Role = "Map/Roles/100_10001 |";

    private const string Task = "city/BaseLayer/MainView(Clone)/Left/task/taskMain";
    private const string Dialog = "MiddleLayer/NpcDialogView(Clone)";
    private const string V = "AppStart/uiroot(Clone)/viewtree/";

    [Fact]
    public void KeysAndATapWalkTheRoleAndTasksLeadToTheirNpcsOnThisMapAndTheNext()
    {
        string server;
        string output = Game.PlayFromCity("key RightArrow down\nwait 0.5\nkey RightArrow up\nwait 0.2\ndump\ntouch 640 560\nwait 1.5\ndump\n"
            + "click " + V + Task + "/btn_renwu\nwait 2\ndump\nclick " + V + Dialog + "/btn_task\nwait 0.5\ndump\n"
            + "click " + V + Task + "/btn_renwu\nwait 3\nclick " + V + Dialog + "/btn_task\nwait 5.5\ndump\nclick " + V + Dialog + "/btn_task\nwait 1\n"
            + "key LeftArrow down\nkey DownArrow down\nwait 3.5\nkey LeftArrow up\nkey DownArrow up\nwait 3\nclick " + V + "city/BaseLayer/MainView(Clone)/Left/btn_liaotian\nwait 1\ndump", out server);
        string[] dumps = output.Split("end dump");
        Vector3[] at = Positions(output);
        Assert.True(at[0].x > 5.5f && at[0].z == 5f, "after the key: " + at[0]);
        Assert.True(at[1].z > 6f, "after the tap: " + at[1]);
        Assert.Contains("recv 4_6 0001", server);
        // The task's click walks the role to the elder (5001, at 8 8), whose dialog offers the task.
        Assert.True(Vector3.Distance(at[2], new Vector3(8f, 0f, 8f)) < 1.3f, "at the NPC: " + at[2]);
        Assert.Contains(Dialog + "/name | 长老", dumps[2]);
        Assert.Contains(Dialog + "/btn_task/label | " + Game.Word("NpcDialogView_100"), dumps[2]);
        Assert.Contains("recv 30_3 00001389", server);
        Assert.Contains(Task + "/tips | " + string.Format(Game.Word("TaskUtil_2"), "拜见长老"), dumps[3]);
        // Handed in to the smith, the next task, on map 5001, leads on by itself: through the transfer point to its NPC.
        Assert.Contains("recv 30_4 0000138900", server);
        Assert.Contains("recv 4_1 00001389", server);
        Assert.Contains("Map/Roles/200_5003 |", dumps[4]);
        Assert.Contains(Dialog + "/name | 樵夫", dumps[4]);
        // The woodcutter's own task accepted; the way back (5002, at 2 2) enters the city again, whose login pushes (chat) come once.
        Assert.Contains("recv 30_3 0000138b", server);
        Assert.Contains(Task + "/tips | " + string.Format(Game.Word("TaskUtil_2"), "城外樵夫"), dumps[5]);
        Assert.Contains("recv 4_1 00002710", server);
        Assert.Contains("Map/Roles/200_5001 |", dumps[5]);
        Assert.Single(Regex.Matches(dumps[5], "有人一起打副本吗"));
    }

    [Fact]
    public void ATaskAboveTheRolesLevelShowsTheLevelUpPanel()
    {
        string server;
        string output = Game.PlayFromCity("click " + V + Task + "/btn_renwu\nwait 0.5\ndump", out server, "on 30_1 send 30_2 u16:1 u32:5004 u8:1 bool:0 u16:0 u8:0");
        Assert.Contains(Task + "/tips | " + Game.Word("TaskNavigator_200"), output);
        Assert.Contains("NeedLevelUpPanel(Clone)/msg | [ff0000]40" + Game.Word("NeedLevelUpPanel_100"), output);
        Assert.Contains("MiddleLayer/NeedLevelUpPanel(Clone)/main/grid/item(Clone)/name | 历练", output);
        Assert.DoesNotContain("recv 4_6", server);
    }

    [Fact]
    public void EnteringAFightMapLeavesOnlyItsBattleViewsRolesAndLabels()
    {
        string server;
        string output = Game.PlayFromCity(PvpTests.ZiFu + "click " + V + "city/MiddleLayer/ZiFuView(Clone)/right/btn_rob\nwait 0.5\nclick " + V +
            "city/MiddleLayer/ZiFuAttackView(Clone)/window/1/bottom/btn_fight\nwait 0.2\nclick " + V + "TopUILabyer/LingBaoGroupPanel(Clone)/btn_ok\nwait 1.5\ndump", out server);
        Assert.Contains("recv 60_10", server);
        Assert.Contains(V + "battle/BaseLayer/BattleView(Clone)", output);
        // On zifu's map the views that led there close (the trumps' group) or, the city's, hide; the cheer, which the map has not, stays hidden.
        Assert.DoesNotContain("LingBaoGroupPanel(Clone)", output);
        Assert.DoesNotContain(V + "city/MiddleLayer/ZiFu", output);
        Assert.DoesNotContain("BattleView(Clone)/guwu/btn_guwu", output);
        // The city's other player and herb, and the herb's name, stay behind.
        Assert.DoesNotContain("Map/Roles/100_20001", output);
        Assert.DoesNotContain("Map/Roles/0_34101", output);
        Assert.DoesNotContain("HudView/Npc_灵草", output);
    }

    [Fact]
    public void TheShippedActionTableTakesTheRoleFromIdleToRunAndBack()
    {
        lock (Game.InProcess)
        {
            Game.NewScene();
            ActionMgr.initActData(File.ReadAllBytes(Path.Combine(Game.Root, "Assets", "StreamingAssets", ActionMgr.DATA_URL)));
            GameObject model = new GameObject("model");
            model.AddComponent<Animation>();
            ActionMgr mgr = model.AddComponent<ActionMgr>();
            Assert.False(mgr.InitAnimation("no such model"));
            Assert.True(mgr.InitAnimation("101"));
            Host.Frame();
            mgr.SetState(ActionState.RUN);
            Assert.Equal("run", mgr.CurClipName);
            Assert.Equal(ActionState.RUN, mgr.State);
            mgr.SetState(ActionState.IDLE);
            Assert.Equal(ActionState.NAME_IDLE, mgr.CurClipName);
        }
    }

    /// <summary>The role's position in each dump.</summary>
    private static Vector3[] Positions(string output)
    {
        MatchCollection found = Regex.Matches(output, Regex.Escape(Role) + @".* \| at \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
        Vector3[] at = new Vector3[found.Count];
        for (int i = 0; i < found.Count; i++)
        {
            at[i] = new Vector3(float.Parse(found[i].Groups[1].Value, CultureInfo.InvariantCulture), 0f, float.Parse(found[i].Groups[3].Value, CultureInfo.InvariantCulture));
        }
        return at;
    }
}
