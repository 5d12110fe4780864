using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>J5: walking on the map by keys and taps, and the action table that the role's clips follow.</summary>
public class MapTests
{
    private const string Role = "Map/Roles/100_10001 |";

    [Fact]
    public void AKeyHeldAndATapOnTheGroundWalkTheRoleAndTellTheServer()
    {
        string server;
        string output = Game.PlayFromCity("key RightArrow down\nwait 0.5\nkey RightArrow up\nwait 0.2\ndump\ntouch 640 560\nwait 1.5\ndump", out server);
        Vector3[] at = Positions(output);
        Assert.True(at[0].x > 5.5f && at[0].z == 5f, "after the key: " + at[0]);
        Assert.True(at[1].z > 6f, "after the tap: " + at[1]);
        Assert.Contains("recv 4_6 0001", server);
        Assert.Contains("recv 4_2 ", server);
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
