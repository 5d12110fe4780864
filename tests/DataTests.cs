/*
 * Reads the shipped config bundle both directly and through BaseDataMgr, then checks the error
 * texts looked up from it. The error test locks Game.InProcess because it builds a scene and inits
 * the shared BaseDataMgr.instance.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.Public.Message;
using Xunit;

/// <summary>The config data: the shipped file read through SysDataRead and BaseDataMgr, and the error texts drawn from it.</summary>
public class DataTests
{
    private static readonly string Data = Path.Combine(Game.Root, "Assets", "StreamingAssets", "Data");

    [Fact]
    public void TheShippedFileHoldsEveryTableAndAnswersARecordById()
    {
        Dictionary<string, Dictionary<uint, object>> tables = SysDataRead.Read(File.ReadAllBytes(Path.Combine(Data, "SysData.assetbundle")));
        // The table count must equal the number of lines in SysData.txt that begin with "[".
        Assert.Equal(File.ReadAllLines(Path.Combine(Data, "SysData.txt")).Count(line => line.StartsWith("[")), tables.Count);
        BaseDataMgr data = new BaseDataMgr();
        data.Init(File.ReadAllBytes(Path.Combine(Data, "SysData.assetbundle")));
        Assert.Equal("主城", data.GetMapVo(10000).name);
        // An id with no record gives null rather than throwing.
        Assert.Null(data.GetMapVo(10001));
    }

    [Theory]
    [InlineData(2, "角色名已存在", "角色名已存在")]
    [InlineData(9999, "Errorcode 9999 is not defined", "")]
    public void AnErrorCodeShowsItsTextFromTheTable(ushort code, string shown, string desc)
    {
        lock (Game.InProcess)
        {
            Game.NewScene();
            BaseDataMgr.instance.Init(File.ReadAllBytes(Path.Combine(Data, "SysData.assetbundle")));
            // The undefined code 9999 still shows a text built from the code, while its
            // description stays empty.
            ErrorCodeManager.ShowError(code);
            UILabel label = ViewTree.go.transform.Find("Message").GetComponentInChildren<UILabel>();
            Assert.Equal(shown, label.text);
            Assert.Equal(desc, ErrorCodeManager.GetErrorDesc(code));
        }
    }
}
