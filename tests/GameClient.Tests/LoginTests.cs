using System;
using UnityEngine;
using Xunit;

public class LoginTests : IDisposable
{
    public void Dispose() => Session.Stop();

    [Fact]
    public void StartConnectsOrSaysItFailed()
    {
        // Without a server, Ports[0] is a free port that nothing listens on, so the connection is
        // refused.
        Session.Start(withServer: false);
        Assert.True(Session.Shows("kết nối tới máy chủ thất bại"));
        Session.Stop();
        Session.Start();
        Assert.True(Session.Shows("kết nối tới máy chủ thành công"));
        // This version is expected to come from the client's own settings.
        Assert.Equal("Phiên bản 1.9", Session.Text("Version"));
        Session.Stop();
        // A host announcing version 2.0 is started. Its general port, at index 0, becomes the
        // client's only port, so the client meets a newer version.
        Session.Start(withServer: false, generalPort: GameServerHost.Start(0, "2.0")[0]);
        Assert.True(Session.Shows("Phiên bản mới 2.0. Mời bạn tải về."));
        // Console output is captured only around the click, and the original writer is restored
        // before asserting, since the open-URL call is expected to write its line there.
        var (console, output) = (Console.Out, new System.IO.StringWriter());
        Console.SetOut(output);
        Session.Do("click DownloadButton Login.DownloadButtonClick");
        Console.SetOut(console);
        Assert.Equal($"OpenURL http://127.0.0.1:{Session.Ports[0]}/download/2.0", output.ToString().Trim());
    }

    [Fact]
    public void Register()
    {
        Session.Start();
        Assert.True(Session.Shows("thành công"));
        Session.Do("click LoginDlg LoginDialog.RegisterButtonClick");
        // Submitting the empty form must fail on the nick before anything reaches the server.
        Session.Do("click RegisterDlg RegisterDialog.RegisterButtonClick");
        Assert.True(Session.Shows("Tên nick không được bỏ trống."));
        Session.Do("type RegisterDlg/NickName tester");
        Session.Do("type RegisterDlg/Email tester@mail.vn");
        Session.Do("type RegisterDlg/Password abc123");
        Session.Do("type RegisterDlg/RePassword abc123");
        Session.Do("click RegisterDlg RegisterDialog.RegisterButtonClick");
        Assert.True(Session.Shows("Đăng ký nick mới thành công."));
        Assert.Equal("tester", Session.World.Accounts.Find(a => a.Email == "tester@mail.vn").Nick);
        // Only the email changes, so the nick "tester" is now taken and the duplicate-nick message
        // is expected.
        Session.Do("type RegisterDlg/Email other@mail.vn");
        Session.Do("click RegisterDlg RegisterDialog.RegisterButtonClick");
        Assert.True(Session.Shows("Tên Nick đăng ký đã có."));
    }

    [Fact]
    public void LogInAndRememberPassword()
    {
        Session.Start();
        // The account is put straight into the server's World, bypassing the dialog.
        Session.World.Register("tester", "tester@mail.vn", "abc123");
        Assert.True(Session.Shows("thành công"));
        Session.Do("type LoginDlg/Email tester@mail.vn");
        Session.Do("type LoginDlg/Password wrong");
        Session.Do("click LoginDlg LoginDialog.LoginButtonClick");
        Assert.True(Session.Shows("Email hoặc mật khẩu không đúng."));
        // Remember-password is turned on before the successful login, so that login is the one
        // stored.
        Session.Do("toggle LoginDlg/IsRememberPassword on");
        Session.Login("tester@mail.vn", "abc123");
        Assert.Equal("ListGame", UnityStandIn.SceneName);
        Assert.Equal("tester", Session.Text("Nickname"));
        // A new account is expected to start with 50.000.000 Cent, in the client's thousands
        // format.
        Assert.Equal("50.000.000 Cent", Session.Text("Cent"));
        Session.Stop();
        // samePlayer keeps the PlayerPrefs file from the last run, so the saved email and password
        // fill the dialog.
        Session.Start(samePlayer: true);
        Assert.Contains("Email input=\"tester@mail.vn\"", Session.Do("show LoginDlg"));
        Assert.Contains("Password input=\"abc123\"", Session.Do("show LoginDlg"));
    }

    [Fact]
    public void GameListAsksForTheGameServer()
    {
        Session.Start();
        Session.World.Register("tester", "tester@mail.vn", "abc123");
        Session.Login("tester@mail.vn", "abc123");
        string list = Session.Do("show ListGame");
        foreach (string id in new[] { "1", "2", "6", "8", "9", "10", "19", "23", "24", "27", "28", "29", "30" })
            Assert.Contains("GameMenuItem" + id + "\n", list + "\n");
        Session.Do("click ListGame/GameMenuItem27 ItemGame.GameClick");
        Assert.True(Session.Until(() => UnityStandIn.SceneName == "GamePlayBAUCUA"));
        // The game server address must be the port the host opened for game 27.
        Assert.Equal("127.0.0.1:" + Session.Ports[27], Global.IPAddressGameServer);
    }
}
