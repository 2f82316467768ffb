/*
 * Runs one client seat of a four-seat card game in which each player splits thirteen cards into
 * rows of three, five and five. Awake wires up child UI components and seat lists, and
 * InitDataBegin fills in the board labels. At the start of each match ClearUI rebuilds the seat
 * table from Global._manager.ListWinner, and the arrangement, timeout and result methods then turn
 * user actions into pipe-separated play moves sent through Global.clientGAMEBAI. Server result
 * strings are parsed into per-seat chi totals on Main, and those totals drive the card boxes and
 * the result dialog. GetResult and BrokenResult share the cached matchResult, which Clear2Play
 * empties each match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlayManager_BINH : GamePlayManager
{
    /// <summary>
    /// The local user's seat number, 1-based. Clear2Play copies it from MyWinner.noPlayer, and it
    /// indexes Main.ListUser as MPlayerNo - 1.
    /// </summary>
    public int MPlayerNo = 1;
    /// <summary>
    /// Seated player count. UpdatePlayerID and Clear2Play set it from the recount, and
    /// ReceiveMatchData sets it from the number of UserIDs received.
    /// </summary>
    public int TotalPlayer = 4;
    private OnUIGameReceive_BINH UIMessage;
    /////////////////////////////
    public Sprite[] cardFaces;
    public BoxKeoBaiBINH boxKeoBai;
    public GoiYBINH boxGOIY;
    public BINHBoard Main;
    public ConfirmDialogManager confirmDialog;

    public DetailKQBINH detailKQDlg;
    /// <summary>
    /// Chooses what a timeout sends for this client's seat: true routes ProcessTimeOver to
    /// AutoPassPlayer, false routes it to PlayerStop.
    /// </summary>
    public bool isReplayOver = true;
    /// <summary>
    /// The cached end-of-match string. An empty value means it has not been built yet, and a
    /// non-empty value is returned unchanged until Clear2Play clears it.
    /// </summary>
    public string matchResult = "";
    /// <summary>
    /// Indexed by display position minus one, not by seat number. ClearUI always touches four
    /// entries, so the list needs at least four boxes.
    /// </summary>
    public List<BoxCardShowBINH> BoxCardsShow;
    public bool isTimeOver = false;
    /// <summary>
    /// Set to true by ReceiveMatchData when an in-progress match is restored, and set back to false
    /// by ClearUI.
    /// </summary>
    public bool isRecData = false;

    private void Awake()
    {
        //Init POS
        int[] p1 = { 1, 2, 3, 4 };
        // Five seat-order arrays are appended to the inherited ListPos. The last four are
        // successive rotations of 1..4, and the first equals the second.
        int[] p2 = { 1, 2, 3, 4 };
        int[] p3 = { 4, 1, 2, 3 };
        int[] p4 = { 3, 4, 1, 2 };
        int[] p5 = { 2, 3, 4, 1 };

        ListPos.Add(p1);
        ListPos.Add(p2);
        ListPos.Add(p3);
        ListPos.Add(p4);
        ListPos.Add(p5);

        //Init Class
        UIMessage = transform.Find("OnUIGameReceive").GetComponent<OnUIGameReceive_BINH>();
        // Each lookup goes by child name. A missing child makes transform.Find return null, so
        // GetComponent then throws and Awake stops at that point.
        msgBox = transform.Find("MessageBox").GetComponent<MessageBox>();
        menu = transform.Find("Menu").GetComponent<MenuGamePlay>();
        chatBox = transform.Find("Chat").GetComponent<ChatManager>();
        InfoUserDetailDlg = transform.Find("InfoUserDetailDlg").GetComponent<InfoUserDetail>();
        SmileList = transform.Find("SmileList").GetComponent<SmileListManager>();
        boxKeoBai = transform.Find("BoxKeoBai").GetComponent<BoxKeoBaiBINH>();
        boxGOIY = transform.Find("BoxGOIY").GetComponent<GoiYBINH>();

        confirmDialog = transform.Find("ConfirmDialog").GetComponent<ConfirmDialogManager>();
        MyCL = transform.Find("TimerCoundown").GetComponent<RadialTimeCount>();

        detailKQDlg = transform.Find("KQDetail").GetComponent<DetailKQBINH>();

        //-------------------

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Global._manager.maxPlayer = Global.GetMaxPlayer(Global._manager.GameID);
        // Child objects are named with a 1-based suffix, so index i picks up PlayerInfo(i+1),
        // BubleChat(i+1) and BoxCardShow(i+1). Players, bubbleChat and BoxCardsShow stay in step
        // by index.
        for (int i = 0; i < Global._manager.maxPlayer; i++)
        {
            bubbleChat.Add((BubbleChatManager)transform.Find("BubleChat" + (i + 1)).GetComponent<BubbleChatManager>());
            Players.Add((PlayerInfoManager)transform.Find("PlayerInfo" + (i + 1)).GetComponent<PlayerInfoManager>());
            BoxCardsShow.Add(transform.Find("BOXCARDSHOW/BoxCardShow" + (i + 1)).GetComponent<BoxCardShowBINH>());
        }
        // Main must exist before any match method runs, because ClearUI, ReceiveMatchData and the
        // result methods all read or reset its ListUser.
        Main = new BINHBoard();
        InitDataBegin();
    }

    public void InitDataBegin()
    {
        try
        {
            transform.Find("BoardName_txt").GetComponent<Text>().text = Global._manager.boardName;
            // The bet is shown in thousands with a K suffix. For example, a bet of 50000 displays
            // as the formatted 50 followed by K.
            transform.Find("Bet_txt").GetComponent<Text>().text = Global.FormatNum((Global._manager.betCoin / 1000).ToString()) + "K";
            InitPlayers();
        }
        catch (System.Exception ex)
        {

            Debug.Log("InitDataBegin:" + ex.Message + " - StackTrace: " + ex.StackTrace);

        }
    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Feeds a fixed list of thirteen comma-separated card values straight into the arrangement
    /// box, without any server data.
    /// </summary>
    public void testKeobai()
    {
        String mystr = "6,9,13,18,23,27,30,34,37,42,47,50,48";
        ArrayList arr = new ArrayList(mystr.Split(','));
        transform.Find("BoxKeoBai").GetComponent<BoxKeoBaiBINH>().ParseCard(arr);
    }

    public void testKeobai2()
    {
        // Logs the card list held by the BoxCard1 child, then flips open the cards of the
        // BoxCardShow child.
        Debug.Log(Global.ArrToString(transform.Find("BoxCard1").GetComponent<BoxCardBINH>().Cards, ","));

        //3;6;13;18;23;27;30;34;37;42;47;50;48
        transform.Find("BoxCardShow").GetComponent<BoxCardShowBINH>().OpenCard();
    }

    public void ProcessTextMauBinh(String textMauBinh)
    {
        //0*1*2*3*4*5*6*7*8*9*10*11*12

        bool isMauBinhTuan = false;
        // The weekly ranking bonus text is added only with all four seats filled and a bet of at
        // least 100000.
        if (Main.TotalUser == 4 && Global._manager.betCoin >= 100000)
        {
            isMauBinhTuan = true;
        }
        // Field 1 of the '*'-separated text selects the hand kind. For example, input "0*6*..."
        // gives 6 and the case 6 text. int.Parse throws on a non-numeric field and nothing here
        // catches it. Unknown kinds leave typeMauBinh empty, but the dialog still opens.
        string[] arrData = textMauBinh.Split('*');
        String typeMauBinh = "";
        switch (int.Parse(arrData[1]))
        {
            case 1:
                typeMauBinh = "Mậu Binh 6 đôi. Ăn mỗi nhà 6 chi.";
                if (isMauBinhTuan) typeMauBinh += " +1 điểm vào Top Mậu Binh tuần.";
                break;
            case 5:
                typeMauBinh = "Mậu Binh Lục phé bôn. Ăn mỗi nhà 8 chi.";
                if (isMauBinhTuan) typeMauBinh += " +2 điểm vào Top Mậu Binh tuần.";
                break;
            case 6:
                typeMauBinh = "Mậu Binh Sãnh Rồng. Ăn mỗi nhà 13 chi.";
                if (isMauBinhTuan) typeMauBinh += " +2 điểm vào Top Mậu Binh tuần.";
                break;
            case 2:
                typeMauBinh = "Mậu Binh 3 Chi Sãnh. Ăn mỗi nhà 6 chi.";
                if (isMauBinhTuan) typeMauBinh += " +1 điểm vào Top Mậu Binh tuần.";
                break;
            case 3:
                typeMauBinh = "Mậu Binh 3 Chi Thùng. Ăn mỗi nhà 6 chi.";
                if (isMauBinhTuan) typeMauBinh += " +1 điểm vào Top Mậu Binh tuần.";
                break;
            case 7:
                typeMauBinh = "Mậu Binh 4 Xám. Ăn mỗi nhà 25 chi.";
                if (isMauBinhTuan) typeMauBinh += " +2 điểm vào Top Mậu Binh tuần.";
                break;
            case 4:
                typeMauBinh = "Mậu Binh đồng hoa 12 lá. Ăn mỗi nhà 6 chi.";
                if (isMauBinhTuan) typeMauBinh += " +1 điểm vào Top Mậu Binh tuần.";
                break;
            case 8:
                typeMauBinh = "Mậu Binh đồng hoa 13 lá. Ăn mỗi nhà 26 chi.";
                if (isMauBinhTuan) typeMauBinh += " +3 điểm vào Top Mậu Binh tuần.";
                break;
        }
        String messageMauBInh = "Bài của bạn đã \n" + typeMauBinh + "\nBạn có chấp nhận Mậu Binh này không?";
        confirmDialog.Show();
        confirmDialog.SetTitle("MẬU BINH");
        confirmDialog.SetMessage(messageMauBInh);

        // Old listeners are cleared first because the dialog is shared. Without this, each call
        // would stack another handler and one click would send several moves.
        confirmDialog.Yes_btn.onClick.RemoveAllListeners();
        confirmDialog.No_btn.onClick.RemoveAllListeners();

        // The lambda captures the original text and the parsed kind, so Yes sends exactly what was
        // offered in this dialog.
        confirmDialog.Yes_btn.onClick.AddListener(() => YESMauBinh(textMauBinh, int.Parse(arrData[1])));
        confirmDialog.No_btn.onClick.AddListener(() => NOMauBinhClick());
    }

    public void YESMauBinh(string textMB, int KindMB)
    {
        //p05|4*41*24*46*40*33*13*34*29*45*28*3*11*|901145247|2
        string myMessage = "p05|" + textMB + "|" + Main.MatchKey + "|" + KindMB;
        Global.clientGAMEBAI.SendPlayMove(myMessage, 0);
        confirmDialog.Hide();
    }
    public void NOMauBinhClick()
    {
        confirmDialog.Hide();
        boxKeoBai.Show();
        boxKeoBai.ParseCard(Main.ListUser[MPlayerNo - 1].CardList);
    }

    /// <summary>
    /// Per-match reset. UpdatePlayerID has to run before Clear2Play, because Clear2Play copies the
    /// totalPlayer count that UpdatePlayerID has just recounted. currentPlayerID is read from Main
    /// only after ListUser has been rebuilt.
    /// </summary>
    public void ClearUI()
    {
        try
        {
            transform.Find("Bet_txt").GetComponent<Text>().text = Global.FormatNum((Global._manager.betCoin / 1000).ToString()) + "K";
            Global._manager.StepRun = 0;
            EnableButton("StartGame_btn", false);
            EnableButton("XepLai_btn", false);
            UpdatePlayerID();
            Clear2Play();
            if (Global._manager.MyWinner.isPlayer)
            {
                EnableButton("View_btn", false);
            }
            // Only the dealer's client sends the randomize request, which keeps it to one request
            // per table.
            if (Global._manager.MyWinner.isDealer)
            {
                UIMessage.SendRandomize();
            }
            isRecData = false;
            Global._manager.currentPlayer = 1;
            Global._manager.currentPlayerID = Main.getUserID(Global._manager.currentPlayer);
            Global._manager.minPlayer = 0;
            boxKeoBai.Reset();
            boxKeoBai.Hide();
            for (int i = 1; i <= 4; i++)
            {
                BoxCardsShow[i - 1].Reset();
                BoxCardsShow[i - 1].Hide3Cards();
                BoxCardsShow[i - 1].Hide();
            }
            detailKQDlg.Hide();
            detailKQDlg.Reset();
        }
        catch (System.Exception ex)
        {
            Debug.Log("BINH ClearUI:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Replaces all four BINHUser entries, then fills in only the seats of winners flagged
    /// isPlayer, counting them as it goes. A noPlayer outside 1..4 throws, and the exception is
    /// logged with the count only partly done.
    /// </summary>
    void UpdatePlayerID()
    {
        try
        {
            Global._manager.totalPlayer = 0;
            int x;
            for (int i = 1; i <= 4; i++)
            {
                Main.ListUser[i - 1] = new BINHUser();
            }
            // The loop runs over a copy of ListWinner, so changes to the shared table during the
            // loop do not disturb the enumeration.
            foreach (Winner p in new Hashtable(Global._manager.ListWinner).Values)
            {
                if (p.isPlayer)
                {
                    x = p.noPlayer;
                    Main.ListUser[x - 1].UserID = p.UserID;
                    Main.ListUser[x - 1].PlayerNo = x;
                    Main.ListUser[x - 1].Coin = p.WinCoin;
                    Main.ListUser[x - 1].NickName = p.NickName;
                    Global._manager.totalPlayer++;
                }
            }
            this.TotalPlayer = Global._manager.totalPlayer;
        }
        catch (System.Exception ex)
        {
            Debug.Log("CAO UpdatePlayerID:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Copies the seat count and the local seat number into this object and into Main, resets the
    /// board and clears the cached result, so the next GetResult builds a fresh string.
    /// </summary>
    void Clear2Play()
    {
        try
        {
            TotalPlayer = Global._manager.totalPlayer;
            MPlayerNo = Global._manager.MyWinner.noPlayer;
            Main.TotalUser = TotalPlayer;
            isTimeOver = false;
            Main.ResetBoard();
            matchResult = "";
        }
        catch (System.Exception ex)
        {
            Debug.Log("Clear2Play:" + ex.Message + " - StackTrace: " + ex.StackTrace);

        }
    }

    /// <summary>
    /// Shows cards only for seats with a UserID above zero. GetPosition turns the seat number into
    /// a display slot, and the box at slot - 1 receives the cards.
    /// </summary>
    public void ShowAllCard()
    {

        for (int i = 1; i <= 4; i++)
        {
            BINHUser user = Main.ListUser[i - 1];
            if (user.UserID > 0)
            {
                int pos = GetPosition(user.PlayerNo);
                BoxCardShowBINH boxCard = BoxCardsShow[pos - 1];
                boxCard.Show();
                boxCard.ParseCard(user.CardList);
                boxCard.Hide3Cards();
                boxCard.OpenCard();
                if (!user.IsPlay)
                {
                    boxCard.SetCHUABINH();

                    // For the local user, a seat with IsPlay false increments NumWinLienTiep. At
                    // exactly 5 the counter goes back to 0 and BackLobby2 runs.
                    if (Global._manager.MyWinner.UserID == user.UserID)
                    {
                        Global._manager.MyWinner.NumWinLienTiep++;
                        if (Global._manager.MyWinner.NumWinLienTiep == 5)
                        {
                            Global._manager.MyWinner.NumWinLienTiep = 0;
                            BackLobby2();
                        }
                    }
                }
                if (user.IsMauBinh)
                {
                    boxCard.SetMAUBINH();
                }
            }
        }
    }

    public void GameEndMatch(int IsMauBinh)
    {
        String myResult = GetResult(IsMauBinh);
        Global.clientGAMEBAI.SendStopMatch(myResult);
    }

    /// <summary>
    /// The first call fixes the string as "flag|matchKey|result". Later calls return it unchanged
    /// whatever their flag is: GetResult(1) followed by GetResult(0) both return "1|...". This
    /// holds until Clear2Play empties matchResult.
    /// </summary>
    public string GetResult(int IsMauBinh)
    {
        if (matchResult == "")
        {
            matchResult = IsMauBinh + "|" + Main.MatchKey + "|" + Main.MatchResult();
        }
        return matchResult;
    }

    /// <summary>
    /// noPlayer is the 1-based seat. Unlike ShowAllCard, the box is reset before parsing, so no
    /// cards remain from an earlier display.
    /// </summary>
    public void ShowCardMauBinh(int noPlayer, bool isShow)
    {
        int pos = GetPosition(noPlayer);
        BoxCardShowBINH boxCard = BoxCardsShow[pos - 1];
        boxCard.Show();
        boxCard.Reset();
        BINHUser user = Main.ListUser[noPlayer - 1];
        boxCard.ParseCard(user.CardList);
        boxCard.Hide3Cards();
        boxCard.OpenCard();
        if (isShow)
        {
            boxCard.SetMAUBINH();
        }
    }

    public void AutoPassPlayer(int player)
    {
        try
        {
            // The move is sent only when the local user is seated and the UserID stored at its own
            // seat matches, so spectators and stale seats send nothing.
            if (Global._manager.MyWinner.isPlayer && Main.ListUser[MPlayerNo - 1].UserID > 0 && Main.ListUser[MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)

            {
                // The pass move carries the local seat number, not the player argument.
                string myMessage = "p04|" + MPlayerNo + "|" + Main.MatchKey;
                Global.clientGAMEBAI.SendPlayMove(myMessage, 0);
            }
        }
        catch (System.Exception x)
        {
            Debug.Log("AutoPassPlayer :" + x.Message + " - StackTrace: " + x.StackTrace);

        }
    }

    public void ProcessTimeOver(int noPlayer)
    {
        try
        {
            if (isReplayOver)
            {
                //If Request Replay
                AutoPassPlayer(noPlayer);
            }
            else
            {
                PlayerStop(noPlayer);
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("ProcessTimeOver:" + ex.Message + " - StackTrace: " + ex.StackTrace);


        }
    }

    /// <summary>
    /// Runs when the countdown ends. It stops the timer, does nothing outside a match, and does
    /// nothing for spectators, because both branches need MyWinner.isPlayer.
    /// </summary>
    public void TimeOver()
    {
        try
        {
            MyCL.StopTime();
            if (!Global._manager.isPlaying)
            {
                return;
            }
            if (Global._manager.MyWinner.isPlayer && Global._manager.MyWinner.noPlayer == Global._manager.currentPlayer)
            {
                ProcessTimeOver(Global._manager.MyWinner.noPlayer);
            }
            else
            {
                if (Global._manager.MyWinner.isPlayer && Global._manager.MyWinner.noPlayer != Global._manager.currentPlayer)
                {
                    // For the listed game IDs, a seated client also handles another seat's timeout
                    // through ProcessTimeOver. For any other ID it sends a "026" request with the
                    // step and current player ID, unless StepRun is -1.
                    switch (Global._manager.GameID)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 19:
                        case 20:
                        case 21:
                            ProcessTimeOver(Global._manager.currentPlayer);
                            break;
                        default:
                            if (Global._manager.StepRun != -1)
                            {
                                String request = "026;" + Global._manager.StepRun + ";" + Global._manager.currentPlayerID;
                                Global.clientGAMEBAI.ClientSend(request, false);
                            }
                            break;
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("TimeOver : " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Sends a p06 move carrying the given seat number, using the same local-seat identity check as
    /// AutoPassPlayer.
    /// </summary>
    public void PlayerStop(int player)
    {
        try
        {
            if (Global._manager.MyWinner.isPlayer && Main.ListUser[MPlayerNo - 1].UserID > 0 && Main.ListUser[MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
            {
                String myMessage = "p06|" + player + "|" + Main.MatchKey;
                Global.clientGAMEBAI.SendPlayMove(myMessage, 0);
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("PlayerStop:" + ex.Message + " - StackTrace: " + ex.StackTrace);


        }
    }

    /// <summary>
    /// A row gets its hand-type label only when it is full: three cards for the first row and five
    /// for each of the other two. Otherwise the label is blanked, so partly filled rows show no
    /// stale text.
    /// </summary>
    public void SetTextCHIKeoBai()
    {
        ArrayList arrCHI1 = boxKeoBai.BOXCHIDAU.Cards;
        ArrayList arrCHI2 = boxKeoBai.BOXCHIGIUA.Cards;
        ArrayList arrCHI3 = boxKeoBai.BOXCHICUOI.Cards;
        if (arrCHI1.Count == 3)
        {
            boxKeoBai.SetTextCHI(1, BINHRule.GetTypeText(arrCHI1));
        }
        else
        {
            boxKeoBai.SetTextCHI(1, "");
        }

        if (arrCHI2.Count == 5)
        {
            boxKeoBai.SetTextCHI(2, BINHRule.GetTypeText(arrCHI2));
        }
        else
        {
            boxKeoBai.SetTextCHI(2, "");
        }

        if (arrCHI3.Count == 5)
        {
            boxKeoBai.SetTextCHI(3, BINHRule.GetTypeText(arrCHI3));
        }
        else
        {
            boxKeoBai.SetTextCHI(3, "");
        }
    }
    /// <summary>
    /// cards is passed through unchanged as the second '|' field, followed by the local seat and
    /// the match key.
    /// </summary>
    public void SendXepXong(String cards)
    {
        String myMessage = "p02|" + cards + "|" + MPlayerNo + "|" + Main.MatchKey;

        Global.clientGAMEBAI.SendPlayMove(myMessage, 0);
    }

    public void SendXepLai()
    {
        String myMessage = "p03|" + MPlayerNo + "|" + Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(myMessage, 0);
    }

    /// <summary>
    /// Sends the rearrange move, then puts display slot 0 back to the face-down three-card state
    /// and reopens the arrangement box. The button is disabled so a second click cannot send
    /// another move.
    /// </summary>
    public void XepLaiButtonClick()
    {
        this.SendXepLai();
        this.BoxCardsShow[0].Reset();
        this.BoxCardsShow[0].Show3Cards();
        boxKeoBai.Show();
        EnableButton("XepLai_btn", false);
    }

    public void UpdateWinnerOut()
    {
        try
        {
            // All four seats are first made selectable and their panels hidden. Avatars are then
            // redrawn only for winners with a seat. A seated local user finally gets every sit
            // choice disabled again.
            for (int j = 1; j <= 4; j++)
            {
                InitSitChoice(j, true);
                ((PlayerInfoManager)Players[j - 1]).Hide();
            }
            foreach (Winner p in new Hashtable(Global._manager.ListWinner).Values)
            {
                if (p.noPlayer > 0)
                {
                    InitAvatarPlayGame(p);
                }
            }

            if (Global._manager.MyWinner.isPlayer)
            {
                for (int j = 1; j <= 4; j++)
                {
                    InitSitChoice(j, false);
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("UpdateWinnerOut:" + ex.Message + " - StackTrace: " + ex.StackTrace);

        }
    }

    /// <summary>
    /// DisplayResultDetail runs first because the loop below reads each user's RealChi, which that
    /// method accumulates.
    /// </summary>
    public string DisplayResult(string szR, string moreInfo)
    {
        try
        {
            this.MyCL.StopTime();
            // Every "P" character is removed from szR, not only a leading one.
            szR = szR.Replace("P", "");
            this.DisplayResultDetail(moreInfo);
            String[] arrCard = moreInfo.Split('|');
            MyCL.StopTime();
            if (szR != "_" && szR != "")
            {
                // Each ';' entry reads "userID=a,coin". For example, "10=0,500;11=0,-500" builds
                // ";nickA,500,<chi> chi;nickB,-500,<chi> chi", with the amounts passed through
                // FormatNum.
                String[] listWinLost = szR.Split(';');
                String textWinLost = "";
                for (int i = 0; i < listWinLost.Length; i++)
                {
                    String[] infoWinner = listWinLost[i].Split('=');
                    String[] infoChip = infoWinner[1].Split(',');
                    textWinLost += ";" + Main.GetNickNameByUserID(int.Parse(infoWinner[0])) + "," + Global.FormatNum(infoChip[1]) + ",";
                    BINHUser betUser = Main.GetUserByUserID(int.Parse(infoWinner[0]));
                    int pos = GetPosition(betUser.PlayerNo);
                    BoxCardShowBINH boxCardShow = BoxCardsShow[pos - 1];
                    boxCardShow.SetNUMCHI(betUser.RealChi);
                    boxCardShow.SetCoinWin(double.Parse(infoChip[1]));
                    string textChi = betUser.RealChi + " chi";
                    // Only the dealer's client sends these per-user requests, chosen by the user's
                    // RealChi and by the Type values of its middle and back rows.
                    if (Global._manager.MyWinner.isDealer && betUser.RealChi > 100)
                    {
                        string request = "10805;" + betUser.UserID;
                        Global.clientGAMEBAI.ClientSend(request, false);
                    }
                    if (Global._manager.MyWinner.isDealer && betUser.ChiGiua.Type() == 1 && betUser.ChiCuoi.Type() == 1)
                    {
                        string request = "10806;" + betUser.UserID;
                        Global.clientGAMEBAI.ClientSend(request, false);
                    }

                    if (Global._manager.MyWinner.isDealer && betUser.ChiGiua.Type() == 0 && betUser.ChiCuoi.Type() == 0)
                    {
                        string request = "10807;" + betUser.UserID;
                        Global.clientGAMEBAI.ClientSend(request, false);
                    }
                    textWinLost += textChi;
                }
                String[] chipInfo = arrCard[arrCard.Length - 1].Split(',');

                String textCoin = "";
                if (textWinLost != "")
                {
                    // textCoin is empty, so this appends a trailing ';'. Substring(1) then removes
                    // the leading ';' of the first entry.
                    textWinLost = textWinLost + ";" + textCoin;
                    textWinLost = textWinLost.Substring(1);
                }


                if (Global._manager.MyWinner.isDealer)
                {
                    String request = "10809;" + Global._manager.MyWinner.UserID;
                    Global.clientGAMEBAI.ClientSend(request, false);
                }


                return textWinLost;
            }
            else
            {
                // A result of "_" or an empty string produces no summary, and so does any
                // exception caught below.
                return "";
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("DisplayResult:" + ex.Message + " - StackTrace: " + ex.StackTrace);
            return "";
        }
    }

    /// <summary>
    /// Each '|' element except the last is read as comma fields: field 0 is the gaining seat, field
    /// 1 the losing seat and field 5 the chi amount. For example, "1,2,a,b,c,3" adds 3 to seat 1
    /// and subtracts 3 from seat 2.
    /// </summary>
    public void DisplayResultDetail(string szR)
    {
        String[] myArr = szR.Split('|');
        for (int i = 0; i < myArr.Length - 1; i++)
        {
            String[] myArr2 = myArr[i].Split(',');
            // RealChi is accumulated with +=, so parsing the same result twice would count it
            // twice. Fresh BINHUser objects come from UpdatePlayerID.
            Main.ListUser[int.Parse(myArr2[0]) - 1].RealChi += int.Parse(myArr2[5]);
            Main.ListUser[int.Parse(myArr2[1]) - 1].RealChi -= int.Parse(myArr2[5]);
        }
        detailKQDlg.Show();
        detailKQDlg.ParseData(szR);
    }

    /// <summary>
    /// Restores a match in progress. Field 0 lists seats and field 1 lists UserIDs, both separated
    /// by '_'. Empty elements, such as the one after a trailing '_', are dropped when splitting;
    /// the count comes from the UserID list.
    /// </summary>
    public void ReceiveMatchData(String mydata)
    {
        // Clear2Play runs before the empty check, so an empty string still resets the board.
        Clear2Play();
        isRecData = true;
        //1|2#10821|0
        //1_2_3_4_|10819_10820_10821_10818_|0
        //64,65,66,67,68,69,70,71,76,58,48,25,61;59,31,4,29,9,18,3,19,1,47,38,39,17;77,23,12,5,74,22,11,33,21,20,49,7,34;72,28,27,13,75,36,37,13,54,11,45,8,6;

        if (mydata == "")
        {
            return;
        }
        ArrayList arrSlot = new ArrayList(mydata.Split('|'));
        ArrayList arrNoPlayer = new ArrayList(arrSlot[0].ToString().Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries));
        ArrayList arrUserID = new ArrayList(arrSlot[1].ToString().Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries));
        // Seats are read in step with the UserID list. For example, "1_3_|7_9_|0" gives 2 players:
        // seat 1 with user 7 and seat 3 with user 9. A seat list shorter than the ID list throws
        // here, and nothing here catches it.
        TotalPlayer = arrUserID.Count;
        for (int i = 0; i < TotalPlayer; i++)
        {
            Main.ListUser[int.Parse(arrNoPlayer[i].ToString()) - 1] = new BINHUser();
            Main.ListUser[int.Parse(arrNoPlayer[i].ToString()) - 1].PlayerNo = int.Parse(arrNoPlayer[i].ToString());
            Main.ListUser[int.Parse(arrNoPlayer[i].ToString()) - 1].UserID = int.Parse(arrUserID[i].ToString());
            int pos = GetPosition(Main.ListUser[int.Parse(arrNoPlayer[i].ToString()) - 1].PlayerNo);
            BoxCardsShow[pos - 1].Show();
            // A restored seat gets its display box shown with three cards, the same state
            // XepLaiButtonClick sets for slot 0.
            BoxCardsShow[pos - 1].Show3Cards();
        }
        arrNoPlayer.Clear();
        arrUserID.Clear();
    }

    public String BrokenResult(int noPlayer)
    {
        // The exit is applied to Main even when a result string is already cached. In that case
        // the cached string is returned unchanged rather than rebuilt with flag 0.
        Main.UserExit(noPlayer);
        if (matchResult == "")
        {
            matchResult = "0|" + Main.MatchKey + "|" + Main.MatchResult();
        }
        return matchResult;
    }
}
