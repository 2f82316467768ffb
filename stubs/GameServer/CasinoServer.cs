// Stand-in of the game's casino servers (Bầu cua 27, Sicbo 28, Roulette 29, Xóc đĩa 30), one port each.
// Rounds run on a timer: betting open for BettingSeconds (003), then a random result (004) shown for
// ResultSeconds, each winning bet paid at its kind's rate; bets (005, each stake pushed to all with 006),
// the round list (010), one round's detail (008) and the player's own bets (007), paged.
// What a result wins follows the client's SicboRule.ListKQ, SocDiaRule.ListKQ and RouletteRule.ListGroup;
// Roulette pays the rate its bet dialog shows (RouletteRule.TILEGoupBet).
using System.Globalization;

public class CasinoRound
{
    public int ID;
    public bool Open = true;
    public DateTime Ends, Drawn;
    public int[] Result;
    public readonly List<CasinoBet> Bets = new();
}

public class CasinoBet { public CasinoRound Round; public Account Account; public int Kind; public long Cent, Paid; public DateTime Time; }

[Serves(27, 28, 29, 30, PortPerGame = true)]
public class CasinoServer : Server
{
    public const int BauCua = 27, Sicbo = 28, Roulette = 29, SocDia = 30, PageSize = 10;
    // Lengths of a round's phases; tests shorten them before GameServerHost.Start.
    public static int BettingSeconds = 30, ResultSeconds = 15;
    // Sicbo totals 4..17 (kinds 22..35).
    static readonly int[] SicboTotalRates = { 60, 30, 17, 12, 8, 6, 6, 6, 6, 8, 12, 17, 30, 60 };
    static readonly int[] Red = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
    // The numbers each RouletteRule.ListGroup entry covers, in its order.
    static readonly List<int[]> RouletteGroups = MakeRouletteGroups();
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    public readonly List<CasinoRound> Rounds = new();
    public CasinoRound Round => Rounds[^1];
    Timer timer;
    bool stopped;

    int ResultLength => GameID switch { Roulette => 1, SocDia => 4, _ => 3 };

    public override void Start(int port)
    {
        base.Start(port);
        timer = new Timer(_ => { lock (World) if (!stopped) { if (Round.Open) Close(); else Open(); } });
        lock (World) Open();
    }

    public override void Stop()
    {
        lock (World) { stopped = true; timer.Dispose(); }
        base.Stop();
    }

    void Open()
    {
        Rounds.Add(new CasinoRound { ID = Rounds.Count + 1, Ends = DateTime.Now.AddSeconds(BettingSeconds) });
        timer.Change(BettingSeconds * 1000, Timeout.Infinite);
        foreach (var connection in Connections) connection.Send("003", "01", BettingSeconds, "02", Round.ID);
    }

    void Close()
    {
        var round = Round;
        round.Open = false;
        round.Drawn = DateTime.Now;
        round.Ends = round.Drawn.AddSeconds(ResultSeconds);
        round.Result = Enumerable.Range(0, ResultLength).Select(_ => GameID switch { Roulette => Random.Shared.Next(37), SocDia => Random.Shared.Next(2), _ => Random.Shared.Next(1, 7) }).ToArray();
        var won = Winning(round.Result).ToList();
        foreach (var bet in round.Bets)
        {
            int times = won.Count(kind => kind == bet.Kind);
            bet.Paid = times == 0 ? 0 : bet.Cent * (1 + times * Rate(bet.Kind));
            bet.Account.Cent += bet.Paid;
        }
        var winners = string.Join(";", round.Bets.Where(bet => bet.Paid > 0).GroupBy(bet => bet.Account).Select(group => $"{group.Key.UserID}|{group.Sum(bet => bet.Paid)}"));
        var reply = new List<object> { "01", ResultSeconds };
        reply.AddRange(Numbered(2, round.Result.Cast<object>()));
        reply.AddRange(Numbered(GameID is BauCua or SocDia ? 11 : 2 + ResultLength, new object[] { round.ID, winners }));
        timer.Change(ResultSeconds * 1000, Timeout.Infinite);
        foreach (var connection in Connections) connection.Send("004", reply.ToArray());
    }

    // The kinds a result wins, a die face once per die showing it (as the client's ListKQ gives them).
    IEnumerable<int> Winning(int[] result)
    {
        if (GameID == Roulette) return Enumerable.Range(0, RouletteGroups.Count).Where(kind => RouletteGroups[kind].Contains(result[0]));
        if (GameID == SocDia)
        {
            int zeros = result.Count(coin => coin == 0);
            return new[] { zeros % 2 == 0 ? 1 : 2 }.Concat(zeros switch { 4 => new[] { 3 }, 0 => new[] { 4 }, 3 => new[] { 5 }, 1 => new[] { 6 }, _ => new int[0] });
        }
        var kinds = result.ToList();
        if (GameID == BauCua) return kinds;
        int total = result.Sum();
        bool triple = result.Distinct().Count() == 1;
        for (int a = 1, kind = 7; a <= 5; a++)
            for (int b = a + 1; b <= 6; b++, kind++)
                if (result.Contains(a) && result.Contains(b)) kinds.Add(kind);
        if (total >= 4 && total <= 17) kinds.Add(total + 18);
        if (!triple) kinds.Add(total <= 10 ? 36 : 37);
        foreach (var face in result.Distinct().Where(face => result.Count(die => die == face) >= 2)) kinds.Add(37 + face);
        if (triple) kinds.AddRange(new[] { 43 + result[0], 50 });
        return kinds;
    }

    // What a winning stake earns on top of being returned, per unit.
    int Rate(int kind) => GameID switch
    {
        Sicbo => kind <= 6 ? 1 : kind <= 21 ? 5 : kind <= 35 ? SicboTotalRates[kind - 22] : kind <= 37 ? 1 : kind <= 43 ? 10 : kind <= 49 ? 180 : 30,
        SocDia => kind <= 2 ? 1 : kind <= 4 ? 15 : 3,
        Roulette => RouletteGroups[kind].Length switch { 1 => 30, 2 => 15, 3 => 10, 4 => 7, 12 => 2, _ => 1 },
        _ => 1,
    };

    static List<int[]> MakeRouletteGroups()
    {
        var groups = Enumerable.Range(0, 37).Select(number => new[] { number }).ToList();
        groups.AddRange(new[] { new[] { 0, 1 }, new[] { 0, 2 }, new[] { 0, 3 } });
        for (int row = 1; row <= 34; row += 3)
        {
            groups.Add(new[] { row, row + 1 });
            groups.Add(new[] { row + 1, row + 2 });
            for (int i = 0; i < 3 && row < 34; i++) groups.Add(new[] { row + i, row + i + 3 });
        }
        groups.AddRange(new[] { new[] { 0, 1, 2 }, new[] { 0, 2, 3 } });
        for (int row = 1; row <= 34; row += 3) groups.Add(new[] { row, row + 1, row + 2 });
        groups.Add(new[] { 0, 1, 2, 3 });
        for (int row = 1; row < 34; row += 3)
            for (int i = 0; i < 2; i++) groups.Add(new[] { row + i, row + i + 1, row + i + 3, row + i + 4 });
        var numbers = Enumerable.Range(1, 36).ToList();
        for (int column = 1; column <= 3; column++) groups.Add(numbers.Where(number => number % 3 == column % 3).ToArray());
        for (int dozen = 0; dozen < 3; dozen++) groups.Add(numbers.GetRange(12 * dozen, 12).ToArray());
        groups.Add(numbers.GetRange(0, 18).ToArray());
        groups.Add(numbers.GetRange(18, 18).ToArray());
        groups.Add(numbers.Where(number => number % 2 == 0).ToArray());
        groups.Add(numbers.Where(number => number % 2 == 1).ToArray());
        groups.Add(Red);
        groups.Add(numbers.Except(Red).ToArray());
        return groups;
    }

    static IEnumerable<object> Numbered(int first, IEnumerable<object> values) => values.SelectMany((value, i) => new[] { (first + i).ToString("00"), value });

    static IEnumerable<T> Page<T>(IEnumerable<T> items, string page) => items.Skip((int.Parse(page) - 1) * PageSize).Take(PageSize);

    // A round's result, or the client's "none yet" for one still open (dice 0, coins and wheel -1).
    IEnumerable<int> Shown(CasinoRound round) => round.Result ?? Enumerable.Repeat(GameID is BauCua or Sicbo ? 0 : -1, ResultLength);

    // 001;userID;flag → the round's state: open flag, result, stakes by kind, seconds left, round, balance.
    [Message("001")]
    void Join(Connection connection, string[] fields)
    {
        var account = connection.Account = World.Find(int.Parse(fields[1]));
        var round = Round;
        var stakes = round.Bets.GroupBy(bet => bet.Kind).OrderBy(group => group.Key).ToDictionary(group => group.Key, group => group.Sum(bet => bet.Cent));
        var reply = new List<object> { "01", round.Open ? 1 : 0 };
        reply.AddRange(Numbered(2, (round.Result ?? new int[ResultLength]).Cast<object>()));
        if (GameID == BauCua) reply.AddRange(Numbered(5, Enumerable.Range(1, 6).Select(kind => (object)stakes.GetValueOrDefault(kind))));
        else reply.AddRange(new object[] { GameID == SocDia ? "06" : "05", string.Join(";", stakes.Select(stake => $"{stake.Key}|{stake.Value}")) });
        reply.AddRange(new object[] { "11", Math.Max(0, (int)Math.Ceiling((round.Ends - DateTime.Now).TotalSeconds)), "12", round.ID, "13", account.Cent });
        connection.Send("001", reply.ToArray());
    }

    // 005;cent;kind;host;port → 01: 1 a card match still running, 3 betting closed, 2 not enough Cent,
    // 4 taken (02 the balance); a taken stake goes to every client as 006.
    [Message("005")]
    void Bet(Connection connection, string[] fields)
    {
        var account = connection.Account;
        long cent = (long)double.Parse(fields[1], Invariant);
        int kind = int.Parse(fields[2]);
        int answer = account.InMatchSince != null ? 1 : !Round.Open ? 3 : cent > account.Cent ? 2 : 4;
        if (answer == 4)
        {
            account.Cent -= cent;
            Round.Bets.Add(new CasinoBet { Round = Round, Account = account, Kind = kind, Cent = cent, Time = DateTime.Now });
        }
        connection.Send("005", "01", answer, "02", account.Cent);
        if (answer == 4)
            foreach (var other in Connections) other.Send("006", GameID == BauCua ? "07" : "01", cent, GameID == BauCua ? "08" : "02", kind);
    }

    // 007;page → 01 the account's bets, newest first: round|time|kind|result…|stake|paid.
    [Message("007")]
    void OwnBets(Connection connection, string[] fields)
    {
        var bets = Rounds.SelectMany(round => round.Bets).Where(bet => bet.Account == connection.Account).Reverse();
        connection.Send("007", "01", string.Join(";", Page(bets, fields[1]).Select(bet =>
            string.Join("|", new object[] { bet.Round.ID, bet.Time.ToString("HH:mm:ss", Invariant), bet.Kind }.Concat(Shown(bet.Round).Cast<object>()).Concat(new object[] { bet.Cent, bet.Paid })))));
    }

    // 010;page → 01 the finished rounds, newest first: round|result….
    [Message("010")]
    void History(Connection connection, string[] fields) =>
        connection.Send("010", "01", string.Join(";", Page(Rounds.Where(round => !round.Open).Reverse(), fields[1]).Select(round => round.ID + "|" + string.Join("|", round.Result))));

    // 008;round;0 → 01 "round,date,result…" and 02 its bets "time|nick|stake|paid|kind;…" (both "" for no finished round).
    [Message("008")]
    void Detail(Connection connection, string[] fields)
    {
        var round = Rounds.Find(round => round.ID == int.Parse(fields[1]) && !round.Open);
        connection.Send("008", "01", round == null ? "" : $"{round.ID},{round.Drawn.ToString("dd/MM/yyyy", Invariant)},{string.Join(",", round.Result)}",
            "02", round == null ? "" : string.Join(";", round.Bets.Select(bet => $"{bet.Time.ToString("HH:mm:ss", Invariant)}|{bet.Account.Nick}|{bet.Cent}|{bet.Paid}|{bet.Kind}")));
    }
}
