using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// A match of Mậu binh, Xì tố, Poker and Cào from the lobby to its result, played by the client at seat 1 of
/// "Chung 1" against the table's house (whose turns run out) and, where the game needs a second player to bet
/// against, a second client speaking the protocol at seat 2. Turns are shortened to a few seconds.
/// </summary>
public class ShowdownMatchTests : IDisposable
{
    Bot bot;
    public void Dispose()
    {
        bot?.Dispose();
        Session.Stop();
    }

    /// <summary>A second player: logs in to the game server, then answers what the table sends with React.</summary>
    sealed class Bot : IDisposable
    {
        readonly TcpClient tcp;
        public readonly Account Account;
        public readonly ConcurrentQueue<Dictionary<string, string>> Frames = new();
        public Action<Bot, Dictionary<string, string>> React = (_, _) => { };
        public int Seat, Dealt;
        public long Bet, Round;
        public string Key = "", Check = "";

        public Bot(int game)
        {
            Account = Session.World.Register("doithu", "doithu@mail.vn", "abc123");
            tcp = new TcpClient("127.0.0.1", Session.Ports[game]);
            new Thread(Read) { IsBackground = true }.Start();
            Send($"001;{game};0;doithu@mail.vn;abc123;127.0.0.1;1");
            Assert.True(SpinWait.SpinUntil(() => Frames.Any(f => f[""] == "004"), 10000));
        }

        public void Send(string cmd)
        {
            var body = cmd + ";k";
            var bytes = Encoding.UTF8.GetBytes($"@%^%@{body.Length}@#^#@{body}");
            lock (tcp) tcp.GetStream().Write(bytes, 0, bytes.Length);
        }

        public void Move(string move) => Send($"013;{move};{Check}");

        public void Sit(CardTable table, int seat)
        {
            (Seat, Bet) = (seat, table.Bet);
            Send($"003;{table.ID};1");
            Send($"012;{seat}");
            Assert.True(Session.Until(() => Global._manager.ListWinner[Account.UserID] is Winner w && w.noPlayer == seat));
        }

        void Read()
        {
            var text = new StringBuilder();
            var buffer = new byte[4096];
            try
            {
                for (int n; (n = tcp.GetStream().Read(buffer, 0, buffer.Length)) > 0;)
                {
                    text.Append(Encoding.ASCII.GetString(buffer, 0, n));
                    for (int end; (end = text.ToString().IndexOf('\0')) >= 0; text.Remove(0, end + 1))
                    {
                        var element = Regex.Match(text.ToString(0, end), @"<(\w+)((?:\s+\w+=""[^""]*"")*)\s*/>");
                        if (!element.Success) continue;
                        var frame = Regex.Matches(element.Groups[2].Value, @"(\w+)=""([^""]*)""").ToDictionary(a => a.Groups[1].Value,
                            a => Regex.Replace(a.Groups[2].Value, @"&#(\d+);", c => char.ConvertFromUtf32(int.Parse(c.Groups[1].Value))));
                        frame[""] = element.Groups[1].Value;
                        if (frame[""] == "016") Check = frame["08"];
                        if (frame.TryGetValue("mk", out var key)) Key = key;
                        Frames.Enqueue(frame);
                        React(this, frame);
                    }
                }
            }
            catch (Exception) { }
        }

        public void Dispose() => tcp.Close();
    }

    /// <summary>
    /// Xì tố and Poker: opens a round with the table's bet on two cards, else checks; follows any bet.
    /// </summary>
    static void Bets(Bot bot, Dictionary<string, string> f)
    {
        if (f[""] != "013") return;
        string seat = bot.Seat.ToString(), cmd = f["CMD"];
        if (cmd == "p01" || cmd == "p08") bot.Dealt = int.Parse(f["indexcard"]);
        if (cmd == "p11") bot.Round = 0;
        if (cmd == "p02" && f["no"] == seat) bot.Move(bot.Dealt == 2 ? $"p06|{seat}|{bot.Bet}|{bot.Key}" : $"p05|{seat}|{bot.Key}");
        if (cmd != "p03" && cmd != "p04" && cmd != "p05" && cmd != "p06" && cmd != "p10") return;
        if (f["P"] == seat) bot.Round += long.Parse(f.GetValueOrDefault("coinfollow") ?? f.GetValueOrDefault("coinbet") ?? "0");
        long betmax = long.Parse(f["betmax"]);
        if ((f.GetValueOrDefault("endround") ?? f.GetValueOrDefault("IsPlayNext")) != "1" && f["nextP"] == seat)
            bot.Move(betmax > bot.Round ? $"p03|{seat}|{betmax - bot.Round}|{bot.Key}" : $"p05|{seat}|{bot.Key}");
    }

    /// <summary>
    /// Starts the client and, with a second player, the bot (whose game login opens the public tables, whose turns
    /// are then set to seconds); the client takes seat 1 of "Chung 1", the bot seat 2.
    /// </summary>
    CardTable Enter(int game, int seconds, bool withBot)
    {
        Session.Start();
        Session.World.Register("tester", "tester@mail.vn", "abc123");
        bot = new Bot(game);
        var server = (CardServer)GameServerHost.GameServers[game];
        lock (Session.World) foreach (var t in server.Tables) t.Time = seconds;
        Session.Login("tester@mail.vn", "abc123");
        Session.EnterTable(game);
        var table = server.Tables.Find(t => t.GameID == game && t.Name == "Chung 1");
        if (withBot) bot.Sit(table, 2);
        return table;
    }

    static void Chip(string dialogType, string chip) => Session.Do($"click BetDialog/{chip} {dialogType}.PhinhButton_Click");

    static Account Me => Session.World.Accounts.Find(a => a.Email == "tester@mail.vn");
    static bool Active(string path) => UnityStandIn.SceneRoot.transform.Find(path).gameObject.activeInHierarchy;
    static void Start()
    {
        Session.Do("click StartGame_btn GamePlayManager.ChiaBai_btn_Click");
        Assert.True(Session.Until(() => Global._manager.isPlaying));
    }
    static long Cents(CardTable table) => table.Seats.Where(a => a != null).Sum(a => a.Cent);

    /// <summary>What the engine does when a card is dragged from one box and dropped on another.</summary>
    static void Drag(BoxCardBINH from, object card, BoxCardBINH to)
    {
        var dragged = from.transform.Find("Card" + card).GetComponent<CardBINHManager>();
        var pointer = new UnityEngine.EventSystems.PointerEventData { pointerDrag = dragged.gameObject };
        dragged.OnBeginDrag(pointer);
        to.OnDrop(pointer);
        dragged.OnEndDrag(pointer);
    }

    /// <summary>
    /// Rows the client's own rules accept: the best five cards of the hand at the back, the best five of the rest
    /// in the middle, the last three in front.
    /// </summary>
    static (List<int> Front, List<int> Middle, List<int> Back) Arrangement(List<int> cards)
    {
        static CardRow Row(List<int> row)
        {
            var list = new ArrayList(row);
            list.Sort(BINHRule._DESC);
            return new CardRow { CardList = list };
        }
        static List<int> Best(List<int> from) => Enumerable.Range(0, 1 << from.Count).Where(m => System.Numerics.BitOperations.PopCount((uint)m) == 5)
            .Select(m => from.Where((_, i) => (m >> i & 1) == 1).ToList()).Aggregate((a, b) => BINHRule.CompareEqualCHI(Row(b), Row(a)) > 0 ? b : a);
        var back = Best(cards);
        var middle = Best(cards.Except(back).ToList());
        return (cards.Except(back).Except(middle).ToList(), middle, back);
    }


    [Fact]
    public void MauBinh()
    {
        var table = Enter(8, 6, false);
        long cents = Cents(table);
        var game = UnityEngine.Object.FindObjectOfType<GamePlayManager_BINH>();
        var panel = game.boxKeoBai;
        Start();
        Assert.True(Session.Until(() => panel.BOXCARDKEO.Cards.Count == 13));
        // The suggestion shows the hand arranged and leaves the dealt cards in place.
        Session.Do("click BoxKeoBai BoxKeoBaiBINH.AutoBinhButtonClick");
        Assert.Equal(new[] { 13, 13 }, new[] { "BoxGOIY/BoxCardShow1", "BoxKeoBai/BoxCard1" }.Select(box => Regex.Matches(Session.Do("show " + box), @"\bCard\d+").Count));
        var (front, middle, back) = Arrangement(panel.BOXCARDKEO.Cards.Cast<int>().ToList());
        Assert.Equal(0, new BINHUser().CheckCHI(new ArrayList(front.Concat(middle).Concat(back).ToList())));
        // Dragged: the front row, then the best five to the middle; "up" moves the other five to the back row.
        foreach (int card in front) Drag(panel.BOXCARDKEO, card, panel.BOXCHIDAU);
        foreach (int card in back) Drag(panel.BOXCARDKEO, card, panel.BOXCHIGIUA);
        Assert.Equal(new[] { 5, 3, 5, 0 }, new[] { panel.BOXCARDKEO, panel.BOXCHIDAU, panel.BOXCHIGIUA, panel.BOXCHICUOI }.Select(b => b.Cards.Count));
        Session.Do("click BoxKeoBai/BUTTON/up_btn BoxKeoBaiBINH.MoveCardButtonClick");
        Assert.Equal(middle.OrderBy(c => c), panel.BOXCHICUOI.Cards.Cast<int>().OrderBy(c => c));
        // A back row weaker than the middle is refused; with the two swapped the rows go.
        Session.Do("click BoxKeoBai BoxKeoBaiBINH.XepXongButtonClick");
        Assert.Equal("Chi giữa không được lớn hơn chi cuối", Session.Toast);
        Assert.True(Active("BoxKeoBai"));
        Session.Do("click BoxKeoBai/BUTTON/change2_btn BoxKeoBaiBINH.ChangeCardButtonClick");
        Session.Do("click BoxKeoBai BoxKeoBaiBINH.XepXongButtonClick");
        Assert.False(Active("BoxKeoBai"));
        // Arranging again, then done again.
        Session.Do("click XepLai_btn GamePlayManager_BINH.XepLaiButtonClick");
        Assert.True(Active("BoxKeoBai"));
        Session.Do("click BoxKeoBai BoxKeoBaiBINH.XepXongButtonClick");
        // At the time-out every hand is shown; the house never arranged and loses every row.
        Assert.True(Session.Until(() => !Global._manager.isPlaying, 20));
        Assert.Equal("CHƯA BINH", Session.Text("BOXCARDSHOW/BoxCardShow4/MessBINH/Text"));
        // Each seat shows its hand in its three rows.
        int Shown(int seat) => new[] { "CHIDAU", "CHIGIUA", "CHICUOI" }.Sum(row => Regex.Matches(Session.Do($"show BOXCARDSHOW/BoxCardShow{seat}/{row}"), @"\n  Card\d+").Count);
        Assert.True(Session.Until(() => Shown(1) == 13 && Shown(4) == 13, 5));
        long won = Me.Cent - 50_000_000;
        Assert.True(won > 0);
        Assert.Equal("+" + Global.FormatNum(won.ToString()), Session.Text("BOXCARDSHOW/BoxCardShow1/CoinWin"));
        Assert.Equal(cents, Cents(table));
    }

    [Fact]
    public void XiTo()
    {
        var table = Enter(2, 3, true);
        bot.React = Bets;
        long cents = Cents(table);
        Start();
        var game = UnityEngine.Object.FindObjectOfType<GamePlayManager_XITO>();
        Bet(() => game.BetDialog.gameObject.activeSelf, "BetDialogXITO", "GamePlayManager_XITO", () => game.Main.CountCard);
        // Shown down at five cards: the kinds the server gave are those of the client's own rules.
        Assert.Equal(5, game.Main.CountCard);
        foreach (var user in game.Main.ListUser.Where(u => u.UserID > 0 && u.IsAvailable))
            Assert.Equal(XITORule.GetType((ArrayList)user.ListCardPlay.Clone()), user.KindResult);
        Assert.Equal(Global.FormatNum((Me.Cent - 50_000_000).ToString()), Session.Text("TEXT/Notice1"));
        Assert.Equal(cents, Cents(table));
    }

    [Fact]
    public void Poker()
    {
        var table = Enter(10, 3, true);
        bot.React = Bets;
        long cents = Cents(table);
        Start();
        var game = UnityEngine.Object.FindObjectOfType<GamePlayManager_POKER>();
        Bet(() => game.BetDialog.gameObject.activeSelf, "BetDialogPOKER", "GamePlayManager_POKER", () => game.Main.CountCard);
        Assert.Equal(7, game.Main.CountCard);
        ArrayList Max(POKERUser user) => POKERRule.GetListCardMax(user.ListCardPlay, game.Main.BoardCard);
        foreach (var user in game.Main.ListUser.Where(u => u.UserID > 0 && u.KindResult < 10))
            Assert.Equal(POKERRule.GetType(Max(user)), user.KindResult);
        // The better hand of the two that stayed in took the pot (a tie shares it).
        Assert.Equal(POKERRule.Compare2ListCard(Max(game.Main.ListUser[0]), Max(game.Main.ListUser[1])), Math.Sign(Me.Cent - 50_000_000));
        Assert.Equal(Global.FormatNum((Me.Cent - 50_000_000).ToString()), Session.Text("TEXT/Notice1"));
        Assert.Equal(cents, Cents(table));
    }

    /// <summary>
    /// Xì tố and Poker: plays the client's turns until the result: follows a bet; when it may open, raises
    /// 100 000 with the bet dialog, whose chips the first time ask for 50 000 (under the minimum) and
    /// 100 000 000 (over the balance).
    /// </summary>
    void Bet(Func<bool> dialog, string dialogType, string gameType, Func<int> dealt)
    {
        bool refused = false;
        while (Session.Until(() => !Global._manager.isPlaying || dealt() >= 2 && (dialog() || Active("BUTTON/Follow_btn")), 40) && Global._manager.isPlaying)
        {
            if (!dialog()) Session.Do($"click BUTTON/Follow_btn {gameType}.FollowButtonClick");
            else
            {
                if (!refused)
                {
                    Chip(dialogType, "Bet50K_btn");
                    Assert.Equal("100.000", Session.Text("BetDialog/BetNum/Text"));
                    Chip(dialogType, "Bet100Tr_btn");
                    Assert.Equal(Global.FormatNum(Global._manager.MyWinner.WinCoin.ToString()), Session.Text("BetDialog/BetNum/Text"));
                    Session.Do($"click BetDialog {dialogType}.ResetButton_Click");
                    refused = true;
                }
                Chip(dialogType, "Bet100K_btn");
                Session.Do($"click BetDialog {dialogType}.BetButton_Click");
            }
            Session.Until(() => !dialog() && !Active("BUTTON/Follow_btn"), 3);
        }
        Assert.False(Global._manager.isPlaying);
        Assert.True(refused);
    }

    [Fact]
    public void Cao()
    {
        var table = Enter(6, 5, true);
        bot.React = (b, f) =>
        {
            if (f[""] != "013") return;
            if (f["CMD"] == "p01") b.Move($"p09|{b.Seat}|{b.Account.UserID}");
            if (f["CMD"] == "p06") b.Move($"p07|{f["gid"]}|{b.Seat}|{b.Account.UserID}");
            if (f["CMD"] == "p10" && f["uinvite"] == b.Account.UserID.ToString())
                b.Move($"p11|{f["nobet"]}|{f["ubet"]}|{f["noinvite"]}|{f["uinvite"]}|{f["coin"]}|{f["mk"]}");
            if (f["CMD"] == "p04") b.Move($"p02|{b.Seat}|{f["mk"]}");
        };
        long cents = Cents(table);
        var game = UnityEngine.Object.FindObjectOfType<GamePlayManager_CAO>();
        Start();
        Assert.True(Session.Until(() => Session.Text("Message_txt") == "Đặt cược, Tạo nhóm cược"));
        // A group bet: the dialog holds a stake to the seat's coins (50 000 000 less the table's bet).
        Session.Do("click Createbet_btn GamePlayManager_CAO.CreateGroupBetButtonClick");
        Chip("BetDialogCAO", "Bet100Tr_btn");
        Assert.Equal("49.990.000", Session.Text("BetDialog/BetNum/Text"));
        Session.Do("click BetDialog BetDialogCAO.ResetButton_Click");
        Chip("BetDialogCAO", "Bet100K_btn");
        Session.Do("click BetDialog BetDialogCAO.BetButton_Click");
        Assert.True(Session.Until(() => Active("GroupBet/group1")));
        // A solo with the second player, who takes it; then ready.
        Session.Do("click SOLO/Solo2 GamePlayManager_CAO.SOLOButtonClick");
        Chip("BetDialogCAO", "Bet100K_btn");
        Session.Do("click BetDialog BetDialogCAO.BetButton_Click");
        Assert.True(Session.Until(() => game.MsgBet.text.Contains("[Solo] doithu cược : 100.000 Cent")));
        Session.Do("click SanSang_btn GamePlayManager_CAO.SanSangButtonClick");
        Assert.True(Session.Until(() => Active("READY/Ready1")));
        // At the time-out the cards come to be squeezed; opened, they show their score.
        Assert.True(Session.Until(() => Active("OpenCard_btn"), 15));
        Session.Do("click OpenCard_btn GamePlayManager_CAO.OpenCardButtonClick");
        Assert.True(Session.Until(() => Active("POINT/Point1")));
        Assert.True(Session.Until(() => !Global._manager.isPlaying, 15));
        // Group 0 went to a best hand: three of a rank, then three faces, then the most points.
        var scores = game.Main.ListUser.Where(u => u.UserID > 0).ToDictionary(u => u.NickName,
            u => CAORule.GetType(u.ListCardPlay) * 10 + (CAORule.GetType(u.ListCardPlay) == 1 ? CAORule.GetNut(u.ListCardPlay) : 0));
        Assert.Equal(scores.Values.Max(), scores[Regex.Match(game.MsgBet.text, @"\[Nhóm 0\] (\S+) thắng").Groups[1].Value]);
        // Group 1 (the client's, joined by the second player) went to the better of their two hands.
        Assert.Equal(Math.Max(scores["tester"], scores["doithu"]), scores[Regex.Match(game.MsgBet.text, @"\[Nhóm 1\] (\S+) thắng: \+100\.000 Cent").Groups[1].Value]);
        Assert.Matches(@"\[Solo\](tester thắng doithu|doithu thắng tester) : 100\.000 Cent", game.MsgBet.text);
        long won = Me.Cent - 50_000_000;
        Assert.Equal((won >= 0 ? "+" : "") + Global.FormatNum(won.ToString()), Session.Text("COINWIN/CoinWin1/Text"));
        Assert.Equal(cents, Cents(table));
    }
}
