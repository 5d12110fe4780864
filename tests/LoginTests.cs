using System.IO;
using Xunit;

/// <summary>The game's job: from the program's start through the login view to the city.</summary>
public class LoginTests
{
    private const string Login = "AppStart/uiroot(Clone)/viewtree/MiddleLayer/LoginView(Clone)";

    [Fact]
    public void LoginWithoutAnAccountAsksForOne()
    {
        string persistent = Path.Combine(Game.NewFolder(), "persistent");
        Game.UseServer(persistent, Game.FreePort());
        string output = Game.Play(persistent, "wait 4\nclick " + Login + "/btn_login\nwait 0.5\ndump\nquit\n");
        Assert.Contains("viewtree/Message/message | " + Game.Word("LoginView_100"), output);
    }
}
