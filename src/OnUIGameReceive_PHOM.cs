using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// The fields msgBox, MyCL, huvang, chatBox, settingDealer, ruong and GoldGem are not declared
/// here, so they come from OnUIGameReceive; Start assigns them all. MyCL is the countdown that
/// these handlers stop before a game ends or before a turn is reassigned.
/// </summary>
public class OnUIGameReceive_PHOM : OnUIGameReceive
{
    /// <summary>
    /// Holds the first active GamePlayManager_PHOM that Unity finds in Start. Nearly every handler
    /// reads seat numbers, the Main model and the card boxes from it, so it must be set before
    /// messages are drained.
    /// </summary>
    private GamePlayManager_PHOM GamePlayPhom;
    /// <summary>
    /// Unity calls Start once, before the first Update, so these lookups are finished before the
    /// queue is read. Each child is found by its exact name under the manager. Transform.Find
    /// returns null for a missing child, and the GetComponent call after it then throws, so
    /// renaming one of these scene objects breaks startup here.
    /// </summary>
    private void Start()
    {
        // If no GamePlayManager_PHOM is active in the scene, this is null and the next line
        // throws.
        this.GamePlayPhom = UnityEngine.Object.FindObjectOfType<GamePlayManager_PHOM>();
        this.msgBox = this.GamePlayPhom.transform.Find("MessageBox").GetComponent<MessageBox>();
        this.MyCL = this.GamePlayPhom.transform.Find("TimerCoundown").GetComponent<RadialTimeCount>();
        // The result panel is hidden at load but is not kept in a field; ReceiveStopMatch and
        // ReceiveTop5NVTuan look it up again by the same name.
        this.GamePlayPhom.transform.Find("MatchResult").GetComponent<MatchResultPhom>().Hide();
        this.huvang = this.GamePlayPhom.transform.Find("HuVang").GetComponent<HuVangManager>();
        this.chatBox = this.GamePlayPhom.transform.Find("Chat").GetComponent<ChatManager>();
        this.settingDealer = this.GamePlayPhom.transform.Find("SettingDealer").GetComponent<SettingDealerManager>();
        this.ruong = this.GamePlayPhom.transform.Find("Ruong").GetComponent<RuongManager>();
        this.GoldGem = this.GamePlayPhom.transform.Find("GoldGem").GetComponent<GoldGemManager>();
    }
    /// <summary>
    /// Runs every frame, so entries placed in Global.QueueUI are applied here on Unity's main
    /// thread, during Update.
    /// </summary>
    private void Update()
    {
        this.OnUIReceive();
    }
    /// <summary>
    /// Handles the head of Global.QueueUI first and removes it only afterwards, looping until the
    /// list is empty. The Count check before RemoveAt covers a handler that emptied the list
    /// itself. A handler that throws ends the whole loop: the catch drops the head entry, logs the
    /// error and leaves the remaining entries for the next frame's Update. A command code that
    /// matches no case is simply removed.
    /// </summary>
    public void OnUIReceive()
    {
        try
        {
            while (Global.QueueUI.Count > 0)
            {
                // Entries are stored untyped. An entry that is not an XmlNode makes this cast
                // throw, and the catch then discards it.
                XmlNode node = (XmlNode)Global.QueueUI[0];
                string nodeName = node.Name;
                // Replace strips every "G" in the name, not only a leading one. For example,
                // "G013" becomes "013" and "GI001" becomes "I001", which is why the cases below
                // are written without the prefix.
                string command = nodeName.Replace("G", "");
                switch (command)
                {
                    case "003":
                        this.ReceiveJoinBoard(node, this.GamePlayPhom);
                        break;

                    case "005":
                        this.ReceiveUserLeave(node);
                        break;

                    case "009":
                        this.ReceiveCHAT(node, this.GamePlayPhom);
                        break;

                    case "010":
                        this.ReceiveSelectPos(node, this.GamePlayPhom);
                        break;

                    case "011":
                        this.ReceiveFailSelectPos(node);
                        break;

                    // All in-game moves share code 013; ReceivePlayMove tells them apart by their
                    // CMD attribute.
                    case "013":
                        this.ReceivePlayMove(node);
                        break;

                    case "014":
                        this.ReceiveMatchData(node);
                        break;

                    case "016":
                        this.ReceiveStartMatch(node, this.GamePlayPhom);
                        break;

                    case "017":
                        // Code 017 carries nothing to parse; it only shows a fixed text in the
                        // message box.
                        this.msgBox.Show("Không thể bắt đầu chơi !");
                        break;

                    case "018":
                        this.ReceiveStopMatch(node);
                        break;

                    case "021":
                        this.ReceivePlaySmile(node, this.GamePlayPhom);
                        break;

                    case "025":
                        this.ReceiveStandUp(node, this.GamePlayPhom);
                        break;

                    case "026":
                        this.ReceiveTimeOver(node);
                        break;

                    case "027":
                        this.ReceiveNextUser(node);
                        break;

                    case "032":
                        this.ReceiveListWinnerFreeInvite(node, this.GamePlayPhom);
                        break;

                    case "034":
                        this.ReceiveDataRuong(node);
                        break;

                    case "043":
                        this.ReceiveLockBoard(node, this.GamePlayPhom);
                        break;

                    case "046":
                        this.ReceiveKickOut(node, this.GamePlayPhom);
                        break;

                    case "049":
                        this.ReceiveChangeOwner(node, this.GamePlayPhom);
                        break;

                    case "100":
                        this.ReceiveTichGem(node, this.GamePlayPhom);
                        break;

                    case "129":
                        this.GoldChestInfoBonus(node);
                        break;

                    // This is the only case whose code is not all digits once the "G" is removed.
                    case "I001":
                        this.ReceiveChangeWinGold(node);
                        break;

                    case "10100":
                        this.PhomPressReceiveIWin(node);
                        break;

                    case "10110":
                        this.DiemNVTuan(node);
                        break;

                    case "10111":
                        this.ReceiveTop5NVTuan(node);
                        break;
                }
                if (Global.QueueUI.Count > 0)
                {
                    Global.QueueUI.RemoveAt(0);
                }
            }
        }
        catch (Exception ex)
        {
            if (Global.QueueUI.Count > 0)
            {
                Global.QueueUI.RemoveAt(0);
            }
            Debug.Log("OnUIGameReceive_PHOM OnUIReceive:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// When isRecData is set, the acting seat from the P attribute becomes the current player in
    /// both Main.CurrentUser and Global._manager before the move handler runs. There is no try
    /// block here, so an exception from this method reaches OnUIReceive's catch. The same happens
    /// for handlers that have no catch of their own: ReceiveStarLucky, ReceiveUseUCaK, ReceivePass
    /// and the match-key read in ReceivePhomBoard.
    /// </summary>
    private void ReceivePlayMove(XmlNode node)
    {
        if (this.GamePlayPhom.isRecData)
        {
            // The chained assignment stores the same parsed seat number in Main and in
            // Global._manager.
            this.GamePlayPhom.Main.CurrentUser = (Global._manager.currentPlayer = int.Parse(node.Attributes["P"].Value));
            Global._manager.currentPlayerID = this.GamePlayPhom.Main.getUserID(Global._manager.currentPlayer);
        }
        // A CMD value outside these cases is ignored, but the isRecData update above has already
        // taken effect.
        string command = node.Attributes["CMD"].Value;
        switch (command)
        {
            case "p01":
                this.ReceiveRandomize(node);
                break;

            case "p02":
                // The countdown is stopped here, for p02 only, before the discard handler decides
                // whose turn follows.
                this.MyCL.StopTime();
                this.ReceiveDownCard(node);
                break;

            case "p03":
                this.ReceiveGetCard(node);
                break;

            case "p04":
                this.ReceiveAnPhom(node);
                break;

            case "p05":
                this.ReceiveThrowPhom(node);
                break;

            case "p06":
                this.ReceiveDownPhom(node);
                break;

            case "p07":
                this.ReceiveUpdateCards(node);
                break;

            case "p08":
                this.ReceivePhomBoard(node);
                break;

            case "p09":
                this.ReceiveUserLeaveInGame(node);
                break;

            case "p12":
                this.ReceiveCheckDownPhom(node);
                break;

            case "p13":
                this.ReceiveStarLucky(node);
                break;

            case "p14":
                this.ReceiveUseUCaK(node);
                break;

            case "p15":
                this.ReceivePass(node);
                break;
        }
    }
    public void ReceiveTimeOver(XmlNode node)
    {
    }
    /// <summary>
    /// Builds the p01 deal request from the occupied seats 1 to 4 and sends it. The format is
    /// p01|userIds|playerNos|coins|startUserId|betCoin|useUCaK|useStarLucky, and it carries no
    /// match key. Any exception is swallowed by the empty catch and nothing is sent; this includes
    /// the Substring call that fails when no seat has a user.
    /// </summary>
    public void SendRandomize()
    {
        try
        {
            string userIds = "";
            string playerNos = "";
            string coins = "";
            for (int i = 1; i <= 4; i++)
            {
                PhomUser user = this.GamePlayPhom.Main.GetUserByNoPlayer(i);
                // Seats whose UserID is 0 or below count as empty and are skipped. This keeps the
                // three lists aligned by index: with user 101 at seat 1 and user 205 at seat 3,
                // the ids part is "101,205" and the seats part is "1,3".
                if (user.UserID > 0)
                {
                    userIds = string.Concat(new object[] { userIds, user.UserID, "," });
                    playerNos = string.Concat(new object[] { playerNos, user.PlayerNo, "," });
                    coins = string.Concat(new object[] { coins, user.Coin, "," });
                }
            }
            // The loop leaves a comma at the end of each list, and dropping the last character
            // removes it. When no seat is occupied the length is 0, and Substring(0, -1) throws.
            userIds = userIds.Substring(0, userIds.Length - 1);
            playerNos = playerNos.Substring(0, playerNos.Length - 1);
            coins = coins.Substring(0, coins.Length - 1);
            this.GamePlayPhom.allowChotHaUDen = true;
            int startUserId = 0;
            // The starting user is the current player's id, or this client's own user id when
            // currentPlayerID is 0.
            if (Global._manager.currentPlayerID == 0)
            {
                startUserId = Global._manager.MyWinner.UserID;
            }
            else
            {
                startUserId = Global._manager.currentPlayerID;
            }
            // Both rule checkboxes are sent as the literal strings "true" or "false".
            // ReceiveRandomize later reads the server's decision back as 1 or 0 in the uck and sl
            // attributes.
            string useUCaK = (this.GamePlayPhom.transform.Find("chk_CaK").GetComponent<Toggle>().isOn ? "true" : "false");
            string useStarLucky = (this.GamePlayPhom.transform.Find("chk_Ngoisao").GetComponent<Toggle>().isOn ? "true" : "false");
            string message = string.Concat(new object[] { "p01|", userIds, "|", playerNos, "|", coins, "|", startUserId, "|", Global._manager.betCoin, "|", useUCaK, "|", useStarLucky });
            Global.clientGAMEBAI.SendPlayMove(message, 0);
        }
        catch
        {
        }
    }
    /// <summary>
    /// Handles the p01 deal. It stores the match key and the rule flags, puts every listed seat's
    /// cards into that seat's box, and then sets the first player. ProcessAfterDealCard is called
    /// last, once the hands and the turn are in place. Any error is logged, and the rest of the
    /// setup is skipped.
    /// </summary>
    public void ReceiveRandomize(XmlNode node)
    {
        try
        {
            // Cards holds one entry per seat, separated by ';', and each entry has the form
            // seatNo:card,card,... For "1:12,5,33;3:7,40,2", seat 1 receives 12, 5 and 33, and
            // seat 3 receives 7, 40 and 2.
            ArrayList playerCards = new ArrayList(node.Attributes["Cards"].Value.Split(new char[] { ';' }));
            int firstPlayer = int.Parse(node.Attributes["fP"].Value);
            int remainCards = int.Parse(node.Attributes["rC"].Value);
            string matchKey = node.Attributes["mk"].Value;
            this.GamePlayPhom.Main.MatchKey = matchKey;
            this.GamePlayPhom.allowChotHaUDen = true;
            // An sl value of 1 turns the lucky-star rule on and moves the LuckyStar object to a
            // fixed spot. In both branches the checkbox is locked by setting interactable to
            // false. Its value is set to the server's choice only for non-dealers, so a dealer's
            // own checkbox keeps what the dealer picked.
            if (int.Parse(node.Attributes["sl"].Value) == 1)
            {
                this.GamePlayPhom.Main.UseStarLucky = true;
                this.GamePlayPhom.transform.Find("chk_Ngoisao").GetComponent<Toggle>().interactable = false;
                this.GamePlayPhom.transform.Find("LuckyStar").transform.localPosition = new Vector3(-11f, 217f, 0f);
                if (!Global._manager.MyWinner.isDealer)
                {
                    this.GamePlayPhom.transform.Find("chk_Ngoisao").GetComponent<Toggle>().isOn = true;
                }
            }
            else
            {
                this.GamePlayPhom.Main.UseStarLucky = false;
                this.GamePlayPhom.transform.Find("chk_Ngoisao").GetComponent<Toggle>().interactable = false;
                if (!Global._manager.MyWinner.isDealer)
                {
                    this.GamePlayPhom.transform.Find("chk_Ngoisao").GetComponent<Toggle>().isOn = false;
                }
            }
            // uck works the same way for the UCaK rule, except that there is no object to move.
            if (int.Parse(node.Attributes["uck"].Value) == 1)
            {
                this.GamePlayPhom.Main.UseUCaK = true;
                this.GamePlayPhom.transform.Find("chk_CaK").GetComponent<Toggle>().interactable = false;
                if (!Global._manager.MyWinner.isDealer)
                {
                    this.GamePlayPhom.transform.Find("chk_CaK").GetComponent<Toggle>().isOn = true;
                }
            }
            else
            {
                this.GamePlayPhom.Main.UseUCaK = false;
                this.GamePlayPhom.transform.Find("chk_CaK").GetComponent<Toggle>().interactable = false;
                if (!Global._manager.MyWinner.isDealer)
                {
                    this.GamePlayPhom.transform.Find("chk_CaK").GetComponent<Toggle>().isOn = false;
                }
            }
            // An empty value is stored as 0, instead of letting int.Parse throw a FormatException.
            if (node.Attributes[PhomRule.PlayerUBeginKey].Value == "")
            {
                this.GamePlayPhom.noPlayerUBegin = 0;
            }
            else
            {
                this.GamePlayPhom.noPlayerUBegin = int.Parse(node.Attributes[PhomRule.PlayerUBeginKey].Value);
            }
            this.GamePlayPhom.CardListPlayerUBegin = node.Attributes[PhomRule.CardUBeginKey].Value;
            this.GamePlayPhom.KindUBegin = node.Attributes["KindUBegin"].Value;
            this.GamePlayPhom.remainCard = remainCards;
            if (Global.isSoundable)
            {
                this.GamePlayPhom.transform.Find("ChiabaiSound").GetComponent<AudioSource>().Play();
            }
            // Positions from GetPosition are 1-based, so BoxCards is indexed with position - 1.
            for (int i = 0; i < playerCards.Count; i++)
            {
                ArrayList parts = new ArrayList(playerCards[i].ToString().Split(new char[] { ':' }));
                PhomUser user = this.GamePlayPhom.Main.GetUserByNoPlayer(int.Parse(parts[0].ToString()));
                // Card ids stay as the strings produced by Split; later code compares them through
                // int.Parse(ToString()).
                user.ListCardPlay = new ArrayList(parts[1].ToString().Split(new char[] { ',' }));
                int position = this.GamePlayPhom.GetPosition(user.PlayerNo);
                BoxCardsPhom box = this.GamePlayPhom.BoxCards[position - 1];
                box.AddCards(user.ListCardPlay, user.PlayerNo, false, false);
                // StopAllCoroutines stops every coroutine running on this box component, including
                // any that AddCards has just started.
                box.StopAllCoroutines();
                // OpenAll is called only for the seat the local winner plays at, and only when
                // MPlayerNo is positive. Every other seat, and every seat on a client with no
                // positive seat, gets ShowAll.
                if (Global._manager.MyWinner.isPlayer && Global._manager.MyWinner.noPlayer == int.Parse(parts[0].ToString()) && this.GamePlayPhom.MPlayerNo > 0)
                {
                    box.OpenAll();
                }
                else
                {
                    box.ShowAll();
                }
            }
            playerCards.Clear();
            this.GamePlayPhom.ButtonsPlayerView();
            // The seat from fP becomes current in Global._manager and in Main, and the star
            // markers for before and after both start on that seat.
            Global._manager.currentPlayer = firstPlayer;
            Global._manager.currentPlayerID = this.GamePlayPhom.Main.getUserID(Global._manager.currentPlayer);
            this.GamePlayPhom.Main.CurrentUser = firstPlayer;
            this.GamePlayPhom.MoveStarUI(Global._manager.currentPlayer);
            this.GamePlayPhom.Main.UserStarBefore = (this.GamePlayPhom.Main.UserStarAfter = Global._manager.currentPlayer);
            this.GamePlayPhom.ProcessAfterDealCard();
        }
        catch (Exception ex)
        {
            Debug.Log("ReceiveRandomize = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Sends a discard as p02|cardID|playerno|nextStarSeat|matchKey|IsTimeOut. The next seat for
    /// the star is computed locally from playerno, and IsTimeOut defaults to 0 and is passed
    /// through unchanged.
    /// </summary>
    public void SendDownCard(int cardID, int playerno, int IsTimeOut = 0)
    {
        try
        {
            string message = string.Concat(new object[]
            {
                "p02|",
                cardID,
                "|",
                playerno,
                "|",
                this.GamePlayPhom.Main.GetNextUserForMoveStar(playerno),
                "|",
                this.GamePlayPhom.Main.MatchKey,
                "|",
                IsTimeOut
            });
            Global.clientGAMEBAI.SendPlayMove(message, 0);
        }
        catch (Exception ex)
        {
            Debug.Log("SendDownCard:" + ex);
        }
    }
    /// <summary>
    /// Handles a p02 discard in this order: the flags for whose action this was, the RoundChotHa
    /// marker, moving the card from the hand to the discard pile, a win check through CheckU, and
    /// then the turn hand-off. Once the mover has 4 or more discards, the method also asks
    /// ThrowPhomAn and CheckDownPhom before passing the turn; with fewer discards it passes the
    /// turn directly. Every path that passes the turn may also send p03 for a next seat whose
    /// IsAvailable is false.
    /// </summary>
    public void ReceiveDownCard(XmlNode node)
    {
        try
        {
            int playerNo = int.Parse(node.Attributes["P"].Value);
            int cardId = int.Parse(node.Attributes["cID"].Value);
            int remainCards = int.Parse(node.Attributes["rC"].Value);
            int nextPlayer = int.Parse(node.Attributes["nextP"].Value);
            string roundChotHa = node.Attributes[PhomRule.RoundChotHaKey].Value;
            int keepChot = int.Parse(node.Attributes[PhomRule.KeepChotKey].Value);
            string matchKey = node.Attributes["mk"].Value;
            this.GamePlayPhom.Main.MatchKey = matchKey;
            // nextUser is captured from nextP before the turn changes; it is used later for the
            // automatic-draw check.
            PhomUser nextUser = this.GamePlayPhom.Main.GetUserByNoPlayer(nextPlayer);
            if (Global.isSoundable)
            {
                this.GamePlayPhom.transform.Find("DanhBaiSound").GetComponent<AudioSource>().Play();
            }
            // The mover's own client sets IsSendPlay and isReceiveCard and disables the two
            // lay-down buttons. Every other client clears both flags.
            if (this.GamePlayPhom.MPlayerNo == playerNo)
            {
                this.GamePlayPhom.IsSendPlay = true;
                this.GamePlayPhom.isReceiveCard = true;
                this.GamePlayPhom.EnableButton("HaBai_btn", false);
                this.GamePlayPhom.EnableButton("HaPhom_btn", false);
            }
            else
            {
                this.GamePlayPhom.IsSendPlay = false;
                this.GamePlayPhom.isReceiveCard = false;
            }
            // The notice appears only on the first discard of this round, because IsRoundChotHa is
            // checked before it is set.
            if (roundChotHa == "1")
            {
                if (!this.GamePlayPhom.IsRoundChotHa)
                {
                    this.GamePlayPhom.Notice("Vòng Hạ Bài");
                }
                this.GamePlayPhom.IsRoundChotHa = true;
                // The KeepChot marker moves only when a seat is named (keepChot above 0) and
                // allowChotHaUDen is on; SendRandomize and ReceiveRandomize both set that flag to
                // true.
                if (keepChot > 0 && this.GamePlayPhom.allowChotHaUDen)
                {
                    int keepChotPosition = this.GamePlayPhom.GetPosition(keepChot);
                    // A position of 0 is mapped to 1, so Players is never indexed at -1.
                    keepChotPosition = ((keepChotPosition == 0) ? 1 : keepChotPosition);
                    PlayerInfoManager playerInfo = (PlayerInfoManager)this.GamePlayPhom.Players[keepChotPosition - 1];
                    Transform keepChotMarker = this.GamePlayPhom.transform.Find("KeepChot");
                    Vector3 playerPosition = playerInfo.transform.localPosition;
                    // At positions 1 and 4 the marker goes 80 units to the right of the player
                    // panel; at any other position it goes 80 units to the left. The two-argument
                    // Vector3 sets z to 0.
                    if (keepChotPosition == 1 || keepChotPosition == 4)
                    {
                        keepChotMarker.localPosition = new Vector3(playerPosition.x + 80f, playerPosition.y);
                    }
                    else
                    {
                        keepChotMarker.localPosition = new Vector3(playerPosition.x - 80f, playerPosition.y);
                    }
                    this.GamePlayPhom.Main.KeepChot = keepChot;
                }
            }
            this.GamePlayPhom.transform.Find("SelectBox").GetComponent<PhomLongManager>().Hide();
            // The Main model is updated only when MPlayerNo is 0 or more, while the boxes below
            // are updated on every client.
            if (this.GamePlayPhom.MPlayerNo >= 0)
            {
                this.GamePlayPhom.Main.PlayCard(cardId, playerNo);
            }
            int position = this.GamePlayPhom.GetPosition(playerNo);
            // The card leaves the mover's hand box and joins the discard box at the same position.
            this.GamePlayPhom.BoxCards[position - 1].DeleteCard(cardId);
            this.GamePlayPhom.BoxCardDown[position - 1].AddCard(cardId, playerNo, true, true);
            this.GamePlayPhom.EffectDownCard(playerNo, cardId);
            // When CheckU returns true, the method stops here: totalPlayMove is not incremented
            // and the turn is not passed.
            if (this.GamePlayPhom.CheckU(playerNo, remainCards))
            {
                return;
            }
            // totalPlayMove counts only the discards that got past the CheckU return above.
            Global._manager.totalPlayMove++;
            if (this.GamePlayPhom.isRecData)
            {
                this.GamePlayPhom.Main.CurrentUser = (Global._manager.currentPlayer = nextPlayer);
                Global._manager.currentPlayerID = this.GamePlayPhom.Main.getUserID(Global._manager.currentPlayer);
            }
            PhomUser player = this.GamePlayPhom.Main.GetUserByNoPlayer(playerNo);
            // From the fourth discard on, ThrowPhomAn and CheckDownPhom are both called before
            // either result is read, so both run even when the mover's IsAvailable is false. Both
            // action flags are then cleared on every client.
            if (player.ListCardAlreadyPlay.Count >= 4)
            {
                bool thrownPhomAn = this.GamePlayPhom.ThrowPhomAn(playerNo);
                bool mustDownPhom = this.GamePlayPhom.CheckDownPhom(playerNo);
                this.GamePlayPhom.IsSendPlay = false;
                this.GamePlayPhom.isReceiveCard = false;
                // When the mover's IsAvailable is false, this branch either ends the game because
                // Main.isEnd() holds, or passes the turn to nextPlayer; the mustDownPhom result is
                // not consulted.
                if (!player.IsAvailable)
                {
                    if (this.GamePlayPhom.Main.isEnd())
                    {
                        this.MyCL.StopTime();
                        this.GamePlayPhom.ShowButtons(false);
                        this.GamePlayPhom.GameStop(0, 0);
                        return;
                    }
                    // The turn passes to nextPlayer and the timer restarts for that seat. The draw
                    // button is enabled only on the client whose seat is now current.
                    Global._manager.currentPlayer = nextPlayer;
                    Global._manager.currentPlayerID = this.GamePlayPhom.Main.getUserID(Global._manager.currentPlayer);
                    this.GamePlayPhom.Main.CurrentUser = nextPlayer;
                    Global._manager.currentPlayer = this.GamePlayPhom.Main.CurrentUser;
                    this.GamePlayPhom.HighLight();
                    this.GamePlayPhom.StartTimeOut(nextPlayer, 0);
                    this.GamePlayPhom.EnableButton("NhanBai_btn", this.GamePlayPhom.MPlayerNo == this.GamePlayPhom.Main.CurrentUser);
                    this.GamePlayPhom.CheckPlayingNotice();
                    this.GamePlayPhom.CallbackDoiPhom();
                    // Seat numbers map to ListUser slots as seat - 1. If the new current player is
                    // this client and it already has 4 discards, the draw button is turned back
                    // off.
                    if (this.GamePlayPhom.MPlayerNo == this.GamePlayPhom.Main.CurrentUser && this.GamePlayPhom.Main.ListUser[this.GamePlayPhom.MPlayerNo - 1].ListCardAlreadyPlay.Count >= 4)
                    {
                        this.GamePlayPhom.EnableButton("NhanBai_btn", false);
                    }
                    // This client sends p03 for the next seat when that seat has a user whose
                    // IsAvailable is false, and this client is a seated player whose ListUser
                    // entry matches MyWinner's user id. Setting isTimeOver then makes
                    // ReceiveGetCard discard the drawn card automatically.
                    if (nextUser.UserID > 0 && !nextUser.IsAvailable && Global._manager.MyWinner.isPlayer && this.GamePlayPhom.Main.ListUser[this.GamePlayPhom.MPlayerNo - 1].UserID > 0 && this.GamePlayPhom.Main.ListUser[this.GamePlayPhom.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
                    {
                        this.SendGetCard(nextPlayer, 0);
                        this.GamePlayPhom.isTimeOver = true;
                    }
                    return;
                }
                else
                {
                    // When CheckDownPhom reported a required lay-down, this branch passes no turn
                    // and returns. Otherwise the game ends only if Main.isEnd() holds, no eaten
                    // meld was thrown, and this client has a positive seat.
                    if (!mustDownPhom)
                    {
                        if (this.GamePlayPhom.Main.isEnd() && !thrownPhomAn && this.GamePlayPhom.MPlayerNo > 0)
                        {
                            this.MyCL.StopTime();
                            this.GamePlayPhom.ShowButtons(false);
                            this.GamePlayPhom.GameStop(0, 0);
                            return;
                        }
                        // The lay-down state from the finished turn is reset before the turn moves
                        // on.
                        this.GamePlayPhom.Main.ListCardCanAddRemove = new ArrayList();
                        this.GamePlayPhom.Main.ListCardCanDownRemove = new ArrayList();
                        this.GamePlayPhom.StatusHaBai = 0;
                        Global._manager.currentPlayer = nextPlayer;
                        Global._manager.currentPlayerID = this.GamePlayPhom.Main.getUserID(Global._manager.currentPlayer);
                        this.GamePlayPhom.Main.CurrentUser = nextPlayer;
                        Global._manager.currentPlayer = this.GamePlayPhom.Main.CurrentUser;
                        this.GamePlayPhom.HighLight();
                        this.GamePlayPhom.StartTimeOut(nextPlayer, 0);
                        this.GamePlayPhom.EnableButton("NhanBai_btn", this.GamePlayPhom.MPlayerNo == this.GamePlayPhom.Main.CurrentUser);
                        this.GamePlayPhom.CheckPlayingNotice();
                        this.GamePlayPhom.CallbackDoiPhom();
                        if (this.GamePlayPhom.MPlayerNo == this.GamePlayPhom.Main.CurrentUser && this.GamePlayPhom.Main.ListUser[this.GamePlayPhom.MPlayerNo - 1].ListCardAlreadyPlay.Count >= 4)
                        {
                            this.GamePlayPhom.EnableButton("NhanBai_btn", false);
                        }
                        // In this branch the automatic draw is also skipped when ThrowPhomAn
                        // returned true.
                        if (!thrownPhomAn && nextUser.UserID > 0 && !nextUser.IsAvailable && Global._manager.MyWinner.isPlayer && this.GamePlayPhom.Main.ListUser[this.GamePlayPhom.MPlayerNo - 1].UserID > 0 && this.GamePlayPhom.Main.ListUser[this.GamePlayPhom.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
                        {
                            this.SendGetCard(nextPlayer, 0);
                            this.GamePlayPhom.isTimeOver = true;
                        }
                        // When numout is 3 or more, the mover's own client leaves through
                        // BackLobby2.
                        if (int.Parse(node.Attributes["numout"].Value) >= 3 && this.GamePlayPhom.MPlayerNo == playerNo)
                        {
                            this.GamePlayPhom.BackLobby2();
                        }
                    }
                    return;
                }
            }
            else
            {
                // With fewer than 4 discards, the turn passes straight to nextPlayer and the new
                // current seat is shown the PN_ReceiveCard notice. The two action flags are
                // cleared last, after the automatic draw and the numout check.
                Global._manager.currentPlayer = nextPlayer;
                Global._manager.currentPlayerID = this.GamePlayPhom.Main.getUserID(Global._manager.currentPlayer);
                this.GamePlayPhom.Main.CurrentUser = nextPlayer;
                Global._manager.currentPlayer = this.GamePlayPhom.Main.CurrentUser;
                this.GamePlayPhom.HighLight();
                this.GamePlayPhom.StartTimeOut(nextPlayer, 0);
                this.GamePlayPhom.EnableButton("NhanBai_btn", this.GamePlayPhom.MPlayerNo == this.GamePlayPhom.Main.CurrentUser);
                this.GamePlayPhom.CheckPlayingNotice();
                this.GamePlayPhom.ShowPlayingNotice(this.GamePlayPhom.Main.CurrentUser, "PN_ReceiveCard");
                this.GamePlayPhom.CallbackDoiPhom();
                if (this.GamePlayPhom.MPlayerNo == this.GamePlayPhom.Main.CurrentUser && this.GamePlayPhom.Main.ListUser[this.GamePlayPhom.MPlayerNo - 1].ListCardAlreadyPlay.Count >= 4)
                {
                    this.GamePlayPhom.EnableButton("NhanBai_btn", false);
                }
                if (nextUser.UserID > 0 && !nextUser.IsAvailable && Global._manager.MyWinner.isPlayer && this.GamePlayPhom.Main.ListUser[this.GamePlayPhom.MPlayerNo - 1].UserID > 0 && this.GamePlayPhom.Main.ListUser[this.GamePlayPhom.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
                {
                    this.SendGetCard(nextPlayer, 0);
                    this.GamePlayPhom.isTimeOver = true;
                }
                if (int.Parse(node.Attributes["numout"].Value) >= 3 && this.GamePlayPhom.MPlayerNo == playerNo)
                {
                    this.GamePlayPhom.BackLobby2();
                }
                this.GamePlayPhom.IsSendPlay = false;
                this.GamePlayPhom.isReceiveCard = false;
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("ReceiveDownCard:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Sends p05|szPhom|playerNo|matchKey and disables the DoiPhom button at once, without waiting
    /// for the server's reply.
    /// </summary>
    public void SendThrowPhom(string szPhom, int playerNo)
    {
        string message = string.Concat(new object[] { "p05|", szPhom, "|", playerNo, "|", this.GamePlayPhom.Main.MatchKey });
        Global.clientGAMEBAI.SendPlayMove(message, 0);
        this.GamePlayPhom.EnableButton("DoiPhom_btn", false);
    }
    /// <summary>
    /// Handles p05. Every listed meld moves onto the board under the thrower's seat, and the
    /// thrower's eaten-meld box and ListPhomAn are emptied. The match then ends, asks for a
    /// lay-down, or continues with a possible automatic draw.
    /// </summary>
    public void ReceiveThrowPhom(XmlNode node)
    {
        try
        {
            int playerNo = int.Parse(node.Attributes["P"].Value);
            // Melds are separated by '_' and the cards inside a meld by ','; "3,4,5_20,33,46"
            // gives two board melds.
            ArrayList phoms = new ArrayList(node.Attributes[PhomRule.PhomsKey].Value.Split(new char[] { '_' }));
            string matchKey = node.Attributes["mk"].Value;
            this.GamePlayPhom.Main.MatchKey = matchKey;
            for (int i = 0; i < phoms.Count; i++)
            {
                Phom phom = new Phom(new ArrayList(phoms[i].ToString().Split(new char[] { ',' })));
                // The cards in each meld are ordered with PhomRule._DESC before the meld joins
                // ListBoardPhom.
                phom.CardList.Sort(PhomRule._DESC);
                phom.noPlayerBelong = playerNo;
                this.GamePlayPhom.Main.ListBoardPhom.Add(phom);
            }
            this.GamePlayPhom.RefreshBoardPhom();
            int position = this.GamePlayPhom.GetPosition(playerNo);
            this.GamePlayPhom.BoxCardPhomAn[position - 1].DeleteAllCards();
            this.GamePlayPhom.BoxCardPhomAn[position - 1].Cards.Clear();
            this.GamePlayPhom.Main.GetUserByNoPlayer(playerNo).ListPhomAn.Clear();
            // isThrowEnd is cleared on every client, but only the thrower's client calls
            // GameStop(1, playerNo).
            if (this.GamePlayPhom.isThrowEnd)
            {
                if (this.GamePlayPhom.MPlayerNo == playerNo)
                {
                    this.GamePlayPhom.GameStop(1, playerNo);
                }
                this.GamePlayPhom.isThrowEnd = false;
            }
            else
            {
                // When a lay-down is required, every client stops the timer and hides its buttons,
                // and only the thrower's client sends p12|seat|matchKey.
                if (this.GamePlayPhom.CheckDownPhom(playerNo))
                {
                    this.MyCL.StopTime();
                    this.GamePlayPhom.ShowButtons(false);
                    if (this.GamePlayPhom.MPlayerNo == playerNo)
                    {
                        string message = string.Concat(new object[] { "p12|", this.GamePlayPhom.MPlayerNo, "|", this.GamePlayPhom.Main.MatchKey });
                        Global.clientGAMEBAI.SendPlayMove(message, 0);
                    }
                }
                else
                {
                    // When Main.isEnd() holds, every client stops the timer and hides its buttons,
                    // but only the thrower's client calls GameStop and returns. The other clients
                    // go on to the automatic-draw check.
                    if (this.GamePlayPhom.Main.isEnd())
                    {
                        this.MyCL.StopTime();
                        this.GamePlayPhom.ShowButtons(false);
                        if (this.GamePlayPhom.MPlayerNo == playerNo)
                        {
                            this.GamePlayPhom.GameStop(0, 0);
                            return;
                        }
                    }
                    // The automatic draw here targets Global._manager.currentPlayer, because this
                    // handler reads no next-seat attribute.
                    PhomUser currentUser = this.GamePlayPhom.Main.GetUserByNoPlayer(Global._manager.currentPlayer);
                    if (currentUser.UserID > 0 && !currentUser.IsAvailable)
                    {
                        PhomUser myUser = this.GamePlayPhom.Main.GetUserByNoPlayer(this.GamePlayPhom.MPlayerNo);
                        if (Global._manager.MyWinner.isPlayer && myUser.UserID > 0 && myUser.UserID == Global._manager.MyWinner.UserID)
                        {
                            this.SendGetCard(Global._manager.currentPlayer, 0);
                            this.GamePlayPhom.isTimeOver = true;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("ReceiveThrowPhom:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Sends p03|noPlayer|matchKey|IsTimeOut. In this class it is used to draw on behalf of a seat
    /// whose IsAvailable is false.
    /// </summary>
    public void SendGetCard(int noPlayer, int IsTimeOut = 0)
    {
        string message = string.Concat(new object[] { "p03|", noPlayer, "|", this.GamePlayPhom.Main.MatchKey, "|", IsTimeOut });
        Global.clientGAMEBAI.SendPlayMove(message, 0);
    }
    /// <summary>
    /// Handles p03. The card is added to the drawer's hand model and box, and the drawer's own
    /// client clears its selection. The eaten-meld cards together with the hand are then checked
    /// for a win with PhomRule.GetListU. A non-empty result goes to ProcessWhenU; otherwise a
    /// pending isTimeOver makes this client discard the drawn card straight away.
    /// </summary>
    public void ReceiveGetCard(XmlNode node)
    {
        try
        {
            int playerNo = int.Parse(node.Attributes["P"].Value);
            int cardId = int.Parse(node.Attributes["cID"].Value);
            int remainCards = int.Parse(node.Attributes["rC"].Value);
            string matchKey = node.Attributes["mk"].Value;
            // Only the drawer's own client disables its draw button.
            if (this.GamePlayPhom.MPlayerNo == playerNo)
            {
                this.GamePlayPhom.EnableButton("NhanBai_btn", false);
            }
            if (Global.isSoundable)
            {
                this.GamePlayPhom.transform.Find("RutBaiSound").GetComponent<AudioSource>().Play();
            }
            this.GamePlayPhom.Main.MatchKey = matchKey;
            this.GamePlayPhom.EffectGetCard(playerNo);
            this.GamePlayPhom.UpdateRemainCard(remainCards);
            // The model and the box gain the card only when MPlayerNo is 0 or more, and the card
            // is added to the box with its third argument set to false.
            if (this.GamePlayPhom.MPlayerNo >= 0)
            {
                this.GamePlayPhom.Main.GetUserByNoPlayer(playerNo).ListCardPlayAdd(cardId);
                int position = this.GamePlayPhom.GetPosition(playerNo);
                this.GamePlayPhom.BoxCards[position - 1].AddCard(cardId, playerNo, false, true);
            }
            // The drawer's own hand is box 0. It is opened, and both the stored and the shown card
            // selection are cleared.
            if (this.GamePlayPhom.MPlayerNo == playerNo)
            {
                BoxCardsPhom myBox = this.GamePlayPhom.BoxCards[0];
                myBox.OpenAll();
                myBox.SelectedCards.Clear();
                myBox.UnSelectAll();
                this.GamePlayPhom.EnableButton("AnPhom_btn", false);
            }
            this.GamePlayPhom.isReceiveCard = true;
            // allCards is built from the eaten-meld cards first and then the hand, and it is
            // passed only to ProcessWhenU; GetListU receives the hand and the meld list
            // separately.
            ArrayList allCards = new ArrayList();
            PhomUser user = this.GamePlayPhom.Main.GetUserByNoPlayer(playerNo);
            for (int i = 0; i < user.ListPhomAn.Count; i++)
            {
                allCards.AddRange(((PhomAn)user.ListPhomAn[i]).CardList);
            }
            allCards.AddRange(user.ListCardPlay);
            string listU = PhomRule.GetListU(user.ListCardPlay, user.ListPhomAn);
            // An empty string from GetListU means no win.
            if (listU != "")
            {
                this.GamePlayPhom.ProcessWhenU(playerNo, listU, allCards);
            }
            else
            {
                this.GamePlayPhom.CheckPlayingNotice();
                this.GamePlayPhom.ShowPlayingNotice(Global._manager.currentPlayer, "PN_SelectCard");
                // isTimeOver was set by a handler that drew for this seat, so the drawn cardId is
                // discarded at once with IsTimeOut 0. The flag is cleared even on a client that is
                // not the seated player and sends nothing.
                if (this.GamePlayPhom.isTimeOver)
                {
                    PhomUser myUser = this.GamePlayPhom.Main.GetUserByNoPlayer(this.GamePlayPhom.MPlayerNo);
                    if (Global._manager.MyWinner.isPlayer && myUser.UserID > 0 && myUser.UserID == Global._manager.MyWinner.UserID)
                    {
                        this.SendDownCard(cardId, playerNo, 0);
                    }
                    this.GamePlayPhom.isTimeOver = false;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ReceiveGetCard: " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Sends p04|selectedCards|CardBefore|MPlayerNo|previousSeat|nextStarSeat|matchKey. The star
    /// seat comes from Main.UserStarAfter and the previous seat from GetBeforeUser, and both are
    /// worked out locally before the server answers.
    /// </summary>
    public void SendAnPhom(ArrayList selectedCards)
    {
        int nextUserForMoveStar = this.GamePlayPhom.Main.GetNextUserForMoveStar(this.GamePlayPhom.Main.UserStarAfter);
        string message = string.Concat(new object[]
        {
            "p04|",
            Global.ArrToString(selectedCards, ","),
            "|",
            this.GamePlayPhom.Main.CardBefore,
            "|",
            this.GamePlayPhom.MPlayerNo,
            "|",
            this.GamePlayPhom.Main.GetBeforeUser(this.GamePlayPhom.MPlayerNo),
            "|",
            nextUserForMoveStar,
            "|",
            this.GamePlayPhom.Main.MatchKey
        });
        Global.clientGAMEBAI.SendPlayMove(message, 0);
    }
    /// <summary>
    /// Handles p04, in which a seat eats the previous seat's discard. It updates the lucky-star
    /// holder, the notices and the ga count, applies the eat to the model, and moves the cards into
    /// a new PhomAn shown in the eater's box. It then moves the star and card markers and ends with
    /// a win check.
    /// </summary>
    public void ReceiveAnPhom(XmlNode node)
    {
        try
        {
            ArrayList cards = new ArrayList(node.Attributes["Cards"].Value.Split(new char[] { ',' }));
            int cardAn = int.Parse(node.Attributes[PhomRule.CardAnKey].Value);
            int playerNo = int.Parse(node.Attributes["P"].Value);
            int beforePlayer = int.Parse(node.Attributes[PhomRule.BeforePlayerKey].Value);
            int remainCards = int.Parse(node.Attributes["rC"].Value);
            int starAfter = int.Parse(node.Attributes[PhomRule.StarAfterKey].Value);
            int anGa = int.Parse(node.Attributes[PhomRule.AngaKey].Value);
            string matchKey = node.Attributes["mk"].Value;
            this.GamePlayPhom.Main.MatchKey = matchKey;
            PhomUser user = this.GamePlayPhom.Main.GetUserByNoPlayer(playerNo);
            if (this.GamePlayPhom.Main.UseStarLucky)
            {
                // sl is read only when the lucky-star rule is on, and the star object moves only
                // when the holding seat actually changes.
                int starLuckyPlayer = int.Parse(node.Attributes["sl"].Value);
                if (this.GamePlayPhom.Main.PlayerKeepStarLucky != starLuckyPlayer)
                {
                    this.GamePlayPhom.Main.PlayerKeepStarLucky = starLuckyPlayer;
                    this.GamePlayPhom.MoveLuckyStar(starLuckyPlayer);
                }
            }
            this.GamePlayPhom.ShowPlayingNotice(playerNo, "PN_SelectCard");
            // The eater's notice is set, and the notice of every other occupied seat is cleared
            // with an empty string.
            for (int j = 1; j <= 4; j++)
            {
                if (this.GamePlayPhom.Main.GetUserByNoPlayer(j).UserID > 0 && j != playerNo)
                {
                    this.GamePlayPhom.ShowPlayingNotice(j, "");
                }
            }
            // A positive anGa adds one to the eater's NumGa. The box shows the first or second
            // marker when the count reaches 1 or 2; a higher count changes no marker.
            if (anGa > 0)
            {
                this.GamePlayPhom.ShowPlayingNotice(beforePlayer, "PN_BiAnGa");
                this.GamePlayPhom.ShowPlayingNotice(playerNo, "PN_AnGa");
                if (Global.isSoundable)
                {
                    this.GamePlayPhom.transform.Find("AnGaSound").GetComponent<AudioSource>().Play();
                }
                user.NumGa++;
                int position = this.GamePlayPhom.GetPosition(playerNo);
                if (user.NumGa == 1)
                {
                    this.GamePlayPhom.BoxCardPhomAn[position - 1].AddGa1();
                }
                else if (user.NumGa == 2)
                {
                    this.GamePlayPhom.BoxCardPhomAn[position - 1].AddGa2();
                }
            }
            this.GamePlayPhom.InitEffectAnPhom(playerNo, beforePlayer, cards);
            // With MPlayerNo at 0 or more, the model applies the eat through DoAnPhom and its
            // result drives the notice. Otherwise only UserStarAfter is taken from the server's
            // StarAfter value.
            if (this.GamePlayPhom.MPlayerNo >= 0)
            {
                this.GamePlayPhom.ShowPlayingNoticeWhenANCHOT(this.GamePlayPhom.Main.DoAnPhom(cards, playerNo), playerNo);
            }
            else
            {
                this.GamePlayPhom.Main.UserStarAfter = starAfter;
            }
            if (this.GamePlayPhom.MPlayerNo == playerNo)
            {
                // Only the eater's own client removes the hand cards used in the meld from box 0.
                this.GamePlayPhom.BoxCards[0].DeleteCards(cards);
                this.GamePlayPhom.EnableButton("NhanBai_btn", false);
            }
            this.GamePlayPhom.isReceiveCard = true;
            int beforePosition = this.GamePlayPhom.GetPosition(beforePlayer);
            // The eaten card leaves the previous seat's discard box and is added to the meld list,
            // which is then sorted with PhomRule._DESC.
            this.GamePlayPhom.BoxCardDown[beforePosition - 1].DeleteCard(cardAn);
            cards.Add(cardAn);
            cards.Sort(PhomRule._DESC);
            PhomAn phomAn = new PhomAn(cardAn, beforePlayer, cards);
            int playerPosition = this.GamePlayPhom.GetPosition(playerNo);
            this.GamePlayPhom.BoxCardPhomAn[playerPosition - 1].AddPhomAn(phomAn);
            this.GamePlayPhom.EffectAnPhom(playerNo);
            // The markers move after the model step, so they read Main's UserStarAfter and
            // UserStarBefore as they stand after the branch above.
            this.GamePlayPhom.MoveStarUI(this.GamePlayPhom.Main.UserStarAfter);
            this.GamePlayPhom.MoveCardUI(this.GamePlayPhom.Main.UserStarBefore, beforePlayer);
            ArrayList allCards = new ArrayList();
            for (int k = 0; k < user.ListPhomAn.Count; k++)
            {
                allCards.AddRange(((PhomAn)user.ListPhomAn[k]).CardList);
            }
            allCards.AddRange(user.ListCardPlay);
            string listU = PhomRule.GetListU(user.ListCardPlay, user.ListPhomAn);
            // A win found by GetListU goes to ProcessWhenU. Otherwise CheckU receives the rC
            // count, and its return value is not used here.
            if (listU != "")
            {
                this.GamePlayPhom.ProcessWhenU(playerNo, listU, allCards);
            }
            else
            {
                this.GamePlayPhom.CheckU(playerNo, remainCards);
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ReceiveAnPhom: " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Handles p12. The named seat becomes current everywhere and its timer restarts. That seat's
    /// client enables the lay-down button and, when isTimeOver is pending, lays down at once
    /// through HaPhom and clears the flag. Every other client disables its draw button.
    /// </summary>
    public void ReceiveCheckDownPhom(XmlNode node)
    {
        try
        {
            int playerDown = int.Parse(node.Attributes[PhomRule.PlayerDownKey].Value);
            string matchKey = node.Attributes["mk"].Value;
            this.GamePlayPhom.Main.MatchKey = matchKey;
            Global._manager.currentPlayer = playerDown;
            Global._manager.currentPlayerID = this.GamePlayPhom.Main.getUserID(Global._manager.currentPlayer);
            this.GamePlayPhom.Main.CurrentUser = playerDown;
            this.MyCL.StopTime();
            this.GamePlayPhom.HighLight();
            this.GamePlayPhom.StartTimeOut(playerDown, 0);
            if (this.GamePlayPhom.MPlayerNo == playerDown)
            {
                this.GamePlayPhom.EnableButton("HaPhom_btn", true);
                if (this.GamePlayPhom.isTimeOver)
                {
                    this.GamePlayPhom.HaPhom();
                    this.GamePlayPhom.isTimeOver = false;
                }
            }
            else
            {
                this.GamePlayPhom.EnableButton("NhanBai_btn", false);
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ReceiveCheckDownPhom: " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Sends p06|cards|MPlayerNo|kind|matchKey|cardAddRemove|cardDownRemove. With the default
    /// arguments the last two fields are empty, and ReceiveDownPhom then leaves its remove lists
    /// unchanged.
    /// </summary>
    public void SendDownPhom(ArrayList cards, int _kind, string cardAddRemove = "", string cardDownRemove = "")
    {
        string message = string.Concat(new object[]
        {
            "p06|",
            Global.ArrToString(cards, ","),
            "|",
            this.GamePlayPhom.MPlayerNo,
            "|",
            _kind,
            "|",
            this.GamePlayPhom.Main.MatchKey,
            "|",
            cardAddRemove,
            "|",
            cardDownRemove
        });
        Global.clientGAMEBAI.SendPlayMove(message, 0);
    }
    /// <summary>
    /// Handles p06. Kind "1" adds cards onto existing board melds, and any other kind lays down new
    /// melds; the layer's own client then removes the cards from its hand and sends the board with
    /// p08. Afterwards the handler asks for another lay-down, ends the game, or passes the turn,
    /// checked in that order.
    /// </summary>
    public void ReceiveDownPhom(XmlNode node)
    {
        try
        {
            int playerNo = int.Parse(node.Attributes["P"].Value);
            ArrayList cards = new ArrayList(node.Attributes["Cards"].Value.Split(new char[] { ',' }));
            int nextPlayer = int.Parse(node.Attributes["nextP"].Value);
            int remainCards = int.Parse(node.Attributes["rC"].Value);
            string matchKey = node.Attributes["mk"].Value;
            string kind = node.Attributes["k"].Value;
            string cardAddRemove = node.Attributes["ca"].Value;
            string cardDownRemove = node.Attributes["cd"].Value;
            this.GamePlayPhom.Main.MatchKey = matchKey;
            // The can-add and can-down lists are always reset. The remove lists are replaced only
            // when the server sent a non-empty value.
            this.GamePlayPhom.Main.ListCardCanAdd = new ArrayList();
            this.GamePlayPhom.Main.ListCardCanDown = new ArrayList();
            if (cardAddRemove != "")
            {
                this.GamePlayPhom.Main.ListCardCanAddRemove = new ArrayList(cardAddRemove.Split(new char[] { ',' }));
            }
            if (cardDownRemove != "")
            {
                this.GamePlayPhom.Main.ListCardCanDownRemove = new ArrayList(cardDownRemove.Split(new char[] { ',' }));
            }
            if (kind == "1")
            {
                if (cards.Count > 0)
                {
                    this.GamePlayPhom.Main.DownListCardCanAdd(playerNo, cards);
                    this.GamePlayPhom.RefreshBoardPhom();
                }
            }
            else if (cards.Count > 0)
            {
                // GetListPhom2 receives a clone, so anything it does to its argument leaves cards
                // intact for the hand deletion below.
                ArrayList listPhom = PhomRule.GetListPhom2((ArrayList)cards.Clone());
                this.GamePlayPhom.Main.DownListPhomCanDown(playerNo, listPhom, this.GamePlayPhom.Main.ListBoardPhom);
                this.GamePlayPhom.RefreshBoardPhom();
            }
            // Only the layer's client edits its hand, and it then sends p08 so that clients with
            // no positive seat can rebuild the board.
            if (this.GamePlayPhom.MPlayerNo == playerNo && cards.Count > 0)
            {
                this.GamePlayPhom.BoxCards[0].DeleteCards(cards);
                this.GamePlayPhom.Main.GetUserByNoPlayer(playerNo).DeleteCardPlay(cards);
                this.SendPhomBoard();
            }
            // cards is emptied here, so it cannot be read after this point.
            cards.Clear();
            // When another lay-down is required, the layer's client sends the same p12 request as
            // in ReceiveThrowPhom.
            if (this.GamePlayPhom.CheckDownPhom(playerNo))
            {
                this.MyCL.StopTime();
                this.GamePlayPhom.ShowButtons(false);
                if (playerNo == this.GamePlayPhom.MPlayerNo)
                {
                    string message = string.Concat(new object[] { "p12|", this.GamePlayPhom.MPlayerNo, "|", this.GamePlayPhom.Main.MatchKey });
                    Global.clientGAMEBAI.SendPlayMove(message, 0);
                }
            }
            else if (this.GamePlayPhom.Main.isEnd() && this.GamePlayPhom.MPlayerNo > 0)
            {
                this.MyCL.StopTime();
                this.GamePlayPhom.ShowButtons(false);
                if (playerNo == this.GamePlayPhom.MPlayerNo)
                {
                    this.GamePlayPhom.GameStop(0, 0);
                }
            }
            else
            {
                // The turn passes as it does after a discard in ReceiveDownCard, but here CheckU
                // for the layer runs after the turn has already moved.
                this.GamePlayPhom.Main.ListCardCanAddRemove = new ArrayList();
                this.GamePlayPhom.Main.ListCardCanDownRemove = new ArrayList();
                this.GamePlayPhom.StatusHaBai = 0;
                Global._manager.currentPlayer = nextPlayer;
                Global._manager.currentPlayerID = this.GamePlayPhom.Main.getUserID(Global._manager.currentPlayer);
                this.GamePlayPhom.Main.CurrentUser = nextPlayer;
                this.GamePlayPhom.HighLight();
                this.MyCL.StopTime();
                this.GamePlayPhom.StartTimeOut(nextPlayer, 0);
                this.GamePlayPhom.EnableButton("NhanBai_btn", this.GamePlayPhom.MPlayerNo == this.GamePlayPhom.Main.CurrentUser);
                PhomUser user = this.GamePlayPhom.Main.GetUserByNoPlayer(playerNo);
                PhomUser nextUser = this.GamePlayPhom.Main.GetUserByNoPlayer(nextPlayer);
                if (this.GamePlayPhom.MPlayerNo == this.GamePlayPhom.Main.CurrentUser && this.GamePlayPhom.Main.ListUser[this.GamePlayPhom.MPlayerNo - 1].ListCardAlreadyPlay.Count >= 4)
                {
                    this.GamePlayPhom.EnableButton("NhanBai_btn", false);
                }
                this.GamePlayPhom.CheckU(playerNo, remainCards);
                int position = this.GamePlayPhom.GetPosition(playerNo);
                // Other clients redraw the layer's hand box from the model's ListCardPlay, with
                // the third argument set to true.
                if (this.GamePlayPhom.MPlayerNo != playerNo)
                {
                    BoxCardsPhom box = this.GamePlayPhom.BoxCards[position - 1];
                    box.DeleteAllCards();
                    box.AddCards(user.ListCardPlay, playerNo, false, true);
                }
                // This is the same automatic draw for a next seat whose IsAvailable is false as
                // the one after a discard.
                if (nextUser.UserID > 0 && !nextUser.IsAvailable && Global._manager.MyWinner.isPlayer && this.GamePlayPhom.Main.ListUser[this.GamePlayPhom.MPlayerNo - 1].UserID > 0 && this.GamePlayPhom.Main.ListUser[this.GamePlayPhom.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
                {
                    this.SendGetCard(nextPlayer, 0);
                    this.GamePlayPhom.isTimeOver = true;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ReceiveDownPhom: " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Serialises the whole board for p08 as groups separated by '_'; each group is the meld's
    /// cards followed by the owner seat, all separated by commas. Meld [3,4,5] of seat 1 and meld
    /// [20,33,46] of seat 2 give "3,4,5,1_20,33,46,2". Every group is prefixed with '_', and
    /// Substring(1) drops the first one; an empty board makes Substring(1) throw, which is logged
    /// and nothing is sent.
    /// </summary>
    public void SendPhomBoard()
    {
        try
        {
            string boardData = "";
            for (int i = 0; i < this.GamePlayPhom.Main.ListBoardPhom.Count; i++)
            {
                Phom phom = (Phom)this.GamePlayPhom.Main.ListBoardPhom[i];
                boardData = string.Concat(new object[]
                {
                    boardData,
                    "_",
                    Global.ArrToString(phom.CardList, ","),
                    ",",
                    phom.noPlayerBelong
                });
            }
            boardData = boardData.Substring(1);
            string message = string.Concat(new object[] { "p08|", boardData, "|", this.GamePlayPhom.MPlayerNo, "|", this.GamePlayPhom.Main.MatchKey });
            Global.clientGAMEBAI.SendPlayMove(message, 0);
        }
        catch (Exception ex)
        {
            Debug.Log("SendPhomBoard: " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// The match key is read before the try block, so a missing mk attribute is handled by
    /// OnUIReceive's catch. Only clients with MPlayerNo at 0 or below rebuild the board from Cards,
    /// since seated clients have already applied the lay-down in ReceiveDownPhom.
    /// </summary>
    public void ReceivePhomBoard(XmlNode node)
    {
        string matchKey = node.Attributes["mk"].Value;
        this.GamePlayPhom.Main.MatchKey = matchKey;
        try
        {
            if (this.GamePlayPhom.MPlayerNo <= 0)
            {
                this.GamePlayPhom.ReBuildPhomBoard(node.Attributes["Cards"].Value);
                this.GamePlayPhom.RefreshBoardPhom();
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ReceivePhomBoard: " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Sends p07|ocards|pcards|MPlayerNo|matchKey.
    /// </summary>
    public void SendUpdateCards(ArrayList ocards, ArrayList pcards)
    {
        string message = string.Concat(new object[]
        {
            "p07|",
            Global.ArrToString(ocards, ","),
            "|",
            Global.ArrToString(pcards, ","),
            "|",
            this.GamePlayPhom.MPlayerNo,
            "|",
            this.GamePlayPhom.Main.MatchKey
        });
        Global.clientGAMEBAI.SendPlayMove(message, 0);
    }
    /// <summary>
    /// Handles p07, which swaps cards between a seat's hand and its eaten melds. cID and Cards are
    /// parallel lists: a hand card equal to Cards[j] becomes cID[j], and a meld card equal to
    /// cID[k] becomes Cards[k]. For Cards "7" and cID "20", hand card 7 becomes 20 and meld card 20
    /// becomes 7. Only clients with a positive MPlayerNo apply the swap.
    /// </summary>
    public void ReceiveUpdateCards(XmlNode node)
    {
        try
        {
            int playerNo = int.Parse(node.Attributes["P"].Value);
            ArrayList cardIds = new ArrayList(node.Attributes["cID"].Value.Split(new char[] { ',' }));
            ArrayList cards = new ArrayList(node.Attributes["Cards"].Value.Split(new char[] { ',' }));
            string matchKey = node.Attributes["mk"].Value;
            this.GamePlayPhom.Main.MatchKey = matchKey;
            PhomUser user = this.GamePlayPhom.Main.GetUserByNoPlayer(playerNo);
            if (this.GamePlayPhom.MPlayerNo > 0)
            {
                // Values are compared as integers, so "07" matches "7", but the value stored back
                // is the string taken from the attribute.
                for (int i = 0; i < user.ListCardPlay.Count; i++)
                {
                    for (int j = 0; j < cards.Count; j++)
                    {
                        if (int.Parse(user.ListCardPlay[i].ToString()) == int.Parse(cards[j].ToString()))
                        {
                            user.ListCardPlay[i] = cardIds[j];
                        }
                    }
                }
                for (int i = 0; i < user.ListPhomAn.Count; i++)
                {
                    PhomAn phomAn = (PhomAn)user.ListPhomAn[i];
                    for (int j = 0; j < phomAn.CardList.Count; j++)
                    {
                        for (int k = 0; k < cards.Count; k++)
                        {
                            if (int.Parse(phomAn.CardList[j].ToString()) == int.Parse(cardIds[k].ToString()))
                            {
                                phomAn.CardList[j] = cards[k];
                            }
                        }
                    }
                }
                // The local player's own hand box is redrawn with the third argument set to true,
                // its selection is cleared, and DoiPhom is disabled.
                if (Global._manager.MyWinner.noPlayer == playerNo)
                {
                    BoxCardsPhom myBox = this.GamePlayPhom.BoxCards[0];
                    myBox.DeleteAllCards();
                    myBox.AddCards(user.ListCardPlay, playerNo, true, true);
                    myBox.SelectedCards.Clear();
                    this.GamePlayPhom.EnableButton("DoiPhom_btn", false);
                }
                // Every client that applied the swap rebuilds this seat's eaten-meld box from
                // ListPhomAn, so the box shows the swapped cards.
                int position = this.GamePlayPhom.GetPosition(playerNo);
                BoxCardsPhomAn phomAnBox = this.GamePlayPhom.BoxCardPhomAn[position - 1];
                phomAnBox.DeleteAllCards();
                phomAnBox.Cards.Clear();
                for (int i = 0; i < user.ListPhomAn.Count; i++)
                {
                    phomAnBox.AddPhomAn((PhomAn)user.ListPhomAn[i]);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ReceiveUpdateCards: " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Handles p09. When the next seat differs from the current one, it becomes current in
    /// Global._manager, the draw button is enabled on that seat's own client, and the timer
    /// restarts; Main.isEnd() can then stop the game. When the seat is unchanged, nothing but the
    /// match key is updated.
    /// </summary>
    public void ReceiveUserLeaveInGame(XmlNode node)
    {
        try
        {
            int nextPlayer = int.Parse(node.Attributes["nextP"].Value);
            string matchKey = node.Attributes["mk"].Value;
            this.GamePlayPhom.Main.MatchKey = matchKey;
            if (Global._manager.currentPlayer != nextPlayer)
            {
                Global._manager.currentPlayer = nextPlayer;
                Global._manager.currentPlayerID = this.GamePlayPhom.Main.getUserID(Global._manager.currentPlayer);
                if (this.GamePlayPhom.MPlayerNo == Global._manager.currentPlayer)
                {
                    this.GamePlayPhom.EnableButton("NhanBai_btn", true);
                }
                this.GamePlayPhom.HighLight();
                this.GamePlayPhom.StartTimeOut(nextPlayer, 0);
                if (this.GamePlayPhom.Main.isEnd())
                {
                    this.MyCL.StopTime();
                    this.GamePlayPhom.ShowButtons(false);
                    this.GamePlayPhom.GameStop(0, 0);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ReceiveUserLeaveInGame: " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Handles p13. A P01 of "1" shows the LuckyStar object and ticks the checkbox for non-dealers;
    /// any other value hides the object and unticks the checkbox. A notice is shown in both cases.
    /// </summary>
    public void ReceiveStarLucky(XmlNode node)
    {
        if (node.Attributes["P01"].Value == "1")
        {
            this.GamePlayPhom.transform.Find("LuckyStar").gameObject.SetActive(true);
            if (!Global._manager.MyWinner.isDealer)
            {
                this.GamePlayPhom.transform.Find("chk_Ngoisao").GetComponent<Toggle>().isOn = true;
            }
            this.GamePlayPhom.Notice("Áp dụng luật - Ngôi Sao May Mắn");
            return;
        }
        this.GamePlayPhom.transform.Find("LuckyStar").gameObject.SetActive(false);
        if (!Global._manager.MyWinner.isDealer)
        {
            this.GamePlayPhom.transform.Find("chk_Ngoisao").GetComponent<Toggle>().isOn = false;
        }
        this.GamePlayPhom.Notice("Bỏ luật - Ngôi Sao May Mắn");
    }
    /// <summary>
    /// Handles p14 the same way for the chk_CaK checkbox, with no object to show or hide.
    /// </summary>
    public void ReceiveUseUCaK(XmlNode node)
    {
        if (node.Attributes["P01"].Value == "1")
        {
            if (!Global._manager.MyWinner.isDealer)
            {
                base.transform.Find("chk_CaK").GetComponent<Toggle>().isOn = true;
            }
            this.GamePlayPhom.Notice("Áp dụng luật -> Ù Cá K");
            return;
        }
        if (!Global._manager.MyWinner.isDealer)
        {
            base.transform.Find("chk_CaK").GetComponent<Toggle>().isOn = false;
        }
        this.GamePlayPhom.Notice("Bỏ luật -> Ù Cá K");
    }
    /// <summary>
    /// Handles p15, a pass. It resets the lay-down state, hides the select box and the passer's
    /// buttons, counts a play move and makes nextP current. It then may draw for a next seat whose
    /// IsAvailable is false and may end the game; both steps run, in that order, when their
    /// conditions hold.
    /// </summary>
    public void ReceivePass(XmlNode node)
    {
        int playerNo = int.Parse(node.Attributes["P"].Value);
        int nextPlayer = int.Parse(node.Attributes["nextP"].Value);
        string matchKey = node.Attributes["mk"].Value;
        this.GamePlayPhom.Main.MatchKey = matchKey;
        this.GamePlayPhom.transform.Find("SelectBox").GetComponent<PhomLongManager>().Hide();
        this.GamePlayPhom.Main.ListCardCanAddRemove = new ArrayList();
        this.GamePlayPhom.Main.ListCardCanDownRemove = new ArrayList();
        this.GamePlayPhom.StatusHaBai = 0;
        // myUser is this client's own seat. Its discard count and its user id gate the draw
        // button, the automatic draw and the game end below.
        PhomUser myUser = this.GamePlayPhom.Main.GetUserByNoPlayer(this.GamePlayPhom.MPlayerNo);
        PhomUser nextUser = this.GamePlayPhom.Main.GetUserByNoPlayer(nextPlayer);
        if (this.GamePlayPhom.MPlayerNo == playerNo)
        {
            this.GamePlayPhom.ShowButtons(false);
        }
        // A pass counts as a play move, just like a discard in ReceiveDownCard.
        Global._manager.totalPlayMove++;
        if (this.GamePlayPhom.isRecData)
        {
            this.GamePlayPhom.Main.CurrentUser = (Global._manager.currentPlayer = nextPlayer);
            Global._manager.currentPlayerID = this.GamePlayPhom.Main.getUserID(Global._manager.currentPlayer);
        }
        // The turn moves to nextP whether or not isRecData is set, so the block above only makes
        // an earlier assignment of the same values.
        Global._manager.currentPlayer = nextPlayer;
        Global._manager.currentPlayerID = this.GamePlayPhom.Main.getUserID(Global._manager.currentPlayer);
        this.GamePlayPhom.Main.CurrentUser = nextPlayer;
        Global._manager.currentPlayer = this.GamePlayPhom.Main.CurrentUser;
        this.GamePlayPhom.HighLight();
        this.GamePlayPhom.StartTimeOut(nextPlayer, 0);
        this.GamePlayPhom.EnableButton("NhanBai_btn", this.GamePlayPhom.MPlayerNo == this.GamePlayPhom.Main.CurrentUser);
        this.GamePlayPhom.CheckPlayingNotice();
        this.GamePlayPhom.CallbackDoiPhom();
        if (this.GamePlayPhom.MPlayerNo == this.GamePlayPhom.Main.CurrentUser && myUser.ListCardAlreadyPlay.Count >= 4)
        {
            this.GamePlayPhom.EnableButton("NhanBai_btn", false);
        }
        // A seated local client clears any selected cards after every pass.
        if (this.GamePlayPhom.MPlayerNo > 0)
        {
            this.GamePlayPhom.BoxCards[0].UnSelectAll();
        }
        if (nextUser.UserID > 0 && !nextUser.IsAvailable && Global._manager.MyWinner.isPlayer && myUser.UserID > 0 && myUser.UserID == Global._manager.MyWinner.UserID)
        {
            this.SendGetCard(nextPlayer, 0);
            this.GamePlayPhom.isTimeOver = true;
        }
        // The game ends here only on a seated client whose entry matches MyWinner's user id, and
        // only when Main.isEnd() holds.
        if (this.GamePlayPhom.Main.isEnd() && Global._manager.MyWinner.isPlayer && myUser.UserID > 0 && myUser.UserID == Global._manager.MyWinner.UserID)
        {
            this.MyCL.StopTime();
            this.GamePlayPhom.ShowButtons(false);
            this.GamePlayPhom.GameStop(0, 0);
        }
    }
    /// <summary>
    /// Handles code 018. The countdown stops and is moved off-screen to (1000, 1000), and isPlaying
    /// is cleared. Then either the result panel is filled and shown, or a cancelled-match message
    /// appears. Finally, players send "060;" through ClientSend.
    /// </summary>
    public void ReceiveStopMatch(XmlNode node)
    {
        this.GamePlayPhom.MyCL.StopTime();
        this.GamePlayPhom.MyCL.gameObject.transform.localPosition = new Vector3(1000f, 1000f);
        Global._manager.isPlaying = false;
        if (node.Attributes["P01"].Value == "1")
        {
            string result = this.GamePlayPhom.DisplayResult(node.Attributes["P02"].Value, node.Attributes["P03"].Value);
            // DisplayResult's text is cut before its last ';', so "a;b;" becomes "a;b". If there
            // is no ';', LastIndexOf returns -1 and Substring throws, and the rest of this method
            // is skipped, including the "060;" send.
            this.GamePlayPhom.transform.Find("MatchResult").GetComponent<MatchResultPhom>().SetData(result.Substring(0, result.LastIndexOf(";")));
            this.GamePlayPhom.transform.Find("MatchResult").GetComponent<MatchResultPhom>().Show();
            Global._manager.UpdateResult(node.Attributes["P02"].Value, this.GamePlayPhom);
            this.GamePlayPhom.UpdateWinnerOut();
        }
        else
        {
            // Any P01 other than "1" cancels the match and re-enables the start button.
            this.msgBox.Show("Dữ liệu sai lệch. Ván chơi bị hủy !");
            this.GamePlayPhom.EnableButton("StartGame_btn", true);
        }
        // The view button is shown on both the result path and the cancelled path.
        this.GamePlayPhom.transform.Find("View_btn").gameObject.SetActive(true);
        if (Global._manager.MyWinner.isPlayer)
        {
            string message = "060;";
            Global.clientGAMEBAI.ClientSend(message, false);
        }
    }
    /// <summary>
    /// P02 is stored as StepRun before ProcessTimeOver runs for the P01 seat. Both steps are
    /// skipped when no match is playing.
    /// </summary>
    public void ReceiveNextUser(XmlNode node)
    {
        int playerNo = int.Parse(node.Attributes["P01"].Value);
        int step = int.Parse(node.Attributes["P02"].Value);
        if (Global._manager.isPlaying)
        {
            Global._manager.StepRun = step;
            this.GamePlayPhom.ProcessTimeOver(playerNo);
        }
    }
    /// <summary>
    /// Handles code 005. A positive P05 names the dealer, who is flagged in ListWinner, and also on
    /// MyWinner when that id is this client's user. The leaver is removed before the P07 count is
    /// applied, and that count is applied only when P03 is "1". For a leaver other than the local
    /// user, WinnerStop is called with the message template, the P02 code and the P06 value.
    /// </summary>
    public void ReceiveUserLeave(XmlNode node)
    {
        int userId = int.Parse(node.Attributes["P01"].Value);
        int leaveCode = int.Parse(node.Attributes["P02"].Value);
        string updateCount = node.Attributes["P03"].Value;
        int dealerId = int.Parse(node.Attributes["P05"].Value);
        if (dealerId > 0)
        {
            Winner dealer = (Winner)Global._manager.ListWinner[dealerId];
            // A null entry leaves the dealer flags unchanged.
            if (dealer != null)
            {
                dealer.isDealer = true;
                if (Global._manager.MyWinner.UserID == dealerId)
                {
                    Global._manager.MyWinner.isDealer = true;
                }
            }
        }
        // RemoveWinnerLeave also runs for the local user, before the early return below.
        Winner leftWinner = Global._manager.RemoveWinnerLeave(userId);
        if (updateCount == "1")
        {
            Global.NumWinner = int.Parse(node.Attributes["P07"].Value);
        }
        if (userId == Global._manager.MyWinner.UserID)
        {
            return;
        }
        Global._manager.WinnerStop(leftWinner, "[Nick] đã rời khỏi bàn.", leaveCode, node.Attributes["P06"].Value, this.GamePlayPhom);
    }
    public void ReceiveMatchData(XmlNode node)
    {
        this.GamePlayPhom.ReceiveMatchData(node.Attributes["P01"].Value);
    }
    public void ReceiveTop5NVTuan(XmlNode node)
    {
        this.GamePlayPhom.transform.Find("MatchResult").GetComponent<MatchResultPhom>().ParseDataTOP5(node);
    }
    public void DiemNVTuan(XmlNode node)
    {
    }
    /// <summary>
    /// Handles code 10100. P02 is parsed as a double and added to that winner's WinCoin. When the
    /// id is this client's, MyWinner's WinCoin is set to the same total.
    /// </summary>
    public void PhomPressReceiveIWin(XmlNode node)
    {
        int userId = int.Parse(node.Attributes["P01"].Value);
        double winCoin = double.Parse(node.Attributes["P02"].Value);
        string detail1 = node.Attributes["P03"].Value;
        string detail2 = node.Attributes["P04"].Value;
        string detail3 = node.Attributes["P05"].Value;
        string weeklyDone = node.Attributes["P06"].Value;
        Winner winner = Global._manager.GetWinner(userId);
        winner.WinCoin += winCoin;
        if (Global._manager.MyWinner.UserID == userId)
        {
            Global._manager.MyWinner.WinCoin = winner.WinCoin;
        }
        // A P06 of "1" shows the weekly-task congratulation text.
        if (weeklyDone == "1")
        {
            this.msgBox.Show("Chúc mừng bạn hoàn thành từ 8/10 Nhiệm Vụ Tuần Game Phỏm. Bạn được thưởng 10 Triệu Cent.");
        }
    }
}
