// Stand-in of the game's servers: the state they share in memory for one run — accounts with their
// balances and clans. Partial, so that each server's file can add the state of its own jobs.
public partial class Account
{
    public int UserID;
    public string Nick, Email, Password;
    public string Avatar = "1";
    public long Cent;
    public int Gold, Gem;
    public Clan Clan;
    public DateTime Joined = DateTime.Now, LastLogin = DateTime.Now;
    // Kept by the card-game server: since when the account's current match runs (null: none), and the
    // matches it played on each day.
    public DateTime? InMatchSince;
    public readonly Dictionary<DateTime, int> MatchesOn = new();
}

public partial class Clan
{
    public int ID;
    public string Name, Slogan, Avatar = "1";
    public Account Leader;
    public long Treasury, Exp;
    public DateTime Founded = DateTime.Now;
    public long Level => 1 + Exp / 1000;
}

public partial class World
{
    public const long NewAccountCent = 50_000_000, CentPerGold = 300_000_000, CentPerGem = 100_000;
    public const int NewAccountGem = 10;
    public readonly List<Account> Accounts = new();

    // A run starts with one clan and its two members (the member played 12 matches yesterday, so is due a
    // daily bonus), so the clan screens have a clan to show; accounts that players register join no clan.
    // Then one account with Cent enough for a Gold and one Gold. Yesterday the member bought a jackpot ticket
    // and predicted the special prize's ending, both bearing that day's draw: the general server pays them
    // by its rules when it draws the jackpot and settles the lottery.
    public World()
    {
        var clan = new Clan { ID = 1, Name = "Rồng Vàng", Slogan = "Cùng nhau chiến thắng", Treasury = 200_000_000, Exp = 2500 };
        clan.Leader = Register("bangchu", "bangchu@bang.vn", "123456");
        var yesterday = DateTime.Today.AddDays(-1);
        var bangvien = Register("bangvien", "bangvien@bang.vn", "123456");
        bangvien.MatchesOn[yesterday] = 12;
        foreach (var member in Accounts) member.Clan = clan;
        var daigia = Register("daigia", "daigia@giau.vn", "123456");
        (daigia.Cent, daigia.Gold) = (CentPerGold, 1);
        string special = GeneralServer.LotteryPrizes(yesterday)[0];
        JackpotDrawnUntil = yesterday;
        JackpotTickets.Add(new JackpotTicket { Account = bangvien, Number = special, Time = yesterday.AddHours(9), Round = JackpotRound });
        LotteryBets.Add(new LotteryBet { Account = bangvien, Kind = 1, Choice = special[^2..], Cent = 1_000_000, Time = yesterday.AddHours(9), Day = yesterday });
    }

    public Account Register(string nick, string email, string password)
    {
        var account = new Account { UserID = 1001 + Accounts.Count, Nick = nick, Email = email, Password = password, Cent = NewAccountCent, Gem = NewAccountGem };
        Accounts.Add(account);
        return account;
    }

    public Account Find(int userID) => Accounts.Find(account => account.UserID == userID);

    public IEnumerable<Account> Members(Clan clan) => Accounts.Where(account => account.Clan == clan);
}
