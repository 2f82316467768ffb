// Stand-in of the card-game server's matches: the part every card game shares. A running match is a CardMatch
// of the table's game (a subclass marked [Game(id)]); 013 moves go to its [Move("pNN")] methods once the check
// number (016 P08) and the match key (mk) agree; 015 goes to its Stop, 014 to its Snapshot, 026 to its TimeOver.
// End(…) closes the match: balances, wins and losses, MatchesOn, 018 to the table. See /work/notes/MATCH.md.
using System.Globalization;
using System.Reflection;

[AttributeUsage(AttributeTargets.Class)]
public class GameAttribute : Attribute
{
    public readonly int GameID;
    public GameAttribute(int gameID) { GameID = gameID; }
}

// A play move "pNN|f1|f2|…": Key is the index of its match-key field (-1: the move carries none).
[AttributeUsage(AttributeTargets.Method)]
public class MoveAttribute : Attribute
{
    public readonly string Code;
    public int Key = -1;
    public MoveAttribute(string code) { Code = code; }
}

public abstract class CardMatch
{
    public CardServer Server;
    public CardTable Table;
    // The players by seat as at the start (a seat stays its player's after a leave), and those who left.
    public readonly SortedDictionary<int, Account> Seats = new();
    public readonly HashSet<Account> Quit = new();
    public readonly List<int> Deck = Enumerable.Range(0, 52).OrderBy(_ => Random.Shared.Next()).ToList();
    public readonly DateTime Started = DateTime.Now;
    public bool Ended;
    readonly HashSet<string> done = new();

    public string Key => Table.MatchKey;
    public long Bet => Table.Bet;
    public Account At(int seat) => Seats.GetValueOrDefault(seat);
    public int SeatOf(Account account) => Seats.FirstOrDefault(s => s.Value == account).Key;
    // True the first time only: for a move every seated client sends.
    public bool Once(string what) => done.Add(what);
    public List<int> Deal(int count)
    {
        var cards = Deck.Take(count).ToList();
        Deck.RemoveRange(0, cards.Count);
        return cards;
    }
    // The seat after this one (in seat order, wrapping) whose player passes the test.
    public int Next(int seat, Func<int, bool> test = null) =>
        Seats.Keys.Where(s => s > seat).Concat(Seats.Keys.Where(s => s <= seat)).FirstOrDefault(s => test == null || test(s));
    public void ToTable(string code, params object[] attributes) => Server.ToTable(Table, code, attributes);
    // 013 CMD=cmd with the attributes, to everyone at the table.
    public void Reply(string cmd, params object[] attributes) => ToTable("013", new object[] { "CMD", cmd }.Concat(attributes).ToArray());
    // Runs the action later under the World's lock, unless the match has ended meanwhile.
    public void Later(double seconds, Action action) => Task.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(_ =>
    {
        lock (Server.World) if (!Ended) action();
    });

    public virtual void Begin() { }
    // 015;text from a client (the text after "015;").
    public virtual void Stop(Connection connection, string text) { }
    // 014: the P01 snapshot for a spectator, or null.
    public virtual string Snapshot() => null;
    // 026;step;uid from a client whose game leaves the time-out to the server.
    public virtual void TimeOver(Connection connection, string[] fields) { }
    // No player of the match is at the table any more.
    public bool Deserted => !Server.At(Table).Any(c => Seats.ContainsValue(c.Account) && !Quit.Contains(c.Account));
    public bool Absent(int seat) => !Server.At(Table).Any(c => c.Account == At(seat));
    // A player left the table during the match: he is in Quit; with nobody of the match left, Abandon().
    public virtual void Left(Account account)
    {
        Quit.Add(account);
        if (Deserted) Abandon();
    }
    // Default: each leaver loses Bet × the players' count, paid to those who stayed.
    public virtual void Abandon() =>
        End(Seats.Values.OrderBy(Quit.Contains).Select(a => (a, Quit.Contains(a) ? -Bet * Seats.Count : Bet, Quit.Contains(a) ? 2 : 1)).ToList(), "");

    // Ends the match. Rows in the order of 018 P02: the account, its Cent won (+) or lost (−), 1 won / 2 lost /
    // 0 neither; the first row, if it won and is at the table, starts the next match. A loss is at most the
    // account's Cent; what the losers pay is shared among the winners in proportion to their gains.
    // Then 018 01 1, 02 "P<uid>=level,delta,0,Cent,result,exp,0,seconds,gems;…", 03 detail.
    public void End(IList<(Account Account, long Cent, int Result)> rows, string detail)
    {
        if (Ended) return;
        Ended = true;
        var deltas = rows.Select(r => r.Cent < 0 ? -Math.Min(-r.Cent, r.Account.Cent) : 0).ToArray();
        long paid = -deltas.Sum(), gains = rows.Where(r => r.Cent > 0).Sum(r => r.Cent), shared = 0;
        var winners = Enumerable.Range(0, rows.Count).Where(i => rows[i].Cent > 0).ToList();
        foreach (var i in winners) shared += deltas[i] = gains == 0 ? 0 : paid * rows[i].Cent / gains;
        if (winners.Count > 0) deltas[winners[0]] += paid - shared;
        int seconds = (int)(DateTime.Now - Started).TotalSeconds;
        var entries = new List<string>();
        for (int i = 0; i < rows.Count; i++)
        {
            var (account, _, result) = rows[i];
            int exp = result == 1 ? 10 : 5, gems = result == 1 && account.CollectGem ? 1 : 0;
            account.Cent += deltas[i];
            account.Exp += exp;
            account.Gem += gems;
            if (result == 1) account.Wins++;
            if (result == 2) account.Losses++;
            entries.Add(string.Create(CultureInfo.InvariantCulture, $"P{account.UserID}={account.Level},{deltas[i]},0,{account.Cent},{result},{exp},0,{seconds},{gems}"));
        }
        foreach (var account in Seats.Values)
        {
            account.InMatchSince = null;
            account.MatchesOn[DateTime.Today] = account.MatchesOn.GetValueOrDefault(DateTime.Today) + 1;
        }
        Table.Playing = false;
        if (rows.Count > 0 && rows[0].Result == 1 && !Absent(SeatOf(rows[0].Account))) Table.First = rows[0].Account;
        Server.Matches.Remove(Table);
        ToTable("018", "01", 1, "02", string.Join(";", entries), "03", detail);
    }
}

public partial class CardServer
{
    public readonly Dictionary<CardTable, CardMatch> Matches = new();
    static readonly Dictionary<int, Type> Games = typeof(CardMatch).Assembly.GetTypes()
        .Where(t => t.GetCustomAttribute<GameAttribute>() != null).ToDictionary(t => t.GetCustomAttribute<GameAttribute>().GameID);
    static readonly Dictionary<(Type, string), (MoveAttribute Move, MethodInfo Method)> Moves = Games.Values
        .SelectMany(t => t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Select(m => (Type: t, Method: m, Move: m.GetCustomAttribute<MoveAttribute>())).Where(x => x.Move != null))
        .ToDictionary(x => (x.Type, x.Move.Code), x => (x.Move, x.Method));

    partial void MatchStarted(CardTable table)
    {
        if (!Games.TryGetValue(table.GameID, out var type)) return;
        var match = (CardMatch)Activator.CreateInstance(type);
        match.Server = this;
        match.Table = table;
        foreach (var player in table.Players) match.Seats[table.SeatOf(player)] = player;
        Matches[table] = match;
        match.Begin();
    }

    // A game with no match here (Chắn) has no moves or result: its match ends when a player stands up or leaves.
    partial void MatchLeft(CardTable table, Account account)
    {
        if (Matches.TryGetValue(table, out var match)) match.Left(account);
        else
        {
            table.Playing = false;
            foreach (var player in table.Players) player.InMatchSince = null;
        }
    }

    CardMatch MatchOf(Connection connection) => Session(connection).Table is CardTable table && Matches.TryGetValue(table, out var match) ? match : null;

    // 013;pNN|…;check from a player of the running match: the move's method, when the check number and the
    // move's match key are the match's.
    [Message("013")]
    void PlayMove(Connection connection, string[] fields)
    {
        var match = MatchOf(connection);
        if (match == null || fields.Length < 3 || !match.Seats.ContainsValue(connection.Account) || fields[2] != match.Table.Check.ToString()) return;
        var move = fields[1].Split('|');
        if (!Moves.TryGetValue((match.GetType(), move[0]), out var found)) Console.WriteLine($"CardServer: no move {fields[1]}");
        else if (found.Move.Key < 0 || found.Move.Key < move.Length && move[found.Move.Key] == match.Key)
            try { found.Method.Invoke(match, new object[] { connection, move }); }
            catch (TargetInvocationException error) { throw error.InnerException; }
    }

    [Message("015")]
    void StopMatch(Connection connection, string[] fields) => MatchOf(connection)?.Stop(connection, string.Join(";", fields[1..]));

    // 014;_ → 014 01 the running match for a spectator.
    [Message("014")]
    void MatchData(Connection connection, string[] fields)
    {
        if (MatchOf(connection)?.Snapshot() is string snapshot) connection.Send("014", "01", snapshot);
    }

    [Message("026")]
    void TimeOver(Connection connection, string[] fields) => MatchOf(connection)?.TimeOver(connection, fields);

    // 071;pNN|v (a rule toggle of the owner) → 013 CMD=pNN 01=v to the table.
    [Message("071")]
    void RuleToggle(Connection connection, string[] fields)
    {
        var move = fields[1].Split('|');
        if (Session(connection).Table is CardTable table && table.Owner == connection.Account && move.Length > 1) ToTable(table, "013", "CMD", move[0], "01", move[1]);
    }

    // 060: a seated client has shown the result; nothing to answer.
    [Message("060")]
    void ResultShown(Connection connection, string[] fields) { }
}
