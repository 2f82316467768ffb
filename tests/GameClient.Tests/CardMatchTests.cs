using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CardMatchTests : IDisposable
{
    readonly Xunit.Abstractions.ITestOutputHelper output;
    public CardMatchTests(Xunit.Abstractions.ITestOutputHelper output) => this.output = output;
    public void Dispose() { foreach (var e in UnityStandIn.Errors) output.WriteLine(e.ToString()); Session.Stop(); }

    static Account Tester => Session.World.Accounts.Find(a => a.Nick == "tester");
    static bool Shown(string path) => UnityStandIn.SceneRoot.transform.Find(path).gameObject.activeSelf;
    static int MySeat => Global._manager.MyWinner.noPlayer;

    // Logs in, opens the game's Lobby, gives its tables (on the server) turns of one second (another seat's time-out: 10 s more, the client's grace), sits at "Chung 1"
    // and starts a match against the house, with the deal's cards first in the deck when given.
    static void StartMatch(int gameID, params int[] deal)
    {
        Session.Start();
        Session.World.Register("tester", "tester@mail.vn", "abc123");
        Session.Login("tester@mail.vn", "abc123");
        Session.Do("click ListGame/GameMenuItem" + gameID + " ItemGame.GameClick");
        Session.Until(() => UnityStandIn.SceneName == "Lobby");
        foreach (var table in ((CardServer)GameServerHost.GameServers[gameID]).Tables) table.Time = 1;
        Session.JoinBoard("Chung 1");
        Session.AtTable();
        Session.Do("click StartGame_btn GamePlayManager.ChiaBai_btn_Click");
        // With no frames run, the client has not yet asked for the deal (it does on the server's reply).
        if (deal.Length > 0)
        {
            var matches = ((CardServer)GameServerHost.GameServers[gameID]).Matches;
            Assert.True(SpinWait.SpinUntil(() => { lock (Session.World) return matches.Count > 0; }, 5000));
            lock (Session.World) { var deck = matches.Values.Single().Deck; deck.RemoveAll(deal.Contains); deck.InsertRange(0, deal); }
        }
        Assert.True(Session.Until(() => Global._manager.isPlaying));
    }

    static string[] CardsShown(string box) => Regex.Matches(Session.Do("show " + box), @"^\s*(Card\d+)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
    static void ClickCard(object card) => Session.Do("click BOX/BOXCARD/BoxCard1/Card" + card + "/Button");

    // The result moved the balances on the server as the client shows them; the match is over for the account.
    static void AssertResult(string coinPath)
    {
        Assert.True(Session.Until(() => !Global._manager.isPlaying && Tester.InMatchSince == null, 90));
        long won = Tester.Cent - World.NewAccountCent;
        Assert.NotEqual(0, won);
        Assert.True(Session.Until(() => Session.Text(coinPath) == Global.FormatNum(won.ToString())));
        Assert.Equal(1, Tester.MatchesOn[DateTime.Today]);
        Assert.Equal(1, Tester.Wins + Tester.Losses);
    }

    // Phỏm against the house (its turns: the client's time-outs): draw, discard the highest card outside phỏms, lay
    // down (of two overlapping phỏms the first offered) until the result. A discard
    // before drawing is refused: with a card chosen the discard button stays hidden and the notice says "Bốc bài".
    // The deck is stacked: the client (first, 10 cards) holds the phỏm A A A, the house 2 2 2, which it checks at
    // its last discard, after the client laid down. The hand counts its cards once each; the result dialog shows, and no
    // laid-down card stays in the hand.
    [Fact]
    public void PhomMatchToItsResult()
    {
        StartMatch(1, 0, 1, 2, 12, 20, 28, 36, 44, 48, 13, 4, 5, 6, 17, 25, 33, 41, 49, 15);
        var phom = UnityEngine.Object.FindObjectOfType<GamePlayManager_PHOM>();
        bool refused = false;
        bool Choosing() => phom.Main.GetUserByNoPlayer(MySeat).ListPhomLongNhau.Count > 0;
        while (Session.Until(() => !Global._manager.isPlaying || Global._manager.currentPlayer == MySeat && (Shown("NhanBai_btn") || Shown("HaPhom_btn") || Choosing() || phom.BoxCards[0].Cards.Count == 10 && !phom.IsSendPlay), 30) && Global._manager.isPlaying)
        {
            var hand = phom.BoxCards[0];
            if (Shown("NhanBai_btn"))
            {
                if (!refused)
                {
                    ClickCard(hand.Cards[0]);
                    Assert.False(Shown("HaBai_btn"));
                    Assert.Equal("Bốc bài", Session.Text("PLAYINGNOTE/PlayingNotice1_txt"));
                    ClickCard(hand.Cards[0]);
                    refused = true;
                }
                Session.Do("click NhanBai_btn GamePlayManager_PHOM.NhanBai_btn_Click");
                Session.Until(() => hand.Cards.Count == 10 || !Global._manager.isPlaying);
            }
            else if (Shown("HaPhom_btn"))
            {
                Session.Do("click HaPhom_btn GamePlayManager_PHOM.HaPhom_btn_Click");
                Session.Until(() => !Shown("HaPhom_btn") || Global._manager.currentPlayer != MySeat);
                continue;
            }
            else if (Choosing())
            {
                Session.Do("click SelectBox PhomLongManager.Chose1Click");
                continue;
            }
            if (!Global._manager.isPlaying || hand.Cards.Count < 10) continue;
            var melds = PhomRule.GetListPhom2((ArrayList)hand.Cards.Clone()).Cast<Phom>().SelectMany(p => p.CardList.Cast<object>()).Select(c => c.ToString());
            ClickCard(hand.Cards.Cast<int>().Where(c => !melds.Contains(c.ToString())).DefaultIfEmpty(hand.Cards.Cast<int>().Max()).Max());
            Assert.True(Shown("HaBai_btn"));
            Session.Do("click HaBai_btn GamePlayManager_PHOM.HaBai_btn_Click");
            Session.Until(() => hand.Cards.Count < 10);
            Assert.Equal(hand.Cards.Count, hand.TotalCard);
        }
        AssertResult("COINEND/COINEND1/Text");
        Assert.True(Shown("MatchResult"));
        Assert.Contains("NickName_txt text=\"tester\"", Session.Do("show MatchResult"));
        Assert.Empty(CardsShown("BOX/BOXCARD/BoxCard1").Intersect(CardsShown("BOX/BOXCARDTHROW/BoxCardPhomThrow1")));
        // The week's top: the match's winner, once.
        Assert.True(Session.Until(() => Session.Text("MatchResult/TOP5/NickName1_txt") == Session.World.Accounts.Single(a => a.Wins == 1).Nick));
        Assert.Equal("1 lần", Session.Text("MatchResult/TOP5/Diem1_txt"));
    }

    // Tiến lên against the house, which plays its lowest card when it must lead and passes otherwise, and stops after
    // two time-outs: the client plays single cards until the result. Two cards of different ranks don't beat the
    // table: "Bài đánh không hợp lệ."
    [Fact]
    public void TLDLMatchToItsResult()
    {
        StartMatch(19);
        var tldl = UnityEngine.Object.FindObjectOfType<GamePlayManager_TLDL>();
        bool refused = false;
        while (Session.Until(() => !Global._manager.isPlaying || tldl.Main.CurrentUser == MySeat && !tldl.isPlay && (Shown("Play_btn") || Shown("Pass_btn")), 30) && Global._manager.isPlaying)
        {
            var hand = tldl.BoxCards[0];
            var cards = hand.Cards.Cast<int>().OrderBy(c => c).ToList();
            if (!refused)
            {
                ClickCard(cards[0]);
                ClickCard(cards.First(c => c / 4 != cards[0] / 4));
                Session.Do("click Play_btn GamePlayManager_TLDL.Play_btn_Click");
                Assert.Equal("Bài đánh không hợp lệ.", Session.Toast);
                hand.UnSelectAll();
                refused = true;
            }
            var table = tldl.Main.CurrentCards.Cast<object>().Select(c => int.Parse(c.ToString())).ToList();
            int card = cards.FirstOrDefault(c => tldl.isStartRound || table.Count == 1 && c > table[0], -1);
            if (card >= 0 && Shown("Play_btn"))
            {
                ClickCard(card);
                Session.Do("click Play_btn GamePlayManager_TLDL.Play_btn_Click");
            }
            else Session.Do("click Pass_btn GamePlayManager_TLDL.Pass_btn_Click");
            Session.Until(() => !tldl.isPlay);
        }
        Assert.True(refused);
        AssertResult("MatchResult/ItemMatchResult1/Coin_txt");
        Assert.Equal("tester", Session.Text("MatchResult/ItemMatchResult1/NickName_txt"));
    }
}
