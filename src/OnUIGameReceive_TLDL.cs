/*
 * Drains the shared Global.QueueUI message list once per frame and sends each XML message to a
 * handler for a four-seat card table, picked by its element name with every "G" removed. Play-move
 * messages carry a CMD attribute that is switched on again, for dealing, playing, passing,
 * finishing and auto-win handling. Handlers parse attributes and update the table held by
 * GamePlayManager_TLDL and its Main object, plus the current-player fields on Global._manager.
 * They then refresh card boxes and sometimes send moves back through Global.clientGAMEBAI. Most
 * handlers re-store the message's "mk" value as Main.MatchKey, so later outgoing moves carry the
 * newest key.
 */
using System.Collections;
using System;
using UnityEngine.UI;
using System.Xml;
using Random = UnityEngine.Random;
using UnityEngine;

/// <summary>
/// Routes table messages to handlers, some defined here and some called unqualified from the
/// OnUIGameReceive base. Start fills the base's UI fields (msgBox, MyCL, chatBox and the rest),
/// which the handlers rely on.
/// </summary>
public class OnUIGameReceive_TLDL : OnUIGameReceive {
    /// <summary>
    /// Set once in Start; every handler reads table state through this reference.
    /// </summary>
    private GamePlayManager_TLDL GamePlayTLDL;
    // Use this for initialization
    void Start () {
        // Takes the first GamePlayManager_TLDL in the scene, then finds children by exact name. A
        // missing child makes transform.Find return null, and the chained GetComponent call throws
        // inside Start, which nothing here catches.
        GamePlayTLDL = FindObjectOfType<GamePlayManager_TLDL>();
        msgBox = GamePlayTLDL.transform.Find("MessageBox").GetComponent<MessageBox>();
        MyCL = GamePlayTLDL.transform.Find("TimerCoundown").GetComponent<RadialTimeCount>();
        // Result panel starts hidden; ReceiveStopMatch fills and shows it when a match ends with
        // valid data.
        GamePlayTLDL.transform.Find("MatchResult").GetComponent<MatchResultPhom>().Hide();
        huvang = GamePlayTLDL.transform.Find("HuVang").GetComponent<HuVangManager>();
        chatBox = GamePlayTLDL.transform.Find("Chat").GetComponent<ChatManager>();
        settingDealer = GamePlayTLDL.transform.Find("SettingDealer").GetComponent<SettingDealerManager>();
        ruong = GamePlayTLDL.transform.Find("Ruong").GetComponent<RuongManager>();
        GoldGem = GamePlayTLDL.transform.Find("GoldGem").GetComponent<GoldGemManager>();
    }
	
	// Update is called once per frame
	void Update () {
        // Polling from Update means queued messages are handled on Unity's main thread, at most
        // one batch per frame.
        OnUIReceive();
    }
    public void OnUIReceive()
    {

        try
        {
            // Treats the list as a FIFO: the head at index 0 is handled and then removed, and the
            // loop runs until the list is empty or a handler throws.
            while (Global.QueueUI.Count > 0)
            {
                // A head that is not an XmlNode throws InvalidCastException here, which the catch
                // below handles by dropping that head.
                XmlNode xml = (XmlNode)Global.QueueUI[0];
                string cmd = xml.Name;
                // Stripping every "G" lets "G013" and "013" reach the same case. Names such as
                // "I001" and "10309" match only if they contain no G to strip.
                switch (cmd.Replace("G",""))
                {
                    case "011":
                        ReceiveFailSelectPos(xml);
                        break;
                    case "010":
                        ReceiveSelectPos(xml, GamePlayTLDL);
                        break;
                    case "017":
                        msgBox.Show("Không thể bắt đầu chơi !");
                        break;
                    case "025":
                        ReceiveStandUp(xml, GamePlayTLDL);
                        break;
                    case "003":
                        ReceiveJoinBoard(xml, GamePlayTLDL);
                        break;
                    case "129":
                        GoldChestInfoBonus(xml);
                        break;
                    case "049":
                        ReceiveChangeOwner(xml, GamePlayTLDL);
                        break;
                    case "032":
                        ReceiveListWinnerFreeInvite(xml, GamePlayTLDL);
                        break;
                    case "009":
                        ReceiveCHAT(xml, GamePlayTLDL);
                        break;
                    case "043":
                        ReceiveLockBoard(xml, GamePlayTLDL);
                        break;
                    case "046":
                        ReceiveKickOut(xml, GamePlayTLDL);
                        break;
                    case "034":
                        ReceiveDataRuong(xml);
                        break;
                    case "I001":
                        ReceiveChangeWinGold(xml);
                        break;
                    case "021":
                        ReceivePlaySmile(xml, GamePlayTLDL);
                        break;

                    case "016":
                        ReceiveStartMatch(xml, GamePlayTLDL);
                        break;
                    case "100":
                        ReceiveTichGem(xml, GamePlayTLDL);
                        break;
                    case "013":
                        ReceivePlayMove(xml);
                        break;
                    case "026":
                        ReceiveTimeOver(xml);
                        break;
                    case "014":
                        ReceiveMatchData(xml);
                        break;
                    case "005":
                        ReceiveUserLeave(xml);
                        break;
                    case "018":
                        ReceiveStopMatch(xml);
                        break;
                    case "027":
                        ReceiveNextUser(xml);
                        break;

                        //top thắng tuần
                    case "10309":
                        TOPThangTrangTuan(xml);
                        break;
                }
                // Removal happens only after the handler returns, so names with no matching case
                // are dropped silently. The count check avoids RemoveAt on an empty list.
                if(Global.QueueUI.Count>0)
                Global.QueueUI.RemoveAt(0);
            }
        }
        catch (Exception ex)
        {
            // The catch sits outside the while loop: a throwing handler drops only its own message
            // and ends the batch, and the rest wait for the next frame.
            if (Global.QueueUI.Count > 0)
                Global.QueueUI.RemoveAt(0);
            Debug.Log("OnUIGameReceive_TLDL OnUIReceive:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    public  void ReceiveTimeOver(XmlNode node)
    {

    }
    void ReceivePlayMove(XmlNode node)
    {
        // When isRecData is set, the "P" attribute becomes the current seat before the sub-command
        // runs. currentPlayerID is then derived from that seat by getUserID.
        if (GamePlayTLDL.isRecData)
        {
            // Chained assignment gives Main.CurrentUser and Global._manager.currentPlayer the same
            // parsed seat number.
            GamePlayTLDL.Main.CurrentUser = Global._manager.currentPlayer = int.Parse(((XmlNode)node.Attributes["P"]).Value);//Lượt hiện tại (userId)
            Global._manager.currentPlayerID = GamePlayTLDL.Main.getUserID(Global._manager.currentPlayer);
        }
       

        // CMD picks the sub-handler; an unknown value matches no case and the message is consumed
        // with no effect.
        string c1 = ((XmlNode)node.Attributes["CMD"]).Value;
        switch (c1)
        {
            case "p01":
                ReceiveDownCard(node);
                break; // Tha bài đánh
            case "p02":
                ReceivePassPlay(node);
                break; // Bỏ lượt đánh
            case "p03":
                ReceiveRandomize(node);
                break; // Xáo bài
            case "p04":
                ReceiveUserLeaveInGame(node);
                break; // thằng chơi bỏ cuộc
            case "p05":
                ReceiveAutoWin(node);
                break; // tới trắng
            case "p06":
                ReceiveUserFinish(node);
                break; // Thằng chơi đánh hết bài
            case "p07":
                ReceiveEndRound(node);
                break; //hoi tro lai khi p2 het bai
            case "p08":
                ReceiveUserFinish3Bich(node);
                break;//3 bich
            case "p09":
                ReceiveUserFinishDen3Bich(node);
                break;//den 3 bich
            case "p11":
                ReceiveGetCardBegin(node);
                break; // Chia bài
        }
    }
    /// <summary>
    /// Builds "p03|ids|seats|coins|first|bet" from the seats whose user has a positive UserID. The
    /// three comma lists stay aligned by seat order.
    /// </summary>
    public  void SendRandomize()
    {
        try
        {
            //Bắt đầu ván chơi khi có đủ thông tin
            string PlayerID = ""; string PlayerNo = ""; string UserCoin = "";
            // Seats are numbered 1 to 4 and looked up through Main.GetUserByNoPlayer.
            for (int i = 1; i <= 4; i++)
            {
                TLDLUser user = GamePlayTLDL.Main.GetUserByNoPlayer(i);

                if (user.UserID > 0)
                {
                    // Example: users 101 on seat 1 and 205 on seat 3 give "101,205," here and
                    // "1,3," for PlayerNo before trimming.
                    PlayerID = PlayerID + user.UserID + ",";
                    PlayerNo = PlayerNo + user.PlayerNo + ",";
                    UserCoin = UserCoin + user.Coin + ",";
                }
            }
            // Drops the trailing comma. With no occupied seat the string is empty, Substring(0,
            // -1) throws, and the empty catch swallows it, so nothing is sent.
            PlayerID = PlayerID.Substring(0, PlayerID.Length - 1);
            PlayerNo = PlayerNo.Substring(0, PlayerNo.Length - 1);
            UserCoin = UserCoin.Substring(0, UserCoin.Length - 1);
            int FirstPlayer = 0;
            // With no current player ID recorded (0), the local user's own ID is sent as the first
            // player.
            if (Global._manager.currentPlayerID == 0)
                FirstPlayer = Global._manager.MyWinner.UserID;
            else
                FirstPlayer = Global._manager.currentPlayerID;
            // Example: ids "101,205", seats "1,3", coins "500,800", first 101 and bet 10 give
            // "p03|101,205|1,3|500,800|101|10".
            string c = "p03|" + PlayerID + "|" + PlayerNo + "|" + UserCoin + "|" + FirstPlayer + "|" + Global._manager.betCoin;
            Global.clientGAMEBAI.SendPlayMove(c);

        }
        catch
        { }
    }
    /// <summary>
    /// Reply to p03: keeps the match key, and only the dealer's client continues with
    /// SENDGetCardBegin, giving the sequence p03, then p11, then deal.
    /// </summary>
    public  void ReceiveRandomize(XmlNode node)
    {
        try
        {
            string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
            GamePlayTLDL.Main.MatchKey = MatchKey;
            // Non-dealer clients only record the key and wait for the p11 deal message.
            if (Global._manager.MyWinner.isDealer)
            {
                SENDGetCardBegin();
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ReceiveRandomize = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
        
    }

    /// <summary>
    /// Same payload as SendRandomize with Main.MatchKey added as a seventh field. The key must
    /// already be stored by ReceiveRandomize for the request to carry it.
    /// </summary>
    public  void SENDGetCardBegin()
    {
        try
        {
            //Bắt đầu ván chơi khi có đủ thông tin
            string PlayerID = ""; string PlayerNo = ""; string UserCoin = "";
            for (int i = 1; i <= 4; i++)
            {
                TLDLUser user = GamePlayTLDL.Main.GetUserByNoPlayer(i);

                if (user.UserID > 0)
                {
                    PlayerID = PlayerID + user.UserID + ",";
                    PlayerNo = PlayerNo + user.PlayerNo + ",";
                    UserCoin = UserCoin + user.Coin + ",";
                }
            }
            // As in SendRandomize, an empty seat list makes Substring throw and the empty catch
            // suppresses the send.
            PlayerID = PlayerID.Substring(0, PlayerID.Length - 1);
            PlayerNo = PlayerNo.Substring(0, PlayerNo.Length - 1);
            UserCoin = UserCoin.Substring(0, UserCoin.Length - 1);
            int FirstPlayer = 0;
            if (Global._manager.currentPlayerID == 0)
                    FirstPlayer=Global._manager.MyWinner.UserID;
                else
                    FirstPlayer = Global._manager.currentPlayerID;
            // Example: "p11|101,205|1,3|500,800|101|10|" followed by the stored match key.
            string c = "p11|" + PlayerID + "|" + PlayerNo + "|" + UserCoin + "|" + FirstPlayer + "|" + Global._manager.betCoin+"|"+ GamePlayTLDL.Main.MatchKey;
            Global.clientGAMEBAI.SendPlayMove(c);

        }
        catch
        { }
    }

    /// <summary>
    /// Deals hands. The card attribute name is built from "code", so code "7" reads attribute
    /// "card7card". Its value holds ";"-separated entries of the form "seat:card,card,...".
    /// </summary>
    public  void ReceiveGetCardBegin(XmlNode node)
    {
        try
        {
            string Code = ((XmlNode)node.Attributes["code"]).Value;
            // Example: "1:a,b;3:c,d" gives two entries; the seat before ":" picks the user, and
            // the list after it becomes that user's CardList.
            ArrayList CardData = new ArrayList(((XmlNode)node.Attributes["card" + Code + "card"]).Value.Split(';'));
            int FirstPlayer = int.Parse(((XmlNode)node.Attributes["fP"]).Value);
            // A value of -1 means no fixed opening card; any value 0 or above is stored as
            // CardFirstPlay below.
            int CardFirst = int.Parse(((XmlNode)node.Attributes["CF"]).Value); // Con bai fix bat dau vong moi, -1 là ko có
            string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
            GamePlayTLDL.Main.MatchKey = MatchKey;
            // UserBefore and UserAfter start equal; ReceiveDownCard compares them before showing
            // bomb markers on the previous player's area.
            GamePlayTLDL.Main.UserBefore = FirstPlayer;
            GamePlayTLDL.Main.UserAfter = FirstPlayer;
            if (Global.isSoundable)
            {
                GamePlayTLDL.transform.Find("ChiabaiSound").GetComponent<AudioSource>().Play();
            }

            // TotalPlayer equals the number of dealt entries, not the number of occupied seats.
            GamePlayTLDL.TotalPlayer = CardData.Count;
            for (int i = 0; i < CardData.Count; i++)
            {
                ArrayList Player = new ArrayList(CardData[i].ToString().Split(':'));
                TLDLUser user = GamePlayTLDL.Main.GetUserByNoPlayer(int.Parse(Player[0].ToString()));
                user.CardList = new ArrayList(Player[1].ToString().Split(','));
                // Hands are kept sorted with TLDLRule._DESC before display and later rule checks.
                user.CardList.Sort(TLDLRule._DESC);
                int position = GamePlayTLDL.GetPosition(user.PlayerNo);
                // GetPosition gives a 1-based screen slot, while BoxCards is 0-based, hence
                // position - 1.
                BoxCardTLDL boxCards = GamePlayTLDL.BoxCards[position-1];
                // Only slot 1 with a positive MPlayerNo shows real cards. Every other slot gets
                // the fixed three-item list "1,2,3" instead of its hand.
                if (position == 1 && GamePlayTLDL.MPlayerNo>0)
                {
                    boxCards.AddCards(user.CardList, user.PlayerNo,false,false);                   
                }
                else
                {
                    string cardBack = "1,2,3";
                    boxCards.AddCards(new ArrayList(cardBack.Split(',')), user.PlayerNo, false, false);
                }

                // Stops any coroutine still running on this box before the OpenAll or ShowAll
                // display call starts.
                boxCards.StopAllCoroutines();
                // OpenAll is used only when the local player owns the dealt seat; every other seat
                // uses ShowAll.
                if (Global._manager.MyWinner.isPlayer && Global._manager.MyWinner.noPlayer == int.Parse(Player[0].ToString()) && GamePlayTLDL.MPlayerNo>0)
                {
                    boxCards.OpenAll();
                }
                else
                {                    
                    boxCards.ShowAll();
                }

            }
            CardData.Clear();
            // Turn state is set only after all hands are in place, so ProcessAfterDealCard sees
            // the first player.
            Global._manager.currentPlayer = FirstPlayer;
            Global._manager.currentPlayerID = GamePlayTLDL.Main.getUserID(Global._manager.currentPlayer);
            GamePlayTLDL.Main.CurrentUser = FirstPlayer;
            // IsFirstPlay is always written, so a value left from a previous deal cannot carry
            // over.
            if (CardFirst >= 0)
            {
                GamePlayTLDL.Main.IsFirstPlay = true;
                GamePlayTLDL.Main.CardFirstPlay = CardFirst;
            }
            else
                GamePlayTLDL.Main.IsFirstPlay = false;
            // Runs last, after hands, turn fields and first-play rule are all set.
            GamePlayTLDL.ProcessAfterDealCard();
        }
        catch (Exception ex)
        {
            Debug.Log("ReceiveRandomize = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
        
    }
    /// <summary>
    /// Sends "p01|cards|seat|IsBom|mustPass|mk|IsTimeOut". mustPass is forced to 0 when the play
    /// empties the hand (RemainCard 0); otherwise TLDLRule.CheckMustPass decides it.
    /// </summary>
    public  void SendDownCard(int player, ArrayList Cards, int RemainCard, int IsTimeOut)
    {
        try
        {
            int mustPass = 0;

            if (RemainCard == 0)
                mustPass = 0;
            else
                mustPass = TLDLRule.CheckMustPass(Cards);

            int IsBom = 0;
            // Rule types 2, 4, 7 and 10 mark the play as a bomb (IsBom 1); all other types send 0.
            switch (TLDLRule.GetType(Cards))
            {
                case 2:
                case 4:
                case 7:
                case 10:
                    IsBom = 1;
                    break;
            }

            string c = "p01|" + Global.ArrToString(Cards,",") + "|" + player + "|" + IsBom + "|" + mustPass + "|" + GamePlayTLDL.Main.MatchKey + "|" + IsTimeOut;
            Global.clientGAMEBAI.SendPlayMove(c);
            // The local countdown stops only after the send succeeds; an exception above skips
            // this line and is only logged.
            MyCL.StopTime();
        }
        catch (Exception ex)
        {            
            Debug.Log("TLDL SendDownCard:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Applies a play by seat CurP and hands the turn to nextP. The steps are ordered: the old
    /// table cards go to the throw box, the new play is applied, bombs are marked, hands are
    /// redrawn, then the turn and the finish-or-continue path.
    /// </summary>
    public void ReceiveDownCard(XmlNode node)
    {
        try
        {

            MyCL.StopTime();
            int CurPlay = int.Parse(((XmlNode)node.Attributes["CurP"]).Value);// thằng vừa đánh
            int nextPlay = int.Parse(((XmlNode)node.Attributes["nextP"]).Value);// Thằng tiếp theo
            ArrayList Cards = new ArrayList(((XmlNode)node.Attributes["Cards"]).Value.Split(','));// Bài đánh
            int MustPass = int.Parse(((XmlNode)node.Attributes["MP"]).Value);
            string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
            GamePlayTLDL.Main.MatchKey = MatchKey;
            if (Global.isSoundable)
            {
                GamePlayTLDL.transform.Find("fightSound").GetComponent<AudioSource>().Play();
            }
            GamePlayTLDL.isPlay = false;
            int Type = TLDLRule.GetType(Cards);
            // With MP 1 the played cards are copied with Clone, a shallow copy, so later changes
            // to Cards don't reach arrCardMustPass. Otherwise the list is emptied.
            if (MustPass == 1)
                GamePlayTLDL.arrCardMustPass = (ArrayList)Cards.Clone();
            else
                GamePlayTLDL.arrCardMustPass.Clear();

            String PlayCard = "";
            GamePlayTLDL.PlayingNoticeBeginDown();
            // Called before Main.PlayCards, so it receives whatever Main.CurrentCards held before
            // this play is applied.
            GamePlayTLDL.BoxThrowCard.AddCards(GamePlayTLDL.Main.CurrentCards);
            GamePlayTLDL.RemoveCardDown();
            // PlayCard stays "" unless Main.PlayCards returns text; a non-empty result selects the
            // finish path at the end of this method.
            if (GamePlayTLDL.MPlayerNo >= 0)
            {
                PlayCard = GamePlayTLDL.Main.PlayCards(CurPlay, Cards);
            }
            int currenPlayPosition;
            // Types 10, 8 and 7 count as beating the previous play only when UserBefore and
            // UserAfter differ. Right after a deal or a new round they are equal, so no marker
            // appears.
            if (Type == 10 ||
                Type == 8 || Type == 7)
            {
                if (GamePlayTLDL.Main.UserBefore != GamePlayTLDL.Main.UserAfter)
                {
                    //xuất hiện cho thằng ăn ngon                    
                    int position = GamePlayTLDL.GetPosition(GamePlayTLDL.Main.UserBefore); //xác định vị trí cho thằng chuẩn bị bị ăn
                    // The bomb marker goes on the played-cards area of UserBefore, the seat whose
                    // cards were beaten.
                    GamePlayTLDL.BoxCardDown[position - 1].AddBoom();
                    // Only the dealer's client reports bonuses. Type 7 sends 10302, type 10 with 6
                    // cards sends 10301, type 10 with 8 cards sends 10303, and type 8 sends
                    // nothing. Each message is followed by the player's UserID.
                    switch (Type)
                    {
                        case 7:
                            if (Global._manager.MyWinner.isDealer)
                            {
                                string MCMS = "10302;" + GamePlayTLDL.Main.ListUser[CurPlay - 1].UserID;
                                Global.clientGAMEBAI.ClientSend(MCMS, false);
                            }
                            break;
                        case 8:
                           
                            break;
                        case 10:
                            if (Cards.Count == 6)
                            {
                                if (Global._manager.MyWinner.isDealer)
                                {
                                    string MCMS = "10301;" + GamePlayTLDL.Main.ListUser[CurPlay - 1].UserID;
                                    Global.clientGAMEBAI.ClientSend(MCMS, false);
                                }
                            }
                            else if (Cards.Count == 8)
                            {
                                if (Global._manager.MyWinner.isDealer)
                                {
                                    string MCMS = "10303;" + GamePlayTLDL.Main.ListUser[CurPlay - 1].UserID;
                                    Global.clientGAMEBAI.ClientSend(MCMS, false);
                                }
                            }
                            break;
                    }
                }
            }
            // The local player's box removes exactly the played cards; other seats are redrawn
            // below instead.
            if (GamePlayTLDL.MPlayerNo == CurPlay)
            {
                GamePlayTLDL.BoxCards[0].DeleteCards(Cards);
            }
            int Num = GamePlayTLDL.GetPosition(GamePlayTLDL.Main.ListUser[CurPlay - 1].PlayerNo);
            // An empty hand clears the box entirely. Another seat with cards left is reset to the
            // same three fixed entries used when dealing.
            if (GamePlayTLDL.Main.ListUser[CurPlay - 1].CardList.Count < 1)
            {
                GamePlayTLDL.BoxCards[Num -1].DeleteAllCards();
            }
            else if (GamePlayTLDL.MPlayerNo != CurPlay)
            {
                GamePlayTLDL.BoxCards[Num - 1].DeleteAllCards();
                GamePlayTLDL.BoxCards[Num - 1].AddCard(1, CurPlay, false, true);
                GamePlayTLDL.BoxCards[Num - 1].AddCard(2, CurPlay, false, true);
                GamePlayTLDL.BoxCards[Num - 1].AddCard(3, CurPlay, false, true);
            }
            // Here GetPosition takes the seat number CurPlay directly; above it took that user's
            // PlayerNo.
            currenPlayPosition = GamePlayTLDL.GetPosition(CurPlay);
            GamePlayTLDL.BoxCardDown[currenPlayPosition - 1].AddCards(Cards, CurPlay, true,true);
            // Turn passes to nextP in both Global._manager and Main, and the round is no longer in
            // its opening state.
            Global._manager.currentPlayer = nextPlay;
            Global._manager.currentPlayerID = GamePlayTLDL.Main.getUserID(Global._manager.currentPlayer);
            GamePlayTLDL.Main.CurrentUser = nextPlay;
            GamePlayTLDL.isStartRound = false;
            Global._manager.totalPlayMove++;
            // A finishing play is sent back only by the client whose own user sits at MPlayerNo,
            // so one message goes out. Every client updates its GUI, and no timer is started.
            if (PlayCard != "")
            {                
                if (Global._manager.MyWinner.isPlayer && GamePlayTLDL.Main.ListUser[GamePlayTLDL.MPlayerNo-1].UserID>0 && GamePlayTLDL.Main.ListUser[GamePlayTLDL.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
                {
                    Global.clientGAMEBAI.SendPlayMove(PlayCard);
                }
                GamePlayTLDL.UpdateGUIWhenPlayerFinish(PlayCard);
            }
            else
            {
                // Normal continuation: restart the countdown for the new current seat, then
                // refresh round-end checks, notices and the play buttons.
                GamePlayTLDL.StartTimeOut(GamePlayTLDL.Main.CurrentUser);
                GamePlayTLDL.CheckEndRound();
                GamePlayTLDL.CheckPlayingNotice();
                GamePlayTLDL.DisplayPB();
                // Auto-pass happens when K is "True" and the next seat is the local one,
                // available, not in the round, and holding no hand that Has4DOITHONG accepts.
                if (((XmlNode)node.Attributes["K"]).Value == "True" && GamePlayTLDL.MPlayerNo == nextPlay && GamePlayTLDL.Main.ListUser[nextPlay - 1].IsAvailable == true
                    && GamePlayTLDL.Main.ListUser[nextPlay - 1].IsInRound == false && !TLDLRule.Has4DOITHONG(GamePlayTLDL.Main.ListUser[nextPlay - 1].CardList)) 
                    SendPassPlay();
                // numout exactly 2 stops the seat that just played; ReceivePassPlay uses 2 or more
                // for the same call.
                if (int.Parse(((XmlNode)node.Attributes["numout"]).Value) == 2) 
                    GamePlayTLDL.PlayerStop(CurPlay);
            }
        }
        catch (Exception ex)
        {          
            Debug.Log("TLDL ReceiveDownCard:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Sends "p02|seat|IsBom|mk|0". IsBom is worked out from the cards currently on the table
    /// (Main.CurrentCards), not from the passing player's hand, and the last field is always "0".
    /// </summary>
    public  void SendPassPlay()
    {
        try
        {
            int IsBom = 0;
            switch (TLDLRule.GetType(GamePlayTLDL.Main.CurrentCards))
            {
                case 2:
                case 4:
                case 7:
                case 10:
                    IsBom = 1;
                    break;
            }


            string c = "p02|" + GamePlayTLDL.MPlayerNo + "|" + IsBom+"|"+GamePlayTLDL.Main.MatchKey+"|"+"0";
            Global.clientGAMEBAI.SendPlayMove(c);
            // Clears any card selection in the local player's box after the pass is sent.
            GamePlayTLDL.BoxCards[0].UnSelectAll();
        }
        catch (Exception ex)
        {
            Debug.Log("TLDL SendPassPlay:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Records a pass by CurP. If the current player already equals nextP, the turn goes to
    /// Main.UserAfter instead, yet the countdown still starts for nextP.
    /// </summary>
    public  void ReceivePassPlay(XmlNode node)
    {
        try
        {
            int CurPlay = int.Parse(((XmlNode)node.Attributes["CurP"]).Value);
            int nextPlay = int.Parse(((XmlNode)node.Attributes["nextP"]).Value);

            string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
            GamePlayTLDL.Main.MatchKey = MatchKey;
            if (Global.isSoundable)
            {
                GamePlayTLDL.transform.Find("passSound").GetComponent<AudioSource>().Play();
            }
            GamePlayTLDL.isPlay = false;
            // Main.UserPass runs before the turn fields change and before CheckEndRound(1) reads
            // them.
            GamePlayTLDL.Main.UserPass(CurPlay);
            if (Global._manager.currentPlayer != nextPlay)
            {
                Global._manager.currentPlayer = nextPlay;
                Global._manager.currentPlayerID = GamePlayTLDL.Main.getUserID(Global._manager.currentPlayer);
                GamePlayTLDL.Main.CurrentUser = nextPlay;
            }
            else
            {
                Global._manager.currentPlayer = GamePlayTLDL.Main.UserAfter;
                Global._manager.currentPlayerID = GamePlayTLDL.Main.getUserID(Global._manager.currentPlayer);
                GamePlayTLDL.Main.CurrentUser = GamePlayTLDL.Main.UserAfter;
            }

            GamePlayTLDL.StartTimeOut(nextPlay);
            GamePlayTLDL.ShowPlayingNotice(CurPlay, "PN_Pass");
            GamePlayTLDL.CheckEndRound(1);
            GamePlayTLDL.CheckPlayingNotice();
            GamePlayTLDL.DisplayPB();
            // Same auto-pass conditions as in ReceiveDownCard: K is "True", the next seat is
            // local, available, out of the round, and has no Has4DOITHONG hand.
            if (((XmlNode)node.Attributes["K"]).Value == "True" && GamePlayTLDL.MPlayerNo == nextPlay && 
                GamePlayTLDL.Main.ListUser[nextPlay - 1].IsAvailable == true &&
                GamePlayTLDL.Main.ListUser[nextPlay-1].IsInRound==false && !TLDLRule.Has4DOITHONG(GamePlayTLDL.Main.ListUser[nextPlay - 1].CardList))
                SendPassPlay();
            // Two or more outs stop the seat that just passed.
            if (int.Parse(((XmlNode)node.Attributes["numout"]).Value) >= 2) 
                GamePlayTLDL.PlayerStop(CurPlay);
        }
        catch (Exception ex)
        {
            Debug.Log("ReceivePassPlay = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
        
    }
    /// <summary>
    /// Shows an instant win. The cards go to the winner's played area, the hand box is emptied, and
    /// Play and Pass are disabled. KA then picks the config text and, for most codes, a dealer-only
    /// report.
    /// </summary>
    public  void ReceiveAutoWin(XmlNode node)
    {
        try
        {
            int user = int.Parse(((XmlNode)node.Attributes["P"]).Value);
            int KA = int.Parse(((XmlNode)node.Attributes["KA"]).Value);
            ArrayList Cards = new ArrayList(((XmlNode)node.Attributes["Cards"]).Value.Split(','));
            string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
            GamePlayTLDL.Main.MatchKey = MatchKey;
            // "P" is used both as the screen position input and, through ListUser[user - 1], as a
            // 1-based seat index.
            int position = GamePlayTLDL.GetPosition(user);
            GamePlayTLDL.BoxCardDown[position - 1].AddCards(Cards, user, true, true);
            // For the local seat only the box is cleared; for other seats the stored CardList is
            // emptied as well.
            if (user == GamePlayTLDL.MPlayerNo)
            {
                GamePlayTLDL.BoxCards[0].DeleteAllCards();
            }
            else
            {
                GamePlayTLDL.Main.ListUser[user - 1].CardList.Clear();
                GamePlayTLDL.BoxCards[position-1].DeleteAllCards();
            }
            GamePlayTLDL.EnableButton("Play_btn", false);
            GamePlayTLDL.EnableButton("Pass_btn", false);
            GamePlayTLDL.strAutoWin = "";
            string MS = "";
            // Example: KA 3 loads "WinWhite_6DOI", and the dealer sends "10304;" plus the winner's
            // UserID. KA 1 and 5 share 10305, 2 and 7 share 10307, 4 and 9 share 10308, and 6, 10
            // and 11 send nothing.
            switch (KA)
            {
                case 1:// tứ quý 2
                    GamePlayTLDL.strAutoWin = Global.GameConfig.GetValueConfig("WinWhite_TUQUI2");
                    if (Global._manager.MyWinner.isDealer)
                    {
                        MS = "10305;" + GamePlayTLDL.Main.ListUser[user - 1].UserID;
                        Global.clientGAMEBAI.ClientSend(MS, false);
                    }
                    break;
                case 2: // sanh rong
                    GamePlayTLDL.strAutoWin =Global.GameConfig.GetValueConfig("WinWhite_SANHRONG");
                    if (Global._manager.MyWinner.isDealer)
                    {
                        MS = "10307;" + GamePlayTLDL.Main.ListUser[user - 1].UserID; ;
                        Global.clientGAMEBAI.ClientSend(MS, false);
                    }
                    break;
                case 3: // 6 doi
                    GamePlayTLDL.strAutoWin =Global.GameConfig.GetValueConfig("WinWhite_6DOI");
                    if (Global._manager.MyWinner.isDealer)
                    {
                        MS = "10304;" + GamePlayTLDL.Main.ListUser[user - 1].UserID; ;
                        Global.clientGAMEBAI.ClientSend(MS, false);
                    }
                    break;
                case 4: // 5 doi thong
                    GamePlayTLDL.strAutoWin =Global.GameConfig.GetValueConfig("WinWhite_5DOITHONG");
                    if (Global._manager.MyWinner.isDealer)
                    {
                        MS = "10308;" + GamePlayTLDL.Main.ListUser[user - 1].UserID;
                        Global.clientGAMEBAI.ClientSend(MS, false);
                    }
                    break;
                case 5: // 1 van bai: tứ 2
                    GamePlayTLDL.strAutoWin =Global.GameConfig.GetValueConfig("WinWhite_TUQUI2");
                    if (Global._manager.MyWinner.isDealer)
                    {
                        MS = "10305;" + GamePlayTLDL.Main.ListUser[user - 1].UserID;
                        Global.clientGAMEBAI.ClientSend(MS, false);
                    }
                    break;
                case 6: // 1 van bai: tứ 3
                    GamePlayTLDL.strAutoWin =Global.GameConfig.GetValueConfig("WinWhite_TUQUI3");
                    break;
                case 7: // 1 van bai: sanh rong
                    GamePlayTLDL.strAutoWin =Global.GameConfig.GetValueConfig("WinWhite_SANHRONG");
                    if (Global._manager.MyWinner.isDealer)
                    {
                        MS = "10307;" + GamePlayTLDL.Main.ListUser[user - 1].UserID; ;
                        Global.clientGAMEBAI.ClientSend(MS, false);
                    }
                    break;
                case 8: // 1 van bai: 6 doi
                    GamePlayTLDL.strAutoWin =Global.GameConfig.GetValueConfig("WinWhite_6DOI");
                    if (Global._manager.MyWinner.isDealer)
                    {
                        MS = "10304;" + GamePlayTLDL.Main.ListUser[user - 1].UserID; ;
                        Global.clientGAMEBAI.ClientSend(MS, false);
                    }
                    break;
                case 9: // 1 van bai: 5 doi thong
                    GamePlayTLDL.strAutoWin =Global.GameConfig.GetValueConfig("WinWhite_5DOITHONG");
                    if (Global._manager.MyWinner.isDealer)
                    {
                        MS = "10308;" + GamePlayTLDL.Main.ListUser[user - 1].UserID; ;
                        Global.clientGAMEBAI.ClientSend(MS, false);
                    }
                    break;
                case 10: // 1 van bai: 4 doi thong
                    GamePlayTLDL.strAutoWin =Global.GameConfig.GetValueConfig("WinWhite_4DOITHONG");
                    break;
                case 11: // 1 van bai: 3 doi thong
                    GamePlayTLDL.strAutoWin =Global.GameConfig.GetValueConfig("WinWhite_3DOITHONG");
                    break;
            }
            // A KA outside 1 to 11 leaves strAutoWin empty, so the replace does nothing and Notice
            // gets an empty string.
            GamePlayTLDL.strAutoWin = GamePlayTLDL.strAutoWin.Replace("[Nick]", GamePlayTLDL.Main.GetNickNameByUserID(GamePlayTLDL.Main.ListUser[user - 1].UserID));
            GamePlayTLDL.Notice(GamePlayTLDL.strAutoWin);
        }
        catch (Exception ex)
        {
            Debug.Log("ReceiveAutoWin = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Starts a new round with nextP leading. UserBefore and UserAfter are both reset to it, so the
    /// next bomb-type play shows no marker. Exceptions here reach OnUIReceive's catch, since there
    /// is no local one.
    /// </summary>
    public  void ReceiveEndRound(XmlNode node)
    {
        int CurPlay = int.Parse(((XmlNode)node.Attributes["nextP"]).Value);
        string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
        GamePlayTLDL.Main.MatchKey = MatchKey;
        Global._manager.currentPlayer = CurPlay;
        Global._manager.currentPlayerID = GamePlayTLDL.Main.getUserID(Global._manager.currentPlayer);
        GamePlayTLDL.Main.CurrentUser = CurPlay;
        GamePlayTLDL.Main.UserBefore = CurPlay;
        GamePlayTLDL.Main.UserAfter = CurPlay;
        GamePlayTLDL.StartTimeOut(CurPlay);
        GamePlayTLDL.DisplayPB();
        GamePlayTLDL.CheckPlayingNotice();
    }
    /// <summary>
    /// Main.ProcessLastPlayer(nextP) returns a move string. Non-empty means the match ends: only
    /// the client whose user sits at MPlayerNo sends it, and every client stops the timer.
    /// </summary>
    public  void ReceiveUserFinish(XmlNode node)
    {
        
        try
        {
            int nextPlay = int.Parse(((XmlNode)node.Attributes["nextP"]).Value);
            string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
            GamePlayTLDL.Main.MatchKey = MatchKey;
            string EndGame = GamePlayTLDL.Main.ProcessLastPlayer(nextPlay);

            if (EndGame != "")
            {
                if (Global._manager.MyWinner.isPlayer && GamePlayTLDL.Main.ListUser[GamePlayTLDL.MPlayerNo - 1].UserID > 0 && GamePlayTLDL.Main.ListUser[GamePlayTLDL.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
                {
                    Global.clientGAMEBAI.SendPlayMove(EndGame);
                }
               
                MyCL.StopTime();
            }
            else
            {
                // Otherwise nextP becomes both the new UserAfter and the current player, and the
                // countdown restarts for that seat.
                GamePlayTLDL.Main.UserAfter = nextPlay;
                Global._manager.currentPlayer = GamePlayTLDL.Main.UserAfter;
                Global._manager.currentPlayerID = GamePlayTLDL.Main.getUserID(Global._manager.currentPlayer);
                GamePlayTLDL.Main.CurrentUser = nextPlay;
             
                Global._manager.totalPlayMove++;
                GamePlayTLDL.StartTimeOut(GamePlayTLDL.Main.CurrentUser);
                GamePlayTLDL.DisplayPB();
            }

        }
        catch (Exception ex)
        {
            Debug.Log("ReceiveUserFinish = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// "P" is a comma list; only its first seat gets finish marker 5.
    /// </summary>
    public  void ReceiveUserFinish3Bich(XmlNode node)
    {
        string[] user = ((XmlNode)node.Attributes["P"]).Value.Split(',');
        string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
        GamePlayTLDL.Main.MatchKey = MatchKey;
        int position =GamePlayTLDL.GetPosition(int.Parse(user[0]));
        GamePlayTLDL.ShowFinish[position - 1].ShowFinish(5);
    }
    /// <summary>
    /// Uses the first two seats of "P": the first gets marker 5 and the second marker 6, so the
    /// list must hold at least two entries.
    /// </summary>
    public  void ReceiveUserFinishDen3Bich(XmlNode node)
    {
        string[] user = ((XmlNode)node.Attributes["P"]).Value.Split(',');
        string MatchKey = ((XmlNode)node.Attributes["mk"]).Value;
        GamePlayTLDL.Main.MatchKey = MatchKey;
        int position = GamePlayTLDL.GetPosition(int.Parse(user[0]));
        GamePlayTLDL.ShowFinish[position - 1].ShowFinish(5);// den 3bi cua nguoi dau
        position = GamePlayTLDL.GetPosition(int.Parse(user[1]));
        GamePlayTLDL.ShowFinish[position - 1].ShowFinish(6); // den 3bi cua nguoi sau
    }
    /// <summary>
    /// Handles a player leaving mid-match. "nextP" holds a UserID, not a seat, so the loop maps it
    /// to that user's PlayerNo; if no seat matches, tmp stays 0.
    /// </summary>
    public  void ReceiveUserLeaveInGame(XmlNode node)
    {
        try
        {
            int nextPlay = int.Parse(((XmlNode)node.Attributes["nextP"]).Value);
            int tmp = 0;
            for (int i = 1; i <= 4; i++)
            {
                if (GamePlayTLDL.Main.ListUser[i - 1].UserID == nextPlay)
                {
                    tmp = GamePlayTLDL.Main.ListUser[i - 1].PlayerNo;
                    break;
                }
            }
            // The turn is reassigned when it changes, or when the local seat is the one named, so
            // the local player's buttons and timer are refreshed.
            if (Global._manager.currentPlayer != tmp || GamePlayTLDL.MPlayerNo == tmp)
            {
                Global._manager.currentPlayer = tmp;
                Global._manager.currentPlayerID = GamePlayTLDL.Main.getUserID(Global._manager.currentPlayer);
                GamePlayTLDL.Main.CurrentUser = tmp;
                MyCL.StopTime();


                if (GamePlayTLDL.MPlayerNo == Global._manager.currentPlayer)
                {
                    GamePlayTLDL.EnableButton("Play_btn", true);
                    GamePlayTLDL.EnableButton("Pass_btn", true);
                }
                GamePlayTLDL.StartTimeOut(tmp);
            }
            // A non-empty result from ProcessLastPlayer2 ends the match: only the local seat's
            // owner sends it, then returns early and skips the round check and first-play reset.
            string EndGame = GamePlayTLDL.Main.ProcessLastPlayer2();
            if ( EndGame != "" && Global._manager.MyWinner.isPlayer && GamePlayTLDL.Main.ListUser[GamePlayTLDL.MPlayerNo - 1].UserID > 0 && GamePlayTLDL.Main.ListUser[GamePlayTLDL.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
            {
                Global.clientGAMEBAI.SendPlayMove(EndGame);
                MyCL.StopTime();
                return;
            }
            GamePlayTLDL.CheckEndRound();
            // After a leave, the first-play card rule no longer applies for the rest of the match.
            if (GamePlayTLDL.Main.IsFirstPlay)
            {
                GamePlayTLDL.Main.IsFirstPlay = false;
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ReceiveUserLeave = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Builds "từ &lt;start&gt; đến &lt;end&gt;,entry,entry..." from P02, P03 and the comma list in
    /// P01. An empty P01 shows nothing.
    /// </summary>
    public  void TOPThangTrangTuan(XmlNode node)
    {
        string listtop = ((XmlNode)node.Attributes["P01"]).Value;
        string ngaybd= ((XmlNode)node.Attributes["P02"]).Value;
        string ngaykt= ((XmlNode)node.Attributes["P03"]).Value;
        string tmpstr = "";
        if(listtop !="")
        {
            tmpstr = "từ " + ngaybd + " đến " + ngaykt;
            string[] tmphuvang= listtop.Split(',');
            // Example: P01 "a,b" with P02 S and P03 E gives "từ S đến E,a,b" for
            // TopThangTrang.ParseData.
            for (int i = 0; i < tmphuvang.Length; i++)
            { 
                tmpstr = tmpstr + "," + tmphuvang[i];
            }
            GamePlayTLDL.TopThangTrang.ParseData(tmpstr);
            GamePlayTLDL.TopThangTrang.Show();
        }      
    }
    /// <summary>
    /// Ends the match. The timer is stopped and moved to (1000, 1000), and isPlaying is cleared
    /// before the result is chosen.
    /// </summary>
    public  void ReceiveStopMatch(XmlNode node)
    {
        GamePlayTLDL.MyCL.StopTime();
        GamePlayTLDL.MyCL.gameObject.transform.localPosition = new Vector3(1000, 1000);
        Global._manager.isPlaying = false;
        // P01 "1" means valid result data; any other value shows a cancel message and re-enables
        // the start button.
        if (((XmlNode)node.Attributes["P01"]).Value == "1")
        {
            // DisplayResult's text must contain ";": the part before the last ";" goes to SetData.
            // Without one, LastIndexOf gives -1 and Substring(0, -1) throws.
            String Result = GamePlayTLDL.DisplayResult(((XmlNode)node.Attributes["P02"]).Value, ((XmlNode)node.Attributes["P03"]).Value);            
            String ConfigResult = Result.Substring(Result.LastIndexOf(';') + 1);
            GamePlayTLDL.transform.Find("MatchResult").GetComponent<MatchResultPhom>().SetData(Result.Substring(0, Result.LastIndexOf(";")));
            GamePlayTLDL.transform.Find("MatchResult").GetComponent<MatchResultPhom>().Show();

            // Results are applied with the raw P02 data after the panel is filled; UpdateWinnerOut
            // follows.
            Global._manager.UpdateResult(((XmlNode)node.Attributes["P02"]).Value,GamePlayTLDL);
            GamePlayTLDL.UpdateWinnerOut();
        }
        else
        {
            msgBox.Show("Dữ liệu sai lệch. Ván chơi bị hủy !");
            GamePlayTLDL.EnableButton("StartGame_btn", true);
        }
        
        // The View button is shown for both valid and cancelled endings.
        GamePlayTLDL.transform.Find("View_btn").gameObject.SetActive(true);

        // Only clients in a player role send "060;" after the match ends.
        if (Global._manager.MyWinner.isPlayer)
        {
            string c = "060;";
            Global.clientGAMEBAI.ClientSend(c);
        }
    }
    /// <summary>
    /// Acts only during a match: StepRun takes P02 before ProcessTimeOver runs for the P01 seat.
    /// </summary>
    public  void ReceiveNextUser(XmlNode node)
    {
        int curuser = int.Parse(((XmlNode)node.Attributes["P01"]).Value);
        int num = int.Parse(((XmlNode)node.Attributes["P02"]).Value);
        if (Global._manager.isPlaying)
        {
            Global._manager.StepRun = num;
            GamePlayTLDL.ProcessTimeOver(curuser);
        }
    }
    /// <summary>
    /// Handles a user leaving the table. A dealer ID above 0 is marked first, on both the
    /// ListWinner entry and, if it is the local user, MyWinner. Only after that is the leaver
    /// removed.
    /// </summary>
    public  void ReceiveUserLeave(XmlNode node)
    {
        int UserID = int.Parse(((XmlNode)node.Attributes["P01"]).Value);
        int noplayer = int.Parse(((XmlNode)node.Attributes["P02"]).Value);
        string IsReturn = ((XmlNode)node.Attributes["P03"]).Value;
        int DealerID = int.Parse(((XmlNode)node.Attributes["P05"]).Value);
        if (DealerID > 0)
        {
            // The null check skips dealer marking when ListWinner gives no entry for DealerID.
            Winner winnerX = (Winner)Global._manager.ListWinner[DealerID];
            if (winnerX != null)
            {
                winnerX.isDealer = true;
                if (Global._manager.MyWinner.UserID == DealerID)
                {
                    Global._manager.MyWinner.isDealer = true;
                }
            }
        }
        //***Cập nhật thành thằng thua cuôc khi thoat game ***
        Winner winner = Global._manager.RemoveWinnerLeave(UserID);
        // When P03 is "1", NumWinner is taken from P07.
        if (IsReturn == "1")
        {
            Global.NumWinner = int.Parse(((XmlNode)node.Attributes["P07"]).Value);
        }

        // If the leaver is the local user, handling ends here and WinnerStop is not called.
        if (UserID == Global._manager.MyWinner.UserID)
        {
            return;
        }

        // "[Nick]" in the text is left as given; WinnerStop also receives the seat (P02) and the
        // raw P06 value.
        Global._manager.WinnerStop(winner, "[Nick] đã rời khỏi bàn.", noplayer, ((XmlNode)node.Attributes["P06"]).Value, GamePlayTLDL);
    }
    /// <summary>
    /// Hands the raw P01 string to GamePlayManager_TLDL.ReceiveMatchData, with no parsing here.
    /// </summary>
    public  void ReceiveMatchData(XmlNode node)
    {
        GamePlayTLDL.ReceiveMatchData((((XmlNode)node.Attributes["P01"]).Value));
    }
}
