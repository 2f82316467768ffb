/*
 * Drains the shared Global.QueueUI of server XML messages on the poker table each frame. Each
 * message is routed by its tag to a handler, and tag "013" is split again by its CMD attribute
 * into poker moves. Handlers update the match state held in GamePlayManager_POKER.Main (users'
 * Coin, CoinFollow and CoinBet, pots per coin group, MatchKey, CountCard) and refresh the table
 * UI. The dealer client, or the local user seated at MPlayerNo, sends the next move back through
 * Global.clientGAMEBAI.SendPlayMove. A hand runs from the p01 deal, through ProcessAfterDealCard
 * and p02 at the small blind, to p03/p04/p05/p06/p10 moves; closed rounds call SendTRATIEN, and
 * p11 then either requests a p08 card or ends with p09. Start must run before any message is
 * handled, because every handler uses the references it caches.
 */
using System;
using System.Collections;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OnUIGameReceive_POKER : OnUIGameReceive
{
    /// <summary>
    /// Cached table manager. Every handler reads and writes match state through its Main and calls
    /// its UI helpers, so it must be set by Start before Update runs a handler.
    /// </summary>
    GamePlayManager_POKER GamePlayPOKER;
    // Use this for initialization
    void Start()
    {
        // Each lookup below finds a child of the table manager by exact name. Transform.Find
        // returns null when the name is absent and GetComponent on it then throws, so renaming
        // these scene objects breaks Start.
        GamePlayPOKER = FindObjectOfType<GamePlayManager_POKER>();
        msgBox = GamePlayPOKER.transform.Find("MessageBox").GetComponent<MessageBox>();
        chatBox = GamePlayPOKER.transform.Find("Chat").GetComponent<ChatManager>();
        settingDealer = GamePlayPOKER.transform.Find("SettingDealer").GetComponent<SettingDealerManager>();
        ruong = GamePlayPOKER.transform.Find("Ruong").GetComponent<RuongManager>();
        GoldGem = GamePlayPOKER.transform.Find("GoldGem").GetComponent<GoldGemManager>();
        huvang = GamePlayPOKER.transform.Find("HuVang").GetComponent<HuVangManager>();
        MyCL = GamePlayPOKER.transform.Find("TimerCoundown").GetComponent<RadialTimeCount>();
    }
    /// <summary>
    /// Runs once per frame, so each frame empties whatever messages were queued since the previous
    /// frame.
    /// </summary>
    void Update()
    {
        OnUIReceive();
    }


    public void OnUIReceive()
    {
        // Messages are consumed from the head: the node at index 0 is handled, then removed, and
        // the loop repeats until the queue is empty.
        try
        {
            // Lay du lieu tu Queue granInfo ra
            while (Global.QueueUI.Count > 0)
            {
                XmlNode node = (XmlNode)Global.QueueUI[0];


                string event_tag = node.Name;
                // Every "G" is stripped from the tag before matching, so "G011" and "011" route
                // the same way. Tags with no case are removed without effect.
                switch (event_tag.Replace("G", ""))
                {
                    // Chon vi tri
                    case "011":
                        ReceiveFailSelectPos(node);
                        break;
                    // Chon vi tri thanh cong
                    case "010":
                        ReceiveSelectPos(node, GamePlayPOKER);
                        break;
                    //đứng dậy khi chọn vị trí nhưng ngồi chưa thành công
                    case "025":
                        ReceiveStandUp(node, GamePlayPOKER);
                        break;
                    case "017":
                        msgBox.Show("Không thể bắt đầu chơi !");
                        break;
                    // ngồi bàn
                    case "003":
                        ReceiveJoinBoard(node, GamePlayPOKER);
                        break;
                    // chuyển chủ
                    case "049":
                        ReceiveChangeOwner(node, GamePlayPOKER);
                        break;
                    case "032":
                        ReceiveListWinnerFreeInvite(node, GamePlayPOKER);
                        break;
                    case "129":
                        GoldChestInfoBonus(node);
                        break;
                    // chat
                    case "009":
                        ReceiveCHAT(node, GamePlayPOKER);
                        break;
                    // khóa bàn-chủ
                    case "043":
                        ReceiveLockBoard(node, GamePlayPOKER);
                        break;
                    case "046":
                        ReceiveKickOut(node, GamePlayPOKER);
                        break;
                    // Rương

                    case "034":
                        ReceiveDataRuong(node);
                        break;

                    // thay đổi thắng thua
                    case "I001":
                        ReceiveChangeWinGold(node);
                        break;

                    // Biểu cảm trên bàn chơi-chuyển lượt chơi-
                    case "021":
                        ReceivePlaySmile(node, GamePlayPOKER);
                        break;

                    // ----------------   Bắt đầu phần xử lý chơi   -----------------
                    // Bắt đầu vào màng chơi
                    case "016":
                        ReceiveStartMatch(node, GamePlayPOKER);
                        break;
                    case "100":
                        ReceiveTichGem(node, GamePlayPOKER);
                        break;

                    case "013":
                        ReceivePlayMove(node);
                        break;
                    case "014":
                        ReceiveMatchData(node);
                        break;
                    // User rời phòng
                    case "005":
                        ReceiveUserLeave(node);
                        break;
                    // Dừng chơi
                    case "018":
                        ReceiveStopMatch(node);
                        break;

                    // Bàn chuyển lượt chơi
                    case "027":
                        ReceiveNextUser(node);
                        break;
                }

                // Removal happens only after the handler returns, so a handler still sees its own
                // node at the head. The count check keeps RemoveAt from throwing if the queue is
                // already empty at this point.
                if (Global.QueueUI.Count > 0)
                {
                    Global.QueueUI.RemoveAt(0);
                }
            }
        }
        catch (Exception ex)
        {
                      // The failing node is dropped here; otherwise it would stay at the head and
                      // throw again on every later frame, blocking every message behind it. The
                      // loop still ends for this frame, and the rest of the queue waits for the
                      // next Update.
                      if (Global.QueueUI.Count > 0)
            {
                Global.QueueUI.RemoveAt(0);
            }

            Debug.Log("OnUIGameReceive_POKER OnUIReceive:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Second-level dispatch for tag "013": the CMD attribute selects the poker move. "p12" and any
    /// code without a case are consumed with no effect.
    /// </summary>
    public void ReceivePlayMove(XmlNode node)
    {
        string p = node.Attributes["CMD"].Value;
        switch (p)
        {
            case "p01":
                this.ReceiveRandomize(node);
                break;
            case "p02":
                this.ReceiveUserStartBET(node);
                break;
            case "p03":
                this.ReceiveFollow(node);
                break;
            case "p04":
                this.ReceiveRelease(node);
                break;
            case "p05":
                this.ReceiveChangeBet(node);
                break;
            case "p06":
                this.ReceiveBet(node);
                break;
            case "p08":
                this.ReceiveNextCard(node);
                break;
            case "p09":
                this.ReceiveEndMatch(node);
                break;
            case "p10":
                this.ReceiveUserLeaveInGame(node);
                break;
            case "p12":
                break;
            case "p11":
                this.ReceiveReturnCoin(node);
                break;

        }
    }
    /// <summary>
    /// Builds the p01 deal request from seats 1 to 7 that hold a user with UserID above zero. The
    /// three lists are filled in the same seat order, so their entries stay aligned by position.
    /// </summary>
    public void SendRandomize()
    {
        // ds id user
        string listUserId = "";
        // ds player no
        string listPlayerNo = "";
        // ds so tien user
        string listCoin = "";

        for (int i = 1; i <= 7; i++)
        {
            POKERUser user = GamePlayPOKER.Main.GetUserByNoPlayer(i);
            if (user.UserID > 0)
            {
                listUserId += user.UserID + ",";
                listPlayerNo += user.PlayerNo + ",";
                listCoin += user.Coin + ",";

            }
        }
        // Drops the trailing comma from each list, e.g. "10,20," becomes "10,20".
        listUserId = listUserId.Substring(0, listUserId.Length - 1);
        listPlayerNo = listPlayerNo.Substring(0, listPlayerNo.Length - 1);
        listCoin = listCoin.Substring(0, listCoin.Length - 1);
        // The id sent is the current turn holder's user id, falling back to the local user's id
        // when currentPlayerID is 0.
        int winnerid = 0;
        if (Global._manager.currentPlayerID == 0)
        {
            winnerid = Global._manager.MyWinner.UserID;
        }
        else
        {
            winnerid = Global._manager.currentPlayerID;
        }
        // Field order is p01|userIds|playerNos|coins|winnerId|betCoin, for example
        // "p01|10,20|2,5|500,800|10|100".
        string data = "p01|" + listUserId + "|" + listPlayerNo + "|" + listCoin + "|" + winnerid + "|" + Global._manager.betCoin;
        Global.clientGAMEBAI.SendPlayMove(data, 0);
    }
    public void ReceiveRandomize(XmlNode node)
    {
        // Cards holds one entry per dealt player separated by ';', each as "playerNo:card,card".
        // For example "3:12,40" gives seat 3 the list ["12","40"].
        ArrayList listCard = new ArrayList(((string)node.Attributes["Cards"].Value).Split(';'));

        int posDealer = int.Parse(node.Attributes["PosD"].Value);
        int posSmallBlind = int.Parse(node.Attributes["PosSB"].Value);
        int posBigBlind = int.Parse(node.Attributes["PosBB"].Value);
        // indexcard becomes the running card count. Later steps compare CountCard with 2 and 7 to
        // choose between automatic bets, the next card and the end of the match.
        GamePlayPOKER.Main.CountCard = int.Parse(node.Attributes["indexcard"].Value);
        // matchey
        string matchkey = node.Attributes["mk"].Value;
        GamePlayPOKER.Main.MatchKey = matchkey;
        // nhom cua dong coin hien tai
        GamePlayPOKER.currentCoinGroup = 1;
        GamePlayPOKER.Main.PosD = posDealer;
        GamePlayPOKER.Main.PosSB = posSmallBlind;
        GamePlayPOKER.Main.PosBB = posBigBlind;
        // GetPosition maps a seat number to a screen slot, and the dealer marker is moved to the
        // PosStar child matching that slot.
        int posDealerOnScreen = GamePlayPOKER.GetPosition(posDealer);


        GamePlayPOKER.Move(GamePlayPOKER.transform.Find("Star").gameObject, null, GamePlayPOKER.transform.Find("PosStar/Pos" + posDealerOnScreen), 100, false);

        // chia bài cho user
        for (int i = 0; i < GamePlayPOKER.TotalPlayer; i++)
        {
            ArrayList cardPlayer = new ArrayList(listCard[i].ToString().Split(':'));
            POKERUser user = GamePlayPOKER.Main.ListUser[int.Parse(cardPlayer[0].ToString()) - 1];
            user.ListCardPlay = new ArrayList(cardPlayer[1].ToString().Split(','));
            int posPlayer = GamePlayPOKER.GetPosition(user.PlayerNo);
            GamePlayPOKER.Box2Cards[posPlayer - 1].gameObject.SetActive(true);
        }

        // The turn starts at the dealer seat. currentPlayerID is derived from it so that
        // SendRandomize and the p02 request can read the holder's user id.
        Global._manager.currentPlayer = posDealer;
        Global._manager.currentPlayerID = GamePlayPOKER.Main.GetUserIDByNo(Global._manager.currentPlayer);

        ProcessAfterDealCard();

    }

    /// <summary>
    /// Asks for betting to start at the given seat. The current MatchKey is appended so the move is
    /// tied to this hand.
    /// </summary>
    public void SendUserStartBET(int PlayerNo, int UserID)
    {
        string data = "p02" + "|" + PlayerNo + "|" + UserID + "|" + GamePlayPOKER.Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(data, 0);
    }
    /// <summary>
    /// Handles p02, the start of a betting turn. When betting cannot continue, it may skip straight
    /// to the next card or to the end of the match instead.
    /// </summary>
    public void ReceiveUserStartBET(XmlNode node)
    {
        int UserID = int.Parse(node.Attributes["id"].Value);
        int PlayerNo = int.Parse(node.Attributes["no"].Value);

        string matchkey = node.Attributes["mk"].Value;
        GamePlayPOKER.Main.MatchKey = matchkey;

        // Before the seventh card, the dealer client skips betting when at most one user still has
        // coin and requests the next card. From seven cards on, a seated local player ends the
        // match in the same situation.
        if (GamePlayPOKER.Main.CountCard < 7)// neu chua du 7 la
        {
            if (Global._manager.MyWinner.isDealer && GamePlayPOKER.Main.CountUserHasCoin() <= 1)// neu phai chu ban
            {
                GamePlayPOKER.ShowHideControl(false);
                SendNextCard();
                return;
            }
        }
        else // neu la lan lat bai cuoi cung
        {
            if (Global._manager.MyWinner.isPlayer && GamePlayPOKER.Main.CountUserHasCoin() <= 1)// neu con le 1 nguoi choi
            {
                GamePlayPOKER.ShowHideControl(false);
                ProcessDataEndMatch();
                return;
            }
        }


        // Normal path: the turn timer and the action buttons are set for the seat whose turn it
        // is.
        GamePlayPOKER.StartTimeOut(PlayerNo);
        GamePlayPOKER.ProcessDataButtonReceive(PlayerNo, GamePlayPOKER.MPlayerNo, true);
        // A local player with no coin left cannot bet, so KOTHEMButtonClick is issued on their
        // behalf.
        if (GamePlayPOKER.Main.ListUser[PlayerNo - 1].Coin <= 0)
        {
            if (PlayerNo == GamePlayPOKER.MPlayerNo)
            {
                GamePlayPOKER.ShowHideControl(false);
                GamePlayPOKER.KOTHEMButtonClick();
            }
        }

        // With two cards dealt, the local player's action is automatic: TOButtonClick with
        // betCoin, capped at their own Coin. For example, betCoin 100 with Coin 60 gives
        // TOButtonClick(60), and Coin 0 gives TOButtonClick(0). The notice still shows the full
        // betCoin, and the no-coin check above can also run in the same call.
        if (PlayerNo == GamePlayPOKER.MPlayerNo && GamePlayPOKER.Main.CountCard == 2)
        {
            GamePlayPOKER.ShowHideControl(false);
            if (GamePlayPOKER.Main.ListUser[PlayerNo - 1].Coin >= Global._manager.betCoin)
            {
                GamePlayPOKER.TOButtonClick(Global._manager.betCoin);
            }
            else
            {
                if (GamePlayPOKER.Main.ListUser[PlayerNo - 1].Coin > 0)
                {
                    GamePlayPOKER.TOButtonClick(GamePlayPOKER.Main.ListUser[PlayerNo - 1].Coin);
                }
                else
                {
                    GamePlayPOKER.TOButtonClick(0);
                }
            }
            GamePlayPOKER.ListNotice[0].text = "Tố " + Global._manager.betCoin;
        }
    }
    /// <summary>
    /// Requests p08 for the current turn seat. It is sent from the p02 skip on the dealer client
    /// and from p11 on the local user seated at MPlayerNo.
    /// </summary>
    public void SendNextCard()
    {
        string data = "p08" + "|" + Global._manager.currentPlayer + "|" + GamePlayPOKER.Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(data, 0);
    }
    /// <summary>
    /// Handles p08: the new cards join BoardCard and the shown board, and the turn moves to seat
    /// fP.
    /// </summary>
    public void ReceiveNextCard(XmlNode node)
    {
        ArrayList listCard = new ArrayList(((string)node.Attributes["Cards"].Value).ToString().Split(','));
        int PlayerNo = int.Parse(node.Attributes["fP"].Value);
        GamePlayPOKER.Main.CountCard = int.Parse(node.Attributes["indexcard"].Value);

        // matchey
        string matchkey = node.Attributes["mk"].Value;
        GamePlayPOKER.Main.MatchKey = matchkey;

        // add vào board card
        GamePlayPOKER.Main.BoardCard.AddRange(listCard);

        Global._manager.currentPlayer = PlayerNo;
        Global._manager.currentPlayerID = GamePlayPOKER.Main.GetUserIDByNo(Global._manager.currentPlayer);

        // Cards are placed according to the new count: at 5 the whole list is added, and at 6 and
        // at 7 only its first card. Any other count adds nothing to Box5Cards, although BoardCard
        // has already received the cards.
        switch (GamePlayPOKER.Main.CountCard)
        {
            case 5:
                GamePlayPOKER.Box5Cards.AddCards(listCard, PlayerNo, false, false);
                GamePlayPOKER.Box5Cards.OpenAll();
                break;
            case 6:
                GamePlayPOKER.Box5Cards.AddCard(int.Parse(listCard[0].ToString()), PlayerNo, false, false);
                GamePlayPOKER.Box5Cards.OpenAll();
                break;
            case 7:
                GamePlayPOKER.Box5Cards.AddCard(int.Parse(listCard[0].ToString()), PlayerNo, false, false);
                GamePlayPOKER.Box5Cards.OpenAll();
                break;
        }

        // A card back is created and animated from the first pot display to the board, named after
        // the seat, e.g. "card3".
        GameObject cardBack = GameObject.Instantiate(GamePlayPOKER.CardBack, GamePlayPOKER.transform);
        cardBack.name = "card" + PlayerNo;
        GamePlayPOKER.Move(cardBack, GamePlayPOKER.ListPhinhShowCoin[0].transform, GamePlayPOKER.Box5Cards.transform, 50, true);

        ProcessRunCardMidle();
    }

    /// <summary>
    /// After a board card, only the dealer client sends p02 to start betting for the current turn
    /// seat. Notices are cleared on every client.
    /// </summary>
    private void ProcessRunCardMidle()
    {
        if (Global._manager.MyWinner.isDealer)
        {
            SendUserStartBET(Global._manager.currentPlayer, Global._manager.currentPlayerID);
        }

        GamePlayPOKER.ResetNotice();
    }


    // user start
    public void ProcessAfterDealCard()
    {
        // Runs after the deal on every client. A seated player shows their own two cards in the
        // BoxCards slot for their seat and hides Box2Cards[0]. The dealer client then sends p02 so
        // betting starts at seat PosSB.
        if (Global._manager.MyWinner.isPlayer)
        {
            POKERUser myUser = GamePlayPOKER.Main.ListUser[Global._manager.MyWinner.noPlayer - 1];
            int posPlayer = GamePlayPOKER.GetPosition(myUser.PlayerNo);
            GamePlayPOKER.Box2Cards[0].gameObject.SetActive(false);
            GamePlayPOKER.BoxCards[posPlayer - 1].Show();
            GamePlayPOKER.BoxCards[posPlayer - 1].AddCards(myUser.ListCardPlay, myUser.PlayerNo, false, false);
            GamePlayPOKER.BoxCards[posPlayer - 1].OpenAll();
        }

        if (Global._manager.MyWinner.isDealer)
        {
            SendUserStartBET(GamePlayPOKER.Main.PosSB, GamePlayPOKER.Main.ListUser[GamePlayPOKER.Main.PosSB - 1].UserID);

        }

        GamePlayPOKER.ResetNotice();
    }

    // Tổng kết
    public void ProcessDataEndMatch()
    {
        // GetDataEndMatch must return at least five '|'-separated fields. They are forwarded in
        // order as the five list parameters of SendEndMatch.
        string dataEnd = GamePlayPOKER.GetDataEndMatch();
        string[] DataEnd = dataEnd.Split('|');
        SendEndMatch(DataEnd[0], DataEnd[1], DataEnd[2], DataEnd[3], DataEnd[4]);
    }
    public void SendEndMatch(string ListPlayerNo, string ListKindCard, string ListCoinWin, string ListCoinBet, string ListCoinGroup)
    {
        // MatchKey is appended last, so the p09 message carries six fields after the command.
        string data = "p09" + "|" + ListPlayerNo + "|" + ListKindCard + "|" + ListCoinWin + "|" + ListCoinBet + "|" + ListCoinGroup + "|" + GamePlayPOKER.Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(data, 0);
    }
    public void ReceiveEndMatch(XmlNode node)
    {
        // The countdown is stopped and parked at local position (2000, 2000), and the action
        // controls are turned off.
        MyCL.StopTime();
        MyCL.gameObject.transform.localPosition = new Vector3(2000, 2000);
        GamePlayPOKER.ShowHideControl(false);
    }

    /// <summary>
    /// Handles p03: seat P adds coinfollow, nextP gets the turn, and betmax feeds the amount nextP
    /// still owes. An endround value of 1 closes the round.
    /// </summary>
    public void ReceiveFollow(XmlNode node)
    {
        int P = int.Parse(node.Attributes["P"].Value);
        int nextP = int.Parse(node.Attributes["nextP"].Value);
        double coinfollow = double.Parse(node.Attributes["coinfollow"].Value);
        int endround = int.Parse(node.Attributes["endround"].Value);
        double betcoinmax = double.Parse(node.Attributes["betmax"].Value);



        // matchey
        string matchkey = node.Attributes["mk"].Value;
        GamePlayPOKER.Main.MatchKey = matchkey;

        GamePlayPOKER.StartTimeOut(nextP);



        GamePlayPOKER.coinFollowReturn = coinfollow;
        // The amount goes into the pot of the active coin group. P's CoinFollow and CoinBet grow
        // by it while Coin shrinks, e.g. Coin 500 with coinfollow 100 leaves Coin 400.
        GamePlayPOKER.ListGroupCoin[GamePlayPOKER.currentCoinGroup - 1] += coinfollow;
        GamePlayPOKER.ListPhinhShowCoin[GamePlayPOKER.currentCoinGroup - 1].Coin = GamePlayPOKER.ListGroupCoin[GamePlayPOKER.currentCoinGroup - 1];
        GamePlayPOKER.ListPhinhShowCoin[GamePlayPOKER.currentCoinGroup - 1].ShowMoney(GamePlayPOKER.ListGroupCoin[GamePlayPOKER.currentCoinGroup - 1]);
        GamePlayPOKER.Main.ListUser[P - 1].CoinFollow += coinfollow;
        GamePlayPOKER.Main.ListUser[P - 1].Coin -= coinfollow;
        GamePlayPOKER.Main.ListUser[P - 1].CoinBet += coinfollow;
        GamePlayPOKER.ShowNotice(P, (int)POKER.NOTICE_POKER.FOLLOW, 0, coinfollow);

        // followCoin is what nextP still has to add to reach betmax, e.g. betmax 200 with nextP's
        // CoinFollow 50 gives 150.
        GamePlayPOKER.followCoin = betcoinmax - GamePlayPOKER.Main.ListUser[nextP - 1].CoinFollow;

        // The last argument of ProcessDataButtonReceive is true only when the turn stays with the
        // same seat. Otherwise the controls are hidden first.
        if (P == nextP)
        {
            GamePlayPOKER.ProcessDataButtonReceive(nextP, GamePlayPOKER.MPlayerNo, true);
        }
        else
        {
            GamePlayPOKER.ShowHideControl(false);
            GamePlayPOKER.ProcessDataButtonReceive(nextP, GamePlayPOKER.MPlayerNo, false);
        }

        int posFollow = GamePlayPOKER.GetPosition(P);
        // A screen slot of 0 is treated as slot 1, so the indexes into Players and BoxCards never
        // drop below zero. The same mapping recurs in the other move handlers.
        posFollow = posFollow == 0 ? 1 : posFollow;
        GamePlayPOKER.Players[posFollow - 1].Cent = GamePlayPOKER.Main.ListUser[P - 1].Coin;
        GamePlayPOKER.Players[posFollow - 1].UpdateInfo();

        GameObject phinhFollow = GameObject.Instantiate(GamePlayPOKER.PhinhThrow, GamePlayPOKER.transform);
        phinhFollow.name = "phinh" + GamePlayPOKER.Main.ListUser[P - 1].PlayerNo;
        // The chip animation always ends at the first pot display, ListPhinhShowCoin[0], even when
        // another coin group is active.
        GamePlayPOKER.Move(phinhFollow, GamePlayPOKER.BoxCards[posFollow - 1].transform, GamePlayPOKER.ListPhinhShowCoin[0].transform, 50, true);
        if (Global.isSoundable)
        {
            GamePlayPOKER.transform.Find("nemphinhSound").GetComponent<AudioSource>().Play();
        }
        // A closed round hands off to SendTRATIEN and returns before any automatic action for the
        // next seat.
        if (endround == 1)
        {
            GamePlayPOKER.ShowHideControl(false);
            GamePlayPOKER.SendTRATIEN();
            return;
        }
        // At two cards, the local player's next turn is answered with KOTHEMButtonClick. Otherwise
        // a local next player with no coin left follows automatically.
        if (nextP == GamePlayPOKER.MPlayerNo && GamePlayPOKER.Main.CountCard == 2) // trường hợp all cuoc
        {
            GamePlayPOKER.ShowHideControl(false);
            GamePlayPOKER.KOTHEMButtonClick();
            return;


        }
        if (GamePlayPOKER.Main.ListUser[nextP - 1].Coin <= 0)
        {
            if (nextP == GamePlayPOKER.MPlayerNo)
            {
                GamePlayPOKER.ShowHideControl(false);
                GamePlayPOKER.FollowButtonClick();
                return;
            }
        }

    }

    /// <summary>
    /// Handles p04: seat P folds and is marked unavailable, which counts when p11 checks
    /// GetAmountUserAvailable to decide whether the match is over.
    /// </summary>
    public void ReceiveRelease(XmlNode node)
    {
        int P = int.Parse(node.Attributes["P"].Value);
        int nextP = int.Parse(node.Attributes["nextP"].Value);
        double betcoinmax = double.Parse(node.Attributes["betmax"].Value);
        int endround = int.Parse(node.Attributes["endround"].Value);

        // matchey
        string matchkey = node.Attributes["mk"].Value;
        GamePlayPOKER.Main.MatchKey = matchkey;

        GamePlayPOKER.StartTimeOut(nextP);

        // The buttons are always set with false here, unlike p03, where passes true when the turn
        // stays with the same seat.
        GamePlayPOKER.followCoin = betcoinmax - GamePlayPOKER.Main.ListUser[nextP - 1].CoinFollow;

        GamePlayPOKER.ProcessDataButtonReceive(nextP, GamePlayPOKER.MPlayerNo, false);
        GamePlayPOKER.Main.ListUser[P - 1].IsAvailable = false;


        int posRelease = GamePlayPOKER.GetPosition(P);
        posRelease = posRelease == 0 ? 1 : posRelease;
        // The fold text is written both to the notice for P's slot and to its ListKind label,
        // which is made visible.
        GamePlayPOKER.ListNotice[posRelease - 1].text = "Úp Bỏ";
        GamePlayPOKER.ShowNotice(P, (int)POKER.NOTICE_POKER.RELEASE, 0, 0);
        GamePlayPOKER.ListKind[posRelease - 1].SetActive(true);
        GamePlayPOKER.ListKind[posRelease - 1].transform.Find("Text").GetComponent<Text>().text = "Úp Bỏ";


        if (endround == 1)
        {
            GamePlayPOKER.ShowHideControl(false);
            GamePlayPOKER.SendTRATIEN();
            return;
        }

        if (GamePlayPOKER.Main.ListUser[nextP - 1].Coin <= 0)
        {
            if (nextP == GamePlayPOKER.MPlayerNo)
            {
                GamePlayPOKER.ShowHideControl(false);
                GamePlayPOKER.FollowButtonClick();
                return;
            }
        }
    }

    /// <summary>
    /// Handles p05. A betmax of zero shows the ALLIN notice; otherwise the CHANGE_BET notice is
    /// shown only once the card count is no longer 2.
    /// </summary>
    public void ReceiveChangeBet(XmlNode node)
    {
        int P = int.Parse(node.Attributes["P"].Value);
        int nextP = int.Parse(node.Attributes["nextP"].Value);
        double betcoinmax = double.Parse(node.Attributes["betmax"].Value);
        int IsPlayNext = int.Parse(node.Attributes["IsPlayNext"].Value);


        // matchey
        string matchkey = node.Attributes["mk"].Value;
        GamePlayPOKER.Main.MatchKey = matchkey;

        GamePlayPOKER.StartTimeOut(nextP);
        GamePlayPOKER.followCoin = betcoinmax - GamePlayPOKER.Main.ListUser[nextP - 1].CoinFollow;
        // The buttons flag is true when betmax is zero or less and false when it is positive. The
        // same expression recurs in p06 and p10.
        GamePlayPOKER.ProcessDataButtonReceive(nextP, GamePlayPOKER.MPlayerNo, betcoinmax > 0 ? false : true);
        if (betcoinmax == 0)
        {
            GamePlayPOKER.ShowNotice(P, (int)POKER.NOTICE_POKER.ALLIN, 0, 0);
        }
        else
        {
            if (GamePlayPOKER.Main.CountCard != 2)
            {
                GamePlayPOKER.ShowNotice(P, (int)POKER.NOTICE_POKER.CHANGE_BET, 0, 0);
            }
        }

        // IsPlayNext 1 plays the role that endround has in the other moves: controls off,
        // SendTRATIEN, return.
        if (IsPlayNext == 1)
        {
            GamePlayPOKER.ShowHideControl(false);
            GamePlayPOKER.SendTRATIEN();
            return;
        }

        // A local next player with no coin gets KOTHEMButtonClick here, where p03, p04 and p10 use
        // FollowButtonClick.
        if (GamePlayPOKER.Main.ListUser[nextP - 1].Coin <= 0)
        {
            if (nextP == GamePlayPOKER.MPlayerNo)
            {
                GamePlayPOKER.ShowHideControl(false);
                GamePlayPOKER.KOTHEMButtonClick();
                return;
            }
        }
    }

    /// <summary>
    /// Handles p06: seat P bets coinbet, and betmax becomes the new highest commitment for the
    /// round.
    /// </summary>
    public void ReceiveBet(XmlNode node)
    {
        int P = int.Parse(node.Attributes["P"].Value);
        int nextP = int.Parse(node.Attributes["nextP"].Value);
        double betcoinmax = double.Parse(node.Attributes["betmax"].Value);
        double coinbet = double.Parse(node.Attributes["coinbet"].Value);

        // matchey
        string matchkey = node.Attributes["mk"].Value;
        GamePlayPOKER.Main.MatchKey = matchkey;

        GamePlayPOKER.Main.IsThrowCoinBet = true;
        GamePlayPOKER.StartTimeOut(nextP);
        GamePlayPOKER.coinFollowReturn = coinbet;
        GamePlayPOKER.ListGroupCoin[GamePlayPOKER.currentCoinGroup - 1] += coinbet;
        GamePlayPOKER.ListPhinhShowCoin[GamePlayPOKER.currentCoinGroup - 1].Coin = GamePlayPOKER.ListGroupCoin[GamePlayPOKER.currentCoinGroup - 1];
        GamePlayPOKER.ListPhinhShowCoin[GamePlayPOKER.currentCoinGroup - 1].ShowMoney(GamePlayPOKER.ListGroupCoin[GamePlayPOKER.currentCoinGroup - 1]);

        // BetMax is read before it is overwritten just below. That read tells whether this is the
        // first bet of the round (BET_IN_COME) or a later one (BET).
        if (GamePlayPOKER.Main.BetMax == 0)
        {
            GamePlayPOKER.ShowNotice(P, (int)POKER.NOTICE_POKER.BET_IN_COME, coinbet, 0);
        }
        else
        {
            GamePlayPOKER.ShowNotice(P, (int)POKER.NOTICE_POKER.BET, coinbet, 0);
        }
        GamePlayPOKER.Main.BetMax = betcoinmax;
        // The ledger is updated as in p03. followCoin is computed after this update, so if nextP
        // equals P it reads P's new CoinFollow.
        GamePlayPOKER.Main.ListUser[P - 1].CoinFollow += coinbet;
        GamePlayPOKER.Main.ListUser[P - 1].Coin -= coinbet;
        GamePlayPOKER.Main.ListUser[P - 1].CoinBet += coinbet;

        GamePlayPOKER.followCoin = betcoinmax - GamePlayPOKER.Main.ListUser[nextP - 1].CoinFollow;

        GamePlayPOKER.ProcessDataButtonReceive(nextP, GamePlayPOKER.MPlayerNo, betcoinmax > 0 ? false : true);

        int posBet = GamePlayPOKER.GetPosition(P);
        posBet = posBet == 0 ? 1 : posBet;
        // If the local player is next with no coin, controls are hidden now. FollowButtonClick
        // runs only after the chip animation and sound have been started below.
        if (GamePlayPOKER.Main.ListUser[nextP - 1].Coin <= 0)
        {
            if (nextP == GamePlayPOKER.MPlayerNo)
            {
                GamePlayPOKER.ShowHideControl(false);
            }
        }

        GamePlayPOKER.Players[posBet - 1].Cent = GamePlayPOKER.Main.ListUser[P - 1].Coin;
        GamePlayPOKER.Players[posBet - 1].UpdateInfo();

        GameObject phinhBet = GameObject.Instantiate(GamePlayPOKER.PhinhThrow, GamePlayPOKER.transform);
        phinhBet.name = "phinh" + GamePlayPOKER.Main.ListUser[P - 1].PlayerNo;
        GamePlayPOKER.Move(phinhBet, GamePlayPOKER.BoxCards[posBet - 1].transform, GamePlayPOKER.ListPhinhShowCoin[0].transform, 50, true);
        if (Global.isSoundable)
        {
            GamePlayPOKER.transform.Find("nemphinhSound").GetComponent<AudioSource>().Play();
        }
        if (GamePlayPOKER.Main.ListUser[nextP - 1].Coin <= 0)
        {
            if (nextP == GamePlayPOKER.MPlayerNo)
            {
                GamePlayPOKER.FollowButtonClick();
                return;

            }
        }

    }

    /// <summary>
    /// Handles p10, a user leaving during the hand. The seat is treated like a p04 fold, with the
    /// same notice, unavailability flag and round-end handling.
    /// </summary>
    public void ReceiveUserLeaveInGame(XmlNode node)
    {
        int P = int.Parse(node.Attributes["P"].Value);
        int nextP = int.Parse(node.Attributes["nextP"].Value);
        double betcoinmax = double.Parse(node.Attributes["betmax"].Value);
        int endround = int.Parse(node.Attributes["endround"].Value);


        // matchey
        string matchkey = node.Attributes["mk"].Value;
        GamePlayPOKER.Main.MatchKey = matchkey;

        GamePlayPOKER.StartTimeOut(nextP);
        GamePlayPOKER.followCoin = betcoinmax - GamePlayPOKER.Main.ListUser[nextP - 1].CoinFollow;


        GamePlayPOKER.ProcessDataButtonReceive(nextP, GamePlayPOKER.MPlayerNo, betcoinmax > 0 ? false : true);
        GamePlayPOKER.Main.ListUser[P - 1].IsAvailable = false;
        int posLeaveInGame = GamePlayPOKER.GetPosition(P);
        posLeaveInGame = posLeaveInGame == 0 ? 1 : posLeaveInGame;
        GamePlayPOKER.ListNotice[posLeaveInGame - 1].text = "Úp Bỏ";
        GamePlayPOKER.ShowNotice(P, (int)POKER.NOTICE_POKER.RELEASE, 0, 0);
        GamePlayPOKER.ListKind[posLeaveInGame - 1].SetActive(true);
        GamePlayPOKER.ListKind[posLeaveInGame - 1].transform.Find("Text").GetComponent<Text>().text = "Úp Bỏ";
        // tra tien neu con le mot nguoi


        if (endround == 1)
        {
            GamePlayPOKER.ShowHideControl(false);
            GamePlayPOKER.SendTRATIEN();
            return;
        }

        if (GamePlayPOKER.Main.ListUser[nextP - 1].Coin <= 0)
        {
            if (nextP == GamePlayPOKER.MPlayerNo)
            {
                GamePlayPOKER.ShowHideControl(false);
                GamePlayPOKER.FollowButtonClick();
                return;
            }
        }
    }

    // tra tien thua cuoc
    public void ReceiveReturnCoin(XmlNode node)
    {

        // Handles p11. With a nonzero P, that seat gets back its CoinFollow. With P equal to 0,
        // the active coin group advances past groups whose available users have no coin left.
        int P = int.Parse(node.Attributes["P"].Value);
        double co = double.Parse(node.Attributes["co"].Value);

        // matchey
        string matchkey = node.Attributes["mk"].Value;
        GamePlayPOKER.Main.MatchKey = matchkey;

        if (P != 0)
        {
            POKERUser user = GamePlayPOKER.Main.ListUser[P - 1];
            // The refund reads CoinFollow before the ResetFollowCoin call below. For example, Coin
            // 100 with CoinFollow 300 becomes Coin 400, and CoinBet drops by 300.
            GamePlayPOKER.Notice("Trả lại " + user.NickName + " " + Global.FormatNum(user.CoinFollow.ToString()));
            user.Coin += user.CoinFollow;
            user.CoinBet -= user.CoinFollow;

            int posReturn = GamePlayPOKER.GetPosition(user.PlayerNo);
            posReturn = posReturn == 0 ? 1 : posReturn;
            GamePlayPOKER.Players[posReturn - 1].Cent = user.Coin;
            GamePlayPOKER.Players[posReturn - 1].UpdateInfo();
        }
        else
        {
            // currentCoinGroup grows while the loop runs, so later seats are compared against the
            // new value. For example, starting at group 1, seat 2 matches and sets 2, then seat 5
            // in group 2 with Coin 0 sets 3.
            for (int i = 1; i <= 7; i++)
            {
                POKERUser user = GamePlayPOKER.Main.ListUser[i - 1];
                if (user.UserID > 0 && user.IsAvailable && user.Coin == 0 && user.GroupCoin == GamePlayPOKER.currentCoinGroup)
                {
                    GamePlayPOKER.currentCoinGroup++;
                }
            }
        }

        // The end checks act only on the client whose MPlayerNo seat holds MyWinner's user id.
        // With one or fewer available users left, that client ends the match at once.
        if (GamePlayPOKER.Main.GetAmountUserAvailable() <= 1) // neu con le 1 user
        {
            if (Global._manager.MyWinner.isPlayer && GamePlayPOKER.Main.ListUser[GamePlayPOKER.MPlayerNo - 1].UserID > 0 && GamePlayPOKER.Main.ListUser[GamePlayPOKER.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)// neu chu ban
            {
                ProcessDataEndMatch();
                return;
            }
        }

        // Per-round betting values are cleared here, so the next round starts with maxBET,
        // followCoin and coinFollowReturn at zero.
        GamePlayPOKER.Main.ResetFollowCoin();
        GamePlayPOKER.maxBET = 0;
        GamePlayPOKER.followCoin = 0;
        GamePlayPOKER.coinFollowReturn = 0;
        // Below seven cards the same client requests the next card; at seven or more it ends the
        // match.
        if (GamePlayPOKER.Main.CountCard < 7) // neu chua du 7 la
        {
            if (Global._manager.MyWinner.isPlayer && GamePlayPOKER.Main.ListUser[GamePlayPOKER.MPlayerNo - 1].UserID > 0 && GamePlayPOKER.Main.ListUser[GamePlayPOKER.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)// neu phai chu ban
            {
                SendNextCard();
                return;
            }
        }
        else // neu la lan lat bai cuoi cung
        {
            if (Global._manager.MyWinner.isPlayer && GamePlayPOKER.Main.ListUser[GamePlayPOKER.MPlayerNo - 1].UserID > 0 && GamePlayPOKER.Main.ListUser[GamePlayPOKER.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)// neu con le 1 nguoi choi
            {
                ProcessDataEndMatch();
                return;
            }
        }



    }

    public void ReceiveUserLeave(XmlNode node)
    {
        // Update danh sách ng chơi
        int P03 = int.Parse(node.Attributes["P01"].Value);
        int P05 = int.Parse(node.Attributes["P02"].Value);
        String punish = node.Attributes["P03"].Value;
        int currentDealer = int.Parse(node.Attributes["P05"].Value);

        // Set lại chủ bài
        if (currentDealer > 0)
        {
            // The new dealer is looked up in ListWinner by the P05 value and flagged. If it is the
            // local user, MyWinner is flagged too. A value of 0 or below leaves the dealer flags
            // unchanged.
            Winner newDealer = (Winner)Global._manager.ListWinner[currentDealer];
            if (newDealer != null)
            {
                newDealer.isDealer = true;
                if (Global._manager.MyWinner.UserID == currentDealer)
                {
                    Global._manager.MyWinner.isDealer = true;
                }

            }
        }

        // The leaving user is removed first, and WinnerStop receives the removed entry. That call
        // runs only for other users, so the local user's own leave produces no message here.
        Winner winnerOut = Global._manager.RemoveWinnerLeave(P03);

        // The NumWinner value comes from the P07 attribute.
        if (punish == "1") Global.NumWinner = int.Parse(node.Attributes["P07"].Value);

        if (P03 != Global._manager.MyWinner.UserID)
        {
            Global._manager.WinnerStop(winnerOut, "[Nick] đã rời khỏi bàn.", P05, node.Attributes["P06"].Value, GamePlayPOKER);
        }
    }

    public void ReceiveStopMatch(XmlNode node)
    {
        // Handles tag "018": the timer is stopped and parked at (1000, 1000), and isPlaying is
        // cleared so later "027" messages are ignored.
        GamePlayPOKER.MyCL.StopTime();
        GamePlayPOKER.MyCL.gameObject.transform.localPosition = new Vector3(1000, 1000);

        Global._manager.isPlaying = false;
        // A P01 value of "1" means a result is present: P02 and P03 feed the result display, and
        // P02 updates the stored result. Any other value shows the cancelled-match message and
        // re-enables StartGame_btn.
        if (node.Attributes["P01"].Value == "1")
        {

            String resultText = GamePlayPOKER.DisplayResult(node.Attributes["P02"].Value, node.Attributes["P03"].Value);
            String resultLog = resultText.Substring(resultText.LastIndexOf(';') + 1);
            Global._manager.UpdateResult(node.Attributes["P02"].Value, GamePlayPOKER);
            GamePlayPOKER.UpdateWinnerOut();

        }
        else
        {
            msgBox.Show("Dữ liệu sai lệch. Ván chơi bị hủy !");
            GamePlayPOKER.EnableButton("StartGame_btn", true);
        }
        // View_btn is shown in both cases. A seated player then sends the "060;" command through
        // ClientSend.
        GamePlayPOKER.transform.Find("View_btn").gameObject.SetActive(true);
        if (Global._manager.MyWinner.isPlayer)
        {
            string strSend = "060;";
            Global.clientGAMEBAI.ClientSend(strSend, false);
        }
    }
    public void ReceiveMatchData(XmlNode node)
    {
        // Tag "014" passes the raw P01 string to the manager's own ReceiveMatchData.
        GamePlayPOKER.ReceiveMatchData(node.Attributes["P01"].Value);
    }

    public void ReceiveNextUser(XmlNode node)
    {
        // Tag "027" carries a seat in P01 and a step in P02. Both are applied only while isPlaying
        // is true, so messages arriving after a stop do nothing.
        int P06 = int.Parse(node.Attributes["P01"].Value);
        int StepRun = int.Parse(node.Attributes["P02"].Value);
        if (Global._manager.isPlaying)
        {
            Global._manager.StepRun = StepRun;
            GamePlayPOKER.ProcessTimeOver(P06);
        }

    }
}
