/*
 * Plays one full round of each of four casino games through the client UI against the running
 * CasinoServer, then checks what the screen shows against the server's own round record. Play
 * holds the whole shared script: log in as a fresh account, enter the game from ListGame, place
 * accepted, refused and late bets, wait for the result, then open the round history and the
 * own-bet list. Each Fact passes its game's id, scene, component names, two bet buttons and result
 * duration. It also passes predicates that say how that game draws a result and marks a winning
 * kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CasinoTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test and disposes it afterwards, so the session is
    /// stopped before the next test starts.
    /// </summary>
    public void Dispose() => Session.Stop();

    static Transform At(string path) => UnityStandIn.SceneRoot.transform.Find(path);
    static string Sprite(string path) => At(path).GetComponent<Image>().sprite?.name;
    /// <summary>
    /// An animator that never set "IsShow" reads as false.
    /// </summary>
    static bool Showing(string animator) => At(animator).GetComponent<Animator>().bools.GetValueOrDefault("IsShow");
    static string Cent(long cent) => Global.FormatNum(cent.ToString());
    /// <summary>
    /// Only active rows count, and each becomes its chosen Text values joined by "|", e.g.
    /// "tester|500.000|0", so it can be compared with a built string.
    /// </summary>
    static string[] Rows(string list, params string[] texts) => At(list).Cast<Transform>().Where(row => row.gameObject.activeSelf)
        .Select(row => string.Join("|", texts.Select(text => row.Find(text).GetComponent<Text>().text))).ToArray();

    // From ListGame into the game. At a round's start: 100 000 on kind A, a bet above the balance (spent elsewhere
    // meanwhile), 500 000 on kind B, and a bet on A sent as the round closes. Then the result with the balance and
    // the winning kinds shown, the round in the history with its bets, and the player's own bets.
    static void Play(int gameID, string scene, string manager, string dialog, string betA, string betB, int resultSeconds,
        Func<int[], bool> resultShown, Func<int, bool> wonShown, string historyList, string historyRow, params string[] ownStakes)
    {
        // Betting stays open past the two notices before the late bet (4 s each, shown in turn).
        CasinoServer.BettingSeconds = 10;
        CasinoServer.ResultSeconds = resultSeconds;
        Session.Start();
        var account = Session.World.Register("tester", "tester@mail.vn", "abc123");
        var server = (CasinoServer)GameServerHost.GameServers[gameID];
        Session.Login("tester@mail.vn", "abc123");
        Session.Do($"click ListGame/GameMenuItem{gameID} ItemGame.GameClick");
        Assert.True(Session.Until(() => UnityStandIn.SceneName == scene));
        Assert.True(Session.Until(() => Session.Text("curcoin_txt") == "$ 50.000.000"));
        // The login may land mid-round, so the wait spans that round's 10 s of betting, its result
        // phase and 5 s of margin before the next round opens.
        Assert.True(Session.Until(() => Session.Toast == "Mời đặt cược...", 10 + resultSeconds + 5));
        void Bet(string button, params string[] chips)
        {
            Session.Do($"click GROUPBETBUTTON/{button} {manager}.GroupBetClick {button}");
            foreach (string chip in chips) Session.Do($"click BetDialog/{chip} {dialog}.PhinhButton_Click");
            Session.Do($"click BetDialog/Bet_btn {dialog}.BetButton_Click");
        }
        Bet(betA, "Bet100K_btn");
        Assert.True(Session.Until(() => Session.Text("curcoin_txt") == "$ 49.900.000"));
        // The client still shows 49.900.000, so the Max chip offers more than the 1.000.000 now
        // held, and that bet is refused with the next toast.
        lock (Session.World) account.Cent = 1000000;
        Bet(betB, "Max_btn");
        Assert.True(Session.Until(() => Session.Toast == "Không đủ CENT để đặc cược."));
        Bet(betB, "Bet500K_btn");
        // The refused bet took nothing: 1.000.000 minus the 500.000 stake leaves 500.000.
        Assert.True(Session.Until(() => Session.Text("curcoin_txt") == "$ 500.000"));
        Assert.Contains("phinhBet sprite=", Session.Do($"show GROUPSHOWPHINH/{betA}"));
        var round = server.Round;
        // The result of this wait is ignored; it only brings the late bet close to the round's
        // end.
        Session.Until(() => DateTime.Now > round.Ends.AddSeconds(-1));
        Session.Do($"click GROUPBETBUTTON/{betA} {manager}.GroupBetClick {betA}");
        Session.Do($"click BetDialog/Bet100K_btn {dialog}.PhinhButton_Click");
        // The chip is picked while the round is still open, but the bet is only sent once the
        // server has closed the round, so it must be refused.
        Assert.True(SpinWait.SpinUntil(() => !round.Open, 5000));
        Session.Do($"click BetDialog/Bet_btn {dialog}.BetButton_Click");
        Assert.True(Session.Until(() => Session.Toast == "Hết giờ đặt cược."));

        Assert.True(Session.Until(() => resultShown(round.Result) && Session.Text("curcoin_txt") == "$ " + Cent(account.Cent), resultSeconds));
        // The stakes were already taken, so the balance is the 500.000 left plus what each
        // recorded bet paid. round.Bets holds only the two accepted bets.
        Assert.Equal(500000 + round.Bets.Sum(bet => bet.Paid), account.Cent);
        if (wonShown != null) Assert.All(round.Bets, bet => Assert.Equal(bet.Paid > 0, wonShown(bet.Kind)));

        Session.Do($"click HisPhien {manager}.HisPhienClick");
        Assert.True(Session.Until(() => At(historyList).Cast<Transform>().Any(row => row.name.EndsWith("(Clone)"))));
        // The first cloned row must be this round, as the dialog check below requires its ID.
        Session.Do($"click {historyList}/{At(historyList).Cast<Transform>().First(row => row.name.EndsWith("(Clone)")).name} {historyRow}.ItemClick");
        Assert.True(Session.Until(() => Session.Text("DetailPhienDialog/PhienID") == "Phiên #" + round.ID && At("DetailPhienDialog").gameObject.activeSelf));
        // The detail shows one row per bet, in round.Bets order: nick, stake and payout.
        Assert.Equal(round.Bets.Select(bet => $"tester|{Cent(bet.Cent)}|{Cent(bet.Paid)}"), Rows("DetailPhienDialog/ListItemDetailPhien", "NickName_txt", "CoinBet_txt", "CoinReceive_txt"));
        Session.Do($"click OwnerBetDialog {manager}.OwnerBetButtonClick");
        Assert.True(Session.Until(() => Rows("OwnerBetDialog/ListItemOwnerBet", "PhienID_txt").Length == 2));
        // Own bets are listed newest first, so each Fact gives the B stake before the A stake.
        Assert.Equal(ownStakes.Select(stake => $"#{round.ID}|{stake}"), Rows("OwnerBetDialog/ListItemOwnerBet", "PhienID_txt", "CoinBet_txt"));
    }

    /// <summary>
    /// Sprite names are indexed from 0, so a die showing 1 must use "XNDoFace 0"; each of the three
    /// dice has its own sprite set.
    /// </summary>
    static bool DiceShown(int[] result) => At("KQXN").gameObject.activeSelf
        && Sprite("KQXN/XN1") == $"XNDoFace {result[0] - 1}" && Sprite("KQXN/XN2") == $"XNTimFace {result[1] - 1}" && Sprite("KQXN/XN3") == $"XNXanhFace {result[2] - 1}";

    [Fact]
    public void BauCua() => Play(27, "GamePlayBAUCUA", "GamePlayBauCuaManager", "BetDialogBauCuaManager", "bet2_btn", "bet5_btn", 5, DiceShown,
        kind => Showing("ShowaniXN" + kind), "HisPhien/containListPhien", "ItemPhienBauCua", "500.000", "100.000");

    [Fact]
    public void Sicbo() => Play(28, "GamePlaySICBO", "GamePlaySicboManager", "BetDialogSicboManager", "bet36_btn", "bet37_btn", 5, DiceShown,
        kind => At("GROUPHIGHTLIGHT").gameObject.activeSelf && At("GROUPHIGHTLIGHT").Cast<Transform>().Any(box => box.name == $"bet{kind}_btn" && box.gameObject.activeSelf),
        "HisPhien/containListPhien", "ItemPhienSicbo", "500.000", "100.000");

    [Fact]
    public void SocDia() => Play(30, "GamePlaySOCDIA", "GamePlaySocDiaManager", "BetDialogSocDiaManager", "bet1_btn", "bet2_btn", 3,
        result => At("DiskIdle/Item").Cast<Transform>().Any(layout => layout.gameObject.activeSelf && Enumerable.Range(0, 4).All(i => Sprite($"DiskIdle/Item/{layout.name}/XN{i + 1}") == "XNFace " + result[i])),
        kind => Showing($"KQInOut{kind}Animator"), "HisPhien/containListPhien", "ItemPhienSocDia", "500K", "100K");

    [Fact]
    public void Roulette() => Play(29, "GamePlayRoulette", "GamePlayRouletteManager", "BetDialogManager", "bet_do_mc", "bet_den_mc", 11,
        result => Session.Text("Point_txt") == result[0].ToString(), null, "HisPhien/listPhien", "ItemPhienRoulette", "500.000", "100.000");
}
