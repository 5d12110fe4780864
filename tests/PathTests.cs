/*
 * Checks Astar's path finding on a 5 by 5 map. Find writes the map in the binary layout that
 * MapRead reads, gives the read tiles to the map data and asks Astar for a path, which comes back
 * null when the goal cannot be reached.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.utils.Tile;
using Proto;
using UnityEngine;
using Xunit;

/// <summary>The path finding that walking rests on: Astar over a map that MapRead reads.</summary>
public class PathTests
{
    private const int Size = 5;

    [Fact]
    public void APathGoesAroundABlockedTile()
    {
        // From (0,2) to (4,2) with (2,2) blocked, a path of five points means four single steps,
        // one per column, and each step moves at most one tile in x and in y.
        List<Vector2> path = Find("2,2", 0, 2, 4, 2);
        Assert.NotNull(path);
        Assert.Equal(new Vector2(0, 2), path[0]);
        Assert.Equal(new Vector2(4, 2), path[path.Count - 1]);
        Assert.Equal(5, path.Count);
        for (int i = 1; i < path.Count; i++)
        {
            Assert.NotEqual(new Vector2(2, 2), path[i]);
            Assert.True(Mathf.Abs(path[i].x - path[i - 1].x) <= 1 && Mathf.Abs(path[i].y - path[i - 1].y) <= 1, "step " + i);
        }
    }

    [Theory]
    [InlineData("3,3 3,4 4,3")]
    [InlineData("3,4 4,3")]
    public void NoPathLeadsToAWalledInGoal(string blocked)
    {
        // With (3,4) and (4,3) blocked, (4,4) is shut off even while (3,3) is open, so no diagonal
        // step passes between two blocked tiles.
        Assert.Null(Find(blocked, 0, 0, 4, 4));
    }

    // A square map whose blocked tiles ("x,y" pairs) carry other bits but not the walkable one.
    private static List<Vector2> Find(string blocked, int x0, int y0, int x1, int y1)
    {
        byte[,] tiles = new byte[Size, Size];
        for (int y = 0; y < Size; y++)
        {
            for (int x = 0; x < Size; x++)
            {
                tiles[y, x] = 1;
            }
        }
        foreach (string pair in blocked.Split(' '))
        {
            string[] xy = pair.Split(',');
            // The grid is indexed [y, x], and the foreach below writes it row by row.
            tiles[int.Parse(xy[1]), int.Parse(xy[0])] = 2;
        }
        MemoryStream ms = new MemoryStream();
        proto_util.writeUShort(ms, 1);
        proto_util.writeUInt(ms, 77);
        proto_util.writeUShort(ms, Size);
        proto_util.writeUShort(ms, Size);
        foreach (byte tile in tiles)
        {
            proto_util.writeUByte(ms, tile);
        }
        proto_util.writeUShort(ms, 1);
        WriteInt(ms, 10001);
        proto_util.writeString(ms, "test");
        proto_util.writeUInt(ms, 77);
        foreach (int value in new[] { Size, Size, 0, 0, 3, 3 })
        {
            WriteInt(ms, value);
        }
        proto_util.writeUShort(ms, 0);
        proto_util.writeUShort(ms, 0);

        Dictionary<string, object> data = MapRead.Read(ms.ToArray());
        MapDataVo vo = ((Dictionary<uint, MapDataVo>)data["map"])[10001];
        // The tile table was written under 77 and the map's link id is 77 as well, so this lookup
        // finds the grid written above.
        vo.tiles = ((Dictionary<uint, byte[,]>)data["tile"])[vo.imageLinkId];
        Astar astar = new Astar();
        astar.Init(vo);
        return astar.FindPath(new Vector2(x0, y0), new Vector2(x1, y1), 0, false);
    }

    private static void WriteInt(MemoryStream ms, int value)
    {
        proto_util.writeUInt(ms, (uint)value);
    }
}
