/*
 * Takes the XML messages that other code puts into the shared Global.QueueUI list and, once per
 * frame, sends each one to a handler that updates the XITO table held by GamePlayManager_XITO.
 * Messages for moves inside a match arrive under one tag and are split again by their CMD
 * attribute into dealing, betting, following, folding, next-card, refund and rule-option handlers.
 * Several handlers reply through Global.clientGAMEBAI.SendPlayMove, but only when the local user
 * is a player and the seat entry at MPlayerNo holds that user's UserID. Those replies request the
 * next card, start betting or end the match. Start must have run before any message is handled,
 * because every handler works through the manager and panels it looks up. The handlers also change
 * shared state: GamePlayXITO.Main's user list, Global._manager and the pot arrays, in the order
 * the server's messages arrive.
 */
using System.Xml;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Extends OnUIGameReceive, which provides msgBox, chatBox, MyCL and the generic room handlers such
/// as ReceiveJoinBoard and ReceiveCHAT. This subclass adds the XITO move handling.
/// </summary>
public class OnUIGameReceive_XITO : OnUIGameReceive
{
    /// <summary>
    /// Filled once in Start and used by nearly every handler, so every handler depends on Start
    /// having run first.
    /// </summary>
    private GamePlayManager_XITO GamePlayXITO;

    /// <summary>
    /// Finds the manager by type and then its panels by child name. If a child is renamed in the
    /// scene, Find returns null and the GetComponent call throws, so Start fails.
    /// </summary>
    void Start()
    {
        GamePlayXITO = FindObjectOfType<GamePlayManager_XITO>();
        msgBox = GamePlayXITO.transform.Find("MessageBox").GetComponent<MessageBox>();
        chatBox = GamePlayXITO.transform.Find("Chat").GetComponent<ChatManager>();
        settingDealer = GamePlayXITO.transform.Find("SettingDealer").GetComponent<SettingDealerManager>();
        ruong = GamePlayXITO.transform.Find("Ruong").GetComponent<RuongManager>();
        GoldGem = GamePlayXITO.transform.Find("GoldGem").GetComponent<GoldGemManager>();
        huvang = GamePlayXITO.transform.Find("HuVang").GetComponent<HuVangManager>();
        MyCL = GamePlayXITO.transform.Find("TimerCoundown").GetComponent<RadialTimeCount>();
    }
    /// <summary>
    /// Drains the whole queue every frame, so messages that arrive between frames are handled
    /// together, in arrival order.
    /// </summary>
    void Update()
    {
        OnUIReceive();
    }
    /// <summary>
    /// Process all result from server
    /// </summary>
    public void OnUIReceive()
    {
        // The try wraps the whole loop. When one message throws, its item is dropped, the error is
        // logged and the loop ends for this frame. Any remaining messages wait for the next
        // Update.
        try
        {
            while (Global.QueueUI.Count > 0)
            {
                // The head item is only read here, not removed. It stays at index 0 while its
                // handler runs and is removed after the switch.
                XmlNode node = (XmlNode)Global.QueueUI[0];
                string nodeName = node.Name;
                // Replace strips every 'G' from the node name, so "G011" and "011" both reach the
                // "011" case, while "I001" must arrive as written. A tag that matches no case is
                // simply removed.
                switch (nodeName.Replace("G", ""))
                {
                    case "011":
                        ReceiveFailSelectPos(node);
                        break;
                    case "010":
                        ReceiveSelectPos(node, GamePlayXITO);
                        break;
                    case "025":
                        ReceiveStandUp(node, GamePlayXITO);
                        break;
                    case "017":
                        msgBox.Show("Không thể bắt đầu chơi !");
                        break;
                    case "003":
                        ReceiveJoinBoard(node, GamePlayXITO);
                        break;
                    case "049":
                        ReceiveChangeOwner(node, GamePlayXITO);
                        break;
                    case "032":
                        ReceiveListWinnerFreeInvite(node, GamePlayXITO);
                        break;
                    case "129":
                        GoldChestInfoBonus(node);
                        break;
                    case "009":
                        ReceiveCHAT(node, GamePlayXITO);
                        break;
                    case "043":
                        ReceiveLockBoard(node, GamePlayXITO);
                        break;
                    case "046":
                        ReceiveKickOut(node, GamePlayXITO);
                        break;
                    case "034":
                        ReceiveDataRuong(node);
                        break;
                    case "I001":
                        ReceiveChangeWinGold(node);
                        break;
                    case "021":
                        ReceivePlaySmile(node, GamePlayXITO);
                        break;
                    case "016":
                        ReceiveStartMatch(node, GamePlayXITO);
                        break;
                    case "100":
                        ReceiveTichGem(node, GamePlayXITO);
                        break;
                    case "013":
                        ReceivePlayMove(node);
                        break;
                    case "014":
                        ReceiveMatchData(node);
                        break;
                    case "005":
                        ReceiveUserLeave(node);
                        break;
                    case "018":
                        ReceiveStopMatch(node);
                        break;
                    case "027":
                        ReceiveNextUser(node);
                        break;
                }

                // The count check keeps RemoveAt(0) from throwing ArgumentOutOfRangeException if
                // the list became empty while the message was being handled.
                if (Global.QueueUI.Count > 0)
                    Global.QueueUI.RemoveAt(0);
            }
        }
        catch (Exception ex)
        {
            // Removing the failing item here stops the same node from throwing again on every
            // later frame.
            if (Global.QueueUI.Count > 0)
                Global.QueueUI.RemoveAt(0);
            Debug.Log("OnUIGameReceive_XITO OnUIReceive:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    #region XITO
    /// <summary>
    /// Routes one move message by its CMD attribute. If CMD is missing, the indexer yields null,
    /// the Value access throws, and OnUIReceive drops the message. Codes that are not listed are
    /// ignored.
    /// </summary>
    public void ReceivePlayMove(XmlNode node)
    {
        string tag13 = ((XmlNode)node.Attributes["CMD"]).Value;
        switch (tag13)
        {
            case "p01":
                ReceiveRandomize(node);
                break;
            case "p02":
                ReceiveUserStartBET(node);
                break;
            case "p03":
                ReceiveFollow(node);
                break;

            case "p04":
                ReceiveRelease(node);
                break;

            case "p05":
                ReceiveChangeBet(node);
                break;

            case "p06":
                ReceiveBet(node);
                break;

            case "p08":
                ReceiveNextCard(node);
                break;

            case "p09":
                ReceiveEndMatch(node);
                break;
            case "p10":
                ReceiveUserLeaveInGame(node);
                break;
            case "p11":
                ReceiveReturnCoin(node);
                break;
            case "p14":
                ReceiveKoUp2La(node);
                break;
            case "p15":
                ReceiveUseTo52La(node);
                break;
        }
    }

    /// <summary>
    /// Send Randome card
    /// </summary>
    public void SendRandomize()
    {
        // Builds the p01 dealing request from the occupied seats and the two rule toggles. The
        // empty catch means any failure sends nothing. For example, if no seat has a UserID, the
        // lists stay empty and Substring(0, -1) throws.
        try
        {
            string ListUserID = "";
            string ListPlayerNo = "";
            string ListCoin = "";
            // Seats 1 to 5 are read in order, so the three lists stay parallel. If seats 1 and 3
            // hold users 7 and 9, ListUserID becomes "7,9" and ListPlayerNo becomes "1,3".
            for (int i = 1; i <= 5; i++)
            {
                XITOUser user = GamePlayXITO.Main.GetUserByNoPlayer(i);
                if (user.UserID > 0)
                {
                    ListUserID += user.UserID + ",";
                    ListPlayerNo += user.PlayerNo + ",";
                    ListCoin += user.Coin + ",";
                }
            }
            // Each append adds a trailing comma, so one character is cut from the end of each
            // list.
            ListUserID = ListUserID.Substring(0, ListUserID.Length - 1);
            ListPlayerNo = ListPlayerNo.Substring(0, ListPlayerNo.Length - 1);
            ListCoin = ListCoin.Substring(0, ListCoin.Length - 1);

            // The starting user is currentPlayerID when it is set. When it is 0, the local
            // winner's UserID is used instead.
            int UserIDStartGame = 0;
            if (Global._manager.currentPlayerID == 0)
            {
                UserIDStartGame = Global._manager.MyWinner.UserID;
            }
            else
            {
                UserIDStartGame = Global._manager.currentPlayerID;
            }

            // The toggle states go out as the literal text "true" or "false", not as 1 or 0.
            string IsKoUp2La = GamePlayXITO.transform.Find("chk_KoUp2La").GetComponent<Toggle>().isOn ? "true" : "false";

            string IsUseTo52La = GamePlayXITO.transform.Find("chk_52la").GetComponent<Toggle>().isOn ? "true" : "false";

            // The fields are joined with '|' in a fixed order, for example
            // "p01|7,9|1,3|500,800|7|100|false|true".
            string sql = "p01|" + ListUserID + "|" + ListPlayerNo + "|" + ListCoin + "|" + UserIDStartGame + "|" + Global._manager.betCoin + "|" + IsKoUp2La + "|" + IsUseTo52La + "";
            Global.clientGAMEBAI.SendPlayMove(sql, 0);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Process result of receiving encrypted card
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveRandomize(XmlNode node)
    {
        // Cards is a ';'-separated list of "playerNo:card,card" entries. Each entry is matched to
        // ListUser[playerNo - 1].
        ArrayList ListCardNo = new ArrayList(((XmlNode)node.Attributes["Cards"]).Value.Split(';'));
        int fP = int.Parse(((XmlNode)node.Attributes["fP"]).Value);
        // CountCard is taken from indexcard. Later branches check it against 2 and 5 to choose
        // automatic actions and whether to end the match.
        GamePlayXITO.Main.CountCard = int.Parse(((XmlNode)node.Attributes["indexcard"]).Value);
        string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
        int KoUp2La = int.Parse(((XmlNode)node.Attributes["kup"]).Value);
        int Use52La = int.Parse(((XmlNode)node.Attributes["fbai"]).Value);
        GamePlayXITO.Main.MatchKey = MatchKey;
        // Resets pot grouping to the first group, so following and betting amounts start
        // collecting in ListGroupCoin[0].
        GamePlayXITO.currentCoinGroup = 1; /// Chia bai

        // Both branches lock the toggle. Only non-dealer clients have the checkbox synced to the
        // server's value; the dealer's own setting is left as it is.
        if (KoUp2La != 0)
        {
            GamePlayXITO.transform.Find("chk_KoUp2La").GetComponent<Toggle>().interactable = false;
            if (!Global._manager.MyWinner.isDealer)
            {
                GamePlayXITO.transform.Find("chk_KoUp2La").GetComponent<Toggle>().isOn = true;
            }
        }
        else
        {
            GamePlayXITO.transform.Find("chk_KoUp2La").GetComponent<Toggle>().interactable = false;
            if (!Global._manager.MyWinner.isDealer)
            {
                GamePlayXITO.transform.Find("chk_KoUp2La").GetComponent<Toggle>().isOn = false;
            }
        }

        if (Use52La != 0)
        {
            GamePlayXITO.transform.Find("chk_52la").GetComponent<Toggle>().interactable = false;
            // Only the 52 option is also stored on Main. The other option lives only in its
            // toggle.
            GamePlayXITO.Main.IsUseTo52La = true;
            if (!Global._manager.MyWinner.isDealer)
            {
                GamePlayXITO.transform.Find("chk_52la").GetComponent<Toggle>().isOn = true;
            }
        }
        else
        {
            GamePlayXITO.transform.Find("chk_52la").GetComponent<Toggle>().interactable = false;
            GamePlayXITO.Main.IsUseTo52La = false;
            if (!Global._manager.MyWinner.isDealer)
            {
                GamePlayXITO.transform.Find("chk_52la").GetComponent<Toggle>().isOn = false;
            }
        }

        // Reads ListCardNo[i] for i from 0 to TotalPlayer - 1. This assumes the server sent at
        // least TotalPlayer entries; with fewer, the ArrayList indexer throws and the rest of the
        // dealing is skipped.
        for (int i = 0; i < GamePlayXITO.TotalPlayer; i++)
        {
            ArrayList infoPlayer = new ArrayList(((object)ListCardNo[i]).ToString().Split(':'));
            XITOUser user = GamePlayXITO.Main.ListUser[int.Parse(infoPlayer[0].ToString()) - 1];
            user.ListCardPlay = new ArrayList(infoPlayer[1].ToString().Split(','));
            // GetPosition turns the seat number into the slot on screen, which is treated as
            // 1-based when indexing BoxCards.
            int PosNo = GamePlayXITO.GetPosition(user.PlayerNo);
            GamePlayXITO.BoxCards[PosNo - 1].AddCards(user.ListCardPlay, user.PlayerNo, false, true);
            // Only the card at index 0 is turned face up for every hand.
            GamePlayXITO.BoxCards[PosNo - 1].OpenCardbyIndex(0);
        }
        // The fP seat becomes the current player and its UserID is looked up. ProcessAfterDealCard
        // and SendNextCard then rely on both values.
        Global._manager.currentPlayer = fP;
        Global._manager.currentPlayerID = GamePlayXITO.Main.GetUserIDByNo(Global._manager.currentPlayer);
        ProcessAfterDealCard();
    }

    /// <summary>
    /// Process send play start
    /// </summary>
    /// <param name="PlayerNo"></param>
    /// <param name="UserID"></param>
    public void SendUserStartBET(int PlayerNo, int UserID)
    {
        // Example message: seat 2, user 9 and match key K give "p02|2|9|K".
        string sql = "p02|" + PlayerNo + "|" + UserID + "|" + GamePlayXITO.Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(sql, 0);
    }
    /// <summary>
    /// Process received play start
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveUserStartBET(XmlNode node)
    {
        // Handles the server's signal that a seat may now bet. Before any UI update, it checks
        // whether the hand can be settled without betting.
        int UserID = int.Parse(((XmlNode)node.Attributes["id"]).Value);
        int PlayerNo = int.Parse(((XmlNode)node.Attributes["no"]).Value);
        string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
        GamePlayXITO.Main.MatchKey = MatchKey;
        // When at most one user still has coin and the local user is the seated player, betting is
        // skipped. With fewer than 5 cards the next card is requested; with 5 cards the
        // end-of-match data is sent.
        if (GamePlayXITO.Main.CountCard < 5)
        {
            if (Global._manager.MyWinner.isPlayer && GamePlayXITO.Main.ListUser[GamePlayXITO.MPlayerNo - 1].UserID > 0 && GamePlayXITO.Main.ListUser[GamePlayXITO.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID && GamePlayXITO.Main.CountUserHasCoin() <= 1)
            {
                GamePlayXITO.ShowHideControl(false);
                SendNextCard();
                Debug.Log("SendNextCard");
                return;
            }
        }
        else
        {
            if (Global._manager.MyWinner.isPlayer && GamePlayXITO.Main.ListUser[GamePlayXITO.MPlayerNo - 1].UserID > 0 && GamePlayXITO.Main.ListUser[GamePlayXITO.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID && GamePlayXITO.Main.CountUserHasCoin() <= 1)
            {
                GamePlayXITO.ShowHideControl(false);
                ProcessDataEndMatch();
                return;
            }
        }
        // Starts the countdown for the acting seat and moves the Star marker to its slot. A slot
        // of 0 is clamped to 1 so the "PosStar/Pos" path and indexes stay valid.
        GamePlayXITO.StartTimeOut(PlayerNo);
        int VT = GamePlayXITO.GetPosition(PlayerNo);
        VT = VT == 0 ? 1 : VT;
        GamePlayXITO.Move(GamePlayXITO.transform.Find("Star").gameObject/*Star*/, null, GamePlayXITO.transform.Find("PosStar/Pos" + VT)/*FlyBegin*/.transform, 100/*tốc độ*/, false); /// Di chuyển

        // Xử lý chức năng button
        GamePlayXITO.ProcessDataButtonReceive(PlayerNo, GamePlayXITO.MPlayerNo, true);
        // Nếu không có tiền thì ko được quyền tố nữa
        if (GamePlayXITO.Main.ListUser[PlayerNo - 1].Coin <= 0 && PlayerNo == GamePlayXITO.MPlayerNo)
        {
            // When the acting seat is the local seat and it has no coin left, the controls are
            // hidden and KOTHEMButtonClick is triggered on the user's behalf.
            GamePlayXITO.ShowHideControl(false);
            GamePlayXITO.KOTHEMButtonClick();
        }

        // Tự động Tố khi đã hết thời gin hiển thị bàn chia bài
        if (PlayerNo == GamePlayXITO.MPlayerNo && GamePlayXITO.Main.CountCard == 2)
        {
            // At 2 cards the local seat bets automatically, capped by its coin. With betCoin 100,
            // a coin of 250 sends TOButtonClick(100), a coin of 60 sends 60, and a coin of 0 sends
            // 0.
            GamePlayXITO.ShowHideControl(false);
            if (GamePlayXITO.Main.ListUser[PlayerNo - 1].Coin >= Global._manager.betCoin)
            {
                GamePlayXITO.TOButtonClick(Global._manager.betCoin);
            }
            else if (GamePlayXITO.Main.ListUser[PlayerNo - 1].Coin > 0)
            {
                GamePlayXITO.TOButtonClick(GamePlayXITO.Main.ListUser[PlayerNo - 1].Coin);
            }
            else
            {
                GamePlayXITO.TOButtonClick(0);
            }
            // The notice always shows betCoin, even when a smaller amount was actually sent.
            GamePlayXITO.ListNotice[0].text = "Tố " + Global._manager.betCoin;
        }
    }

    /// <summary>
    /// Process follow
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveFollow(XmlNode node)
    {
        // Applies a follow: the amount co goes into the current pot group and the player's
        // CoinFollow and CoinBet, and is taken from Coin.
        int P = int.Parse(((XmlNode)node.Attributes["P"]).Value);
        int nextP = int.Parse(((XmlNode)node.Attributes["nextP"]).Value);
        double co = double.Parse(((XmlNode)node.Attributes["coinfollow"]).Value);
        int IsPlayNext = int.Parse(((XmlNode)node.Attributes["endround"]).Value);
        double betmax = double.Parse(((XmlNode)node.Attributes["betmax"]).Value);
        string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
        GamePlayXITO.Main.MatchKey = MatchKey;

        GamePlayXITO.StartTimeOut(nextP);

        // Kept so later code can read the size of the last follow.
        GamePlayXITO.coinFollowReturn = co;

        // The pot group index is currentCoinGroup - 1, and the matching ListPhinhShowCoin entry is
        // updated to show the new total.
        GamePlayXITO.ListGroupCoin[GamePlayXITO.currentCoinGroup - 1] += co;
        GamePlayXITO.ListPhinhShowCoin[GamePlayXITO.currentCoinGroup - 1].Coin = GamePlayXITO.ListGroupCoin[GamePlayXITO.currentCoinGroup - 1];
        GamePlayXITO.ListPhinhShowCoin[GamePlayXITO.currentCoinGroup - 1].ShowMoney(GamePlayXITO.ListGroupCoin[GamePlayXITO.currentCoinGroup - 1]);

        GamePlayXITO.Main.ListUser[P - 1].CoinFollow += co;
        GamePlayXITO.Main.ListUser[P - 1].Coin -= co;
        GamePlayXITO.Main.ListUser[P - 1].CoinBet += co;

        GamePlayXITO.ShowNotice(P, 2, 0, co);

        // The amount the next seat must put in to match is betmax minus what it has already
        // followed. For example, betmax 200 with 50 already followed gives 150.
        GamePlayXITO.followCoin = betmax - GamePlayXITO.Main.ListUser[nextP - 1].CoinFollow;

        // Xử lý chức năng button
        if (P == nextP)
        {
            // When the same seat acts again, its buttons are refreshed with the flag true.
            // Otherwise the controls are hidden first and the flag is false.
            GamePlayXITO.ProcessDataButtonReceive(nextP, GamePlayXITO.MPlayerNo, true);
        }
        else
        {
            GamePlayXITO.ShowHideControl(false);
            GamePlayXITO.ProcessDataButtonReceive(nextP, GamePlayXITO.MPlayerNo, false);
        }

        int VT = GamePlayXITO.GetPosition(P);
        VT = VT == 0 ? 1 : VT;
        (GamePlayXITO.Players[VT - 1]).Cent = GamePlayXITO.Main.ListUser[P - 1].Coin;
        GamePlayXITO.Players[VT - 1].UpdateInfo();
        // The chip clone is named after the seat and always flies to ListPhinhShowCoin[0],
        // whichever pot group received the coin.
        GameObject goClone = Instantiate(GamePlayXITO.PhinhThrow, GamePlayXITO.transform);
        goClone.name = "phinh" + GamePlayXITO.Main.ListUser[P - 1].PlayerNo;
        GamePlayXITO.Move(goClone/*phinh*/, GamePlayXITO.BoxCards[VT - 1].transform/*BoxCards*/, GamePlayXITO.ListPhinhShowCoin[0].transform, 50/*tốc độ*/, true/*Move Phinh*/);

        if (Global.isSoundable)
        {
            GamePlayXITO.transform.Find("nemphinhSound").GetComponent<AudioSource>().Play(); /*Nem phình*/
        }
        // endround equal to 1 closes the betting round here. SendTRATIEN is sent, and the
        // automatic actions below are skipped.
        if (IsPlayNext == 1)
        {
            GamePlayXITO.ShowHideControl(false);
            GamePlayXITO.SendTRATIEN(); /// Tra Tiền giữa chừng
            return;
        }
        else
        {
            // Tự động úp trải khi đã hết thời gin hiển thị bàn chia bài
            if (nextP == GamePlayXITO.MPlayerNo && GamePlayXITO.Main.CountCard == 2)
            {
                // At 2 cards, when the next seat is the local seat, KOTHEMButtonClick is issued
                // automatically instead of waiting for input.
                GamePlayXITO.ShowHideControl(false);
                GamePlayXITO.KOTHEMButtonClick();
                return;
            }
        }

        // Nếu không có tiền thì Theo thay vì tố
        if (GamePlayXITO.Main.ListUser[nextP - 1].Coin <= 0 && nextP == GamePlayXITO.MPlayerNo)
        {
            // A local next seat with no coin is made to follow automatically.
            GamePlayXITO.ShowHideControl(false);
            GamePlayXITO.FollowButtonClick();
            return;
        }
    }


    /// <summary>
    /// Process release
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveRelease(XmlNode node)
    {
        // Applies a fold: no coin moves. The seat is marked unavailable, its cards are turned with
        // UpBo, and both its notice and its kind label read "Úp Bỏ".
        int P = int.Parse(((XmlNode)node.Attributes["P"]).Value);
        int nextP = int.Parse(((XmlNode)node.Attributes["nextP"]).Value);
        double betmax = double.Parse(((XmlNode)node.Attributes["betmax"]).Value);
        int IsPlayNext = int.Parse(((XmlNode)node.Attributes["endround"]).Value);
        string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;

        GamePlayXITO.Main.MatchKey = MatchKey;
        GamePlayXITO.StartTimeOut(nextP);

        // followCoin is recomputed for the next seat the same way as in ReceiveFollow, so its call
        // amount is correct.
        GamePlayXITO.followCoin = betmax - GamePlayXITO.Main.ListUser[nextP - 1].CoinFollow;
        GamePlayXITO.ProcessDataButtonReceive(nextP, GamePlayXITO.MPlayerNo, false);

        // IsAvailable false also keeps this seat out of the group-advance check in
        // ReceiveReturnCoin.
        GamePlayXITO.Main.ListUser[P - 1].IsAvailable = false;
        int VT = GamePlayXITO.GetPosition(P);
        VT = VT == 0 ? 1 : VT;
        // Gửi bài úp trải cho người chơi & DB
        GamePlayXITO.BoxCards[VT - 1].UpBo();
        GamePlayXITO.ListNotice[VT - 1].text = "Úp Bỏ";
        GamePlayXITO.ShowNotice(P, 5);

        GamePlayXITO.ListKind[VT - 1].SetActive(true);
        GamePlayXITO.ListKind[VT - 1].transform.Find("Text").GetComponent<Text>().text = "Úp Bỏ";

        // The same round-end handling as in ReceiveFollow: SendTRATIEN is sent and nothing else
        // runs.
        if (IsPlayNext == 1)
        {
            GamePlayXITO.ShowHideControl(false);
            GamePlayXITO.SendTRATIEN(); /// Tra Tiền giữa chừng
            return;
        }

        // Nếu không có tiền thì Theo thay vì tố
        if (GamePlayXITO.Main.ListUser[nextP - 1].Coin <= 0 && nextP == GamePlayXITO.MPlayerNo)
        {
            GamePlayXITO.ShowHideControl(false);
            GamePlayXITO.FollowButtonClick();
        }
    }

    /// <summary>
    /// Process change bet
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveChangeBet(XmlNode node)
    {
        // Handles a change of betting turn with no coin movement. Unlike the other handlers, the
        // round-end flag is read from the IsPlayNext attribute rather than endround.
        int P = int.Parse(((XmlNode)node.Attributes["P"]).Value);
        int nextP = int.Parse(((XmlNode)node.Attributes["nextP"]).Value);
        double betmax = double.Parse(((XmlNode)node.Attributes["betmax"]).Value);
        int IsPlayNext = int.Parse(((XmlNode)node.Attributes["IsPlayNext"]).Value);
        string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
        GamePlayXITO.Main.MatchKey = MatchKey;

        GamePlayXITO.StartTimeOut(nextP);

        GamePlayXITO.followCoin = betmax - GamePlayXITO.Main.ListUser[nextP - 1].CoinFollow;
        // Buttons get the flag true only when betmax is 0, meaning nobody has bet yet this round.
        GamePlayXITO.ProcessDataButtonReceive(nextP, GamePlayXITO.MPlayerNo, betmax > 0 ? false : true);

        // With no bet yet, notice 1 is shown. Otherwise notice 6 is shown, except at 2 cards,
        // where the automatic bet in ReceiveUserStartBET applies.
        if (betmax == 0)
        {
            GamePlayXITO.ShowNotice(P, 1);
        }
        else
        {
            if (GamePlayXITO.Main.CountCard != 2)
                GamePlayXITO.ShowNotice(P, 6);
        }

        if (IsPlayNext == 1)
        {
            GamePlayXITO.ShowHideControl(false);
            GamePlayXITO.SendTRATIEN(); /// Tra Tiền giữa chừng
            return;
        }

        // Nếu không có tiền thì úp trải
        if (GamePlayXITO.Main.ListUser[nextP - 1].Coin <= 0 && nextP == GamePlayXITO.MPlayerNo)
        {
            // Here a local next seat with no coin triggers KOTHEMButtonClick, not a follow.
            GamePlayXITO.ShowHideControl(false);
            GamePlayXITO.KOTHEMButtonClick();
        }
    }

    /// <summary>
    /// Process bet
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveBet(XmlNode node)
    {
        // Applies a bet: the pot, display and coin bookkeeping are the same as for a follow, and
        // the round's BetMax is also recorded.
        int P = int.Parse(((XmlNode)node.Attributes["P"]).Value);
        int nextP = int.Parse(((XmlNode)node.Attributes["nextP"]).Value);
        double betmax = double.Parse(((XmlNode)node.Attributes["betmax"]).Value);
        double co = double.Parse(((XmlNode)node.Attributes["coinbet"]).Value);
        string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
        GamePlayXITO.Main.MatchKey = MatchKey;
        // Records on Main that a bet amount has been thrown in.
        GamePlayXITO.Main.IsThrowCoinBet = true;
        GamePlayXITO.StartTimeOut(nextP);

        GamePlayXITO.coinFollowReturn = co;

        GamePlayXITO.ListGroupCoin[GamePlayXITO.currentCoinGroup - 1] += co;
        GamePlayXITO.ListPhinhShowCoin[GamePlayXITO.currentCoinGroup - 1].Coin = GamePlayXITO.ListGroupCoin[GamePlayXITO.currentCoinGroup - 1];
        GamePlayXITO.ListPhinhShowCoin[GamePlayXITO.currentCoinGroup - 1].ShowMoney(GamePlayXITO.ListGroupCoin[GamePlayXITO.currentCoinGroup - 1]);

        // Main.BetMax is read before it is replaced below: notice 4 is shown for the first bet of
        // the round (old BetMax 0) and notice 3 for a later one.
        if (GamePlayXITO.Main.BetMax == 0)
        {
            GamePlayXITO.ShowNotice(P, 4, co);
        }
        else
        {
            GamePlayXITO.ShowNotice(P, 3, co);
        }

        // This update must stay after the notice choice above. Moving it earlier would make every
        // bet look like a later one.
        GamePlayXITO.Main.BetMax = betmax;
        GamePlayXITO.Main.ListUser[P - 1].CoinFollow += co;
        GamePlayXITO.Main.ListUser[P - 1].Coin -= co;
        GamePlayXITO.Main.ListUser[P - 1].CoinBet += co;

        // Sets the next seat's call amount the same way ReceiveFollow does.
        GamePlayXITO.followCoin = betmax - GamePlayXITO.Main.ListUser[nextP - 1].CoinFollow;
        GamePlayXITO.ProcessDataButtonReceive(nextP, GamePlayXITO.MPlayerNo, betmax > 0 ? false : true);

        int VT = GamePlayXITO.GetPosition(P);
        VT = VT == 0 ? 1 : VT;

        // Nếu không có tiền thì ko được quyền tố nữa
        if (GamePlayXITO.Main.ListUser[nextP - 1].Coin <= 0 && nextP == GamePlayXITO.MPlayerNo)
        {
            // Controls are hidden early for a local next seat without coin. The automatic follow
            // is only sent at the end, after the chip animation starts.
            GamePlayXITO.ShowHideControl(false);
        }

        (GamePlayXITO.Players[VT - 1]).Cent = GamePlayXITO.Main.ListUser[P - 1].Coin;
        GamePlayXITO.Players[VT - 1].UpdateInfo();
        GameObject goClone = Instantiate(GamePlayXITO.PhinhThrow, GamePlayXITO.transform);
        goClone.name = "phinh" + GamePlayXITO.Main.ListUser[P - 1].PlayerNo;
        GamePlayXITO.Move(goClone/*phinh*/, GamePlayXITO.BoxCards[VT - 1].transform/*BoxCards*/, GamePlayXITO.ListPhinhShowCoin[0].transform, 50/*tốc độ*/, true/*Move Phinh*/);

        if (Global.isSoundable)
        {
            GamePlayXITO.transform.Find("nemphinhSound").GetComponent<AudioSource>().Play(); /*Nem phình*/
        }

        // Nếu không có tiền thì Theo thay vì tố
        if (GamePlayXITO.Main.ListUser[nextP - 1].Coin <= 0 && nextP == GamePlayXITO.MPlayerNo)
        {
            // A local next seat with no coin follows automatically.
            GamePlayXITO.FollowButtonClick();
            return;
        }
    }

    /// <summary>
    /// Send next card
    /// </summary>
    public void SendNextCard()
    {
        // Asks for the next card, using the current player that ReceiveRandomize or an earlier
        // next-card message stored.
        string sql = "p08|" + Global._manager.currentPlayer + "|" + GamePlayXITO.Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(sql, 0);
    }
    /// <summary>
    /// Process card next
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveNextCard(XmlNode node)
    {
        // Each ';' entry, "playerNo:cards", replaces that seat's whole ListCardPlay. Only the last
        // card of the list is added to the box and turned face up.
        ArrayList ListCardNo = new ArrayList(((object)((XmlNode)node.Attributes["Cards"]).Value).ToString().Split(';'));
        int fP = int.Parse(((XmlNode)node.Attributes["fP"]).Value);
        GamePlayXITO.Main.CountCard = int.Parse(((XmlNode)node.Attributes["indexcard"]).Value);
        string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
        GamePlayXITO.Main.MatchKey = MatchKey;
        string listPosID = "";
        for (int i = 0; i < ListCardNo.Count; i++)
        {
            string[] infoPlayer = ListCardNo[i].ToString().Split(':');
            XITOUser user = GamePlayXITO.Main.ListUser[int.Parse(infoPlayer[0]) - 1];
            user.ListCardPlay = new ArrayList(infoPlayer[1].Split(','));
            int index = GamePlayXITO.GetPosition(int.Parse(infoPlayer[0]));
            // The new card is the last element of the list, parsed as an int before AddCard.
            GamePlayXITO.BoxCards[index - 1].AddCard(int.Parse(user.ListCardPlay[user.ListCardPlay.Count - 1].ToString()), user.PlayerNo);

            listPosID += (index) + ",";
            
            GamePlayXITO.BoxCards[index - 1].OpenCardbyIndex(user.ListCardPlay.Count - 1);

            #region lá bài bài khi bỏ từng lá bài vào 
            // A card-back clone flies from ListPhinhShowCoin[0] to the receiving box to animate
            // the deal.
            GameObject goClone = Instantiate(GamePlayXITO.CardBack, GamePlayXITO.transform);
            goClone.name = "card" + user.PlayerNo;
            GamePlayXITO.Move(goClone,GamePlayXITO.ListPhinhShowCoin[0]
                                      .transform/*CardShuffle*/,
                                      GamePlayXITO.BoxCards[index - 1]
                                               .transform/*BoxCards*/, 50/*tốc độ*/, true/*Move Phinh*/);
            #endregion
        }
        // Shares the post-deal step with the first deal, so the next betting turn is requested the
        // same way after every card.
        ProcessAfterDealCard();
    }

    /// <summary>
    /// Send end match
    /// </summary>
    /// <param name="ListPlayerNo"></param>
    /// <param name="ListKindCard"></param>
    /// <param name="ListCoinWin"></param>
    /// <param name="ListCoinBet"></param>
    /// <param name="ListCoinGroup"></param>
    public void SendEndMatch(string ListPlayerNo, string ListKindCard, string ListCoinWin, string ListCoinBet, string ListCoinGroup)
    {
        // Example message: five '|' fields from GetDataEndMatch, then the match key, in the form
        // "p09|a|b|c|d|e|K".
        string sql = "p09" + "|" + ListPlayerNo + "|" + ListKindCard + "|" + ListCoinWin + "|" + ListCoinBet + "|" + ListCoinGroup + "|" + GamePlayXITO.Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(sql, 0);
    }
    /// <summary>
    /// Process end match by v3
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveEndMatch(XmlNode node)
    {
        // End match
        MyCL.StopTime();
        // Stops the timer and parks it off-screen at 2000,2000, and hides the betting controls.
        MyCL.transform.localPosition = new Vector3(2000, 2000);
        GamePlayXITO.ShowHideControl(false);
        string[] ListPlayerNo = ((object)((XmlNode)node.Attributes["P"]).Value).ToString().Split(',');
        int betUserLength = GamePlayXITO.Main.CountCard == 5 && GamePlayXITO.Main.GetAmountUserAvailable() > 1 ? 5 : 0;
        if (betUserLength > 0)
        {
            for (int i = 0; i < betUserLength; i++)
            {
                if (GamePlayXITO.Main.ListUser[i].UserID > 0)
                {
                    int userID = GamePlayXITO.Main.ListUser[i].UserID;
                }
            }
        }
    }

    /// <summary>
    /// Process when user leave in game
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveUserLeaveInGame(XmlNode node)
    {
        // A player leaving mid-match is handled exactly like a fold: the seat is marked
        // unavailable, its cards are turned, and turn and round-end handling follow.
        int P = int.Parse(((XmlNode)node.Attributes["P"]).Value);
        int nextP = int.Parse(((XmlNode)node.Attributes["nextP"]).Value);
        double betmax = double.Parse(((XmlNode)node.Attributes["betmax"]).Value);
        int IsPlayNext = int.Parse(((XmlNode)node.Attributes["endround"]).Value);
        string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
        GamePlayXITO.Main.MatchKey = MatchKey;
        
        GamePlayXITO.StartTimeOut(nextP);
        GamePlayXITO.followCoin = betmax - GamePlayXITO.Main.ListUser[nextP - 1].CoinFollow;
        GamePlayXITO.ProcessDataButtonReceive(nextP, GamePlayXITO.MPlayerNo, betmax > 0 ? false : true);

        GamePlayXITO.Main.ListUser[P - 1].IsAvailable = false;
        int VT = GamePlayXITO.GetPosition(P);
        VT = VT == 0 ? 1 : VT;
        // Gửi bài úp trải cho người chơi & DB
        GamePlayXITO.BoxCards[VT - 1].UpBo();
        GamePlayXITO.ListNotice[VT - 1].text = "Úp Bỏ";
        GamePlayXITO.ShowNotice(P, 5);
        GamePlayXITO.ShowNotice(P, 5);

        GamePlayXITO.ListKind[VT - 1].SetActive(true);
        GamePlayXITO.ListKind[VT - 1].transform.Find("Text").GetComponent<Text>().text = "Úp Bỏ";

        if (IsPlayNext == 1)
        {
            GamePlayXITO.ShowHideControl(false);
            GamePlayXITO.SendTRATIEN(); /// Tra Tiền giữa chừng
            return;
        }
        // Nếu không có tiền thì Theo thay vì tố
        if (GamePlayXITO.Main.ListUser[nextP - 1].Coin <= 0 && nextP == GamePlayXITO.MPlayerNo)
        {
            GamePlayXITO.ShowHideControl(false);
            GamePlayXITO.FollowButtonClick();
        }
    }

    /// <summary>
    /// Process return money when user leave in game
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveReturnCoin(XmlNode node)
    {
        // With P not 0, that seat gets back its CoinFollow. The amount moves from CoinBet to Coin,
        // and the seat's display is refreshed.
        int P = int.Parse(((XmlNode)node.Attributes["P"]).Value);
        double co = double.Parse(((XmlNode)node.Attributes["co"]).Value);
        string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;

        GamePlayXITO.Main.MatchKey = MatchKey;

        // Trả tiền cho người eout
        if (P != 0)
        {
            XITOUser user = GamePlayXITO.Main.ListUser[P - 1];
            GamePlayXITO.Notice("Trả lại " + user.NickName + " " + Global.FormatNum(user.CoinFollow.ToString()));
            user.Coin += user.CoinFollow;
            user.CoinBet -= user.CoinFollow;

            int VT = GamePlayXITO.GetPosition(user.PlayerNo);
            VT = VT == 0 ? 1 : VT;
            (GamePlayXITO.Players[VT - 1]).Cent = user.Coin;
            GamePlayXITO.Players[VT - 1].UpdateInfo();
        }
        else
        {
            // With P equal to 0, currentCoinGroup moves forward once for each available seat that
            // has 0 coin and whose GroupCoin equals the group at that moment. The loop reads the
            // new value, so in a group of 1, seat 2 with GroupCoin 1 raises it to 2, and seat 4
            // with GroupCoin 2 then raises it to 3.
            for (int i = 1; i <= 5; i++)
            {
                XITOUser user = GamePlayXITO.Main.ListUser[i - 1];
                if (user.UserID > 0 && user.IsAvailable && user.Coin == 0 && user.GroupCoin == GamePlayXITO.currentCoinGroup)
                {
                    GamePlayXITO.currentCoinGroup += 1;
                }
            }
        }
        // When at most one seat remains available, the local seated player sends the end-of-match
        // data.
        if (GamePlayXITO.Main.GetAmountUserAvailable() <= 1 && Global._manager.MyWinner.isPlayer && GamePlayXITO.Main.ListUser[GamePlayXITO.MPlayerNo - 1].UserID > 0 && GamePlayXITO.Main.ListUser[GamePlayXITO.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
        {
            ProcessDataEndMatch();
        }
        else
        {
            // Otherwise the per-round follow amounts and bet limits are cleared before the next
            // card is dealt, so the new round's call amounts start from zero.
            GamePlayXITO.Main.ResetFollowCoin();
            GamePlayXITO.maxBET = 0;
            GamePlayXITO.followCoin = 0;
            GamePlayXITO.coinFollowReturn = 0;
            // Below 5 cards the local seated player requests another card. At 5 cards it ends the
            // match.
            if (GamePlayXITO.Main.CountCard < 5)
            {
                if (Global._manager.MyWinner.isPlayer && GamePlayXITO.Main.ListUser[GamePlayXITO.MPlayerNo - 1].UserID > 0 && GamePlayXITO.Main.ListUser[GamePlayXITO.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
                {
                    SendNextCard();
                    return;
                }
            }
            else
            {
                if (Global._manager.MyWinner.isPlayer && GamePlayXITO.Main.ListUser[GamePlayXITO.MPlayerNo - 1].UserID > 0 && GamePlayXITO.Main.ListUser[GamePlayXITO.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
                {
                    ProcessDataEndMatch();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Process received no 2 cards option
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveKoUp2La(XmlNode node)
    {
        // P01 equal to "1" turns the KoUp2La rule on; any other value turns it off. Non-dealer
        // clients also update their checkbox.
        if (((XmlNode)node.Attributes["P01"]).Value == "1")
        {
            if (!Global._manager.MyWinner.isDealer)
                GamePlayXITO.transform.Find("chk_KoUp2La").GetComponent<Toggle>().isOn = true;
            GamePlayXITO.Notice("Áp dụng luật Không úp 2 lá");
        }
        else
        {
            if (!Global._manager.MyWinner.isDealer)
                GamePlayXITO.transform.Find("chk_KoUp2La").GetComponent<Toggle>().isOn = false;
            GamePlayXITO.Notice("Bỏ luật Không úp 2 lá");
        }
    }

    /// <summary>
    /// Process received using 52 cards option
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveUseTo52La(XmlNode node)
    {
        // Same pattern as ReceiveKoUp2La, applied to the chk_52la toggle.
        if (((XmlNode)node.Attributes["P01"]).Value == "1")
        {
            if (!Global._manager.MyWinner.isDealer)
                GamePlayXITO.transform.Find("chk_52la").GetComponent<Toggle>().isOn = true;
            GamePlayXITO.Notice("Áp dụng luật Xì Tố 52 lá");
        }
        else
        {
            if (!Global._manager.MyWinner.isDealer)
                GamePlayXITO.transform.Find("chk_52la").GetComponent<Toggle>().isOn = false;
            GamePlayXITO.Notice("Bỏ luật Xì Tố 52 lá");
        }
    }

    /// <summary>
    /// Process end match
    /// </summary>
    public void ProcessDataEndMatch()
    {
        // Assumes GetDataEndMatch returns at least five '|'-separated fields. With fewer, the
        // indexing throws before anything is sent.
        string[] ListDataEndMatch = GamePlayXITO.GetDataEndMatch().Split('|');
        SendEndMatch(ListDataEndMatch[0], ListDataEndMatch[1], ListDataEndMatch[2], ListDataEndMatch[3], ListDataEndMatch[4]);
    }

    /// <summary>
    /// Process after deal card first
    /// </summary>
    public void ProcessAfterDealCard()
    {
        // While at most 2 cards have been dealt, every occupied box rearranges its two cards
        // first.
        if (GamePlayXITO.Main.CountCard <= 2)
        {
            ProcessChange2Cards();
        }
        if (Global._manager.MyWinner.isPlayer)
        {
            // Player clients call ProcessBaiTay2 on box slot 1, meaning index 0.
            GamePlayXITO.BoxCards[0].ProcessBaiTay2();
        }
        // GetUserBet returns a 1-based seat number, used as ListUser[UserBet - 1].
        int UserBet = GamePlayXITO.Main.GetUserBet();
        // Only the local seated player announces whose turn it is, through SendUserStartBET.
        if (Global._manager.MyWinner.isPlayer && GamePlayXITO.Main.ListUser[GamePlayXITO.MPlayerNo - 1].UserID > 0 && GamePlayXITO.Main.ListUser[GamePlayXITO.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
        {
            SendUserStartBET(GamePlayXITO.Main.ListUser[UserBet - 1].PlayerNo, GamePlayXITO.Main.ListUser[UserBet - 1].UserID);
        }

        // Clears last round's notices once the new turn has been requested.
        GamePlayXITO.ResetNotice();
    }

    /// <summary>
    /// Only seats with PlayerNo above 0 are treated as occupied and have their box rearranged.
    /// </summary>
    public void ProcessChange2Cards()
    {
        for (int i = 1; i <= 5; i++)
        {
            if (GamePlayXITO.Main.ListUser[i - 1].PlayerNo > 0)
            {
                int VT = GamePlayXITO.GetPosition(GamePlayXITO.Main.ListUser[i - 1].PlayerNo);
                GamePlayXITO.BoxCards[VT - 1].ChangePos2Cards();
            }
        }
    }
    /// <summary>
    /// Process notice points
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveStopMatch(XmlNode node)
    {
        // Stops and parks the timer. Clearing isPlaying makes ReceiveNextUser ignore any later
        // timeout messages for this match.
        GamePlayXITO.MyCL.StopTime();
        GamePlayXITO.MyCL.gameObject.transform.localPosition = new Vector3(1000, 1000);
        Global._manager.isPlaying = false;
        // P01 equal to "1" means the result is applied: P02 and P03 go to DisplayResult, P02 also
        // updates the manager's result, and winners who left are handled.
        if (((XmlNode)node.Attributes["P01"]).Value == "1")
        {
            string listUserPosition = GamePlayXITO.DisplayResult(((XmlNode)node.Attributes["P02"]).Value, ((XmlNode)node.Attributes["P03"]).Value);
            string listUserMoney = listUserPosition.Substring(listUserPosition.LastIndexOf(';') + 1);
            Global._manager.UpdateResult(((XmlNode)node.Attributes["P02"]).Value, GamePlayXITO);
            GamePlayXITO.UpdateWinnerOut();
        }
        else
        {
            // For any other P01 value, the match is shown as cancelled and the start button is
            // enabled again.
            msgBox.Show("Dữ liệu sai lệch. Ván chơi bị hủy !");
            GamePlayXITO.EnableButton("StartGame_btn", true);
        }
        // The View button is shown in both branches.
        GamePlayXITO.transform.Find("View_btn").gameObject.SetActive(true);

        // Player clients then send the fixed "060;" message.
        if (Global._manager.MyWinner.isPlayer)
        {
            string sendLuot = "060;";
            Global.clientGAMEBAI.ClientSend(sendLuot, false);
        }
    }
    /// <summary>
    /// Process next user play
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveNextUser(XmlNode node)
    {
        // P01 is the seat and P02 the step count stored in StepRun. Both are ignored once the
        // match has stopped.
        int PlayerNo = int.Parse(((XmlNode)node.Attributes["P01"]).Value);
        int TimeOut = int.Parse(((XmlNode)node.Attributes["P02"]).Value);
        if (Global._manager.isPlaying == true)
        {
            Global._manager.StepRun = TimeOut;
            GamePlayXITO.ProcessTimeOver(PlayerNo);
        }
    }



    /// <summary>
    /// Removes a user who left the room. The P05 value, if positive, is used as the key into
    /// ListWinner to mark that entry as dealer.
    /// </summary>
    public void ReceiveUserLeave(XmlNode node)
    {
        int PlayerNo = int.Parse(((XmlNode)node.Attributes["P01"]).Value);
        int currentNumWinner = int.Parse(((XmlNode)node.Attributes["P02"]).Value);
        string lastWinnerID = ((XmlNode)node.Attributes["P03"]).Value;
        int TimeOut = int.Parse(((XmlNode)node.Attributes["P05"]).Value);

        // Cập nhật lại người cái
        if (TimeOut > 0)
        {
            Winner winnerFnd = (Winner)Global._manager.ListWinner[TimeOut];
            if (winnerFnd != null)
            {
                winnerFnd.isDealer = true;
                // The local copy is flagged too, so dealer-only branches such as the toggle
                // syncing use the new dealer state.
                if (Global._manager.MyWinner.UserID == TimeOut)
                {
                    Global._manager.MyWinner.isDealer = true;
                }
            }
        }
        // Removal happens before the early return below, so the local user's own leave is still
        // applied to the list.
        Winner OutWinner = Global._manager.RemoveWinnerLeave(PlayerNo);
        // When P03 is "1", NumWinner takes the P07 value.
        if (lastWinnerID == "1")
            Global.NumWinner = int.Parse(((XmlNode)node.Attributes["P07"]).Value);
        // A departure by the local user skips the leave notice.
        if (PlayerNo == Global._manager.MyWinner.UserID)
            return;

        // The "[Nick]" text is passed unchanged to WinnerStop along with the winner count and P06.
        Global._manager.WinnerStop(OutWinner, "[Nick] đã rời khỏi bàn.", currentNumWinner, ((XmlNode)node.Attributes["P06"]).Value/*user.Coin*/, GamePlayXITO);
    }

    /// <summary>
    /// Passes the raw P01 text straight to the manager's own ReceiveMatchData for parsing.
    /// </summary>
    public void ReceiveMatchData(XmlNode node)
    {
        GamePlayXITO.ReceiveMatchData(((XmlNode)node.Attributes["P01"]).Value);
    }
    #endregion //XITO
}
