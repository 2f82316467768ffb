// Stand-in of the game's general server (login, register, version, game-server lookup); the hub's
// answers are in GeneralServer.Hub.cs.
using System.Globalization;

public partial class GeneralServer : Server
{
    // The version this server calls current: a setting of its start (GameServerHost.Start).
    public string CurrentVersion;

    // m153;version;kindBuilt → suc 1 when the client's version is current, else 0 with the version to get.
    [Message("m153")]
    void CheckVersion(Connection connection, string[] fields)
    {
        bool current = decimal.Parse(fields[1], CultureInfo.InvariantCulture) >= decimal.Parse(CurrentVersion, CultureInfo.InvariantCulture);
        connection.Send("m153", "suc", current ? 1 : 0, "01", CurrentVersion, "02", current ? "" : $"http://127.0.0.1:{Port}/download/{CurrentVersion}");
    }

    // m009;nick;email;password → 01: 0 nick taken, 1 e-mail taken, 3 password contains the e-mail, 2 registered.
    [Message("m009")]
    void Register(Connection connection, string[] fields)
    {
        string nick = fields[1], email = fields[2], password = fields[3];
        int result = World.Accounts.Any(account => account.Nick.Equals(nick, StringComparison.OrdinalIgnoreCase)) ? 0
            : World.Accounts.Any(account => account.Email.Equals(email, StringComparison.OrdinalIgnoreCase)) ? 1
            : password.Contains(email, StringComparison.OrdinalIgnoreCase) ? 3 : 2;
        if (result == 2) World.Register(nick, email, password);
        connection.Send("m009", "01", result);
    }

    // m001;email;password → suc 1 and the account's data, then its daily-bonus state (m104 unasked), or suc 0.
    [Message("m001")]
    void LogIn(Connection connection, string[] fields)
    {
        var account = World.Accounts.Find(account => account.Email.Equals(fields[1], StringComparison.OrdinalIgnoreCase) && account.Password == fields[2]);
        if (account == null)
        {
            connection.Send("m001", "suc", 0);
            return;
        }
        connection.Account = account;
        account.LastLogin = DateTime.Now;
        var clan = account.Clan;
        connection.Send("m001", "suc", 1, "01", account.Email, "02", account.Password, "03", account.UserID, "04", account.Nick,
            "05", account.Cent, "06", account.Gold, "07", clan?.ID ?? 0, "08", clan?.Avatar ?? "", "09", clan?.Name ?? "",
            "11", clan?.Leader.UserID ?? 0, "13", account.Avatar, "14", connection.Address + ";", "15", account.Gem,
            "16", GiftBoxData(account), "17", World.TopUpPromotion, "19", $"{World.JackpotRound},{World.JackpotTotal}");
        BonusInfo(connection, fields);
    }

    // m002;gameID → 01 "gameID,host,port,serverNumber" of the server that serves the game, or "" for none.
    [Message("m002")]
    void GameServerOf(Connection connection, string[] fields)
    {
        int gameID = int.Parse(fields[1]);
        GameServerHost.GameServers.TryGetValue(gameID, out var server);
        connection.Send("m002", "01", server == null ? "" : $"{gameID},127.0.0.1,{server.Port},{GameServerHost.Servers.IndexOf(server)}");
    }
}
