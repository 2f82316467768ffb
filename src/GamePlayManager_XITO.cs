/*
 * Runs one five-seat card table on the client. Start binds scene children into per-seat lists and
 * four pot displays, then InitDataBegin shows the board name and bet. Before each match, ClearUI
 * rebuilds the seat records in Main from the shared winner table in Global._manager, clears the
 * board and takes the ante into the first pot. During play, this client's actions go out as
 * pipe-delimited move strings ending with Main.MatchKey, and server replies drive
 * ProcessDataButtonReceive, ShowNotice and ReceiveMatchData. At the end, SendTRATIEN splits
 * followed coins into side pots, GetDataEndMatch and CalculateCoinWin settle them, and
 * DisplayResult applies the server's result string.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayManager_XITO: GamePlayManager
{
    /// <summary>
    /// Count of occupied seats. UpdatePlayerID and Clear2Play copy it from
    /// Global._manager.totalPlayer, and ReceiveMatchData takes it from the length of the coin list.
    /// ThrowMoneyBegin multiplies the ante by it.
    /// </summary>
    public int TotalPlayer = 5;
    /// <summary>
    /// Chooses what ProcessTimeOver does with a timed-out seat: true goes to AutoPassPlayer, false
    /// marks the seat out through PlayerStop.
    /// </summary>
    public bool isReplayOver = true;
    /// <summary>
    /// One-based index of the pot now collecting bets. SendTRATIEN moves it forward as side pots
    /// are filled, and CalculateCoinWin resets it to the highest pot holding coins.
    /// </summary>
    public int currentCoinGroup = 1;
    OnUIGameReceive_XITO UIMessage;
    public new Sprite[] cardFaces;
    /// <summary>
    /// This client's seat number, copied from MyWinner.noPlayer in Clear2Play. The button handlers
    /// index ListUser[MPlayerNo - 1], so they must only run while this client holds a seat from 1
    /// to 5.
    /// </summary>
    public int MPlayerNo = 0;
    public bool isTimeOver = false;
    /// <summary>
    /// Set true once ReceiveMatchData has loaded a match already in progress; Clear2Play sets it
    /// back to false.
    /// </summary>
    public bool isRecData = false;
    public bool turnon = false;
    /// <summary>
    /// Holds the five XITOUser seat records (slot = seat number - 1), the dealt card count, the
    /// highest bet and the match key.
    /// </summary>
    public XITOBoard Main;
    public int MaxPlayer;
    public int iAutopos = 0;

    /// <summary>
    /// Betting amounts for the current match; ClearBoard zeroes all five.
    /// </summary>
    public double maxBET = 0;
    public double minBET = 0;
    public double haftBET = 0;
    /// <summary>
    /// Amount this seat is asked to put in to follow; FollowButtonClick caps it at the seat's
    /// remaining coins.
    /// </summary>
    public double followCoin = 0;
    public double coinFollowReturn = 0;

    /// <summary>
    /// Prefab cloned once per seated user in ThrowMoneyBegin; each clone flies to the first pot
    /// display and is destroyed on arrival.
    /// </summary>
    public GameObject PhinhThrow;
    public GameObject CardBack;

    /// <summary>
    /// Totals of the four pots. Index 0 receives the ante, and higher indexes are filled by
    /// SendTRATIEN as side pots.
    /// </summary>
    public System.Collections.Generic.List<double> ListGroupCoin = new System.Collections.Generic.List<double>();
    /// <summary>
    /// On-screen display for each pot, kept in step with the same index of ListGroupCoin.
    /// </summary>
    public System.Collections.Generic.List<DialogPhinhXITO> ListPhinhShowCoin = new System.Collections.Generic.List<DialogPhinhXITO>();
    /// <summary>
    /// Card boxes, like ListNotice and ListKind, are indexed by screen position - 1, not by seat
    /// number; GetPosition converts between the two.
    /// </summary>
    public System.Collections.Generic.List<BoxCardXITO> BoxCards = new System.Collections.Generic.List<BoxCardXITO>();
    public System.Collections.Generic.List<Text> ListNotice = new System.Collections.Generic.List<Text>();
    public System.Collections.Generic.List<GameObject> ListKind = new System.Collections.Generic.List<GameObject>();
    public BetDialogXITO BetDialog;
    /// <summary>
    /// Prefab spawned over the winner's card box in DisplayResult and destroyed after 10 seconds.
    /// </summary>
    public GameObject WinFX;
    // Use this for initialization
    void Start()
    {
        // One row per dealer ID from 1 to 6. From the dealer 2 row onward, each row is the row
        // before it rotated right by one place; for example, the row after 1,2,3,4,5 is 5,1,2,3,4.
        int[] v1 = new int[] { 1, 2, 3, 4, 5 };
        int[] v2 = new int[] { 1, 2, 3, 4, 5 };
        int[] v3 = new int[] { 5, 1, 2, 3, 4 };
        int[] v5 = new int[] { 4, 5, 1, 2, 3 };
        int[] v6 = new int[] { 3, 4, 5, 1, 2 };
        int[] v7 = new int[] { 2, 3, 4, 5, 1 };
        ListPos.Add(v1);//Delear ID = 1
        ListPos.Add(v2);//Delear ID = 2
        ListPos.Add(v3);//Delear ID = 3
        ListPos.Add(v5);//Delear ID = 4
        ListPos.Add(v6);//Delear ID = 5
        ListPos.Add(v7);//Delear ID = 6

        // Every Find below uses a fixed child name. If a child is missing, the chained
        // GetComponent call throws here, before InitDataBegin runs.
        UIMessage = transform.Find("OnUIGameReceive").GetComponent<OnUIGameReceive_XITO>();
        msgBox = transform.Find("MessageBox").GetComponent<MessageBox>();
        menu = transform.Find("Menu").GetComponent<MenuGamePlay>();
        chatBox = transform.Find("Chat").GetComponent<ChatManager>();
        InfoUserDetailDlg = transform.Find("InfoUserDetailDlg").GetComponent<InfoUserDetail>();
        SmileList = transform.Find("SmileList").GetComponent<SmileListManager>();
        MyCL = transform.Find("TimerCoundown").GetComponent<RadialTimeCount>();
        BetDialog = transform.Find("BetDialog").GetComponent<BetDialogXITO>();
        // Stops the device screen from dimming while the table is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The loop below expects children named BubleChatN, PlayerInfoN and BoxCardN for N from 1
        // to maxPlayer. Later code indexes five seats, so maxPlayer must come out as at least 5
        // for this game.
        Global._manager.maxPlayer = Global.GetMaxPlayer(Global._manager.GameID);
        for (int i = 0; i < Global._manager.maxPlayer; i++)
        {
            bubbleChat.Add(transform.Find("BUBLECHAT/BubleChat" + (i + 1)).GetComponent<BubbleChatManager>());
            Players.Add(transform.Find("PLAYERINFO/PlayerInfo" + (i + 1)).GetComponent<PlayerInfoManager>());
            BoxCards.Add(transform.Find("BOXCARD/BoxCard" + (i + 1)).GetComponent<BoxCardXITO>());
        }
        // Four pots, each starting at zero and paired with DialogPhinh1 to DialogPhinh4.
        for (int i = 0; i < 4; i++)
        {
            ListGroupCoin.Add(0);
            ListPhinhShowCoin.Add(transform.Find("PHINHCOIN/DialogPhinh" + (i + 1)).GetComponent<DialogPhinhXITO>());
        }
        // Five notice texts and five hand-kind labels, one per screen position.
        for (int i = 0; i < 5; i++)
        {
            ListNotice.Add(transform.Find("TEXT/Notice" + (i + 1)).GetComponent<Text>());
            ListKind.Add(transform.Find("KIND/Kind" + (i + 1)).gameObject);
        }
        // Main must exist before InitDataBegin, because later calls read seat records from it.
        Main = new XITOBoard();
        InitDataBegin();
    }

    // Update is called once per frame
    void Update()
    {

    }
    #region KhoiTao
    public void InitDataBegin()
    {
        // Any exception is logged and swallowed, so a missing child only leaves the later steps
        // undone.
        try
        {
            transform.Find("BoardName_txt").GetComponent<Text>().text = Global._manager.boardName;
            // The bet is shown in thousands; for example, betCoin 5000 is divided to 5, formatted,
            // and followed by "K".
            transform.Find("Bet_txt").GetComponent<Text>().text = Global.FormatNum((Global._manager.betCoin / 1000).ToString()) + "K";
            InitPlayers();
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.Log("InitDataBegin:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Prepares the table for a new match. The order matters: seats are rebuilt, the board is
    /// cleared, and only then is the ante taken.
    /// </summary>
    public void ClearUI()
    {
        try
        {
            transform.Find("Bet_txt").GetComponent<Text>().text = Global.FormatNum((Global._manager.betCoin / 1000).ToString()) + "K";
            Global._manager.StepRun = 0;
            EnableButton("StartGame_btn", false);
            // Must run before Clear2Play, which copies the player total that this call counts.
            UpdatePlayerID();
            Clear2Play();
            if (Global._manager.MyWinner.isPlayer)
            {
                transform.Find("View_btn").gameObject.SetActive(false);
            }
            // When no seat has the turn, seat 1 is given it and its user ID is looked up.
            if (Global._manager.currentPlayer == 0)
            {
                Global._manager.currentPlayer = 1;
                Global._manager.currentPlayerID = Main.getUserID(Global._manager.currentPlayer);
                Main.CurrentUser = 1;
            }
            // Runs after the board is cleared, so the ante lands in a first pot that has just been
            // zeroed.
            ThrowMoneyBegin();
            if (Global._manager.MyWinner.isDealer)
            {
                // Only the dealer's client asks the server to randomize.
                UIMessage.SendRandomize();
            }
            Global._manager.minPlayer = 0;
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.Log("ClearUI:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    void UpdatePlayerID()
    {
        try
        {
            // Replaces all five seat records with fresh ones, then fills only the seats held by
            // players, so a seat someone has left comes out empty.
            Global._manager.totalPlayer = 0;
            for (int i = 1; i <= 5; i++)
            {
                Main.ListUser[i - 1] = new XITOUser();
            }
            int count;
            // Walks a copy of the shared winner table, so changes made to the shared table during
            // the loop do not break enumeration.
            foreach (Winner win in new Hashtable(Global._manager.ListWinner).Values)
            {
                if (win.isPlayer)
                {
                    // The winner's seat number picks the slot; for example, noPlayer 3 fills
                    // ListUser[2]. A number outside 1 to 5 throws, and the empty catch then stops
                    // the rebuild with TotalPlayer unchanged.
                    count = win.noPlayer;
                    Main.ListUser[count - 1].UserID = win.UserID;
                    Main.ListUser[count - 1].PlayerNo = count;
                    Main.ListUser[count - 1].Coin = win.WinCoin;
                    Main.ListUser[count - 1].NickName = win.NickName;
                    Global._manager.totalPlayer++;
                }
            }
            TotalPlayer = Global._manager.totalPlayer;
        }
        catch { }
    }
    void Clear2Play()
    {
        try
        {
            // Clears cards, seat states, pots and notices before taking the seat number and player
            // count for the new match.
            ClearBoard();
            MPlayerNo = Global._manager.MyWinner.noPlayer;
            TotalPlayer = Global._manager.totalPlayer;
            isRecData = false;
            isTimeOver = false;
            Main.UpdateTotalUser(TotalPlayer);
        }
        catch { }
    }
    /// <summary>
    /// Clears all five positions and all four pots, then zeroes the bet amounts and resets
    /// currentCoinGroup to the first pot.
    /// </summary>
    public void ClearBoard()
    {
        for (int i = 0; i < 5; i++)
        {
            BoxCards[i].DeleteAllCards();
            Main.ListUser[i].Reset();
            ListKind[i].SetActive(false);
        }
        for (int i = 0; i < 4; i++)
        {
            ListGroupCoin[i] = 0;
            ListPhinhShowCoin[i].Reset();
        }
        ResetNotice();
        currentCoinGroup = 1;
        maxBET = 0;
        minBET = 0;
        haftBET = 0;
        followCoin = 0;
        coinFollowReturn = 0;
        ShowHideControl(false);
        // Moves the star marker far off screen to hide it.
        transform.Find("Star").transform.localPosition = new UnityEngine.Vector3(-2000, -2000, 0);
        Main.BetMax = 0;
    }
    #endregion
    /// <summary>
    /// szR lists entries separated by ";", each in the form userID=x,amount, with any "P" removed
    /// first. moreInfo holds comma-separated kind codes in the same order. The return value is
    /// "nickname,amount,label;" for each entry, and "_" or "" gives an empty result.
    /// </summary>
    public string DisplayResult(string szR, string moreInfo)
    {
        ResetNotice();
        ShowHideControl(false);
        szR = szR.Replace("P", "");
        // The two rule toggles can be changed only by the dealer, and only while no match is
        // running.
        if (Global._manager.MyWinner.isDealer && !Global._manager.isPlaying)
        {
            transform.Find("chk_KoUp2La").GetComponent<Toggle>().interactable = true;
            transform.Find("chk_52la").GetComponent<Toggle>().interactable = true;
        }
        else
        {
            transform.Find("chk_KoUp2La").GetComponent<Toggle>().interactable = false;
            transform.Find("chk_52la").GetComponent<Toggle>().interactable = false;
        }
        if (szR != "_" && szR != "")
        {
            ArrayList ListResult = new ArrayList(szR.Split(';'));
            ArrayList ListKindResult = new ArrayList(moreInfo.Split(','));
            string RSP = "";
            bool isXito = false;
            for (int i = 0; i < ListResult.Count; i++)
            {
                ArrayList itemResult = new ArrayList(ListResult[i].ToString().Split('='));
                ArrayList itemResults = new ArrayList(itemResult[1].ToString().Split(','));
                // Entries carry user IDs, which GetNoPlayer turns into seat numbers before the
                // seat record and screen position are looked up.
                XITOUser user = Main.ListUser[Main.GetNoPlayer(int.Parse(itemResult[0].ToString())) - 1];
                int postitionUser = GetPosition(user.PlayerNo);
                postitionUser = postitionUser == 0 ? 1 : postitionUser;
                RSP += ";" + Main.GetNickNameByUserID(int.Parse(itemResult[0].ToString())) + "," + Global.FormatNum(itemResults[1].ToString()) + ",";
                ListNotice[postitionUser - 1].text = Global.FormatNum(itemResults[1].ToString());
                // The first entry is treated as the winner: it gets the win frame, plus the win
                // sound when it is this client's own user.
                if (i == 0)//Effect Frame Win
                {
                    GameObject wfx = Instantiate(WinFX, transform) as GameObject;
                    wfx.transform.localPosition = new UnityEngine.Vector3(BoxCards[postitionUser - 1].transform.localPosition.x,
                    BoxCards[postitionUser - 1].transform.localPosition.y, -3765f);
                    Destroy(wfx, 10f);
                    ShowHideControl(false);
                    if (MPlayerNo > 0 && int.Parse(itemResult[0].ToString()) == Main.ListUser[MPlayerNo - 1].UserID && Global.isSoundable)
                    {
                        transform.Find("soundWin").GetComponent<AudioSource>().Play();
                    }
                }
                user.KindResult = int.Parse(ListKindResult[i].ToString());
                // Gives back the seat's bet and adds the net amount. For example, with Coin 9000
                // and CoinBet 1000, a result of +3000 makes 13000, and a result of -1000 makes
                // 9000.
                user.Coin += user.CoinBet + double.Parse(itemResults[1].ToString());
                Players[postitionUser - 1].Cent = user.Coin;
                Players[postitionUser - 1].UpdateInfo();
                // Hand labels are added only when five cards are out and more than one seat is
                // still in. Kinds 10 and 11 share the folded label.
                if (Main.CountCard == 5 && Main.GetAmountUserAvailable() > 1)//Type:9,8,7,6,5,4,3,2,1,10,11
                {
                    isXito = true;
                    int kind = int.Parse(ListKindResult[i].ToString());
                    // When this client is the dealer, Main.TotalUser is at least 4 and
                    // Global.TimePLay is at most 10800, the user ID is sent with a code chosen by
                    // kind. Kinds 9 to 6 are sent for any entry; kinds 4 to 1, and the second
                    // branch of kind 5, only for the first entry.
                    switch (kind)
                    {
                        case 9:
                            RSP += "THÙNG PHÁ SÃNH";
                            if (Global._manager.MyWinner.isDealer && Main.TotalUser >= 4 && Global.TimePLay <= 10800)//Program Anti Baters
                            {
                                string xmlMess = "10200" +
                                ";" + int.Parse(itemResult[0].ToString());
                                Global.clientGAMEBAI.ClientSend(xmlMess);
                            }
                            break;
                        case 8:
                            RSP += "TỨ QUÍ";
                            if (Global._manager.MyWinner.isDealer && Main.TotalUser >= 4 && Global.TimePLay <= 10800)//Program Anti Baters
                            {
                                string xmlMess = "10204" +
                                ";" + int.Parse(itemResult[0].ToString());
                                Global.clientGAMEBAI.ClientSend(xmlMess);
                            }
                            break;
                        case 7:
                            RSP += "CÙ";
                            if (Global._manager.MyWinner.isDealer && Main.TotalUser >= 4 && Global.TimePLay <= 10800)//Program Anti Baters
                            {
                                string xmlMess = "10202" +
                                ";" + int.Parse(itemResult[0].ToString());
                                Global.clientGAMEBAI.ClientSend(xmlMess);
                            }
                            break;
                        case 6:
                            RSP += "THÙNG";
                            if (Global._manager.MyWinner.isDealer && Main.TotalUser >= 4 && Global.TimePLay <= 10800)//Program Anti Baters
                            {
                                string xmlMess = "10203" +
                                ";" + int.Parse(itemResult[0].ToString());
                                Global.clientGAMEBAI.ClientSend(xmlMess);
                            }
                            break;
                        case 5:
                            RSP += "SÃNH";
                            int noplayer = Main.GetNoPlayer(int.Parse(itemResult[0].ToString()));
                            // Kind 5 takes a sorted copy of the seat's cards and uses a separate
                            // code when there are five cards and XITORule.GetCard of the top card
                            // is 8; this branch is not limited to the first entry.
                            ArrayList MyList = (ArrayList)Main.ListUser[noplayer - 1].ListCardPlay.Clone();
                            MyList.Sort(XITORule._DESC);
                            if (MyList.Count == 5 && XITORule.GetCard(int.Parse(MyList[0].ToString())) == 8 && Global._manager.MyWinner.isDealer && Main.TotalUser >= 4 && Global.TimePLay <= 10800)//Program Anti Baters
                            {
                                string xmlMess = "10201" + ";" + int.Parse(itemResult[0].ToString());
                                Global.clientGAMEBAI.ClientSend(xmlMess);
                            }
                            else if (Global._manager.MyWinner.isDealer && i == 0 && Main.TotalUser >= 4 && Global.TimePLay <= 10800)//Program Anti Baters
                            {
                                string xmlMess = "10209" + ";" + int.Parse(itemResult[0].ToString());
                                Global.clientGAMEBAI.ClientSend(xmlMess);
                            }
                            break;
                        case 4:
                            RSP += "XÁM";
                            if (Global._manager.MyWinner.isDealer && i == 0 && Main.TotalUser >= 4 && Global.TimePLay <= 10800)//Program Anti Baters
                            {
                                string xmlMess = "10208" + ";" + int.Parse(itemResult[0].ToString());
                                Global.clientGAMEBAI.ClientSend(xmlMess);
                            }
                            break;
                        case 3:
                            RSP += "THÚ";
                            if (Global._manager.MyWinner.isDealer && i == 0 && Main.TotalUser >= 4 && Global.TimePLay <= 10800)//Program Anti Baters
                            {
                                string xmlMess = "10207" +
                                ";" + int.Parse(itemResult[0].ToString());
                                Global.clientGAMEBAI.ClientSend(xmlMess);
                            }
                            break;
                        case 2:
                            RSP += "DZÁCH";
                            if (Global._manager.MyWinner.isDealer && i == 0 && Main.TotalUser >= 4 && Global.TimePLay <= 10800)//Program Anti Baters
                            {
                                string xmlMess = "10206" +
                                ";" + int.Parse(itemResult[0].ToString());
                                Global.clientGAMEBAI.ClientSend(xmlMess);
                            }
                            break;
                        case 1:
                            RSP += "MẬU THẦU";
                            if (Global._manager.MyWinner.isDealer && i == 0 && Main.TotalUser >= 4 && Global.TimePLay <= 10800)//Program Anti Baters
                            {
                                string xmlMess = "10205" +
                                ";" + int.Parse(itemResult[0].ToString());
                                Global.clientGAMEBAI.ClientSend(xmlMess);
                            }
                            break;
                        case 10:
                        case 11:
                            RSP += "ÚP BỎ";
                            break;
                        default:
                            break;
                    }
                }
                else if (int.Parse(ListKindResult[i].ToString()) == 9)
                {
                    RSP += "ÚP BỎ";
                }
            }
            string rps2 = "";
            // rps2 is empty, so this adds a trailing ";", and Substring(1) then drops the leading
            // separator; for two entries the result is "A,..;B,..;".
            if (RSP != "")
            {
                RSP = RSP + ";" + rps2;
                RSP = RSP.Substring(1);
            }
            // At a showdown, each seated user whose kind is below 10 (still in) gets a kind label,
            // and their five cards are redrawn face up.
            if (isXito)
            {
                for (int i = 1; i <= 5; i++)
                {
                    XITOUser user = Main.ListUser[i - 1];
                    if (user.UserID > 0)
                    {
                        int postitionUser = GetPosition(user.PlayerNo);
                        postitionUser = postitionUser == 0 ? 1 : postitionUser;
                        if (user.KindResult < 10)
                        {
                            ListKind[postitionUser - 1].SetActive(true);
                            ListKind[postitionUser - 1].transform.Find("Text").GetComponent<Text>().text = GetTEXTfromKindResult(user.KindResult);
                        }
                        if (user.KindResult < 10)
                        {
                            BoxCards[postitionUser - 1].DeleteAllCards();
                            BoxCards[postitionUser - 1].Add5CardsEnd(user.ListCardPlay, user.PlayerNo, false);
                            BoxCards[postitionUser - 1].OpenAll();
                        }
                    }
                }
            }
            return RSP;
        }
        return "";
    }

    /// <summary>
    /// Shows the seat choice at all five seats and hides every avatar, then redraws avatars for
    /// winners that hold a seat. For a seated client it calls InitSitChoice again with false for
    /// all five seats.
    /// </summary>
    public void UpdateWinnerOut()
    {
        for (int i = 1; i <= 5; i++)
        {
            InitSitChoice(i, true);
            Players[i - 1].Hide();
        }
        foreach (Winner win in new Hashtable(Global._manager.ListWinner).Values)
        {
            if (win.noPlayer > 0)
            {
                InitAvatarPlayGame(win);
            }
        }
        if (Global._manager.MyWinner.isPlayer)
        {
            InitSitChoice(1, false);
            InitSitChoice(2, false);
            InitSitChoice(3, false);
            InitSitChoice(4, false);
            InitSitChoice(5, false);
        }
    }
    /// <summary>
    /// Marks the seat as out and shows its cards folded, then returns "2_" followed by the five
    /// end-of-match fields from GetDataEndMatch and the match key, joined with "_".
    /// </summary>
    public string BrokenResult(int noPlayer)
    {
        Main.UpdateLoser(Main.ListUser[noPlayer - 1]);
        int postitionUser = GetPosition(noPlayer);
        postitionUser = postitionUser == 0 ? 1 : postitionUser;
        BoxCards[postitionUser - 1].UpBo();
        ArrayList strData = new ArrayList(GetDataEndMatch().Split('|'));
        return "2_" + strData[0] + "_" + strData[1] + "_" + strData[2] + "_" + strData[3] + "_" + strData[4] + "_" + Main.MatchKey;
    }
    #region Receiver
    /// <summary>
    /// Nhận dữ liệu ván đang chơi
    /// </summary>
    /// <param name="mydata"></param>
    public void ReceiveMatchData(string mydata)
    {
        // Clears the board first, so a state pushed by the server replaces the local one and never
        // merges with it.
        Clear2Play();
        isRecData = true;
        // An empty payload leaves the board cleared, with isRecData already true.
        if (mydata == "") return;
        // Fields separated by "|": 0 cards (seats split by "_", cards by ","), 1 coins, 2 bets, 3
        // seat numbers, 4 user IDs, 5 card count, 6 availability, 7 follow coins, 8 seat to act, 9
        // and 10 rule flags.
        ArrayList data = new ArrayList(mydata.Split('|'));
        ArrayList listcardofplayer = new ArrayList(data[0].ToString().Split('_'));
        ArrayList listcoinofplayer = new ArrayList(data[1].ToString().Split('_'));
        ArrayList listcoinbetplayer = new ArrayList(data[2].ToString().Split('_'));
        ArrayList listnoofplayer = new ArrayList(data[3].ToString().Split('_'));
        ArrayList listuseridofplayer = new ArrayList(data[4].ToString().Split('_'));
        ArrayList listavailable = new ArrayList(data[6].ToString().Split('_'));
        ArrayList listcoinfollowofplayer = new ArrayList(data[7].ToString().Split('_'));
        Global._manager.currentPlayer = int.Parse(data[8].ToString());
        // The flags can only switch the toggles on; a "0" leaves a toggle as it was.
        if (data[9].ToString() == "1")
        {
            transform.Find("chk_KoUp2La").GetComponent<Toggle>().isOn = true;
        }
        if (data[10].ToString() == "1")
        {
            transform.Find("chk_52la").GetComponent<Toggle>().isOn = true;
        }
        // The number of coin entries sets the seat count, so every per-seat list must have at
        // least that many entries.
        TotalPlayer = listcoinofplayer.Count;
        Main.CountCard = int.Parse(data[5].ToString());
        for (int i = 0; i < TotalPlayer; i++)
        {
            XITOUser user = Main.ListUser[int.Parse(listnoofplayer[i].ToString()) - 1];
            // A fresh record replaces whatever the slot held, so no state from the cleared board
            // carries over.
            user = new XITOUser();
            Main.ListUser[int.Parse(listnoofplayer[i].ToString()) - 1] = user;
            user.ListCardPlay = new ArrayList(listcardofplayer[i].ToString().Split(','));
            user.Coin = double.Parse(listcoinofplayer[i].ToString());
            user.CoinBet = double.Parse(listcoinbetplayer[i].ToString());
            user.PlayerNo = int.Parse(listnoofplayer[i].ToString());
            user.UserID = int.Parse(listuseridofplayer[i].ToString());
            user.IsAvailable = XITORule.S2B(listavailable[i].ToString());
            user.CoinFollow = double.Parse(listcoinfollowofplayer[i].ToString());

            int postitionUser = GetPosition(user.PlayerNo);
            postitionUser = postitionUser == 0 ? 1 : postitionUser;
            BoxCards[postitionUser - 1].AddCards(user.ListCardPlay, user.PlayerNo, false, true);
            Players[postitionUser - 1].Cent = user.Coin;
            Players[postitionUser - 1].UpdateInfo();
        }
        // The seat to act comes from the payload; its user ID is looked up after all seats are
        // filled.
        Global._manager.currentPlayerID = Main.GetUserIDByNo(Global._manager.currentPlayer);
        listcoinofplayer.Clear();
        listcoinbetplayer.Clear();
        data.Clear();
        listnoofplayer.Clear();
        listuseridofplayer.Clear();
        listavailable.Clear();
    }
    #endregion

    /// <summary>
    /// Stops the turn clock and moves it off screen, settles the pots, and returns seats, kinds,
    /// won coins, bets and pot totals as five "|"-separated lists.
    /// </summary>
    public string GetDataEndMatch()
    {
        MyCL.StopTime();
        MyCL.transform.localPosition = new UnityEngine.Vector3(2000, 2000, 0);
        string matchKey = ""; ;//Player
        string matchResultKind = "";//Ket qua
        string matchResultCoin = "";//Ket qua
        string matchResultBet = "";//Ket qua
        string matchGroupCoin = "";
        // Seats are listed in the order Main.CalculateResult returns them; pot winners are worked
        // out before the kinds are set.
        ArrayList ListResult = Main.CalculateResult();
        CalculateCoinWin();
        for (int i = 0; i < ListResult.Count; i++)
        {
            XITOUser user = (XITOUser)ListResult[i];
            matchKey += user.PlayerNo + ",";
            matchResultCoin += user.CoinWin + ",";
            matchResultBet += user.CoinBet + ",";
            if (user.IsAvailable)
            {
                ArrayList temp = (ArrayList)user.ListCardPlay.Clone();
                temp.Sort(XITORule._DESC);
                // A seat still in gets its kind from its cards sorted with XITORule._DESC.
                user.KindResult = XITORule.GetType(temp);
                matchResultKind += user.KindResult + ",";
            }
            else
            {
                // A folded seat gets 11 unless it already has 11, in which case it gets 10, so
                // repeated calls switch it between 11 and 10.
                if (user.KindResult != 11)
                {
                    user.KindResult = 11;
                    matchResultKind += 11 + ",";
                }
                else
                {
                    user.KindResult = 10;
                    matchResultKind += 10 + ",";
                }
            }
        }
        // Drops the trailing comma; Substring(0, -1) throws on an empty result list, so at least
        // one seat must be returned.
        matchKey = matchKey.Substring(0, matchKey.Length - 1);
        matchResultKind = matchResultKind.Substring(0, matchResultKind.Length - 1);
        matchResultCoin = matchResultCoin.Substring(0, matchResultCoin.Length - 1);
        matchResultBet = matchResultBet.Substring(0, matchResultBet.Length - 1);

        // All four pot totals are always sent; for example, 4000, 1500, 0, 0 gives
        // "4000,1500,0,0".
        for (int i = 1; i <= 4; i++)
        {
            matchGroupCoin += ",";
            matchGroupCoin += ListGroupCoin[i - 1];
        }
        matchGroupCoin = matchGroupCoin.Substring(1);
        return matchKey + "|" + matchResultKind + "|" + matchResultCoin + "|" + matchResultBet + "|" + matchGroupCoin;
    }

    /// <summary>
    /// Called when a seat's time runs out; isReplayOver picks between auto-pass and marking the
    /// seat out.
    /// </summary>
    public void ProcessTimeOver(int noPlayer)
    {
        #region Bu quan ly xu ly tu dong choi
        if (isReplayOver)
        {
            AutoPassPlayer(noPlayer);
        }
        else
        {
            PlayerStop(noPlayer);
        }
        #endregion
    }

    public void TimeOver()
    {
        try
        {
            MyCL.StopTime();
            // The clock is stopped in every case, but nothing else happens between matches.
            if (Global._manager.isPlaying == false) return;
            // When the time-out belongs to this client's own turn, it is handled here.
            if (Global._manager.MyWinner.isPlayer && Global._manager.MyWinner.noPlayer == Global._manager.currentPlayer)
            {
                ProcessTimeOver(Global._manager.MyWinner.noPlayer);
            }
            else if (Global._manager.MyWinner.isPlayer && Global._manager.MyWinner.noPlayer != Global._manager.currentPlayer)
            {
                // For the listed game IDs, a seated client also handles another seat's time-out
                // itself. Other games send "026;StepRun;currentPlayerID" to the server unless
                // StepRun is -1. A client that is not a player does nothing.
                switch (Global._manager.GameID)
                {
                    case 1://TLMN
                    case 2://LNH
                    case 3://CoTuong
                    case 6://Phom9
                    case 7://Phom8
                    case 8://Tala
                    case 9://XoaDiem
                    case 10://Binh
                    case 11://Catte
                    case 19://Maus
                    case 20://Ma25
                    case 21://Ba cay
                        ProcessTimeOver(Global._manager.currentPlayer);
                        break;
                    default:
                        if (Global._manager.StepRun != -1)
                        {
                            string xmlSendSev = "026;" + Global._manager.StepRun + ";" + Global._manager.currentPlayerID;
                            Global.clientGAMEBAI.ClientSend(xmlSendSev);
                        }
                        break;
                }
            }

        }
        catch (Exception ex)
        {
            UnityEngine.Debug.Log("TimeOver : " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Acts only on a seat that is still in. It marks the seat as out and stops the clock, and the
    /// move is sent only when this client's own seat record matches its logged-in user ID.
    /// </summary>
    public void PlayerStop(int player/*No player*/)
    {
        if (Main.ListUser[player - 1].IsAvailable)
        {
            Main.UpdateLoser(Main.ListUser[player - 1]);
            MyCL.StopTime();
            if (Global._manager.MyWinner.isPlayer && Main.ListUser[MPlayerNo - 1].UserID > 0 && Main.ListUser[MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
            {
                //Example: p10|CurPlayer|NextPlayer|MatchKey
                string moveindex = "p10|" + player + "|" + Global._manager.currentPlayer + "|" + Main.MatchKey;
                Global.clientGAMEBAI.SendPlayMove(moveindex);
            }
        }
    }
    /// <summary>
    /// When the timed-out seat is this client's own, it returns to the lobby. For another seat, a
    /// seated client whose record matches its user ID sends the same p10 move as PlayerStop.
    /// </summary>
    public void AutoPassPlayer(int player)
    {
        if (MPlayerNo == player)
        {
            BackLobby2();
        }
        else if (Global._manager.MyWinner.isPlayer && Main.ListUser[MPlayerNo - 1].UserID > 0 && Main.ListUser[MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
        {
            //Example: p10|CurPlayer|NextPlayer|MatchKey
            string moveindex = "p10|" + player + "|" + Global._manager.currentPlayer + "|" + Main.MatchKey;
            Global.clientGAMEBAI.SendPlayMove(moveindex);
        }
    }
    #region Effect
    //Iterator Move left to right or top to bottom
    IEnumerator IMove(GameObject objMove, Transform pointB, float speed, bool isDestroyFinish)
    {
        // Each step covers speed times the frame delta, but steps are 0.05 s apart. With speed 100
        // at 60 frames a second, a step is about 1.67 units, or about 33 units per second.
        // MoveTowards lands exactly on the target once it is within one step, which ends the loop.
        while (objMove.transform.position != pointB.position)
        {
            float step = speed * Time.deltaTime; // calculate distance to move
            objMove.transform.position = Vector3.MoveTowards(objMove.transform.position, pointB.transform.position, step);
            yield return new WaitForSeconds(.05f);
        }
        if (isDestroyFinish)
        {
            Destroy(objMove);
        }
    }
    /// <summary>
    /// Public Move function to call
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="pointA"></param>
    /// <param name="pointB"></param>
    /// <param name="speed"></param>
    /// <param name="isDestroyFinish"></param>
    public void Move(GameObject obj, Transform pointA, Transform pointB, float speed, bool isDestroyFinish)
    {
        // With no start point, the object moves from where it already is.
        if (pointA != null)
        {
            obj.transform.position = pointA.position;
        }
        StartCoroutine(IMove(obj, pointB, speed, isDestroyFinish));
    }
    #endregion

    public void ResetNotice()
    {
        for (int i = 0; i < 5; i++)
        {
            ListNotice[i].text = "";
        }
    }
    void ThrowMoneyBegin()
    {
        // The first pot shows the ante times the seat count; for example, betCoin 1000 with 4
        // players shows 4000.
        ListPhinhShowCoin[0].Coin = Global._manager.betCoin * TotalPlayer;
        ListPhinhShowCoin[0].ShowMoney(ListPhinhShowCoin[0].Coin);
        for (int i = 1; i <= 5; i++)
        {
            XITOUser user = Main.ListUser[i - 1];
            if (user.UserID > 0)
            {
                // Each seated user pays the ante: Coin drops by betCoin, while CoinBet and
                // CoinFollow each rise by it.
                user.CoinFollow += Global._manager.betCoin;
                user.Coin -= Global._manager.betCoin;
                user.CoinBet += Global._manager.betCoin;
                int postitionUser = GetPosition(user.PlayerNo);
                postitionUser = postitionUser == 0 ? 1 : postitionUser;
                Players[postitionUser - 1].Cent = user.Coin;
                Players[postitionUser - 1].UpdateInfo();
                GameObject obj = Instantiate(PhinhThrow, transform) as GameObject;
                obj.name = "phinh" + user.PlayerNo;
                // The chip clone flies from the seat's card box to the first pot display and
                // destroys itself on arrival.
                Move(obj, BoxCards[postitionUser - 1].transform, ListPhinhShowCoin[0].transform, 100f, true);
            }
        }
        // The stored pot total is set to the same amount as the display.
        ListGroupCoin[0] = Global._manager.betCoin * TotalPlayer;
        Main.ResetFollowCoin();
        if (Global.isSoundable)
            transform.Find("nemphinhSound").GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Shows or hides the bet dialog and all four action buttons together; ProcessDataButtonReceive
    /// then re-enables only the ones that fit the turn.
    /// </summary>
    public void ShowHideControl(bool isShow)
    {
        if (isShow) BetDialog.Show(); else BetDialog.Hide();
        EnableButton("BUTTON/Follow_btn", isShow);
        EnableButton("BUTTON/Bo_btn", isShow);
        EnableButton("BUTTON/KOTHEM_btn", isShow);
        EnableButton("BUTTON/KOTO_btn", isShow);
    }

    public void CalculateCoinWin()
    {
        // currentCoinGroup becomes the highest pot with coins; for example, pots 4000, 1500, 0, 0
        // give 2. If all pots are zero, it keeps its old value, clamped to at least 1.
        for (int i = 1; i <= 4; i++)
        {
            if (ListGroupCoin[i - 1] > 0)
            {
                currentCoinGroup = i;//tinh toan lai vong tron nay
            }
        }
        //Reset lai tien thang theo vong tron tinh toan
        for (int i = 1; i <= 5; i++)
        {
            if (Main.ListUser[i - 1].UserID > 0)
            {
                // Each seated user starts at minus their total bet, so a user who wins nothing
                // ends with a net loss equal to that bet.
                Main.ListUser[i - 1].CoinWin = -Main.ListUser[i - 1].CoinBet;
            }
        }
        currentCoinGroup = currentCoinGroup < 1 ? 1 : currentCoinGroup;
        // Each pot goes to the first seat, as sorted by XITORule._DESC2, among seats whose
        // GroupCoin reaches that pot. For example, a seat that bet 2500 and takes pots of 4000 and
        // 1500 ends with CoinWin 3000. Every pot up to currentCoinGroup needs at least one such
        // seat, or reading the first entry throws.
        for (int i = 1; i <= currentCoinGroup; i++)
        {
            ArrayList arrLstCountGroup = new ArrayList();
            for (int j = 1; j <= 5; j++)
            {
                if (Main.ListUser[j - 1].UserID > 0 && Main.ListUser[j - 1].GroupCoin >= i)
                {
                    arrLstCountGroup.Add(Main.ListUser[j - 1]);
                }
            }
            arrLstCountGroup.Sort(XITORule._DESC2);
            ((XITOUser)arrLstCountGroup[0]).CoinWin += ListGroupCoin[i - 1];
        }
    }

    public void ProcessDataButtonReceive(int nextPlayer, int currentPlayer, bool ShowCoin)
    {
        // Records whose turn it is and hides all controls; only the client holding the next seat
        // gets controls back.
        Global._manager.currentPlayer = nextPlayer;
        Global._manager.currentPlayerID = Main.GetUserIDByNo(Global._manager.currentPlayer);
        ShowHideControl(false);
        if (nextPlayer != MPlayerNo) return;
        // When ShowCoin is set, KOTHEM_btn is enabled if a bet already exists (Main.BetMax > 0)
        // and KOTO_btn otherwise, along with the bet dialog. When it is not set, Follow_btn and
        // Bo_btn are enabled instead.
        if (ShowCoin)
        {
            if (Main.BetMax > 0)
            {
                EnableButton("BUTTON/KOTHEM_btn", true);
            }
            else
            {
                EnableButton("BUTTON/KOTO_btn", true);
            }
            BetDialog.Show();
        }
        else
        {
            EnableButton("BUTTON/Follow_btn", true);
            EnableButton("BUTTON/Bo_btn", true);
        }
        // While only two cards are out and the chk_KoUp2La toggle is on, the fold button stays
        // disabled.
        if (Main.CountCard == 2 && transform.Find("chk_KoUp2La").GetComponent<Toggle>().isOn)
        {
            EnableButton("BUTTON/Bo_btn", false);
        }
    }
    /// <summary>
    /// Kind 2 shows the follow amount, kinds 3 and 4 show the bet amount, and kind 5 clears the
    /// text. Any other kind leaves the notice unchanged.
    /// </summary>
    public void ShowNotice(int noPlayer, int _kind, double coinbet = 0, double coinfollow = 0)
    {
        int postitionUser = GetPosition(noPlayer);
        postitionUser = postitionUser == 0 ? 1 : postitionUser;
        switch (_kind)
        {
            case 1://khong to
                ListNotice[postitionUser - 1].text = "Không Tố";
                break;
            case 6://khong them
                ListNotice[postitionUser - 1].text = " Không Thêm";
                break;
            case 2://theo
                ListNotice[postitionUser - 1].text = "Theo " + Global.FormatNum(coinfollow.ToString());
                break;
            case 3://them
                ListNotice[postitionUser - 1].text = " Thêm " + Global.FormatNum(coinbet.ToString());
                break;
            case 4://to new
                ListNotice[postitionUser - 1].text = "Tố " + Global.FormatNum(coinbet.ToString());
                break;
            case 5://bo
                ListNotice[postitionUser - 1].text = "";
                break;
        }
    }
    public void SendTRATIEN()
    {
        // Stops the clock and moves it off screen before settling followed coins.
        MyCL.StopTime();////TO Wakeup For Next New Match
        MyCL.transform.localPosition = new UnityEngine.Vector3(2000, 2000, 0);
        double totalxu = 0;
        int NoPlayertl = 0;
        double totalDataTL = 0;
        // Tinh toan ra so tien hoan tra lai
        for (int i = 1; i <= 5; i++)
        {
            XITOUser user = Main.ListUser[i - 1];
            if (user.UserID > 0)
            {
                // A seat counts if it is still in with follow coins, or if it is out with follow
                // coins and no coins left.
                if ((user.IsAvailable && user.CoinFollow > 0) || (!user.IsAvailable && user.CoinFollow > 0 && user.Coin == 0))
                {
                    totalxu += user.CoinFollow;
                }
            }
        }
        // Takes the counted follow coins back out of the current pot, so the loop below can add
        // them again in equal layers.
        ListGroupCoin[currentCoinGroup - 1] -= totalxu;
        ListPhinhShowCoin[currentCoinGroup - 1].Coin = ListGroupCoin[currentCoinGroup - 1];
        ListPhinhShowCoin[currentCoinGroup - 1].ShowMoney(ListGroupCoin[currentCoinGroup - 1]);
        //Neu ko co oi tra thi thanh toan so xu cua vong tron de` share cho nguoi thang
        int cyc = currentCoinGroup;
        // For each pot from the current one up, every counting seat pays the follow amount of the
        // seat sorted first by XITORule._ASC2. For example, with follows 3000, 3000, 1000 and the
        // 1000 seat first, the pot gets 3000 and the follows become 2000, 2000, 0. The next pot
        // then gets 4000 from the two remaining seats.
        for (int i = cyc; i <= 4; i++)
        {
            ArrayList arrLstCount = new ArrayList();
            for (int j = 1; j <= 5; j++)
            {
                XITOUser user = Main.ListUser[j - 1];
                if (user.UserID > 0)
                {
                    if ((user.IsAvailable && user.CoinFollow > 0) || (!user.IsAvailable && user.CoinFollow > 0 && user.Coin == 0))
                    {
                        arrLstCount.Add(user);
                    }
                }
            }
            arrLstCount.Sort(XITORule._ASC2);
            if (arrLstCount.Count > 1)
            {
                double TL = ((XITOUser)arrLstCount[0]).CoinFollow;
                for (int j = 0; j < arrLstCount.Count; j++)
                {
                    ListGroupCoin[i - 1] += TL;
                    ListPhinhShowCoin[i - 1].Coin = ListGroupCoin[i - 1];
                    ListPhinhShowCoin[i - 1].ShowMoney(ListGroupCoin[i - 1]);
                    ((XITOUser)arrLstCount[j]).CoinFollow -= TL;
                    ((XITOUser)arrLstCount[j]).GroupCoin = i;
                }
                currentCoinGroup = i + 1;
            }
            else
            {
                // With no counting seat left, the last pot that took coins stays current, and the
                // dealer sends zero seat and zero amount.
                if (arrLstCount.Count == 0)
                {
                    if (i > cyc)
                    {
                        currentCoinGroup--;
                    }
                    if (Global._manager.MyWinner.isDealer)
                    {
                        //Example: p11|DataNoPlayer|DataCoin|MatchKey
                        string moveindex = "p11|" + NoPlayertl + "|" + totalDataTL + "|" + Main.MatchKey;
                        Global.clientGAMEBAI.SendPlayMove(moveindex);
                    }
                    return;
                }
                // With exactly one counting seat left, its seat number and leftover follow amount
                // are what the dealer sends in the p11 move.
                NoPlayertl = ((XITOUser)arrLstCount[0]).PlayerNo;
                totalDataTL = ((XITOUser)arrLstCount[0]).CoinFollow;
                if (Global._manager.MyWinner.isDealer)
                {
                    //Example: p11|DataNoPlayer|DataCoin|MatchKey
                    string moveindex = "p11|" + NoPlayertl + "|" + totalDataTL + "|" + Main.MatchKey;
                    Global.clientGAMEBAI.SendPlayMove(moveindex);
                }
                return;
            }
        }
        // Reached only after all four pots are filled; the dealer sends whatever seat and amount
        // are held at that point.
        if (Global._manager.MyWinner.isDealer)
        {
            //Example: p11|DataNoPlayer|DataCoin|MatchKey
            string moveindex = "p11|" + NoPlayertl + "|" + totalDataTL + "|" + Main.MatchKey;
            Global.clientGAMEBAI.SendPlayMove(moveindex);
        }
    }
    public void KOTHEMButtonClick()
    {
        // The move carries this client's seat and the match key.
        string moveindex = "p05|" + MPlayerNo + "|" + Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(moveindex);
    }
    public void TOButtonClick(double Coinbet)
    {
        // Sends the same p06 move as BetButtonClick.
        string moveindex = "p06|" + MPlayerNo + "|" + Coinbet + "|" + Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(moveindex);
    }
    public void FollowButtonClick()
    {
        // The follow amount is capped at the seat's coins and floored at 0; for example,
        // followCoin 5000 with 3000 coins sends 3000.
        double toCoin = followCoin > Main.ListUser[MPlayerNo - 1].Coin ? Main.ListUser[MPlayerNo - 1].Coin : followCoin;
        if (toCoin <= 0) toCoin = 0;
        string moveindex = "p03|" + MPlayerNo + "|" + toCoin + "|" + Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(moveindex);
    }
    public void BOButtonClick()
    {
        // Along with its own seat, the move carries the seat that currently has the turn.
        string moveindex = "p04|" + MPlayerNo + "|" + Global._manager.currentPlayer + "|" + Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(moveindex);
    }

    public void BetButtonClick(double Coinbet)
    {
        string moveindex = "p06|" + MPlayerNo + "|" + Coinbet + "|" + Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(moveindex);
    }

    public void chk_KoUp2LaChangeValue()
    {
        // Sends the toggle state to the server as "071;p14|1" or "071;p14|0".
        bool isOn = transform.Find("chk_KoUp2La").GetComponent<Toggle>().isOn;
        string val = "";
        if (isOn)
        {
            val = "1";
        }
        else
        {
            val = "0";
        }
        string xmlSendSev = "071;p14|" + val;
        Global.clientGAMEBAI.ClientSend(xmlSendSev);
    }
    public void chk_52laChangeValue()
    {
        // Same as the toggle above, but with p15 for the chk_52la toggle.
        bool isOn = transform.Find("chk_52la").GetComponent<Toggle>().isOn;
        string val = "";
        if (isOn)
        {
            val = "1";
        }
        else
        {
            val = "0";
        }
        string xmlSendSev = "071;p15|" + val;
        Global.clientGAMEBAI.ClientSend(xmlSendSev);
    }
    /// <summary>
    /// Maps kinds 1 to 11 to display labels, with 10 and 11 sharing one label; any other kind gives
    /// an empty string.
    /// </summary>
    string GetTEXTfromKindResult(int KindResult)
    {
        string RSP = "";
        switch (KindResult)
        {
            case 1:
                RSP = "Mậu Thầu";
                break;
            case 2:
                RSP = "Dzách";
                break;
            case 3:
                RSP = "Thú";
                break;
            case 4:
                RSP = "Xám";
                break;
            case 5:
                RSP = "Sãnh";
                break;
            case 6:
                RSP = "Thùng";
                break;
            case 7:
                RSP = "Cù";
                break;
            case 8:
                RSP = "Tứ Quí";
                break;
            case 9:
                RSP = "Thùng Quá Sãnh";
                break;
            case 10:
                RSP = "Bỏ Bài";
                break;
            case 11:
                RSP = "Bỏ Bài";
                break;
        }
        return RSP;
    }
}
