// Stand-in of the game's card-game server (Phỏm 1, Xì tố 2, Cào 6, Mậu binh 8, Chắn 9, Poker 10, Tiến lên 19):
// game login, the lobby with its board list, private tables, the item chest and invitations, and the table jobs
// every card game shares (seats, owner, start, chat, smiley, lock, kick, exchange). Every table holds a house
// account seated at its last seat, so that one client can start a match. A match's moves, end and result
// (013/014/015/018/060) are in CardServer.Match*.cs, reached through MatchStarted and MatchLeft.
using System.Globalization;

public partial class Account
{
    public int Exp, Wins, Losses;
    public bool CollectGem;
    public List<ChestItem> Items;
    public int Level => Math.Min(10, 1 + Exp / 1000);
}

public class ChestItem { public int ID, Uses; public string Property, Name; public long MinCent; public DateTime Expires; }

public class CardTable
{
    public int ID, GameID, Group, Time;
    public string Name;
    public long Bet;
    public bool Locked;
    public Account Owner, House;
    public Account[] Seats;
    // Everyone at the table, seated or watching (the house included).
    public readonly List<Account> Members = new();
    public readonly HashSet<Account> Invited = new(), Kicked = new();
    // The running match: its players (seated at the start), the key its moves carry (mk), the number the clients
    // send with each 013 (016 P08), and who starts the next one (016 P01; the owner when not seated).
    public bool Playing;
    public List<Account> Players = new();
    public string MatchKey;
    public int Check;
    public Account First;
    public long MinCent => Bet * CardServer.MinBets;
    public int SeatOf(Account account) => Array.IndexOf(Seats, account) + 1;
}

public class CardSession { public int GameID; public CardTable Table; }

[Serves(1, 2, 6, 8, 9, 10, 19)]
public partial class CardServer : Server
{
    public const long MinBets = 10, PotBase = 10_000_000;
    static readonly long[] PublicBets = { 10_000, 20_000, 50_000, 100_000, 1_000_000, 10_000_000 };
    static readonly Dictionary<int, int> SeatCount = new() { [1] = 4, [2] = 5, [6] = 8, [8] = 4, [9] = 4, [10] = 7, [19] = 4 };
    static readonly (string Property, string Name, long MinCent)[] ChestKinds =
        { ("I003", "Phỏm x2", 0), ("I004", "Xì tố x2", 0), ("I005", "Tiến lên x2", 0), ("I014", "Phỏm 1 triệu", 20_000_000), ("I022", "Mậu binh 3 triệu", 60_000_000) };
    static readonly string[] PlayerNames = { "01", "02", "22", "04", "05", "07", "08", "09", "10", "11", "20", "24", "25", "26", "32", "33", "34", "35", "36", "37", "38", "39", "40" };
    public readonly List<CardTable> Tables = new();
    public readonly Dictionary<int, long> Pots = new();
    readonly Random random = new();
    int lastTableID;

    partial void MatchStarted(CardTable table);
    partial void MatchLeft(CardTable table, Account account);

    public static CardSession Session(Connection connection) => (CardSession)connection.State;
    public IEnumerable<Connection> At(CardTable table) => Connections.Where(c => c.State is CardSession s && s.Table == table);
    IEnumerable<Connection> InLobby(int gameID) => Connections.Where(c => c.State is CardSession s && s.GameID == gameID && s.Table == null);
    public void ToTable(CardTable table, string code, params object[] attributes) { foreach (var c in At(table).ToList()) c.Send(code, attributes); }
    // 041 makes the lobby's clients ask for the board list again.
    void BoardsChanged(int gameID) { foreach (var c in InLobby(gameID)) c.Send("041", "01", ""); }
    // 022 to the lobby's clients when a board's seats change: 01 the board, 02 its seated "nick###nick", 03 the owner's
    // avatar, 04 2 locked / 1, 05 "".
    void SeatsChanged(CardTable t) { foreach (var c in InLobby(t.GameID)) c.Send("022", "01", t.ID, "02", Nicks(t), "03", t.Owner?.Avatar ?? "", "04", t.Locked ? 2 : 1, "05", ""); }
    public long PotOf(int gameID) { Pots.TryAdd(gameID, PotBase); return Pots[gameID]; }
    static string Nicks(CardTable table) => string.Join("###", table.Seats.Where(a => a != null).Select(a => a.Nick));

    static object[] PlayerValues(Account a, CardTable t) => new object[] { a.UserID, a.Nick, a.Level, a.Avatar, 0, a.Cent, 0, 0, a.Exp, "", t?.SeatOf(a) ?? 0,
        a.Wins, a.Losses, t != null && t.Owner == a ? 1 : 0, a.Clan?.ID ?? 0, a.Clan?.Avatar ?? "", a.Clan?.Name ?? "", a.Clan?.Level ?? 0, a.Clan?.Leader?.UserID ?? 0, 1, "", 0, a.Gem };

    // 004: the table (or with t null the lobby) and its people in ";"-terminated lists.
    static object[] Snapshot(int gameID, CardTable t, IEnumerable<Account> people)
    {
        var values = people.Select(a => PlayerValues(a, t)).ToList();
        var attributes = new List<object> { "17", t?.ID ?? 0, "18", t?.Name ?? "", "12", t?.Playing == true ? "Playing" : "NotPlaying", "13", t?.Bet ?? 0, "27", t?.Time ?? 20,
            "14", t?.MinCent ?? 0, "15", 0, "16", 0, "19", t?.Group ?? 1, "41", gameID, "23", "" };
        for (int i = 0; i < PlayerNames.Length; i++)
            attributes.AddRange(new object[] { PlayerNames[i], string.Concat(values.Select(v => Convert.ToString(v[i], CultureInfo.InvariantCulture) + ";")) });
        return attributes.ToArray();
    }

    // 003: one person came, 31 how many are there now.
    static object[] Came(Account a, CardTable t, int count) => PlayerNames.Zip(PlayerValues(a, t), (name, value) => new[] { name, value }).SelectMany(p => p).Concat(new object[] { "31", count }).ToArray();

    CardTable NewTable(int gameID, int group, long bet, int time, Account owner)
    {
        var table = new CardTable { ID = ++lastTableID, GameID = gameID, Group = group, Bet = bet, Time = time, Owner = owner, Seats = new Account[SeatCount[gameID]] };
        table.Name = group == 1 ? $"Chung {Tables.Count(t => t.GameID == gameID && t.Group == 1) + 1}" : $"Riêng {table.ID}";
        table.House = World.Register($"nhacai{table.ID}", $"nhacai{table.ID}@house.vn", Guid.NewGuid().ToString("N"));
        table.House.Cent = Math.Max(table.House.Cent, table.MinCent * 10);
        Tables.Add(table);
        Seat(table, table.House, table.Seats.Length);
        return table;
    }

    // 001;gameID;server;email;password;IP;mobile → suc 1, 01 the key the client appends, 001 the account's data; then
    // the lobby 004 (17 "0", 41 the game) and 003 to all in the lobby, the client too (its 31 counts the client).
    [Message("001")]
    void LogIn(Connection connection, string[] fields)
    {
        int gameID = int.Parse(fields[1]);
        var account = World.Accounts.Find(a => a.Email.Equals(fields[3], StringComparison.OrdinalIgnoreCase) && a.Password == fields[4]);
        if (account == null || !SeatCount.ContainsKey(gameID))
        {
            connection.Send("001", "suc", 0);
            return;
        }
        if (!Tables.Any(t => t.GameID == gameID)) foreach (var bet in PublicBets) NewTable(gameID, 1, bet, 20, null);
        connection.Account = account;
        connection.State = new CardSession { GameID = gameID };
        var clan = account.Clan;
        connection.Send("001", "suc", 1, "01", Guid.NewGuid().ToString("N")[..8], "001", string.Join(",", account.UserID, account.Nick, "", account.Avatar, 0, "", account.Cent, "", 0,
            account.Exp, connection.Address, account.Level, 1, account.Wins, account.Losses, "", "", account.Gold, 0, "", "", "", "", account.Gem, clan?.ID ?? 0, clan?.Avatar ?? "",
            clan?.Name ?? "", clan?.Level ?? 0, clan?.Leader?.UserID ?? 0, 0, 1, "", connection.Address, account.Password));
        EnterLobby(connection);
    }

    void EnterLobby(Connection connection)
    {
        var session = Session(connection);
        session.Table = null;
        var lobby = InLobby(session.GameID).ToList();
        connection.Send("004", Snapshot(session.GameID, null, lobby.Select(c => c.Account)));
        foreach (var other in lobby) other.Send("003", Came(connection.Account, null, lobby.Count));
    }

    // 007 → 001 the game's tables "id,name,bet,seated/seats,,,,group,nick###nick,,2 locked / 1", "@!!!@"-separated.
    [Message("007")]
    void BoardList(Connection connection, string[] fields) => connection.Send("007", "001", string.Join("@!!!@", Tables.Where(t => t.GameID == Session(connection).GameID)
        .Select(t => $"{t.ID},{t.Name},{t.Bet},{t.Seats.Count(a => a != null)}/{t.Seats.Length},,,,{t.Group},{Nicks(t)},,{(t.Locked ? 2 : 1)}")));

    // 128 → 01 the game's gold pot.
    [Message("128")]
    void PotValue(Connection connection, string[] fields) => connection.Send("128", "01", PotOf(Session(connection).GameID));

    // 037;time;bet;;uid → 037 05 the new private table, which the client joins with 038; 038 while the account's
    // last match runs; 065 with too little Cent for the bet.
    [Message("037")]
    void Create(Connection connection, string[] fields)
    {
        var account = connection.Account;
        long bet = (long)double.Parse(fields[2], CultureInfo.InvariantCulture);
        if (account.InMatchSince != null) connection.Send("038", "01", "");
        else if (bet <= 0 || account.Cent < bet * MinBets) connection.Send("065", "01", Math.Max(bet, 1) * MinBets);
        else
        {
            connection.Send("037", "05", NewTable(Session(connection).GameID, 2, bet, int.Parse(fields[1]), account).ID);
            BoardsChanged(Session(connection).GameID);
        }
    }

    [Message("038")]
    void JoinCreated(Connection connection, string[] fields) { if (fields[2] == "1") Join(connection, int.Parse(fields[1])); }

    // 003;board;group → 004 the table and 003 to those at it; 008 no such table, locked (not invited) or kicked;
    // 065 01 the Cent needed. 003;0 leaves the table for the lobby.
    [Message("003")]
    void JoinOrLeave(Connection connection, string[] fields)
    {
        if (fields[1] != "0") Join(connection, int.Parse(fields[1]));
        else
        {
            var table = Session(connection).Table;
            EnterLobby(connection);
            if (table != null) Leave(table, connection.Account);
        }
    }

    void Join(Connection connection, int id)
    {
        var session = Session(connection);
        var account = connection.Account;
        var table = Tables.Find(t => t.ID == id && t.GameID == session.GameID);
        if (table == null || table.Kicked.Contains(account) || table.Locked && table.Owner != account && !table.Invited.Contains(account)) connection.Send("008", "01", "");
        else if (account.Cent < table.MinCent) connection.Send("065", "01", table.MinCent);
        else
        {
            var left = session.Table;
            session.Table = table;
            if (left != null && left != table) Leave(left, account);
            if (!table.Members.Contains(account)) table.Members.Add(account);
            connection.Send("004", Snapshot(table.GameID, table, table.Members));
            foreach (var other in At(table).Where(c => c != connection)) other.Send("003", Came(account, table, table.Members.Count));
        }
    }

    // To those still at the table: 005 01 uid, 02 seat, 05 the owner, 06 1 when the leaver was in the running match,
    // 07 how many are left. A private table nobody is at is closed; a public one gets its house back.
    void Leave(CardTable table, Account account)
    {
        int seat = table.SeatOf(account);
        bool inMatch = table.Playing && table.Players.Contains(account);
        table.Members.Remove(account);
        if (seat > 0) table.Seats[seat - 1] = null;
        if (table.Owner == account) table.Owner = NextOwner(table, account);
        ToTable(table, "005", "01", account.UserID, "02", seat, "03", 0, "05", table.Owner?.UserID ?? 0, "06", inMatch ? 1 : 0, "07", table.Members.Count);
        if (inMatch) MatchLeft(table, account);
        if (!At(table).Any())
        {
            table.Kicked.Clear();
            if (table.Group == 2) Tables.Remove(table);
            else if (table.SeatOf(table.House) == 0) Seat(table, table.House, Array.IndexOf(table.Seats, null) + 1);
        }
        if (!Tables.Contains(table)) BoardsChanged(table.GameID);
        else if (seat > 0 || !At(table).Any()) SeatsChanged(table);
    }

    static Account NextOwner(CardTable table, Account except) => table.Seats.FirstOrDefault(a => a != null && a != table.House && a != except);

    protected override void OnClosed(Connection connection)
    {
        if (connection.State is not CardSession { Table: CardTable table } session) return;
        session.Table = null;
        Leave(table, connection.Account);
    }

    // 034 → 01 Cent, 02 the chest "id,name,image,counted,expires,description,screens,playing,property,min Cent,uses;…".
    [Message("034")]
    void Chest(Connection connection, string[] fields)
    {
        var account = connection.Account;
        connection.Send("034", "01", account.Cent, "02", string.Join(";", ChestOf(account).Select(i =>
            $"{i.ID},{i.Name},{i.ID},1,{i.Expires.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)},{i.Name},1,12,{i.Property},{i.MinCent},{i.Uses}")), "03", 0, "04", 0);
    }

    // A new account's chest: one of each kind, five uses, for 30 days.
    static List<ChestItem> ChestOf(Account account) => account.Items ??= ChestKinds.Select((k, i) => new ChestItem
        { ID = i + 1, Property = k.Property, Name = k.Name, MinCent = k.MinCent, Uses = 5, Expires = DateTime.Today.AddDays(30) }).ToList();

    // Ixxx;id → Ixxx 01 id, 02 1 used (one use less) / 0 used up, expired or too little Cent.
    [Message("I003"), Message("I004"), Message("I005"), Message("I014"), Message("I022")]
    void UseItem(Connection connection, string[] fields)
    {
        var account = connection.Account;
        var item = ChestOf(account).Find(i => i.Property == fields[0] && i.ID.ToString() == fields[1]);
        bool used = item != null && item.Uses > 0 && item.Expires > DateTime.Now && account.Cent >= item.MinCent;
        if (used) item.Uses--;
        connection.Send(fields[0], "01", fields[1], "02", used ? 1 : 0);
    }

    // 032 → 01 those in the lobby with Cent enough for the table, "uid,nick,Cent@!!!@…".
    [Message("032")]
    void Invitable(Connection connection, string[] fields)
    {
        var table = Session(connection).Table;
        connection.Send("032", "01", table == null ? "" : string.Join("@!!!@", InLobby(table.GameID).Select(c => c.Account).Where(a => a.Cent >= table.MinCent).Select(a => $"{a.UserID},{a.Nick},{a.Cent}")));
    }

    // 031;uid → to that account in the lobby 031 01 inviter, 02 table, 03 group, 04 bet; it may then join even if locked.
    [Message("031")]
    void Invite(Connection connection, string[] fields)
    {
        var table = Session(connection).Table;
        var invitee = table == null ? null : InLobby(table.GameID).FirstOrDefault(c => c.Account.UserID.ToString() == fields[1]);
        if (invitee == null) return;
        table.Invited.Add(invitee.Account);
        invitee.Send("031", "01", connection.Account.Nick, "02", table.ID, "03", table.Group, "04", table.Bet);
    }

    // 012;seat → 010 to the table (01 uid, 02 seat, 04 Cent, 08 1 for the owner); else 011 01: 1 too little Cent
    // (02 Cent, 03 the minimum), 2 seat taken (or already seated), 3 the last match still runs (02 its seconds).
    [Message("012")]
    void SitDown(Connection connection, string[] fields)
    {
        var table = Session(connection).Table;
        var account = connection.Account;
        int seat = int.Parse(fields[1]);
        if (table == null) return;
        if (account.InMatchSince is DateTime since) connection.Send("011", "01", 3, "02", (int)(DateTime.Now - since).TotalSeconds);
        else if (account.Cent < table.MinCent) connection.Send("011", "01", 1, "02", account.Cent, "03", table.MinCent);
        else if (seat < 1 || seat > table.Seats.Length || table.Seats[seat - 1] != null || table.SeatOf(account) > 0) connection.Send("011", "01", 2);
        else
        {
            Seat(table, account, seat);
            SeatsChanged(table);
        }
    }

    // The first account to sit at a table without an owner (or owned by its house) becomes the owner; a 049 tells the
    // table that the house is no longer it.
    void Seat(CardTable table, Account account, int seat)
    {
        var before = table.Owner;
        table.Seats[seat - 1] = account;
        if (!table.Members.Contains(account)) table.Members.Add(account);
        if (account != table.House && (table.Owner == null || table.Owner == table.House)) table.Owner = account;
        ToTable(table, "010", "01", account.UserID, "02", seat, "03", 0, "04", account.Cent, "06", 0, "07", 0, "08", table.Owner == account ? 1 : 0);
        if (before != null && before != table.Owner) ToTable(table, "049", "01", before.UserID, "02", account.UserID);
    }

    // 025 → 025 to the table: 01 uid, 02 seat, 03 the owner (passed to another seated account, else to the house). Not in a running
    // match, but for one of a game with no match here (Chắn), which ends.
    [Message("025")]
    void StandUp(Connection connection, string[] fields)
    {
        var table = Session(connection).Table;
        var account = connection.Account;
        int seat = table?.SeatOf(account) ?? 0;
        bool inMatch = seat > 0 && table.Playing && table.Players.Contains(account);
        if (seat == 0 || inMatch && Matches.ContainsKey(table)) return;
        if (inMatch) MatchLeft(table, account);
        table.Seats[seat - 1] = null;
        if (table.Owner == account) table.Owner = NextOwner(table, account) ?? table.House;
        ToTable(table, "025", "01", account.UserID, "02", seat, "03", table.Owner?.UserID ?? 0);
        SeatsChanged(table);
    }

    // 016;bet;time;uid from the seated owner, with two or more seated and no match running → 016 to the table: 01 who
    // starts, 08 the check number, 09 the pot, 03–07 bet, time, minimum, maximum, N. Else 017.
    [Message("016")]
    void StartMatch(Connection connection, string[] fields)
    {
        var table = Session(connection).Table;
        var players = table?.Seats.Where(a => a != null).ToList();
        if (table == null || table.Owner != connection.Account || table.Playing || players.Count < 2 || !players.Contains(connection.Account))
        {
            connection.Send("017", "01", "");
            return;
        }
        table.Playing = true;
        table.Players = players;
        table.MatchKey = random.Next(100_000, 1_000_000).ToString();
        table.Check = random.Next(1, 1_000_000);
        foreach (var player in players) player.InMatchSince = DateTime.Now;
        var first = players.Contains(table.First) ? table.First : table.Owner;
        ToTable(table, "016", "01", first.UserID, "08", table.Check, "09", PotOf(table.GameID), "03", table.Bet, "04", table.Time, "05", table.MinCent, "06", 0, "07", 0);
        MatchStarted(table);
    }

    // 009;nick;seat;text;2;uid → a bare 009 to the table: 03 text, 04 uid.
    [Message("009")]
    void Chat(Connection connection, string[] fields)
    {
        var table = Session(connection).Table;
        if (table != null) foreach (var c in At(table).ToList()) c.SendBare("009", "03", string.Join(";", fields[3..^2]), "04", connection.Account.UserID);
    }

    // 021;seat;;smiley → 021 to the table: 01 the sender's seat, 03 the smiley.
    [Message("021")]
    void Smiley(Connection connection, string[] fields)
    {
        var table = Session(connection).Table;
        int seat = table?.SeatOf(connection.Account) ?? 0;
        if (seat > 0) ToTable(table, "021", "01", seat, "02", "", "03", fields[3]);
    }

    // 043;board;1/0 from the owner of a private table → 043 01 1 locked / 0 open, to the table.
    [Message("043")]
    void Lock(Connection connection, string[] fields)
    {
        var table = Session(connection).Table;
        if (table == null || table.Owner != connection.Account || table.Group != 2) return;
        table.Locked = fields[2] == "1";
        ToTable(table, "043", "01", table.Locked ? 1 : 0);
        BoardsChanged(table.GameID);
    }

    // 046;uid from the owner → 046 01 uid to the table, and that account leaves it (and may not come back while
    // anyone is at it). Not for a player of the running match.
    [Message("046")]
    void Kick(Connection connection, string[] fields)
    {
        var table = Session(connection).Table;
        var target = table?.Members.Find(a => a.UserID.ToString() == fields[1]);
        if (target == null || target == connection.Account || table.Owner != connection.Account || table.Playing && table.Players.Contains(target)) return;
        ToTable(table, "046", "01", target.UserID);
        table.Kicked.Add(target);
        foreach (var c in At(table).Where(c => c.Account == target).ToList()) Session(c).Table = null;
        Leave(table, target);
    }

    // 049;uid from the owner, to a seated account → 049 01 old owner, 02 new owner, to the table.
    [Message("049")]
    void NewOwner(Connection connection, string[] fields)
    {
        var table = Session(connection).Table;
        var target = table?.Seats.FirstOrDefault(a => a != null && a.UserID.ToString() == fields[1]);
        if (target == null || table.Owner != connection.Account) return;
        table.Owner = target;
        ToTable(table, "049", "01", connection.Account.UserID, "02", target.UserID);
    }

    // I001;uid;2 (one Gold) or I001;uid;3;n (n Gem) → I001 01: 2 Gold→Cent, 3 Gem→Cent, 5 in a match, 0 too little;
    // 02 Cent, 03 Gold (2) or Gem.
    [Message("I001")]
    void Exchange(Connection connection, string[] fields)
    {
        var account = connection.Account;
        int kind = int.Parse(fields[2]), quantity = kind == 3 ? int.Parse(fields[3]) : 1;
        int result = account.InMatchSince != null ? 5 : kind == 2 && account.Gold >= 1 ? 2 : kind == 3 && quantity > 0 && account.Gem >= quantity ? 3 : 0;
        if (result == 2) (account.Cent, account.Gold) = (account.Cent + World.CentPerGold, account.Gold - 1);
        if (result == 3) (account.Cent, account.Gem) = (account.Cent + quantity * World.CentPerGem, account.Gem - quantity);
        connection.Send("I001", "01", result, "02", account.Cent, "03", result == 2 ? account.Gold : account.Gem);
    }

    // 100;1/0 → 100 01: 1 the account collects gems from its matches, 0 not.
    [Message("100")]
    void CollectGem(Connection connection, string[] fields)
    {
        connection.Account.CollectGem = fields[1] == "1";
        connection.Send("100", "01", connection.Account.CollectGem ? 1 : 0);
    }
}
