using System;
using System.IO;
using System.Text;
using Xunit;

/// <summary>The game's job: from the program's start through the login view to the city.</summary>
public class LoginTests
{
    private const string Login = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/LoginView(Clone)";

    [Fact]
    public void ThePlayerLogsInAndTheCityShowsTheRolesLevelAndMoney()
    {
        string folder = Game.NewFolder(), persistent = Path.Combine(folder, "persistent"), www = Path.Combine(folder, "www");
        string shipped = Path.Combine(Game.Root, "stubs", "GameServer");
        using (Server server = new Server(www, File.ReadAllText(Path.Combine(shipped, "example.scenario"))))
        {
            foreach (string file in Directory.GetFiles(Path.Combine(shipped, "www"), "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(www, Path.GetRelativePath(Path.Combine(shipped, "www"), file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.WriteAllText(copy, File.ReadAllText(file).Replace("port=\"8702\"", "port=\"" + server.TcpPort + "\""));
            }
            Game.UseServer(persistent, server.HttpPort);
            string output = Game.Play(persistent, "wait 5\ninput " + Login + "/inp_account player1\nclick " + Login + "/btn_login\nwait 5\ndump\nquit\n");
            Assert.Contains("recv 1_1 0007" + Convert.ToHexString(Encoding.UTF8.GetBytes("player1")).ToLowerInvariant(), server.Output);
            Assert.Contains("MainView(Clone)/TopLeft/juese/lv | 35", output);
            Assert.Contains("MainView(Clone)/TopLeft/money/huangjin/value | 12345", output);
        }
    }

    [Fact]
    public void LoginWithoutAnAccountAsksForOne()
    {
        string persistent = Path.Combine(Game.NewFolder(), "persistent");
        Game.UseServer(persistent, Game.FreePort());
        string output = Game.Play(persistent, "wait 4\nclick " + Login + "/btn_login\nwait 0.5\ndump\nquit\n");
        Assert.Contains("viewtree/Message/message | " + Game.Word("LoginView_100"), output);
    }
}
