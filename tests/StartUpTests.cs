/*
 * Runs AppStart's start-up update check against a Server that serves a www folder over HTTP. It
 * then reads what landed in the persistent folder: the fetched files, LocalVersion.txt and the
 * server's request record. Each test points the game at its server with Game.UseServer before any
 * Game.Play, and a fresh Game.NewFolder keeps runs apart. One test pumps the engine by hand with
 * no server listening, and the last checks XMLParser on its own.
 */
using System.IO;
using System.Reflection;
using System.Threading;
using com.game.start;
using UnityEngine;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The start-up job: AppStart's update check against the GameServer stand-in's update files.</summary>
public class StartUpTests
{
    /// <summary>
    /// Two starts against one folder: the first must fetch notes.txt and record asset version 2;
    /// the second finds that version recorded, so it fetches the list again but not the file.
    /// </summary>
    [Fact]
    public void FirstStartDownloadsTheNewerAssetAndTheSecondFindsItCurrent()
    {
        string persistent = Path.Combine(Game.NewFolder(), "persistent");
        using (Server server = new Server(Path.Combine(Game.Root, "stubs", "GameServer", "www")))
        {
            Game.UseServer(persistent, server.HttpPort);
            string first = Game.Play(persistent, "wait 3\nquit\n");
            string notes = Path.Combine(persistent, "Update", "notes.txt");
            Assert.Equal("asset version 2\n", File.ReadAllText(notes));
            Assert.Contains("assetVersion:2", File.ReadAllText(Path.Combine(persistent, "LocalVersion.txt")));
            Assert.Contains("txt size:", first);

            // Deleting the fetched file makes a second download visible: were it fetched again it
            // would reappear, and the request count below would be two.
            File.Delete(notes);
            Game.Play(persistent, "wait 3\nquit\n");
            Assert.False(File.Exists(notes));
            Assert.Equal(2, Regex.Matches(server.Output, "GET /android/update_900000.xml").Count);
            Assert.Single(Regex.Matches(server.Output, "GET /android/a/Update/notes.txt"));
        }
    }

    /// <summary>
    /// In the first row the item under 1.1 stays unfetched while 1.2's item arrives, so the start
    /// treats 1.1 as held; in the second row both listed versions are fetched.
    /// </summary>
    [Theory]
    [InlineData("<version id=\"1.1\"><item name=\"old.txt\" md5=\"149603e6c03516362a8da23f624db945\" size=\"3\"/></version><version id=\"1.2\"><item name=\"new.txt\" md5=\"22af645d1859cb5ca6da0c484f1f37ea\" size=\"3\"/></version>", "new.txt", "old.txt")]
    [InlineData("<version id=\"1.2\"><item name=\"old.txt\" md5=\"149603e6c03516362a8da23f624db945\" size=\"3\"/></version><version id=\"1.3\"><item name=\"new.txt\" md5=\"22af645d1859cb5ca6da0c484f1f37ea\" size=\"3\"/></version>", "old.txt new.txt", "")]
    public void TheVersionListDecidesWhichFilesDownload(string versions, string downloaded, string skipped)
    {
        string folder = Game.NewFolder(), persistent = Path.Combine(folder, "persistent");
        Directory.CreateDirectory(Path.Combine(folder, "www", "android", "a"));
        // The root's "v1.3" is what ends as assetVersion:3 in LocalVersion.txt, whichever row
        // runs.
        File.WriteAllText(Path.Combine(folder, "www", "android", "update_900000.xml"), "<root assetVersion=\"v1.3\">" + versions + "</root>");
        File.WriteAllText(Path.Combine(folder, "www", "android", "a", "old.txt"), "old");
        File.WriteAllText(Path.Combine(folder, "www", "android", "a", "new.txt"), "new");
        using (Server server = new Server(Path.Combine(folder, "www")))
        {
            Game.UseServer(persistent, server.HttpPort);
            Game.Play(persistent, "wait 3\nquit\n");
        }
        foreach (string name in downloaded.Split(' '))
        {
            Assert.True(File.Exists(Path.Combine(persistent, name)), name);
        }
        if (skipped != "")
        {
            Assert.False(File.Exists(Path.Combine(persistent, skipped)), skipped);
        }
        Assert.Contains("assetVersion:3", File.ReadAllText(Path.Combine(persistent, "LocalVersion.txt")));
    }

    /// <summary>
    /// Served old.txt first holds "odd", three bytes like the listed size, so only the md5 check
    /// can turn it away. Once the right content is served, the next start must fetch it and record
    /// version 2.
    /// </summary>
    [Fact]
    public void AnAlteredDownloadIsNotStoredAndItsBranchUpdateRunsAgainOnTheNextStart()
    {
        string folder = Game.NewFolder(), persistent = Path.Combine(folder, "persistent"), served = Path.Combine(folder, "www", "android", "a");
        Directory.CreateDirectory(served);
        File.WriteAllText(Path.Combine(folder, "www", "android", "update_900000.xml"), "<root assetVersion=\"v1.2\"><version id=\"1.0.1.1\"><item name=\"old.txt\" md5=\"149603e6c03516362a8da23f624db945\" size=\"3\"/></version><version id=\"1.1\"/><version id=\"1.2\"><item name=\"new.txt\" md5=\"22af645d1859cb5ca6da0c484f1f37ea\" size=\"3\"/></version></root>");
        File.WriteAllText(Path.Combine(served, "old.txt"), "odd");
        File.WriteAllText(Path.Combine(served, "new.txt"), "new");
        // The installed package is of branch 10; the list's 1.0.1.1 is branch 11.
        File.WriteAllText(persistent + ".prefs", "i\tLocalBranchVersion\t10\n");
        using (Server server = new Server(Path.Combine(folder, "www")))
        {
            Game.UseServer(persistent, server.HttpPort);
            Game.Play(persistent, "wait 3\nquit\n");
            Assert.False(File.Exists(Path.Combine(persistent, "old.txt")));
            // Without LocalVersion.txt the version is not advanced, which is what makes the next
            // start run the branch update again.
            Assert.False(File.Exists(Path.Combine(persistent, "LocalVersion.txt")));
            File.WriteAllText(Path.Combine(served, "old.txt"), "old");
            Game.Play(persistent, "wait 3\nquit\n");
        }
        Assert.Equal("old", File.ReadAllText(Path.Combine(persistent, "old.txt")));
        Assert.Contains("assetVersion:2", File.ReadAllText(Path.Combine(persistent, "LocalVersion.txt")));
    }

    /// <summary>
    /// No server listens on the free port, so the update check must fail, UpdateView must show the
    /// ServerFail text and no version may be recorded.
    /// </summary>
    [Fact]
    public void WithTheServerDownTheUpdateViewSaysSo()
    {
        string persistent = Path.Combine(Game.NewFolder(), "persistent");
        Game.UseServer(persistent, Game.FreePort());
        string word = Game.Word("UpdateView.ServerFail");
        // Host and ClientUpdate keep static state for the whole process, so the run holds
        // Game.InProcess while it resets the host and sets that state.
        lock (Game.InProcess)
        {
            Host.Reset();
            Host.Init(Path.Combine(Game.Root, "Assets"), persistent, RuntimePlatform.WindowsEditor);
            // ClientUpdate keeps the persistent folder of its first use in this process.
            typeof(ClientUpdate).GetField("persistentDataPath", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, persistent);
            new GameObject("AppStart").AddComponent<AppStart>();
            // Pumps at most 300 frames, 10 ms apart, stopping once the label shows the expected
            // text; a timeout surfaces as a wrong label below.
            for (int frame = 0; frame < 300 && Label() != word; frame++)
            {
                Host.Frame();
                Thread.Sleep(10);
            }
            Assert.Equal(word, Label());
            // The skip button shows only for a download to confirm or a new package.
            Assert.False(UpdateView.Instance.button.activeSelf);
        }
        Assert.False(File.Exists(Path.Combine(persistent, "LocalVersion.txt")));
    }

    /// <summary>
    /// Gives null while UpdateView has no loading label yet, so the frame loop can poll from the
    /// first frame.
    /// </summary>
    private static string Label()
    {
        UILabel label = UpdateView.Instance.labelLoading;
        return label == null ? null : label.text;
    }

    [Fact]
    public void XmlParserKeepsAttributesAndNestedLists()
    {
        // Paths alternate a child name and an index; an "@" prefix reads an attribute and "_text"
        // a node's text.
        XMLNode root = XMLParser.Parse("<root assetVersion=\"v1.2\"><version id=\"1.1\"><item name=\"a\"/><item name=\"b\">text</item></version><version id=\"1.2\"/></root>");
        Assert.Equal("v1.2", root.GetNode("root>0")["@assetVersion"]);
        XMLNodeList versions = root.GetNodeList("root>0>version");
        Assert.Equal(2, versions.Count);
        XMLNodeList items = ((XMLNode)versions[0]).GetNodeList("item");
        Assert.Equal("b", ((XMLNode)items[1])["@name"]);
        Assert.Equal("text", root.GetValue("root>0>version>0>item>1>_text"));
        // A node without such children gives null rather than an empty list, and unclosed input
        // gives no tree at all.
        Assert.Null(((XMLNode)versions[1]).GetNodeList("item"));
        Assert.Null(XMLParser.Parse("<root>"));
    }
}
