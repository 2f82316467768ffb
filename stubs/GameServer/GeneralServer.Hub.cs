// Stand-in of the game's general server: the hub's answers — gift and daily bonus, top-up, exchange,
// transfer, clan, jackpot and lottery prediction — computed from the logged-in account and the World.
using System.Globalization;

public partial class World
{
    public long JackpotTotal = JackpotBase;
    public int JackpotRound = 1;
    public DateTime JackpotDrawnUntil = DateTime.Today;
    public const long JackpotBase = 100_000_000;
    public readonly List<TopUp> TopUps = new();
    // The top-up promotion told at login: "percent,count,last day".
    public string TopUpPromotion = "10,3," + DateTime.Today.AddDays(7).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
    public readonly List<Transfer> Transfers = new();
    public readonly List<JackpotTicket> JackpotTickets = new();
    public readonly List<LotteryBet> LotteryBets = new();
}

public partial class Account
{
    public DateTime GiftDay, BonusDay;
    public long BonusCent;
    public int JackpotCodes = 3;
    public DateTime ClanSince = DateTime.Now;
    public readonly List<(DateTime Time, long Cent)> Sponsorships = new(), Rescues = new();
    public readonly List<string> RescueReasons = new();
}

public class TopUp { public Account Account; public DateTime Time; public int Network, Value, Status; public string Serial, Pin; }

public class Transfer
{
    public int ID, Status;
    public DateTime Time;
    public Account Sender, Receiver;
    public long Cent;
    public string Message;
    public bool SenderConfirmed, ReceiverConfirmed;
}

public class JackpotTicket { public Account Account; public string Number; public DateTime Time; public int Round; public long Won; }

public class LotteryBet { public Account Account; public int Kind; public string Choice; public long Cent; public DateTime Time, Day; public long? Paid; }

public partial class GeneralServer
{
    public const long GiftCent = 1_000_000, BonusPerMatch = 100_000, TransferMin = 500_000, LotteryLimit = 100_000_000;
    public const int BonusMatches = 10, PageSize = 10;
    // Lottery: bets for a day close at 18:00 of that day, its draw is out at 18:30.
    static readonly TimeSpan LotteryClose = new(18, 0, 0), LotteryDrawTime = new(18, 30, 0);
    static readonly double[] LotteryRate = { 0, 80, 3.5, 9, 35, 90, 8, 2 };

    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    static string Day(DateTime time) => time.ToString("dd/MM/yyyy", Invariant);
    static string Time(DateTime time) => time.ToString("dd/MM/yyyy HH:mm", Invariant);
    static long Money(string text) => (long)double.Parse(text, Invariant);
    static IEnumerable<T> Page<T>(IEnumerable<T> items, string page, int size = PageSize) => items.Skip((int.Parse(page) - 1) * size).Take(size);

    string GiftBoxData(Account account) => account.GiftDay == DateTime.Today ? "" : GiftCent.ToString();

    // m106 → 01 the gift: GiftCent once a day, else 0.
    [Message("m106")]
    void Gift(Connection connection, string[] fields)
    {
        var account = connection.Account;
        long gift = account.GiftDay == DateTime.Today ? 0 : GiftCent;
        account.GiftDay = DateTime.Today;
        account.Cent += gift;
        connection.Send("m106", "01", gift);
    }

    // The daily bonus is due once a day to an account that played at least BonusMatches matches on its last
    // day of play before today: BonusPerMatch for each of them.
    static long BonusDue(Account account)
    {
        int matches = account.MatchesOn.Where(day => day.Key < DateTime.Today).OrderBy(day => day.Key).Select(day => day.Value).LastOrDefault();
        return account.BonusDay == DateTime.Today || matches < BonusMatches ? 0 : matches * BonusPerMatch;
    }

    // m105 → 02 the bonus paid (0 when none is due).
    [Message("m105")]
    void TakeBonus(Connection connection, string[] fields)
    {
        var account = connection.Account;
        long bonus = BonusDue(account);
        if (bonus > 0) (account.BonusDay, account.BonusCent, account.Cent) = (DateTime.Today, bonus, account.Cent + bonus);
        connection.Send("m105", "02", bonus);
    }

    // m104 → 01: 1 due (02 the amount), 2 taken today (02 the amount), 3 not due.
    [Message("m104")]
    void BonusInfo(Connection connection, string[] fields)
    {
        var account = connection.Account;
        long due = BonusDue(account);
        connection.Send("m104", "01", account.BonusDay == DateTime.Today ? 2 : due > 0 ? 1 : 3, "02", account.BonusDay == DateTime.Today ? account.BonusCent : due);
    }

    // m133;network;serial;pin;value → the request is kept pending (there is no card network): 01 1, or 0
    // for an unknown network or value.
    [Message("m133")]
    void TopUpCard(Connection connection, string[] fields)
    {
        int network = int.Parse(fields[1]), value = int.Parse(fields[4]);
        bool taken = network is >= 1 and <= 5 && value > 0;
        if (taken) World.TopUps.Add(new TopUp { Account = connection.Account, Time = DateTime.Now, Network = network, Serial = fields[2], Pin = fields[3], Value = value });
        connection.Send("m133", "01", taken ? 1 : 0);
    }

    // m134;page → 01 the account's requests, newest first, 8 a page: time|network|serial|pin|value|status.
    [Message("m134")]
    void TopUpHistory(Connection connection, string[] fields)
    {
        var own = World.TopUps.Where(topUp => topUp.Account == connection.Account).Reverse();
        connection.Send("m134", "01", string.Join(";", Page(own, fields[1], 8).Select(t => $"{Time(t.Time)}|{t.Network}|{t.Serial}|{t.Pin}|{t.Value}|{t.Status}")));
    }

    // m083 → the top-up points (1 a 1000 VND of successful top-ups) of this week (02) and today (03) as
    // uid,nick,points, the account's own points this week (04), its e-mail (05), the week's first and last day.
    [Message("m083")]
    void TopUpRanking(Connection connection, string[] fields)
    {
        var monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
        var weekly = TopUpPoints(monday);
        string Top(IEnumerable<(Account Account, long Points)> points) => string.Join(";", points.Take(PageSize).Select(p => $"{p.Account.UserID},{p.Account.Nick},{p.Points}"));
        connection.Send("m083", "02", Top(weekly), "03", Top(TopUpPoints(DateTime.Today)), "04", weekly.Where(p => p.Account == connection.Account).Sum(p => p.Points),
            "05", connection.Account.Email, "06", Day(monday), "07", Day(monday.AddDays(6)));
    }

    List<(Account Account, long Points)> TopUpPoints(DateTime since) => World.TopUps.Where(t => t.Status == 2 && t.Time >= since)
        .GroupBy(t => t.Account).Select(g => (g.Key, g.Sum(t => (long)t.Value) / 1000)).OrderByDescending(p => p.Item2).ToList();

    // m008;uid → suc 1, 05 Cent, 06 Gold, 07 Gem of the logged-in account.
    [Message("m008")]
    void Balances(Connection connection, string[] fields)
    {
        var account = connection.Account;
        connection.Send("m008", "suc", account == null ? 0 : 1, "05", account?.Cent ?? 0, "06", account?.Gold ?? 0, "07", account?.Gem ?? 0);
    }

    // m007;uid;kind;quantity → 01: 1 Cent→Gold, 2 Gold→Cent, 3 Gem→Cent done (at CentPerGold, CentPerGem); 4 too
    // little Cent for Gold; 5 in a match; 0 too little Gold or Gem. 02 Cent, 03 Gem, 04 Gold after it.
    [Message("m007")]
    void Exchange(Connection connection, string[] fields)
    {
        var account = connection.Account;
        int kind = int.Parse(fields[2]), quantity = int.Parse(fields[3]);
        int result = account.InMatchSince != null ? 5
            : kind == 1 ? (account.Cent < quantity * World.CentPerGold ? 4 : 1)
            : kind == 2 ? (quantity > 0 && account.Gold >= quantity ? 2 : 0)
            : kind == 3 && quantity > 0 && account.Gem >= quantity ? 3 : 0;
        if (result == 1) (account.Cent, account.Gold) = (account.Cent - quantity * World.CentPerGold, account.Gold + quantity);
        if (result == 2) (account.Cent, account.Gold) = (account.Cent + quantity * World.CentPerGold, account.Gold - quantity);
        if (result == 3) (account.Cent, account.Gem) = (account.Cent + quantity * World.CentPerGem, account.Gem - quantity);
        connection.Send("m007", "01", result, "02", account.Cent, "03", account.Gem, "04", account.Gold);
    }

    // m135;uid → 01: 0 found (02 uid, 03 nick, 04 avatar, 05 clan), 1 no such account, 2 oneself.
    [Message("m135")]
    void TransferReceiver(Connection connection, string[] fields)
    {
        var receiver = int.TryParse(fields[1], out var id) ? World.Find(id) : null;
        int result = receiver == null ? 1 : receiver == connection.Account ? 2 : 0;
        connection.Send("m135", "01", result, "02", result == 0 ? receiver.UserID : "", "03", result == 0 ? receiver.Nick : "",
            "04", result == 0 ? receiver.Avatar : "", "05", result == 0 ? receiver.Clan?.Name ?? "" : "");
    }

    // m136;uid;cent;message → 06: 0 created (01 its id; the Cent is held from the sender), 1 in a match (05 seconds
    // since it started), 2 refused (no such receiver, oneself, or outside TransferMin..30% of the balance).
    [Message("m136")]
    void TransferCreate(Connection connection, string[] fields)
    {
        var sender = connection.Account;
        var receiver = int.TryParse(fields[1], out var id) ? World.Find(id) : null;
        long cent = Money(fields[2]);
        if (sender.InMatchSince is DateTime since)
        {
            connection.Send("m136", "01", 0, "02", receiver?.Nick ?? "", "03", 1, "04", "Chuyển CENT", "05", (int)(DateTime.Now - since).TotalSeconds, "06", 1);
            return;
        }
        Transfer transfer = null;
        if (receiver != null && receiver != sender && cent >= TransferMin && cent * 10 <= sender.Cent * 3)
        {
            transfer = new Transfer { ID = World.Transfers.Count + 1, Time = DateTime.Now, Sender = sender, Receiver = receiver, Cent = cent, Message = string.Join(";", fields[3..]) };
            World.Transfers.Add(transfer);
            sender.Cent -= cent;
        }
        connection.Send("m136", "01", transfer?.ID ?? 0, "02", receiver?.Nick ?? "", "03", 1, "04", "Chuyển CENT", "05", cent, "06", transfer == null ? 2 : 0);
    }

    // m137;page;kind → 01 the transfers the account sent (kind 1) or received (2), newest first:
    // id|other uid|other nick|cent|time|sender confirmed|receiver confirmed|status.
    [Message("m137")]
    void TransferHistory(Connection connection, string[] fields)
    {
        bool sent = fields[2] == "1";
        var own = World.Transfers.Where(t => (sent ? t.Sender : t.Receiver) == connection.Account).Reverse();
        connection.Send("m137", "01", string.Join(";", Page(own, fields[1]).Select(t =>
        {
            var other = sent ? t.Receiver : t.Sender;
            return $"{t.ID}|{other.UserID}|{other.Nick}|{t.Cent}|{Time(t.Time)}|{t.SenderConfirmed}|{t.ReceiverConfirmed}|{t.Status}";
        })));
    }

    // m138;id → 01 id;time;sender nick;sender confirmed;receiver nick;receiver confirmed;cent;receiver uid;message;status
    // of a transfer of the account, or "".
    [Message("m138")]
    void TransferDetail(Connection connection, string[] fields)
    {
        var t = World.Transfers.Find(t => t.ID.ToString() == fields[1] && (t.Sender == connection.Account || t.Receiver == connection.Account));
        connection.Send("m138", "01", t == null ? "" : string.Join(";", t.ID, Time(t.Time), t.Sender.Nick, t.SenderConfirmed, t.Receiver.Nick, t.ReceiverConfirmed,
            t.Cent, t.Receiver.UserID, t.Message.Replace(';', ','), t.Status));
    }

    // m139;kind;id → 1 the receiver agrees; 2 the sender confirms after that: the held Cent goes to the receiver;
    // 3 the sender cancels: the Cent goes back. 01 1 done / 0 not allowed, 02 the kind.
    [Message("m139")]
    void TransferConfirm(Connection connection, string[] fields)
    {
        var account = connection.Account;
        var t = World.Transfers.Find(t => t.ID.ToString() == fields[2] && t.Status == 0);
        bool done = t != null && fields[1] switch
        {
            "1" => t.Receiver == account && !t.ReceiverConfirmed,
            "2" => t.Sender == account && t.ReceiverConfirmed,
            "3" => t.Sender == account,
            _ => false
        };
        if (done && fields[1] == "1") t.ReceiverConfirmed = true;
        if (done && fields[1] == "2") (t.SenderConfirmed, t.Status, t.Receiver.Cent) = (true, 2, t.Receiver.Cent + t.Cent);
        if (done && fields[1] == "3") (t.Status, t.Sender.Cent) = (1, t.Sender.Cent + t.Cent);
        connection.Send("m139", "01", done ? 1 : 0, "02", fields[1]);
    }

    static long MonthSum(List<(DateTime Time, long Cent)> events) => events.Where(e => e.Time.Year == DateTime.Now.Year && e.Time.Month == DateTime.Now.Month).Sum(e => e.Cent);
    static long MatchPoints(Account account) => account.MatchesOn.Values.Sum();

    // m1003 → 01 the account's clan, fields joined by "@@##@@": name, slogan, id, exp, level, members, treasury,
    // avatar, leader uid, leader nick, founded, Cent rescued by the clan, month, Cent sponsored, member limit, points.
    [Message("m1003")]
    void ClanInfo(Connection connection, string[] fields)
    {
        var clan = connection.Account.Clan;
        var members = clan == null ? new List<Account>() : World.Members(clan).ToList();
        connection.Send("m1003", "01", clan == null ? "" : string.Join("@@##@@", clan.Name, clan.Slogan, clan.ID, clan.Exp, clan.Level, members.Count, clan.Treasury,
            clan.Avatar, clan.Leader.UserID, clan.Leader.Nick, Day(clan.Founded), members.Sum(m => m.Rescues.Sum(r => r.Cent)), DateTime.Now.ToString("MM/yyyy"),
            members.Sum(m => m.Sponsorships.Sum(s => s.Cent)), 50, members.Sum(MatchPoints)), "02", "");
    }

    Account ClanMate(Connection connection, string userID) =>
        int.TryParse(userID, out var id) && World.Find(id) is { } mate && mate.Clan != null && mate.Clan == connection.Account.Clan ? mate : null;

    // m1009;uid → 01 a member of the account's clan: uid;nick;avatar;cent;last login;leader 1/0;joined;exp this month;
    // Cent sponsored;… this month;rescues;Cent rescued;last rescue;Cent sponsored;rescued this month;points;last play day. "" otherwise.
    [Message("m1009")]
    void ClanMember(Connection connection, string[] fields)
    {
        var m = ClanMate(connection, fields[1]);
        connection.Send("m1009", "01", m == null ? "" : string.Join(";", m.UserID, m.Nick, m.Avatar, m.Cent, Time(m.LastLogin), m.Clan.Leader == m ? 1 : 0,
            Day(m.ClanSince), MonthSum(m.Sponsorships) / 1_000_000, m.Sponsorships.Sum(s => s.Cent), MonthSum(m.Sponsorships), m.Rescues.Count,
            m.Rescues.Sum(r => r.Cent), m.Rescues.Count > 0 ? Day(m.Rescues[^1].Time) : "", m.Sponsorships.Sum(s => s.Cent), MonthSum(m.Rescues), MatchPoints(m),
            m.MatchesOn.Count > 0 ? Day(m.MatchesOn.Keys.Max()) : ""));
    }

    // m1010 → 01 the members, "|"-separated: uid;leader 1/0;nick.
    [Message("m1010")]
    void ClanMembers(Connection connection, string[] fields)
    {
        var clan = connection.Account.Clan;
        connection.Send("m1010", "01", clan == null ? "" : string.Join("|", World.Members(clan).Select(m => $"{m.UserID};{(clan.Leader == m ? 1 : 0)};{m.Nick}")));
    }

    // m1011;cent → sponsor the treasury, at a 3% fee; 1 exp for each million. 01 the Cent, 04: 0 done, 1 in a match,
    // 2 too little Cent or no clan.
    [Message("m1011")]
    void ClanSponsor(Connection connection, string[] fields)
    {
        var account = connection.Account;
        long cent = Money(fields[1]), cost = cent + cent * 3 / 100;
        int result = account.InMatchSince != null ? 1 : account.Clan == null || cent <= 0 || account.Cent < cost ? 2 : 0;
        if (result == 0)
        {
            account.Cent -= cost;
            account.Clan.Treasury += cent;
            account.Clan.Exp += cent / 1_000_000;
            account.Sponsorships.Add((DateTime.Now, cent));
        }
        connection.Send("m1011", "01", cent, "04", result);
    }

    // m1012;cent;uid;reason → the leader rescues a member from the treasury, at a 2% fee. 01 the Cent, or 0.
    [Message("m1012")]
    void ClanRescue(Connection connection, string[] fields)
    {
        var member = ClanMate(connection, fields[2]);
        long cent = Money(fields[1]), cost = cent + cent * 2 / 100;
        bool done = member != null && member.Clan.Leader == connection.Account && cent > 0 && member.Clan.Treasury >= cost;
        if (done) (member.Clan.Treasury, member.Cent) = (member.Clan.Treasury - cost, member.Cent + cent);
        if (done) member.Rescues.Add((DateTime.Now, cent));
        if (done) member.RescueReasons.Add(fields[3]);
        connection.Send("m1012", "01", done ? cent : 0);
    }

    // m1013;cent;uid → the account rescues another member from its own Cent, at a 5% fee. 01 the Cent, or 0.
    [Message("m1013")]
    void ClanRescueOwn(Connection connection, string[] fields)
    {
        var account = connection.Account;
        var member = ClanMate(connection, fields[2]);
        long cent = Money(fields[1]), cost = cent + cent * 5 / 100;
        bool done = member != null && member != account && cent > 0 && account.Cent >= cost;
        if (done) (account.Cent, member.Cent) = (account.Cent - cost, member.Cent + cent);
        if (done) member.Rescues.Add((DateTime.Now, cent));
        connection.Send("m1013", "01", done ? cent : 0);
    }

    // m1033 → the account leaves its clan (a leaving leader hands over to the longest member). 01 the clan's id.
    [Message("m1033")]
    void ClanLeave(Connection connection, string[] fields)
    {
        var account = connection.Account;
        var clan = account.Clan;
        account.Clan = null;
        if (clan?.Leader == account) clan.Leader = World.Members(clan).OrderBy(m => m.ClanSince).FirstOrDefault() ?? account;
        connection.Send("m1033", "01", clan?.ID ?? 0);
    }

    // Each day's tickets are drawn after the day ends: the tickets bearing that day's special lottery prize
    // share the jackpot, which then starts again from JackpotBase.
    void DrawJackpot()
    {
        for (; World.JackpotDrawnUntil < DateTime.Today; World.JackpotDrawnUntil = World.JackpotDrawnUntil.AddDays(1))
        {
            var number = LotteryPrizes(World.JackpotDrawnUntil)[0];
            var winners = World.JackpotTickets.Where(t => t.Round == World.JackpotRound && t.Number == number).ToList();
            foreach (var ticket in winners) ticket.Account.Cent += ticket.Won = World.JackpotTotal / winners.Count;
            if (winners.Count > 0) World.JackpotTotal = World.JackpotBase;
            World.JackpotRound++;
        }
    }

    // m11003 → 01 "round,jackpot", 02 the account's unused codes.
    [Message("m11003")]
    void JackpotInfo(Connection connection, string[] fields)
    {
        DrawJackpot();
        connection.Send("m11003", "01", $"{World.JackpotRound},{World.JackpotTotal}", "02", connection.Account.JackpotCodes);
    }

    // m11004;digits → a ticket for the round, for one code. 01 the number ("" when refused), 02 the codes left.
    [Message("m11004")]
    void JackpotBuy(Connection connection, string[] fields)
    {
        DrawJackpot();
        var account = connection.Account;
        bool taken = account.JackpotCodes > 0 && fields[1].Length == 5 && fields[1].All(char.IsAsciiDigit);
        if (taken)
        {
            account.JackpotCodes--;
            World.JackpotTickets.Add(new JackpotTicket { Account = account, Number = fields[1], Time = DateTime.Now, Round = World.JackpotRound });
        }
        connection.Send("m11004", "01", taken ? fields[1] : "", "02", account.JackpotCodes);
    }

    // m11002;page → 01 the account's tickets, newest first: number,time.
    [Message("m11002")]
    void JackpotOwnTickets(Connection connection, string[] fields)
    {
        DrawJackpot();
        var own = World.JackpotTickets.Where(t => t.Account == connection.Account).Reverse();
        connection.Send("m11002", "01", string.Join("|", Page(own, fields[1]).Select(t => $"{t.Number},{Time(t.Time)}")));
    }

    // m11001;page → 01 the tickets that won this month (drawn the day after their day): time,number,Cent won,nick.
    [Message("m11001")]
    void JackpotWinners(Connection connection, string[] fields)
    {
        DrawJackpot();
        var won = World.JackpotTickets.Where(t => t.Won > 0 && t.Time.Date.AddDays(1).Year == DateTime.Now.Year && t.Time.Date.AddDays(1).Month == DateTime.Now.Month).Reverse();
        connection.Send("m11001", "01", string.Join("|", Page(won, fields[1]).Select(t => $"{Time(t.Time)},{t.Number},{t.Won},{t.Account.Nick}")));
    }

    // m11005;page → 01 the tickets of the current round: number,time,nick.
    [Message("m11005")]
    void JackpotRoundTickets(Connection connection, string[] fields)
    {
        DrawJackpot();
        var round = World.JackpotTickets.Where(t => t.Round == World.JackpotRound).Reverse();
        connection.Send("m11005", "01", string.Join("|", Page(round, fields[1]).Select(t => $"{t.Number},{Time(t.Time)},{t.Account.Nick}")));
    }

    // The day whose bets are open: today until LotteryClose, then tomorrow.
    static DateTime LotteryOpenDay => DateTime.Now.TimeOfDay < LotteryClose ? DateTime.Today : DateTime.Today.AddDays(1);

    // m087 P04: 1 bets open, 2 closed and waiting for the draw, 3 drawn, 0 not open yet.
    static int LotteryStatus(DateTime day) => day == LotteryOpenDay ? 1 : day > LotteryOpenDay ? 0
        : day < DateTime.Today || DateTime.Now.TimeOfDay >= LotteryDrawTime ? 3 : 2;

    // A day's draw, the 27 prizes of the northern lottery (special, first, 2 second, 6 third: 5 digits; 4 fourth,
    // 6 fifth: 4 digits; 3 sixth: 3 digits; 4 seventh: 2 digits), random but fixed by the day.
    public static string[] LotteryPrizes(DateTime day)
    {
        var random = new Random(day.Year * 10000 + day.Month * 100 + day.Day);
        return new[] { 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 3, 3, 3, 2, 2, 2, 2 }
            .Select(digits => random.Next((int)Math.Pow(10, digits)).ToString(new string('0', digits))).ToArray();
    }

    // Pays the bets of drawn days: x80 the special prize's last two digits; x3.5 each prize ending in the number;
    // x9 / x35 / x90 all 2 / 3 / 4 numbers among the prizes' endings; x8 the tens digit, x2 the parity (0 even, 1 odd)
    // of the special prize's ending.
    void SettleLottery()
    {
        foreach (var bet in World.LotteryBets.Where(bet => bet.Paid == null && LotteryStatus(bet.Day) == 3))
        {
            var prizes = LotteryPrizes(bet.Day);
            var endings = prizes.Select(prize => prize[^2..]).ToList();
            int hits = bet.Kind switch
            {
                1 => endings[0] == bet.Choice ? 1 : 0,
                2 => endings.Count(ending => ending == bet.Choice),
                3 or 4 or 5 => bet.Choice.Split('_').All(endings.Contains) ? 1 : 0,
                6 => prizes[0][^2..^1] == bet.Choice ? 1 : 0,
                7 => (prizes[0][^1] - '0') % 2 == int.Parse(bet.Choice) ? 1 : 0,
                _ => 0
            };
            bet.Paid = (long)(bet.Cent * LotteryRate[bet.Kind] * hits);
            bet.Account.Cent += bet.Paid.Value;
        }
    }

    static DateTime ParseDay(string text) => DateTime.ParseExact(text, "dd/MM/yyyy", Invariant);

    // m087;date|now;step;mode → 01 the day (date + step days; "now": the open day), 02 the station, 03 the 27 prizes
    // when drawn, 04 the status, 05 the bets on each number in this mode while open: NN,total,full(1/0), 06 the mode.
    [Message("m087")]
    void LotteryDay(Connection connection, string[] fields)
    {
        SettleLottery();
        var day = fields[1] == "now" ? LotteryOpenDay : ParseDay(fields[1]).AddDays(int.Parse(fields[2]));
        int status = LotteryStatus(day), mode = int.Parse(fields[3]);
        var totals = World.LotteryBets.Where(bet => bet.Day == day && bet.Kind == mode).GroupBy(bet => bet.Choice).Select(g => (Number: g.Key, Total: g.Sum(bet => bet.Cent)));
        connection.Send("m087", "01", Day(day), "02", "Miền Bắc", "03", status == 3 ? string.Join(",", LotteryPrizes(day)) : "", "04", status,
            "05", status == 1 ? string.Join(";", totals.Select(t => $"{t.Number},{t.Total},{(t.Total >= LotteryLimit ? 1 : 0)}")) : "", "06", mode);
    }

    // m089;cent;choice;kind;date → 01: 5 taken (the Cent is paid), 1 the day is not open, 2 too little Cent, 3 in a
    // match, 4 over LotteryLimit on the number (x80, x3.5; 02 the Cent still allowed). 02 Cent, 03 choice, 04 kind, 05 date.
    [Message("m089")]
    void LotteryPlaceBet(Connection connection, string[] fields)
    {
        var account = connection.Account;
        long cent = Money(fields[1]);
        int kind = int.Parse(fields[3]);
        var day = ParseDay(fields[4]);
        long allowed = kind <= 2 ? LotteryLimit - World.LotteryBets.Where(bet => bet.Day == day && bet.Kind == kind && bet.Choice == fields[2]).Sum(bet => bet.Cent) : cent;
        int result = LotteryStatus(day) != 1 || kind is < 1 or > 7 ? 1 : cent <= 0 || cent > account.Cent ? 2 : account.InMatchSince != null ? 3 : cent > allowed ? 4 : 5;
        if (result == 5)
        {
            account.Cent -= cent;
            World.LotteryBets.Add(new LotteryBet { Account = account, Kind = kind, Choice = fields[2], Cent = cent, Time = DateTime.Now, Day = day });
        }
        connection.Send("m089", "01", result, "02", result == 4 ? Math.Max(allowed, 0) : cent, "03", fields[2], "04", kind, "05", fields[4]);
    }

    // m088;page;kind → 01 the account's bets (kind 0: all), newest first: kind,choice,Cent,paid or "(1)",time,day.
    [Message("m088")]
    void LotteryOwnBets(Connection connection, string[] fields)
    {
        SettleLottery();
        var own = World.LotteryBets.Where(bet => bet.Account == connection.Account && (fields[2] == "0" || bet.Kind.ToString() == fields[2])).Reverse();
        connection.Send("m088", "01", string.Join(";", Page(own, fields[1]).Select(bet => $"{bet.Kind},{bet.Choice},{bet.Cent},{bet.Paid?.ToString() ?? "(1)"},{Time(bet.Time)},{Day(bet.Day)}")));
    }

    // m090;page;date;kind → 01 the winning bets of the day (kind 0: all): kind,choice,Cent,paid,time,nick.
    [Message("m090")]
    void LotteryWinners(Connection connection, string[] fields)
    {
        SettleLottery();
        var day = ParseDay(fields[2]);
        var won = World.LotteryBets.Where(bet => bet.Day == day && bet.Paid > 0 && (fields[3] == "0" || bet.Kind.ToString() == fields[3])).OrderByDescending(bet => bet.Paid);
        connection.Send("m090", "01", string.Join(";", Page(won, fields[1]).Select(bet => $"{bet.Kind},{bet.Choice},{bet.Cent},{bet.Paid},{Time(bet.Time)},{bet.Account.Nick}")));
    }
}
