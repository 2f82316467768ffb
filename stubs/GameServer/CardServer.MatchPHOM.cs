// Stand-in of the card-game server's Phỏm matches (game 1): the deal, the moves the clients send (draw, discard,
// eat, lay down and off, swap, stop, Ù, pass) relayed in the form OnUIGameReceive_PHOM reads, and the result.
// Cards 0..51: rank id/4 (A … K, worth 1 … 13), suit id%4. The clients decide the end (015); an absent player's
// Ù (nobody to send 015 for him) ends the match here. The week's top (10111) counts the matches won.
using System.Globalization;

[Game(1)]
public class PhomMatch : CardMatch
{
    class Hand
    {
        public List<int> Cards = new(), Discards = new();
        public List<List<int>> Taken = new();
        public int Eats, Chots, Eaten, TimeOuts;
        public bool Laid, Stopped;
    }

    readonly SortedDictionary<int, Hand> hands = new();
    readonly List<(int Owner, List<int> Cards)> board = new();
    readonly List<(int From, int To, int Bets)> payments = new();
    int first, turn, lastCard = -1, lastSeat, star, uBeginSeat, uBeginKind;
    bool drawn, lucky, caK;

    Hand Of(int seat) => hands.TryGetValue(seat, out var hand) ? hand : hands[seat] = new Hand();
    static List<int> Cards(string text) => text == "" ? new List<int>() : text.Split(',').Select(int.Parse).ToList();
    static string Text(IEnumerable<int> cards) => string.Join(",", cards);
    static bool IsMeld(List<int> cards) => cards.Count >= 3 && (cards.All(c => c / 4 == cards[0] / 4)
        || cards.All(c => c % 4 == cards[0] % 4) && cards.Max() - cards.Min() == 4 * (cards.Count - 1) && cards.Distinct().Count() == cards.Count);
    bool Own(Connection connection, int seat) => connection.Account == At(seat);

    // The disjoint phỏms covering the most cards.
    static List<List<int>> Melds(List<int> cards)
    {
        List<List<int>> best = new();
        void Search(List<int> rest, List<List<int>> chosen)
        {
            if (rest.Count == 0)
            {
                if (chosen.Sum(m => m.Count) > best.Sum(m => m.Count)) best = chosen.ToList();
                return;
            }
            int low = rest[0];
            var others = rest.Skip(1).ToList();
            Search(others, chosen);
            var same = others.Where(c => c / 4 == low / 4).ToList();
            var candidates = Enumerable.Range(1, (1 << same.Count) - 1).Select(mask => same.Where((_, bit) => (mask >> bit & 1) == 1).ToList()).Where(m => m.Count >= 2).ToList();
            for (int k = 1; others.Contains(low + 4 * k); k++) if (k >= 2) candidates.Add(Enumerable.Range(1, k).Select(j => low + 4 * j).ToList());
            foreach (var meld in candidates) Search(others.Except(meld).ToList(), chosen.Append(meld.Prepend(low).OrderByDescending(c => c).ToList()).ToList());
        }
        Search(cards.OrderBy(c => c).ToList(), new List<List<int>>());
        return best;
    }

    static bool IsU(List<int> cards) => Melds(cards).Sum(m => m.Count) >= cards.Count - 1;

    // p01|uids|seats|coins|startUid|bet|UCaK|luckyStar → the hands (10 cards to the first, 9 to the others), and
    // an Ù at the deal: the first player's 10 cards in phỏms but one (KindUBegin 3: all ten).
    [Move("p01")]
    void DealCards(Connection connection, string[] f)
    {
        if (f.Length < 8 || !Once("p01")) return;
        caK = f[6] == "true";
        lucky = f[7] == "true";
        first = Seats.FirstOrDefault(s => s.Value.UserID.ToString() == f[4]).Key;
        if (first == 0) first = Seats.Keys.First();
        foreach (var seat in Seats.Keys) Of(seat).Cards = Deal(seat == first ? 10 : 9);
        turn = first;
        var melds = Melds(Of(first).Cards);
        int covered = melds.Sum(m => m.Count);
        if (covered >= 9) (uBeginSeat, uBeginKind) = (first, covered == 10 ? 8 : 1);
        Reply("p01", "Cards", string.Join(";", hands.Select(h => h.Key + ":" + Text(h.Value.Cards))), "fP", first, "rC", Deck.Count, "mk", Key,
            "sl", lucky ? 1 : 0, "uck", caK ? 1 : 0, "PlayerUBegin", uBeginSeat > 0 ? uBeginSeat : "",
            "CardUBegin", uBeginSeat > 0 ? string.Join("_", melds.Select(Text)) : "", "KindUBegin", uBeginKind == 8 ? "3" : "");
        if (uBeginSeat > 0 && Absent(uBeginSeat)) Finish(uBeginSeat, uBeginKind);
    }

    // p03|seat|mk|timeout: the seat whose turn it is draws the top card, once a turn.
    [Move("p03", Key = 2)]
    void Draw(Connection connection, string[] f)
    {
        int seat = int.Parse(f[1]);
        var hand = Of(seat);
        if (seat != turn || drawn || Deck.Count == 0 || hand.Cards.Count > 9) return;
        drawn = true;
        if (f.Length > 3 && f[3] == "1") hand.TimeOuts++;
        int card = Deal(1)[0];
        hand.Cards.Add(card);
        Reply("p03", "P", seat, "cID", card, "rC", Deck.Count, "mk", Key);
        if (Absent(seat) && IsU(hand.Cards)) Finish(seat, 1);
    }

    // p02|card|seat|nextStar|mk|timeout: the seat whose turn it is discards (that it has drawn first is the client's check).
    [Move("p02", Key = 4)]
    void Discard(Connection connection, string[] f)
    {
        int card = int.Parse(f[1]), seat = int.Parse(f[2]);
        var hand = Of(seat);
        if (seat != turn || !hand.Cards.Contains(card)) return;
        hand.Cards.Remove(card);
        hand.Discards.Add(card);
        if (f.Length > 5 && f[5] == "1") hand.TimeOuts++;
        (lastCard, lastSeat, turn, drawn) = (card, seat, Next(seat), false);
        Reply("p02", "P", seat, "cID", card, "rC", Deck.Count, "nextP", turn, "RoundChotHa", hand.Discards.Count >= 3 ? "1" : "0", "KeepChot", 0, "mk", Key, "numout", hand.TimeOuts);
    }

    // p04|handCards|taken|seat|giver|nextStar|mk: instead of drawing, the last discard with hand cards as a phỏm.
    // The giver pays a bet (4 for the chốt: the eater's fourth round).
    [Move("p04", Key = 6)]
    void Eat(Connection connection, string[] f)
    {
        var used = Cards(f[1]);
        int card = int.Parse(f[2]), seat = int.Parse(f[3]), giver = int.Parse(f[4]);
        var hand = Of(seat);
        if (seat != turn || drawn || card != lastCard || giver != lastSeat || !used.All(hand.Cards.Contains) || !IsMeld(used.Append(card).ToList())) return;
        drawn = true;
        lastCard = -1;
        used.ForEach(c => hand.Cards.Remove(c));
        Of(giver).Discards.Remove(card);
        hand.Taken.Add(used.Append(card).OrderByDescending(c => c).ToList());
        bool chot = hand.Discards.Count >= 3;
        if (chot) hand.Chots++;
        else hand.Eats++;
        Of(giver).Eaten++;
        payments.Add((giver, seat, chot ? 4 : 1));
        if (lucky) star = seat;
        Reply("p04", "Cards", f[1], "CardAn", card, "P", seat, "BeforePlayer", giver, "rC", Deck.Count, "StarAfter", f[5], "Anga", chot ? 0 : 1, "mk", Key, "sl", star);
    }

    // p05|melds|seat|mk (every seated client sends it): the seat's eaten phỏms go onto the table.
    [Move("p05", Key = 3)]
    void ReturnTaken(Connection connection, string[] f)
    {
        int seat = int.Parse(f[2]);
        var hand = Of(seat);
        if (hand.Taken.Count == 0 || !Once("p05|" + seat)) return;
        Reply("p05", "P", seat, "Phoms", string.Join("_", hand.Taken.Select(Text)), "mk", Key);
        hand.Taken.ForEach(m => board.Add((seat, m)));
        hand.Taken.Clear();
        hand.Laid = true;
    }

    // p06|cards|seat|kind|mk|addRemove|downRemove: kind 1 lays cards off onto the table's phỏms, else lays phỏms down.
    [Move("p06", Key = 4)]
    void LayDown(Connection connection, string[] f)
    {
        var cards = Cards(f[1]);
        int seat = int.Parse(f[2]);
        var hand = Of(seat);
        if (!Own(connection, seat) || !cards.All(hand.Cards.Contains)) return;
        cards.ForEach(c => hand.Cards.Remove(c));
        if (f[3] == "1") foreach (var card in cards) board.Find(m => IsMeld(m.Cards.Append(card).ToList())).Cards?.Add(card);
        else
        {
            Melds(cards).ForEach(m => board.Add((seat, m)));
            hand.Laid |= cards.Count > 0;
        }
        (turn, drawn) = (Next(seat), false);
        Reply("p06", "P", seat, "Cards", f[1], "nextP", turn, "rC", Deck.Count, "mk", Key, "k", f[3], "ca", f.ElementAtOrDefault(5) ?? "", "cd", f.ElementAtOrDefault(6) ?? "");
    }

    // p07|meldCards|handCards|seat|mk: hand cards take the places of cards of the eaten phỏms, which stay phỏms.
    [Move("p07", Key = 4)]
    void Swap(Connection connection, string[] f)
    {
        List<int> meldCards = Cards(f[1]), handCards = Cards(f[2]);
        int seat = int.Parse(f[3]);
        var hand = Of(seat);
        if (!Own(connection, seat) || meldCards.Count != handCards.Count || !handCards.All(hand.Cards.Contains) || !meldCards.All(c => hand.Taken.Any(m => m.Contains(c)))) return;
        var taken = hand.Taken.Select(m => m.Select(c => meldCards.Contains(c) ? handCards[meldCards.IndexOf(c)] : c).ToList()).ToList();
        if (!taken.All(IsMeld)) return;
        hand.Taken = taken;
        handCards.ForEach(c => hand.Cards.Remove(c));
        hand.Cards.AddRange(meldCards);
        Reply("p07", "P", seat, "cID", f[1], "Cards", f[2], "mk", Key);
    }

    // p08|board|seat|mk: the board as the player's client has it, for spectators.
    [Move("p08", Key = 3)]
    void Board(Connection connection, string[] f) => Reply("p08", "Cards", f[1], "mk", Key);

    // p09|seat|mk (every seated client sends it): the player stops (left or too many time-outs); the turn stays.
    [Move("p09", Key = 2)]
    void PlayerStop(Connection connection, string[] f)
    {
        int seat = int.Parse(f[1]);
        if (!Seats.ContainsKey(seat) || !Once("p09|" + seat)) return;
        Of(seat).Stopped = true;
        Reply("p09", "nextP", turn, "mk", Key);
    }

    // p10|melds|seat|begin|mk: the winner's phỏms at his Ù; they leave his hand.
    [Move("p10", Key = 4)]
    void ShowU(Connection connection, string[] f)
    {
        int seat = int.Parse(f[2]);
        if (!Own(connection, seat)) return;
        var hand = Of(seat);
        foreach (var meld in f[1].Split('_').Select(Cards)) meld.ForEach(c => hand.Cards.Remove(c));
        hand.Laid = true;
    }

    // p12|seat|mk: the seat must lay down now.
    [Move("p12", Key = 2)]
    void MustLayDown(Connection connection, string[] f)
    {
        int seat = int.Parse(f[1]);
        if (!Own(connection, seat)) return;
        turn = seat;
        Reply("p12", "PlayerDown", seat, "mk", Key);
    }

    // p15|seat|mk: the lay-down turn ends (or timed out); once a seat.
    [Move("p15", Key = 2)]
    void Pass(Connection connection, string[] f)
    {
        int seat = int.Parse(f[1]);
        if (!Seats.ContainsKey(seat) || !Once("p15|" + seat)) return;
        (turn, drawn) = (Next(seat), false);
        Reply("p15", "P", seat, "nextP", turn, "mk", Key);
    }

    // 015;type_seat_mk: 1 Ù of seat, 5 Ù tròn, 0 all have laid down, 2 broken (seat = the leavers' 0-based seats).
    public override void Stop(Connection connection, string text)
    {
        var parts = text.Split('_');
        if (parts.Length < 3 || parts[^1] != Key) return;
        int.TryParse(parts[1], out int seat);
        if (parts[0] == "2") foreach (var index in parts[1].Split(',').Where(i => i != "")) Of(int.Parse(index) + 1).Stopped = true;
        if (parts[0] == "1" || parts[0] == "5") Finish(seat, parts[0] == "5" ? 8 : seat == uBeginSeat ? uBeginKind : 1);
        else if (parts[0] == "0" || parts[0] == "2") Finish(0, 0);
    }

    public override void Abandon() => Finish(0, 0);

    int Points(int seat) => Of(seat).Cards.Sum(c => c / 4 + 1);
    bool Out(int seat) => Of(seat).Stopped || Quit.Contains(At(seat));

    // The result: the Ù (winner > 0, kind 1 or 8) takes 5 bets from each; else the fewest points win (ties: earlier in
    // the order of play) and the k-th place pays k bets, a player with no phỏm laid (móm) or who left 4. Eaten cards
    // and the lucky star (one more bet from each to its holder if he comes first) are paid on top.
    // 03: per P02 entry "chốt eaten,points,kind,eaten,was eaten,0,star" then "|0|0".
    void Finish(int winner, int kind)
    {
        var order = Seats.Keys.OrderBy(s => s == winner ? 0 : 1).ThenBy(Out).ThenBy(s => !Of(s).Laid).ThenBy(Points).ThenBy(s => (s - first + 8) % 4).ToList();
        var delta = Seats.Keys.ToDictionary(s => s, _ => 0L);
        void Pay(int from, int to, long bets) { delta[from] -= bets * Bet; delta[to] += bets * Bet; }
        for (int i = 1; i < order.Count; i++) Pay(order[i], order[0], winner > 0 ? 5 : Out(order[i]) || !Of(order[i]).Laid ? 4 : i);
        foreach (var (from, to, bets) in payments) Pay(from, to, bets);
        if (lucky && star == order[0]) foreach (var seat in order.Skip(1)) Pay(seat, star, 1);
        int KindOf(int s) => s == winner ? kind : Out(s) ? 4 : winner == 0 && !Of(s).Laid ? 5 : 0;
        End(order.Select((s, i) => (At(s), delta[s], i == 0 ? 1 : 2)).ToList(),
            string.Join("|", order.Select(s => $"{Of(s).Chots},{(s == winner ? 0 : Points(s))},{KindOf(s)},{Of(s).Eats},{Of(s).Eaten},0,{(lucky && star == s ? 1 : 0)}")) + "|0|0");
        Server.PhomWins.Add((DateTime.Today, At(order[0])));
    }

    // 014 P01: star seat|discards '-'|eaten phỏms '-' (cards:card_…)|table phỏms (c,c,c,owner_…)|cards left|hands '_'|
    // |Cent '_'|seats '_'|uids '_'|lucky star 1/0|its holder|UCaK 1/0.
    public override string Snapshot() => hands.Count == 0 ? null : string.Join("|", first,
        string.Join("-", hands.Values.Select(h => Text(h.Discards))),
        string.Join("-", hands.Values.Select(h => string.Join("_", h.Taken.Select(m => Text(m) + ":" + m[0])))),
        string.Join("_", board.Select(m => Text(m.Cards) + "," + m.Owner)), Deck.Count,
        string.Join("_", hands.Values.Select(h => Text(h.Cards))), "",
        string.Join("_", hands.Keys.Select(s => At(s).Cent)), string.Join("_", hands.Keys), string.Join("_", hands.Keys.Select(s => At(s).UserID)),
        lucky ? 1 : 0, star, caK ? 1 : 0);
}

public partial class CardServer
{
    // The winners of the Phỏm matches settled, by day.
    public readonly List<(DateTime Day, Account Winner)> PhomWins = new();

    // 10111;uid from the dealer at a Phỏm result → 10111 to the table: 01 the week's (Monday to Sunday) top five by Phỏm
    // matches won "nick;wins,…", 02 and 03 its first and last day, 04 the matches settled in it, 05 0: the race is
    // plain wins, none of the client's Ù races 1–10.
    [Message("10111")]
    void PhomWeekTop(Connection connection, string[] fields)
    {
        var monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
        var week = PhomWins.Where(w => w.Day >= monday).ToList();
        var top = week.GroupBy(w => w.Winner).OrderByDescending(g => g.Count()).Take(5).Select(g => g.Key.Nick + ";" + g.Count());
        if (Session(connection).Table is CardTable table) ToTable(table, "10111", "01", string.Join(",", top), "02", monday.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
            "03", monday.AddDays(6).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), "04", week.Count, "05", 0);
    }
}
