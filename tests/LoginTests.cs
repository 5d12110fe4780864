/*
 * Checks the login from program start into the city, and the message shown when login is tried
 * without an account.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

/// <summary>The game's job: from the program's start through the login view to the city.</summary>
public class LoginTests
{
    [Fact]
    public void ThePlayerLogsInAndTheCityShowsTheRolesLevelAndMoney()
    {
        string server;
        string output = Game.PlayFromCity("dump", out server);
        // The login request carries the account as a length-prefixed UTF-8 string: 0007 for its
        // seven bytes.
        Assert.Contains("recv 1_1 0007" + Convert.ToHexString(Encoding.UTF8.GetBytes("player1")).ToLowerInvariant(), server);
        Assert.Contains("MainView(Clone)/TopLeft/juese/lv | 35", output);
        Assert.Contains("MainView(Clone)/TopLeft/money/huangjin/value | 12345", output);
    }

    [Fact]
    public void LoginWithoutAnAccountAsksForOne()
    {
        // A fresh folder and free port give a client with no saved account; the four-second wait
        // lets the login view appear before the click.
        string persistent = Path.Combine(Game.NewFolder(), "persistent");
        Game.UseServer(persistent, Game.FreePort());
        string output = Game.Play(persistent, "wait 4\nclick " + Game.Login + "/btn_login\nwait 0.5\ndump\nquit\n");
        Assert.Contains("viewtree/Message/message | " + Game.Word("LoginView_100"), output);
    }
}
