/*
 * Each frame this component drains the shared UI message queue and turns the server's XML messages
 * for the CAO card table into scene updates. Update calls OnUIReceive, which dispatches on the
 * node name, either to inherited handlers (passing the GamePlayManager_CAO) or to the handlers
 * here; play-move messages are dispatched a second time on their CMD attribute. Those cover the
 * ante, group and solo bets, ready marks, the card-peeking phase and the result phase. The
 * handlers share state through GamePlayCAO.Main (seats, coins, cards, match key) and
 * Global._manager (local winner, current player), and deduct stakes locally before refreshing each
 * PlayerInfoManager panel. SendRandomize builds the one outgoing p01 move, and Start must run
 * before any message is handled.
 */
using System.Collections;
using System.Xml;
using UnityEngine;

public class OnUIGameReceive_CAO : OnUIGameReceive
{
    /// <summary>
    /// Table manager found in Start; every handler reaches seats, coins, card boxes and named
    /// buttons through it.
    /// </summary>
    private GamePlayManager_CAO GamePlayCAO;
    /// <summary>
    /// Solo-invitation dialog used by the solo handlers; the phase handlers hide
    /// GamePlayCAO.confirmDialog instead.
    /// </summary>
    private ConfirmDialogManager confirmDialog;

    private void Start()
    {
        // Binds the inherited UI fields to named children of the table manager; a missing child
        // makes GetComponent fail here, so the scene must contain every listed name.
        GamePlayCAO = FindObjectOfType<GamePlayManager_CAO>();

        msgBox = GamePlayCAO.transform.Find("MessageBox").GetComponent<MessageBox>();
        chatBox = GamePlayCAO.transform.Find("Chat").GetComponent<ChatManager>();
        settingDealer = GamePlayCAO.transform.Find("SettingDealer").GetComponent<SettingDealerManager>();
        ruong = GamePlayCAO.transform.Find("Ruong").GetComponent<RuongManager>();
        GoldGem = GamePlayCAO.transform.Find("GoldGem").GetComponent<GoldGemManager>();
        huvang = GamePlayCAO.transform.Find("HuVang").GetComponent<HuVangManager>();
        MyCL = GamePlayCAO.transform.Find("TimerCoundown").GetComponent<RadialTimeCount>();

        confirmDialog = GamePlayCAO.transform.Find("ConfirmDialog").GetComponent<ConfirmDialogManager>();
    }
    /// <summary>
    /// Polling each frame is how queued server messages reach the UI thread.
    /// </summary>
    private void Update()
    {
        OnUIReceive();
    }
    /// <summary>
    /// Processes queued messages in arrival order until the queue is empty or a handler throws.
    /// </summary>
    public void OnUIReceive()
    {
        try
        {
            while (Global.QueueUI.Count > 0)
            {
                XmlNode objXML = (XmlNode)Global.QueueUI[0];
                string strCom = objXML.Name;
                // Replace strips every "G" in the name, so "G016" becomes "016" and goes to
                // ReceiveStartMatch; names matching no case are removed without any action.
                switch (strCom.Replace("G", ""))
                {
                    case "011":
                        ReceiveFailSelectPos(objXML);
                        break;

                    case "010":
                        ReceiveSelectPos(objXML, GamePlayCAO);
                        break;

                    case "025":
                        ReceiveStandUp(objXML, GamePlayCAO);
                        break;

                    case "017":
                        msgBox.Show("Không thể bắt đầu chơi !");
                        break;

                    case "003":
                        ReceiveJoinBoard(objXML, GamePlayCAO);
                        break;

                    case "049":
                        ReceiveChangeOwner(objXML, GamePlayCAO);
                        break;

                    case "032":
                        ReceiveListWinnerFreeInvite(objXML, GamePlayCAO);
                        break;

                    case "129":
                        GoldChestInfoBonus(objXML);
                        break;

                    case "009":
                        ReceiveCHAT(objXML, GamePlayCAO);
                        break;

                    case "043":
                        ReceiveLockBoard(objXML, GamePlayCAO);
                        break;

                    case "046":
                        ReceiveKickOut(objXML, GamePlayCAO);
                        break;

                    case "034":
                        ReceiveDataRuong(objXML);
                        break;

                    case "I001":
                        ReceiveChangeWinGold(objXML);
                        break;

                    case "021":
                        ReceivePlaySmile(objXML, GamePlayCAO);
                        break;

                    case "016":
                        ReceiveStartMatch(objXML, GamePlayCAO);
                        break;

                    case "100":
                        ReceiveTichGem(objXML, GamePlayCAO);
                        break;

                    case "013":
                        ReceivePlayMove(objXML);
                        break;

                    case "014":
                        ReceiveMatchData(objXML);
                        break;

                    case "005":
                        ReceiveUserLeave(objXML);
                        break;

                    case "018":
                        ReceiveStopMatch(objXML);
                        break;
                }
                // Removal happens after dispatch, so the message stays at index 0 while its
                // handler runs; the count check stops RemoveAt from throwing if the queue was
                // emptied meanwhile.
                if (Global.QueueUI.Count > 0)
                {
                    Global.QueueUI.RemoveAt(0);
                }
            }
        }
        catch (System.Exception ex)
        {
            // A throwing handler loses only its own message, so one bad message cannot block the
            // queue; the loop still ends, and the rest wait for the next Update.
            if (Global.QueueUI.Count > 0)
            {
                Global.QueueUI.RemoveAt(0);
            }
            Debug.Log("OnUIGameReceive_CAO OnUIReceive:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }

    }

    #region --- Dua ra ket qua ---
    /// <summary>
    /// Second-level dispatch on the CMD attribute; an unknown code is ignored, and a missing CMD
    /// attribute throws into the catch in OnUIReceive.
    /// </summary>
    private void ReceivePlayMove(XmlNode node)
    {
        string code = node.Attributes["CMD"].Value;
        switch (code)
        {
            case "p01"://random
                ReceiveRandomize(node);
                break;

            case "p02"://OpenCard
                ReceiveOpenCard(node);
                break;

            case "p03"://OpenCard2
                ReceiveOpenCard2(node);
                break;

            case "p04"://Giai doan nan bai
                ReceiveGiaiDoanNanBai(node);
                break;

            case "p05"://Giai doan ket qua
                ReceiveGiaiDoanKetQua(node);
                break;

            case "p06"://create group bet
                ReceiveCreateGroupBet(node);
                break;

            case "p08"://info member group
                ReceiveInfoMemberGroupBet(node);
                break;

            case "p07"://Join group bet  
                ReceiveJoinGroupBet(node);
                break;

            case "p09":// San sang
                ReceiveSanSang(node);
                break;

            case "p10":
                ReceiveInfoSoloBet(node);
                break;

            case "p11":
                ReceiveConfirmSoloBet(node);
                break;
        }
    }
    /// <summary>
    /// noPlayer is a 1-based seat number; GetPosition maps it to a 1-based display slot, so
    /// BoxCards and the POINT children are indexed with position - 1.
    /// </summary>
    public void ProcessOpenCard(int noPlayer)
    {
        int position = GamePlayCAO.GetPosition(noPlayer);
        // Reads the cards already stored on the seat, so callers must assign ListCardPlay before
        // calling this.
        int Type = CAORule.GetType(GamePlayCAO.Main.ListUser[noPlayer - 1].ListCardPlay);
        GamePlayCAO.BoxCards[position - 1].Show();
        GamePlayCAO.BoxCards[position - 1].OpenAll();

        int n = 0;
        GamePlayCAO.EnableButton("POINT/Point" + position, true);
        // Type 3 shows "SAM CÔ" and type 2 shows "3 TÂY"; any other type leaves the enabled point
        // label's text unchanged.
        switch (Type)
        {
            case 3:
                GamePlayCAO.transform.Find("POINT/Point" + position + "/Text").GetComponent<UnityEngine.UI.Text>().text = "SAM CÔ";
                n = 12;
                // The sound plays only while StatusBoard is 2 and sound is enabled, so redrawing
                // hands in another board state stays silent.
                if ((GamePlayCAO.StatusBoard == 2) && Global.isSoundable)
                {
                    GamePlayCAO.transform.Find("SOUND/SoundSamCo").GetComponent<AudioSource>().Play();
                }
                break;
            case 2:
                GamePlayCAO.transform.Find("POINT/Point" + position + "/Text").GetComponent<UnityEngine.UI.Text>().text = "3 TÂY";
                if ((GamePlayCAO.StatusBoard == 2) && Global.isSoundable)
                {
                    GamePlayCAO.transform.Find("SOUND/SoundBaTay").GetComponent<AudioSource>().Play();
                }
                break;
            // In the plain case the label comes from the nut count: 0 shows "BÙ", and for example
            // 7 shows "7 NÚT".
            case 1:
                n = CAORule.GetNut(GamePlayCAO.Main.ListUser[noPlayer - 1].ListCardPlay);
                if (n == 0)
                {
                    GamePlayCAO.transform.Find("POINT/Point" + position + "/Text").GetComponent<UnityEngine.UI.Text>().text = "BÙ";
                    if ((GamePlayCAO.StatusBoard == 2) && Global.isSoundable)
                    {
                        GamePlayCAO.transform.Find("SOUND/SoundBu").GetComponent<AudioSource>().Play();
                    }
                }
                else
                {
                    GamePlayCAO.transform.Find("POINT/Point" + position + "/Text").GetComponent<UnityEngine.UI.Text>().text = n + " NÚT";
                    if ((GamePlayCAO.StatusBoard == 2) && Global.isSoundable)
                    {
                        // The clip is looked up by count, e.g. n = 7 needs a child named
                        // "SOUND/Sound7nut".
                        GamePlayCAO.transform.Find("SOUND/Sound" + n + "nut").GetComponent<AudioSource>().Play();
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Ends the match locally: the timer stops and isPlaying is cleared before the outcome is read.
    /// </summary>
    public void ReceiveStopMatch(XmlNode node)
    {
        this.MyCL.StopTime();
        Global._manager.isPlaying = false;

        string P01 = node.Attributes["P01"].Value;
        // P01 "1" means a valid result, whose P02/P03 data are drawn and applied; any other value
        // shows a cancelled-match message and re-enables the start button.
        if (P01 == "1")
        {
            string result = this.GamePlayCAO.DisplayResult(node.Attributes["P02"].Value, node.Attributes["P03"].Value);
            string matchKey = result.Substring(result.LastIndexOf(';') + 1);

            Global._manager.UpdateResult(node.Attributes["P02"].Value, GamePlayCAO);
            this.GamePlayCAO.UpdateWinnerOut();
        }
        else
        {
            msgBox.Show("Dữ liệu sai lệch. Ván chơi bị hủy !");
            GamePlayCAO.EnableButton("StartGame_btn", true);
        }

        // Runs on both outcomes, so the view button returns whether the match finished or was
        // cancelled.
        this.GamePlayCAO.transform.Find("View_btn").gameObject.SetActive(true);
        // Only a seated player sends the "060;" message after the match ends.
        if (Global._manager.MyWinner.isPlayer)
        {
            string str = "060;";
            Global.clientGAMEBAI.ClientSend(str);
        }
    }

    #endregion
    #region --- Loi nhan tu server ---
    /// <summary>
    /// Builds the p01 move from every occupied seat and sends it through the game client.
    /// </summary>
    public void SendRandomize()
    {
        try
        {
            string SP01 = "";
            string SP02 = "";
            string SP03 = "";
            // Seats 1 to 8 are scanned, and only seats with UserID > 0 go into the three parallel
            // lists, which stay aligned entry by entry.
            for (int i = 1; i <= 8; ++i)
            {
                CAOUser P = GamePlayCAO.Main.GetUserByNoPlayer(i);
                if (P.UserID > 0)
                {
                    SP01 += P.UserID + ",";
                    SP02 += P.PlayerNo + ",";
                    SP03 += P.Coin + ",";
                }
            }
            // Drops the trailing comma, e.g. "10,20," becomes "10,20"; with no occupied seat,
            // Substring gets length -1 and throws, the empty catch swallows it, and nothing is
            // sent.
            SP01 = SP01.Substring(0, SP01.Length - 1);
            SP02 = SP02.Substring(0, SP02.Length - 1);
            SP03 = SP03.Substring(0, SP03.Length - 1);

            int SP04 = 0;
            // currentPlayerID is set in ReceiveGiaiDoanNanBai; while it is 0 the local user's own
            // id is sent instead.
            if (Global._manager.currentPlayerID == 0)// Dang choi
            {
                SP04 = Global._manager.MyWinner.UserID;
            }
            else// Mua van khac
            {
                SP04 = Global._manager.currentPlayerID;
            }
            // The result has the form "p01|ids|seatNos|coins|SP04|betCoin"; for seats 1 and 3
            // holding users 10 and 20 with 500 and 300 coins it starts "p01|10,20|1,3|500,300|".
            string strSend = "p01" + '|' + SP01 + '|' + SP02 + '|' + SP03 + '|' + SP04 + "|" + Global._manager.betCoin;
            Global.clientGAMEBAI.SendPlayMove(strSend);
        }
        catch { }
    }
    /// <summary>
    /// Starts the betting phase: stores match key and status, then unlocks the bet controls for a
    /// seated local player and takes the ante from every occupied seat.
    /// </summary>
    public void ReceiveRandomize(XmlNode node)
    {
        try
        {
            string matchkey = node.Attributes["mk"].Value;
            GamePlayCAO.Main.MatchKey = matchkey;
            GamePlayCAO.StatusBoard = int.Parse(node.Attributes["status"].Value);
            // Group numbering starts again at 1 for this match.
            GamePlayCAO.currentCoinGroup = 1;

            this.GamePlayCAO.transform.Find("Message_txt").GetComponent<UnityEngine.UI.Text>().text = "Đặt cược, Tạo nhóm cược";
            GamePlayCAO.StartTimeOut(-100);
            this.MyCL.transform.localPosition = new Vector3(-211, 283);

            // The controls unlock only when the local user is a player and the seat at MPlayerNo
            // actually holds their UserID, so spectators keep them disabled.
            if (Global._manager.MyWinner.isPlayer && GamePlayCAO.Main.ListUser[GamePlayCAO.MPlayerNo - 1].UserID > 0 && GamePlayCAO.Main.ListUser[GamePlayCAO.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
            {
                // Lam Sang Tao cuoc act = true
                GamePlayCAO.EnableButton("Createbet_btn", true);
                GamePlayCAO.EnableButton("SanSang_btn", true);
                // Solo buttons are enabled for every other occupied seat, letting the local player
                // invite anyone seated except themself.
                GamePlayCAO.EnableButton("NoSOLO_chk", true);
                // Lam Solo act = true
                for (int i = 1; i <= 8; ++i)
                {
                    CAOUser P = GamePlayCAO.Main.ListUser[i - 1];
                    if (P.UserID > 0 && P.UserID != Global._manager.MyWinner.UserID)
                    {
                        int position = GamePlayCAO.GetPosition(P.PlayerNo);
                        GamePlayCAO.EnableButton("SOLO/Solo" + position, true);
                    }
                }

                // Resets the local bet log; later join and solo confirmations append their lines
                // to this text.
                string msgStr = "------------ Chi tiết cược của bạn ------------";
                msgStr += "\n[Vào Nhóm 0] cược: " + CAORule.FormatStringNumber(Global._manager.betCoin) + " Cent";
                GamePlayCAO.MsgBet.text = msgStr;

            }
            // The ante is deducted locally from each occupied seat and the panel refreshed, e.g.
            // 1000 coins with betCoin 100 shows 900.
            for (int i = 1; i <= 8; ++i)
            {
                CAOUser P = GamePlayCAO.Main.ListUser[i - 1];
                if (P.UserID > 0)
                {
                    int position = GamePlayCAO.GetPosition(P.PlayerNo);
                    GamePlayCAO.Main.ListUser[P.PlayerNo - 1].Coin -= Global._manager.betCoin;
                    ((PlayerInfoManager)GamePlayCAO.Players[position - 1]).Cent = GamePlayCAO.Main.ListUser[P.PlayerNo - 1].Coin;
                    ((PlayerInfoManager)GamePlayCAO.Players[position - 1]).UpdateInfo();
                }
            }

        }
        catch (System.Exception ex)
        {
            Debug.Log("ReceiveRandomize = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Handles one player revealing their hand: the cards are shown and the loser tally is updated
    /// for that seat.
    /// </summary>
    public void ReceiveOpenCard(XmlNode node)
    {
        try
        {
            // nextP is parsed as well, so a missing or non-numeric nextP aborts the whole handler
            // into the catch.
            int P = int.Parse(node.Attributes["P"].Value);
            int nextP = int.Parse(node.Attributes["nextP"].Value);

            // Reveals the seat's stored cards and point label before UpdateLoser reads that seat.
            ProcessOpenCard(P);
            GamePlayCAO.Main.UpdateLoser(GamePlayCAO.Main.ListUser[P - 1]);

            int position = GamePlayCAO.GetPosition(P);

            // An opened hand can no longer be invited to solo.
            GamePlayCAO.EnableButton("SOLO/Solo" + position, false);
            // When the opener is the local player, their open button and peek box go away so the
            // hand is not opened twice.
            if (Global._manager.MyWinner.noPlayer == P)
            {
                GamePlayCAO.EnableButton("OpenCard_btn", false);
                GamePlayCAO.BoxCardNanBai.Hide();
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("ReceiveOpenCard = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Like ReceiveOpenCard but without drawing the cards: only the loser tally and the solo button
    /// change.
    /// </summary>
    public void ReceiveOpenCard2(XmlNode node)
    {
        try
        {
            int P = int.Parse(node.Attributes["P"].Value);
            GamePlayCAO.Main.UpdateLoser(GamePlayCAO.Main.ListUser[P - 1]);

            int position = GamePlayCAO.GetPosition(P);
            GamePlayCAO.EnableButton("SOLO/Solo" + position, false);

        }
        catch (System.Exception ex)
        {
            Debug.Log("ReceiveOpenCard2 = " + ex.Message + " - StackTrace: " + ex.StackTrace);

        }
    }
    /// <summary>
    /// Enters the peeking phase: closes all betting UI, deals the sent hands face-down and gives
    /// the local player the peek box and open button.
    /// </summary>
    public void ReceiveGiaiDoanNanBai(XmlNode node)
    {
        try
        {
            string matchkey = node.Attributes["mk"].Value;

            // Cards holds ';'-separated entries of the form "seat:card,card,card"; an empty value
            // yields one entry without ':', which throws on strCards[1] and skips the rest of the
            // handler.
            ArrayList list = new ArrayList(node.Attributes["Cards"].Value.Split(';'));
            int fP = int.Parse(node.Attributes["fP"].Value);

            GamePlayCAO.Main.MatchKey = matchkey;
            GamePlayCAO.StatusBoard = int.Parse(node.Attributes["status"].Value);

            MyCL.StopTime();
            GamePlayCAO.EnableButton("Createbet_btn", false);
            GamePlayCAO.betDialog.Hide();

            GamePlayCAO.EnableButton("SanSang_btn", false);
            GamePlayCAO.confirmDialog.Hide();

            // Each of the 8 display slots is cleared first, so seats missing from Cards end up
            // hidden rather than keeping last round's cards.
            for (int i = 1; i <= 8; ++i)
            {
                GamePlayCAO.EnableButton("READY/Ready" + i, false);
                GamePlayCAO.EnableButton("SOLO/Solo" + i, false);
                GamePlayCAO.BoxCards[i - 1].DeleteAllCards();
                GamePlayCAO.BoxCards[i - 1].Hide();
            }

            for (int i = 0; i < list.Count; ++i)
            {
                string[] strCards = list[i].ToString().Split(':');

                // The entry's seat number is 1-based and indexes ListUser, while the box is chosen
                // by the mapped display position.
                GamePlayCAO.Main.ListUser[int.Parse(strCards[0]) - 1].ListCardPlay = new ArrayList(strCards[1].Split(','));
                int position = GamePlayCAO.GetPosition(GamePlayCAO.Main.ListUser[int.Parse(strCards[0]) - 1].PlayerNo);
                GamePlayCAO.BoxCards[position - 1].Show();
                GamePlayCAO.BoxCards[position - 1].AddCards(GamePlayCAO.Main.ListUser[int.Parse(strCards[0]) - 1].ListCardPlay, int.Parse(strCards[0]), false);
                GamePlayCAO.BoxCards[position - 1].ShowAll();
            }

            // Enable nut bai
            if (Global._manager.MyWinner.noPlayer == GamePlayCAO.MPlayerNo && Global._manager.MyWinner.isPlayer)
            {
                // Only a player whose noPlayer equals MPlayerNo gets the open button and the peek
                // box loaded with their own cards; the no-solo checkbox is locked from here on.
                GamePlayCAO.EnableButton("OpenCard_btn", true);
                GamePlayCAO.EnableButton("NoSOLO_chk", false);
                GamePlayCAO.BoxCardNanBai.Show();
                GamePlayCAO.BoxCardNanBai.Reset();
                GamePlayCAO.BoxCardNanBai.ParseDataCard(GamePlayCAO.Main.ListUser[GamePlayCAO.MPlayerNo - 1].ListCardPlay);
            }

            // Xac dinh nguoi choi dau tien
            Global._manager.currentPlayer = fP;
            // fP becomes the current player, and its user id is the SP04 value SendRandomize sends
            // next.
            Global._manager.currentPlayerID = GamePlayCAO.Main.GetUserIDByNo(Global._manager.currentPlayer);

            GamePlayCAO.StartTimeOut(-100);

            this.GamePlayCAO.transform.Find("Message_txt").GetComponent<UnityEngine.UI.Text>().text = "GIAI ĐOẠN NẶN BÀI";
        }
        catch (System.Exception ex)
        {
            Debug.Log("ReceiveGiaiDoanNanBai = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Shows the final hands: every sent hand is redrawn face-up with its point label, and the
    /// loser tally is updated for each.
    /// </summary>
    public void ReceiveGiaiDoanKetQua(XmlNode node)
    {
        try
        {
            GamePlayCAO.EnableButton("OpenCard_btn", false);
            string matchkey = node.Attributes["mk"].Value;

            ArrayList list = new ArrayList(node.Attributes["Cards"].Value.Split(';'));

            GamePlayCAO.Main.MatchKey = matchkey;
            GamePlayCAO.StatusBoard = int.Parse(node.Attributes["status"].Value);

            this.GamePlayCAO.transform.Find("Message_txt").GetComponent<UnityEngine.UI.Text>().text = "KẾT QUẢ";
            MyCL.StopTime();
            GamePlayCAO.BoxCardNanBai.Hide();

            for (int i = 1; i <= 8; ++i)
            {
                GamePlayCAO.EnableButton("READY/Ready" + i, false);
                GamePlayCAO.EnableButton("SOLO/Solo" + i, false);
                GamePlayCAO.BoxCards[i - 1].DeleteAllCards();
                GamePlayCAO.BoxCards[i - 1].Hide();
            }

            GamePlayCAO.EnableButton("NoSOLO_chk", false);
            // Same "seat:card,card,card" format as the peeking phase, but boxes use OpenAll
            // instead of ShowAll.
            for (int i = 0; i < list.Count; ++i)
            {
                string[] strCards = list[i].ToString().Split(':');
                GamePlayCAO.Main.ListUser[int.Parse(strCards[0]) - 1].ListCardPlay = new ArrayList(strCards[1].Split(','));
                int position = GamePlayCAO.GetPosition(GamePlayCAO.Main.ListUser[int.Parse(strCards[0]) - 1].PlayerNo);
                GamePlayCAO.BoxCards[position - 1].Show();
                GamePlayCAO.BoxCards[position - 1].AddCards(GamePlayCAO.Main.ListUser[int.Parse(strCards[0]) - 1].ListCardPlay, int.Parse(strCards[0]), false);
                GamePlayCAO.BoxCards[position - 1].OpenAll();

                // Must follow the ListCardPlay assignment above, since ProcessOpenCard reads the
                // stored cards to work out the type and nut count.
                ProcessOpenCard(int.Parse(strCards[0]));

                // Xac dinh thua va tinh tien thua
                GamePlayCAO.Main.UpdateLoser(GamePlayCAO.Main.ListUser[int.Parse(strCards[0]) - 1]);
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("ReceiveGiaiDoanKetQua = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Shows a newly created bet group, charges its creator's seat and decides whether the local
    /// user may still join it.
    /// </summary>
    public void ReceiveCreateGroupBet(XmlNode node)
    {
        try
        {
            int P = int.Parse(node.Attributes["P"].Value);
            int uid = int.Parse(node.Attributes["uid"].Value);
            int gid = int.Parse(node.Attributes["gid"].Value);
            double coin = double.Parse(node.Attributes["coin"].Value);
            int kind = int.Parse(node.Attributes["kind"].Value);
            string matchkey = node.Attributes["mk"].Value;
            GamePlayCAO.Main.MatchKey = matchkey;

            // Only kind 1 (group bet) is handled; kind 2 and other values change nothing beyond
            // the match key.
            switch (kind)
            {
                case 1://Group bet
                    this.GamePlayCAO.betDialog.Hide();
                    CAOGroupBet gb = this.GamePlayCAO.transform.Find("GroupBet/group" + gid).GetComponent<CAOGroupBet>();
                    gb.Show();
                    gb.OwnerUserID = uid;
                    gb.Coin = coin;
                    gb.isCanBet = true;

                    //update thong tin winner
                    Global._manager.GetWinner(uid);
                    int position = GamePlayCAO.GetPosition(P);
                    // A display position of 0 is drawn in slot 1, keeping the index position - 1
                    // in range.
                    position = (position == 0) ? 1 : position;
                    GamePlayCAO.Main.ListUser[P - 1].Coin -= coin;
                    ((PlayerInfoManager)GamePlayCAO.Players[position - 1]).Cent = GamePlayCAO.Main.ListUser[P - 1].Coin;
                    ((PlayerInfoManager)GamePlayCAO.Players[position - 1]).UpdateInfo();

                    CAOGroupBetMini gbm = this.GamePlayCAO.transform.Find("GroupBetMini/GroupBetMini" + position).GetComponent<CAOGroupBetMini>();
                    gbm.Show();
                    gbm.ShowSubGroup(gid);
                    // The creator cannot join their own group, and a spectator can neither create
                    // nor join; a player joins only if their coin covers the stake.
                    if (Global._manager.MyWinner.UserID == uid)
                    {
                        GamePlayCAO.EnableButton("Createbet_btn", false);
                        gb.isCanBet = false;
                    }

                    else if (Global._manager.MyWinner.isPlayer)
                    {
                        // For example, a local player with 400 coins cannot join a group whose
                        // coin is 500.
                        if (GamePlayCAO.Main.ListUser[Global._manager.MyWinner.noPlayer - 1].Coin < coin)
                        {
                            gb.isCanBet = false;
                        }
                    }
                    else
                    {
                        GamePlayCAO.EnableButton("Createbet_btn", false);
                        gb.isCanBet = false;
                    }
                    break;
                case 2://SOLO
                    break;
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("ReceiveCreateGroupBet = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    public void ReceiveInfoMemberGroupBet(XmlNode node)
    {
    }
    /// <summary>
    /// Charges the joining seat and shows the group in its mini panel; the full group panel is only
    /// fetched, not shown, here.
    /// </summary>
    public void ReceiveJoinGroupBet(XmlNode node)
    {
        try
        {
            int P = int.Parse(node.Attributes["P"].Value);
            int uid = int.Parse(node.Attributes["uid"].Value);
            int gid = int.Parse(node.Attributes["gid"].Value);
            double coin = double.Parse(node.Attributes["coin"].Value);
            int kind = int.Parse(node.Attributes["kind"].Value);
            string matchkey = node.Attributes["mk"].Value;

            GamePlayCAO.Main.MatchKey = matchkey;

            switch (kind)
            {
                case 1://Group bet
                    Global._manager.GetWinner(uid);
                    int position = GamePlayCAO.GetPosition(P);
                    position = (position == 0) ? 1 : position;
                    GamePlayCAO.Main.ListUser[P - 1].Coin -= coin;
                    ((PlayerInfoManager)GamePlayCAO.Players[position - 1]).Cent = GamePlayCAO.Main.ListUser[P - 1].Coin;
                    ((PlayerInfoManager)GamePlayCAO.Players[position - 1]).UpdateInfo();
                    CAOGroupBetMini gbm = this.GamePlayCAO.transform.Find("GroupBetMini/GroupBetMini" + position).GetComponent<CAOGroupBetMini>();
                    gbm.Show();
                    gbm.ShowSubGroup(gid);

                    CAOGroupBet gb = this.GamePlayCAO.transform.Find("GroupBet/group" + gid).GetComponent<CAOGroupBet>();
                    // When the joiner is the local user, the group locks for them and a line such
                    // as "[Vào nhóm 2] cược : ..." is appended to the bet log.
                    if (Global._manager.MyWinner.UserID == uid)
                    {
                        gb.isCanBet = false;
                        string msg = "\n[Vào nhóm " + gid + "] cược : " + CAORule.FormatStringNumber(coin) + " Cent";
                        this.GamePlayCAO.MsgBet.text += msg;
                    }
                    break;
                case 2://SOLO
                    break;
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("ReceiveJoinGroupBet = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Marks a seat as ready: its ready mark appears and it can no longer be invited to solo.
    /// </summary>
    public void ReceiveSanSang(XmlNode node)
    {
        try
        {
            int P = int.Parse(node.Attributes["P"].Value);
            int uid = int.Parse(node.Attributes["uid"].Value);
            string matchkey = node.Attributes["mk"].Value;

            GamePlayCAO.Main.MatchKey = matchkey;

            int position = GamePlayCAO.GetPosition(P);
            position = (position == 0) ? 1 : position;
            GamePlayCAO.EnableButton("READY/Ready" + position, true);
            GamePlayCAO.EnableButton("SOLO/Solo" + position, false);
            // Once the local user is ready, they can no longer create bets, press ready or send
            // solo invitations to any seat.
            if (Global._manager.MyWinner.UserID == uid)// Player
            {
                GamePlayCAO.EnableButton("Createbet_btn", false);
                GamePlayCAO.EnableButton("SanSang_btn", false);
                for (int i = 1; i <= 8; ++i)
                {
                    GamePlayCAO.EnableButton("SOLO/Solo" + i, false);
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("ReceiveSanSang = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Delivers a solo invitation: the invitee gets a yes/no dialog and the inviter gets a sent
    /// notice.
    /// </summary>
    public void ReceiveInfoSoloBet(XmlNode node)
    {
        try
        {
            int NoPlayerBet = int.Parse(node.Attributes["nobet"].Value);
            int UserIDBet = int.Parse(node.Attributes["ubet"].Value);
            int NoPlayerInvite = int.Parse(node.Attributes["noinvite"].Value);
            int UserIDInvite = int.Parse(node.Attributes["uinvite"].Value);
            double CoinBet = double.Parse(node.Attributes["coin"].Value);
            string matchkey = node.Attributes["mk"].Value;
            GamePlayCAO.Main.MatchKey = matchkey;

            if (Global._manager.MyWinner.UserID == UserIDInvite)
            {
                // With the no-solo checkbox on, the invitation is dropped without any reply and
                // the handler returns.
                if (this.GamePlayCAO.transform.Find("NoSOLO_chk").GetComponent<UnityEngine.UI.Toggle>().isOn)
                    return;
                confirmDialog.Show();
                string msg = "Bạn nhận được lời mời cược Solo của <B>" + GamePlayCAO.Main.GetNickNameByUserID(UserIDBet) + "\n với mức cược " + Global.FormatNum(CoinBet.ToString()) + " Cent \nBạn có đồng ý không?";
                this.confirmDialog.SetMessage(msg);

                // Old listeners are cleared first so a repeated invitation does not stack
                // handlers; the lambdas capture this message's values for YesSOLOButtonClick.
                this.confirmDialog.Yes_btn.onClick.RemoveAllListeners();
                this.confirmDialog.No_btn.onClick.RemoveAllListeners();
                this.confirmDialog.Yes_btn.onClick.AddListener(() => { this.GamePlayCAO.YesSOLOButtonClick(NoPlayerBet, UserIDBet, NoPlayerInvite, UserIDInvite, CoinBet); });
                this.confirmDialog.No_btn.onClick.AddListener(() => { this.confirmDialog.Hide(); });
            }
            if (Global._manager.MyWinner.UserID == UserIDBet)
            {
                GamePlayCAO.betDialog.Hide();
                msgBox.Show("Lời mời cược Solo mức cược " + Global.FormatNum(CoinBet.ToString()) + " Cent đã được gửi tới " + GamePlayCAO.Main.GetNickNameByUserID(UserIDInvite));
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("ReceiveInfoSoloBet = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Applies an accepted solo bet: both sides' logs and solo buttons change, and the stake leaves
    /// both seats.
    /// </summary>
    public void ReceiveConfirmSoloBet(XmlNode node)
    {
        try
        {
            int NoPlayerBet = int.Parse(node.Attributes["nobet"].Value);
            int UserIDBet = int.Parse(node.Attributes["ubet"].Value);
            int NoPlayerInvite = int.Parse(node.Attributes["noinvite"].Value);
            int UserIDInvite = int.Parse(node.Attributes["uinvite"].Value);
            double CoinBet = double.Parse(node.Attributes["coin"].Value);
            string matchkey = node.Attributes["mk"].Value;
            GamePlayCAO.Main.MatchKey = matchkey;
            int position;
            // The invitee loses the solo button at the inviter's slot and the inviter loses the
            // one at the invitee's slot, so the pair cannot solo twice.
            if (Global._manager.MyWinner.UserID == UserIDInvite)//Isplayer
            {
                //Local
                position = GamePlayCAO.GetPosition(NoPlayerBet);
                position = (position == 0) ? 1 : position;
                GamePlayCAO.EnableButton("SOLO/Solo" + position, false);

                GamePlayCAO.betDialog.Hide();
                confirmDialog.Hide();

                string msg = "\n[Solo] " + GamePlayCAO.Main.GetNickNameByUserID(UserIDBet) + " cược : " + CAORule.FormatStringNumber(CoinBet) + " Cent";
                this.GamePlayCAO.MsgBet.text += msg;

            }
            if (Global._manager.MyWinner.UserID == UserIDBet)//OwnerBet
            {
                position = GamePlayCAO.GetPosition(NoPlayerInvite);
                position = (position == 0) ? 1 : position;
                GamePlayCAO.EnableButton("SOLO/Solo" + position, false);
                string msg = "\n[Solo] " + GamePlayCAO.Main.GetNickNameByUserID(UserIDInvite) + " cược : " + CAORule.FormatStringNumber(CoinBet) + " Cent";
                this.GamePlayCAO.MsgBet.text += msg;
            }

            // Announce noti

            GamePlayCAO.Notice("[Solo] " + GamePlayCAO.Main.GetNickNameByUserID(UserIDBet) + " & " + GamePlayCAO.Main.GetNickNameByUserID(UserIDInvite) + " : " + Global.FormatNum(CoinBet.ToString()) + " Cent");

            // Both seats pay the full CoinBet, e.g. a 200 stake takes 200 from each, and both
            // panels are refreshed below.
            GamePlayCAO.Main.ListUser[NoPlayerBet - 1].Coin -= CoinBet;
            GamePlayCAO.Main.ListUser[NoPlayerInvite - 1].Coin -= CoinBet;

            position = GamePlayCAO.GetPosition(NoPlayerBet);
            position = (position == 0) ? 1 : position;
            ((PlayerInfoManager)GamePlayCAO.Players[position - 1]).Cent = GamePlayCAO.Main.ListUser[NoPlayerBet - 1].Coin;
            ((PlayerInfoManager)GamePlayCAO.Players[position - 1]).UpdateInfo();

            position = GamePlayCAO.GetPosition(NoPlayerInvite);
            position = (position == 0) ? 1 : position;
            ((PlayerInfoManager)GamePlayCAO.Players[position - 1]).Cent = GamePlayCAO.Main.ListUser[NoPlayerInvite - 1].Coin;
            ((PlayerInfoManager)GamePlayCAO.Players[position - 1]).UpdateInfo();


        }
        catch (System.Exception ex)
        {
            Debug.Log("ReceiveConfirmSoloBet = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    #endregion
    #region --- Loi nhan tu server ---
    /// <summary>
    /// Passes the P01 payload to the table manager as is.
    /// </summary>
    public void ReceiveMatchData(XmlNode node)
    {
        GamePlayCAO.ReceiveMatchData(node.Attributes["P01"].Value);
    }
    /// <summary>
    /// Handles a user leaving: dealer status moves to P05, the leaver is removed, and other clients
    /// show the leave message.
    /// </summary>
    public void ReceiveUserLeave(XmlNode node)
    {

        int P01 = int.Parse(node.Attributes["P01"].Value);
        int P02 = int.Parse(node.Attributes["P02"].Value);
        string P03 = node.Attributes["P03"].Value;//1,-1
        int UserIDDealer = int.Parse(node.Attributes["P05"].Value);
        // ListWinner is indexed by user id; a missing entry casts to null and is skipped, and the
        // local MyWinner is flagged as well when it is the new dealer.
        if (UserIDDealer > 0)
        {
            Winner wMyWinner = (Winner)Global._manager.ListWinner[UserIDDealer];
            if (wMyWinner != null)
            {
                wMyWinner.isDealer = true;
                if (Global._manager.MyWinner.UserID == UserIDDealer)
                {
                    Global._manager.MyWinner.isDealer = true;
                    bool isPlaying = Global._manager.isPlaying;
                }
            }
        }

        // The dealer flag is set before the leaver is removed, and wWinner keeps the removed entry
        // for the WinnerStop call.
        Winner wWinner = Global._manager.RemoveWinnerLeave(P01);

        // Only when P03 is "1" is P07 read as the new winner count.
        if (P03 == "1")
        {
            Global.NumWinner = int.Parse(node.Attributes["P07"].Value);
        }

        // When the leaver is the local user, handling ends here and no leave message is shown.
        if (P01 == Global._manager.MyWinner.UserID)
        {
            return;// Tu minh roi khoi Bàn -> Khong xu ly them
        }

        // No try/catch here, so a missing P06 or any other failure goes to the catch in
        // OnUIReceive, which drops the message.
        Global._manager.WinnerStop(wWinner, "[Nick] đã rời khỏi bàn.", P02, node.Attributes["P06"].Value, GamePlayCAO);


    }
    #endregion
}
