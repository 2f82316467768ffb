/*
 * Runs the client side of a seven-seat poker table. Start builds slot-indexed UI lists and a
 * POKERBoard model. Before each hand, ClearUI, UpdatePlayerID and Clear2Play rebuild the seat
 * users from Global._manager.ListWinner and reset the board. During a hand,
 * ProcessDataButtonReceive enables the local seat's controls, the click handlers send
 * "pXX|…|MatchKey" moves through Global.clientGAMEBAI, and SendTRATIEN splits followed coins into
 * up to six pot groups. At the end, CalculateCoinWin pays out those groups, GetDataEndMatch
 * serializes the outcome, and DisplayResult parses a result string to update coins and reveal
 * cards. Main.ListUser is indexed by seat minus one, while every UI list is indexed by the slot
 * that GetPosition returns for a seat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class GamePlayManager_POKER : GamePlayManager
{
    /// <summary>
    /// Looked up in Start. ClearUI uses it to call SendRandomize when the local user is the dealer.
    /// </summary>
    private OnUIGameReceive_POKER UIMessage;
    public Sprite[] cardFaces;
    /// <summary>
    /// Local user's seat, copied from MyWinner.noPlayer in Clear2Play. Code that reads
    /// Main.ListUser[MPlayerNo - 1] needs it to be 1..7; DisplayResult checks that it is greater
    /// than 0 first.
    /// </summary>
    public int MPlayerNo = 0;
    public bool isTimeOver = false;
    public bool isRecData = false;
    public POKERBoard Main;
    public int MaxPlayer;
    public int iAutopos;
    public int TotalPlayer = 7;
    /// <summary>
    /// Chooses the timeout path in ProcessTimeOver: true leads to AutoPassPlayer, false leads to
    /// PlayerStop.
    /// </summary>
    public bool isReplayOver = true;
    public double maxBET, minBET, haftBET;
    /// <summary>
    /// One-based index into ListGroupCoin naming the pot group that takes new contributions.
    /// SendTRATIEN advances it, CalculateCoinWin recomputes it, and ClearBoard resets it to 1.
    /// </summary>
    public int currentCoinGroup = 1;
    /// <summary>
    /// followCoin is what FollowButtonClick sends after capping it at the local user's Coin.
    /// </summary>
    public double followCoin, coinFollowReturn;
    public GameObject PhinhThrow;
    public GameObject CardBack;
    /// <summary>
    /// Totals for six pot groups, where index = group - 1. A user's GroupCoin is the highest group
    /// that user has paid into.
    /// </summary>
    public List<double> ListGroupCoin = new List<double>();
    /// <summary>
    /// Displays parallel to ListGroupCoin. Every change to a group is mirrored here through Coin
    /// and ShowMoney.
    /// </summary>
    public List<DialogPhinhPOKER> ListPhinhShowCoin = new List<DialogPhinhPOKER>();
    /// <summary>
    /// BoxCards, Box2Cards, ListNotice and ListKind are indexed by UI slot (GetPosition result
    /// minus one), not by seat.
    /// </summary>
    public List<BoxCardPOKER> BoxCards = new List<BoxCardPOKER>();
    public List<GameObject> Box2Cards = new List<GameObject>();
    public List<Text> ListNotice = new List<Text>();
    public List<GameObject> ListKind = new List<GameObject>();
    public BoxCardPOKER Box5Cards;
    public BetDialogPOKER BetDialog;
    public GameObject WinFX;
    // Use this for initialization
    void Start()
    {
        // pos3 through pos8 each shift the seat order one more step to the right, and pos1 equals
        // pos2. They are added to the inherited ListPos in this order.
        int[] pos1 = { 1, 2, 3, 4, 5, 6, 7 };
        int[] pos2 = { 1, 2, 3, 4, 5, 6, 7 };
        int[] pos3 = { 7, 1, 2, 3, 4, 5, 6 };
        int[] pos4 = { 6, 7, 1, 2, 3, 4, 5 };
        int[] pos5 = { 5, 6, 7, 1, 2, 3, 4 };
        int[] pos6 = { 4, 5, 6, 7, 1, 2, 3 };
        int[] pos7 = { 3, 4, 5, 6, 7, 1, 2 };
        int[] pos8 = { 2, 3, 4, 5, 6, 7, 1 };
        ListPos.Add(pos1);
        ListPos.Add(pos2);
        ListPos.Add(pos3);
        ListPos.Add(pos4);
        ListPos.Add(pos5);
        ListPos.Add(pos6);
        ListPos.Add(pos7);
        ListPos.Add(pos8);
        // Each child is found by name. A missing child makes GetComponent run on null and throw,
        // and Start has no try block.
        UIMessage=transform.Find("OnUIGameReceive").GetComponent<OnUIGameReceive_POKER>();
        msgBox = transform.Find("MessageBox").GetComponent<MessageBox>();
        menu = transform.Find("Menu").GetComponent<MenuGamePlay>();
        chatBox = transform.Find("Chat").GetComponent<ChatManager>();
        InfoUserDetailDlg = transform.Find("InfoUserDetailDlg").GetComponent<InfoUserDetail>();
        SmileList = transform.Find("SmileList").GetComponent<SmileListManager>();
        MyCL = transform.Find("TimerCoundown").GetComponent<RadialTimeCount>();
        BetDialog = transform.Find("BetDialog").GetComponent<BetDialogPOKER>();
        Box5Cards = transform.Find("Box5Cards").GetComponent<BoxCardPOKER>();
        // -1 equals SleepTimeout.NeverSleep, so the device screen stays on during the game.
        Screen.sleepTimeout = ((int)-1);
        // The per-slot lists are built with maxPlayer entries, but later loops index seven slots,
        // so this value must be at least 7.
        Global._manager.maxPlayer = Global.GetMaxPlayer(Global._manager.GameID);
        for (int i = 0; i < Global._manager.maxPlayer; i++)
        {
            bubbleChat.Add(transform.Find("BUBLECHAT/BubleChat" + (i + 1)).GetComponent<BubbleChatManager>());
            Players.Add(transform.Find("PLAYERINFO/PlayerInfo" + (i + 1)).GetComponent<PlayerInfoManager>());
            BoxCards.Add(transform.Find("BOXCARD/BoxCard" + (i + 1)).GetComponent<BoxCardPOKER>());
            Box2Cards.Add(transform.Find("BOX2CARDS/Box2Cards" + (i + 1)).gameObject);
        }
        // Six pot groups start at 0, each paired with its display.
        for (int i = 0; i < 6; i++)
        {
            ListGroupCoin.Add(0.0);
            ListPhinhShowCoin.Add(transform.Find("PHINHCOIN/DialogPhinh" + (i + 1)).GetComponent<DialogPhinhPOKER>());
        }
        for (int i = 0; i < 7; i++)
        {
            ListNotice.Add(transform.Find("TEXT/Notice" + (i + 1)).GetComponent<Text>());
            ListKind.Add(transform.Find("KIND/Kind" + (i + 1)).gameObject);
        }
        // Main is created only after every list is filled, then InitDataBegin runs.
        Main = new POKERBoard();
        InitDataBegin();
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void InitDataBegin()
    {
        // Failures are logged and not rethrown, so the table can stay partly initialized.
        try
        {
            transform.Find("BoardName_txt").GetComponent<Text>().text = Global._manager.boardName;
            // Shows the bet in thousands. For example, betCoin 5000 becomes FormatNum("5") + "K".
            transform.Find("Bet_txt").GetComponent<Text>().text = Global.FormatNum(((double)(Global._manager.betCoin / 1000f)).ToString()) + "K";
            InitPlayers();          
        }
        catch (Exception e)
        {
            Debug.Log("InitDataBegin:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }
    /// <summary>
    /// Resets the table for a new hand. UpdatePlayerID must run before Clear2Play, because
    /// Clear2Play reads Global._manager.totalPlayer, which UpdatePlayerID sets.
    /// </summary>
    public void ClearUI()
    {
        try
        {
            transform.Find("Bet_txt").GetComponent<Text>().text = Global.FormatNum(((double)(Global._manager.betCoin / 1000f)).ToString()) + "K";
            Global._manager.StepRun = 0;
            EnableButton("StartGame_btn", false);
            UpdatePlayerID();
            Clear2Play();
            if (Global._manager.MyWinner.isPlayer)
            {
                transform.Find("View_btn").gameObject.SetActive(false);    
            }
            if (Global._manager.MyWinner.isDealer)
            {
                // Only the dealer's client sends the randomize request, so it goes out once per
                // table.
                UIMessage.SendRandomize();
            }
            Global._manager.minPlayer = (int)0;
        }
        catch (Exception e)
        {
            Debug.Log("ClearUI:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }

    /// <summary>
    /// Replaces all seven seat users with new POKERUser objects, then fills each seat held by a
    /// playing winner and counts them. A noPlayer outside 1..7 throws, and the empty catch hides
    /// it, leaving the counts partly updated.
    /// </summary>
    private void UpdatePlayerID()
    {
        try
        {
            Global._manager.totalPlayer = 0;
            int pos;
            for (int i = 1; i <= 7; i++)
            {
                Main.ListUser[i - 1] = new POKERUser();
            }
            // Iterates a Hashtable copy of ListWinner, so changes to ListWinner during the loop do
            // not affect it.
            foreach (Winner item in new System.Collections.Hashtable(Global._manager.ListWinner).Values)//lọc những thằng ngồi thôi
            {

                if (item.isPlayer)
                {
                    pos = item.noPlayer;//lay so ghe ngoi
                    Main.ListUser[pos - 1].UserID = item.UserID;//gắn so nguoi choi
                    Main.ListUser[pos - 1].PlayerNo = pos;//gắn so ghe
                    Main.ListUser[pos - 1].Coin = item.WinCoin;//gắn tiền
                    Main.ListUser[pos - 1].NickName = item.NickName;//gắn nickname
                    Global._manager.totalPlayer++;
                }
            }

            TotalPlayer = Global._manager.totalPlayer;
        }
        catch
        {

        }
        return;

    }

    /// <summary>
    /// Clears the board, then takes the local seat and the player count from the global manager and
    /// passes the count to Main. Errors are swallowed.
    /// </summary>
    private void Clear2Play()
    {
        try
        {
            ClearBoard();
            MPlayerNo = Global._manager.MyWinner.noPlayer;
            TotalPlayer = Global._manager.totalPlayer;
            isRecData = false;
            isTimeOver = false;
            Main.UpdateTotalUser(TotalPlayer);
        }
        catch
        {
        }
    }

    //reset bang
    public void ClearBoard()
    {
        // Resets all seven slots and the matching seat users. Both are indexed by the same i here.
        for (int i = 0; i < 7; i++)
        {
            BoxCards[i].DeleteAllCards();
            BoxCards[i].Hide();
            Main.ListUser[i].Reset();
            ListKind[i].SetActive(false);
            Box2Cards[i].SetActive(false);
        }
        for (int i = 0; i < 6; i++)
        {
            ListGroupCoin[i] = 0.0;
            ListPhinhShowCoin[i].Reset();
        }

        // The five shared board cards are cleared in the UI and in Main.BoardCard.
        Box5Cards.DeleteAllCards();
        Main.BoardCard.Clear();
        ResetNotice();
        currentCoinGroup = 1;
        maxBET = 0;
        minBET = 0;
        haftBET = 0;
        followCoin = 0;
        coinFollowReturn = 0;
        ShowHideControl(false);
        // The star marker is hidden by moving it far off-screen.
        transform.Find("Star").transform.localPosition = new Vector3(-2000.0f, -2000.0f);
        Main.BetMax = 0;
        // -1 marks dealer, small-blind and big-blind seats as not yet assigned.
        Main.PosD = -1;
        Main.PosSB = -1;
        Main.PosBB = -1;
    }

    //ket thuc game tra data
    public string GetDataEndMatch()
    {
        MyCL.StopTime();
        // The countdown is stopped and parked off-screen so it does not show over the result.
        MyCL.transform.localPosition = new Vector3(2000.0f, 2000.0f);
        string s_player = "", s_Kind = "", s_coin = "", s_betcoin = "", s_groupcoin ="";

        //tinh diem
        ArrayList lstUser = Main.CalculateResult();
        // Fills every seated user's CoinWin from the pot groups before the loop reads it.
        CalculateCoinWin();
        for (int i = 0; i < lstUser.Count; i++)
        {
            POKERUser user = (POKERUser)lstUser[i];
            s_player += user.PlayerNo + ",";
            s_coin += user.CoinWin + ",";
            s_betcoin += user.CoinBet + ",";
            if (user.IsAvailable)
            {
                // Sorts a clone, so the user's own ListCardMax keeps its order.
                ArrayList temp_lst = (ArrayList)user.ListCardMax.Clone();
                temp_lst.Sort(POKERRule._DESC);
                user.KindResult = POKERRule.GetType(temp_lst);
                s_Kind += user.KindResult + ",";
            }
            else
            {
                // A user who is no longer available and not yet at 11 gets 11. A user already at
                // 11 gets 10. Both codes show as fold text in GetTEXTfromKindResult.
                if (user.KindResult != 11)
                {
                    user.KindResult = 11;//UPbai
                    s_Kind += 11 + ",";//UPbai
                }
                else
                {
                    user.KindResult = 10;//BOBAI
                    s_Kind += 10 + ",";//BOBAI
                }
            }
        }
        // Each Substring removes the trailing comma. An empty user list would make the length -1
        // and throw, so CalculateResult must return at least one user.
        s_player = s_player.Substring(0, s_player.Length - 1);
        s_Kind = s_Kind.Substring(0, s_Kind.Length - 1);
        s_coin = s_coin.Substring(0, s_coin.Length - 1);
        s_betcoin = s_betcoin.Substring(0, s_betcoin.Length - 1);

        // Only groups 1 to 4 are written. The leading comma is removed at the Substring below.
        for (int i = 1; i <= 4; i++)
        {
            s_groupcoin += ",";
            s_groupcoin += ListGroupCoin[i - 1];
        }
        s_groupcoin = s_groupcoin.Substring(1);

        return s_player + "|" + s_Kind + "|" + s_coin + "|" + s_betcoin + "|" + s_groupcoin;
    }
    /// <summary>
    /// Calls InitSitChoice(i, true) and hides the info panel for every slot, then rebuilds avatars
    /// for every winner with a seat. If the local user is seated, it calls InitSitChoice(i, false)
    /// for all seven.
    /// </summary>
    public void UpdateWinnerOut()
    {
        for (int i = 1; i <= 7; i++)
        {
            InitSitChoice(i, true);
            ((PlayerInfoManager)Players[i - 1]).Hide();

        }
        foreach (Winner item in new System.Collections.Hashtable(Global._manager.ListWinner).Values)//lọc những thằng ngồi thôi
        {
            if (item.noPlayer > 0)
            {
                InitAvatarPlayGame(item);
            }
        }
        if (Global._manager.MyWinner.isPlayer)
        {
            InitSitChoice((int)1, false);
            InitSitChoice((int)2, false);
            InitSitChoice((int)3, false);
            InitSitChoice((int)4, false);
            InitSitChoice((int)5, false);
            InitSitChoice((int)6, false);
            InitSitChoice((int)7, false);
        }
    }
    /// <summary>
    /// Routes a timeout for seat noPlayer to AutoPassPlayer or PlayerStop, depending on
    /// isReplayOver.
    /// </summary>
    public void ProcessTimeOver(int noPlayer)
    {
        if (isReplayOver)
        {
            AutoPassPlayer(noPlayer);
        }
        else
        {
            PlayerStop(noPlayer);
        }
    }
    //het time
    public void TimeOver()
    {
        try
        {
            MyCL.StopTime();

            if (!Global._manager.isPlaying)
                return;
            if (Global._manager.MyWinner.isPlayer && Global._manager.MyWinner.noPlayer == Global._manager.currentPlayer)
            {
                ProcessTimeOver(Global._manager.MyWinner.noPlayer);
            }
            else
                if (Global._manager.MyWinner.isPlayer && Global._manager.MyWinner.noPlayer != Global._manager.currentPlayer)
                {
                    switch (Global._manager.GameID)
                    {
                        case 1://danh bai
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
                                string msg = "026;" + Global._manager.StepRun + ";" + Global._manager.currentPlayerID;
                                Global.clientGAMEBAI.ClientSend(msg);
                            }
                            break;
                    }
                }
        }
        catch (Exception e)
        {
            Debug.Log("TimeOver : " + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }
    //het time
    public void PlayerStop(int player)
    {
        if (Main.ListUser[player-1].IsAvailable)
        {
            Main.UpdateLoser(Main.ListUser[player - 1]);
            MyCL.StopTime();
            if (Global._manager.MyWinner.isPlayer && Main.ListUser[MPlayerNo - 1].UserID > 0 && Main.ListUser[MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
            {
                string msg = "p10|" + player + "|" + Global._manager.currentPlayer+"|"+ Main.MatchKey;
                Global.clientGAMEBAI.SendPlayMove(msg);
            }
        }

    }
    /// <summary>
    /// If the timed-out seat is the local one, the client calls BackLobby2. Otherwise a seated
    /// local user reports the timeout with the same p10 message that PlayerStop sends.
    /// </summary>
    public void AutoPassPlayer(int player)
    {
        if (MPlayerNo == player)
        {
            BackLobby2();
        }
        else
        {
            if (Global._manager.MyWinner.isPlayer && Main.ListUser[MPlayerNo - 1].UserID > 0 && Main.ListUser[MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
            {
                string msg = "p10|" + player + "|" + Global._manager.currentPlayer + "|"+ Main.MatchKey;
                Global.clientGAMEBAI.SendPlayMove(msg);
            }
        }
    }

    /// <summary>
    /// Marks the seat as loser, turns its slot's cards with UpBo, and rebuilds the end data. It
    /// returns "2_" plus GetDataEndMatch's five parts joined by "_" plus MatchKey. A GetPosition
    /// result of 0 is treated as slot 1.
    /// </summary>
    public string BrokenResult(int noPlayer)
    {
        Main.UpdateLoser(Main.ListUser[noPlayer - 1]);
        int p = GetPosition(noPlayer);
        p = p == 0 ? 1 : p;
        BoxCards[p - 1].UpBo();
        ArrayList lstResult = new ArrayList(GetDataEndMatch().Split('|'));
        return "2_" + lstResult[0] + "_" + lstResult[1] + "_" + lstResult[2] + "_" + lstResult[3] + "_" + lstResult[4] + "_" + Main.MatchKey;
    }
    //UI
    public string DisplayResult(string szR, string moreInfo)
    {
        ResetNotice();
        ShowHideControl(false);

        // Removes every "P", so "P12=a,500;P7=a,-500" becomes "12=a,500;7=a,-500".
        szR = szR.Replace("P", "");
        if (!Global._manager.MyWinner.isPlayer)
        {
            // Spectators recompute ListCardMax locally before the cards are shown.
            Main.UpdateListCardMax();
        }

        string formatstring = "";
        // "" and "_" mean there is no result, and the method returns an empty string.
        if (szR != "_" && szR != "")
        {
            string[] arrResult = szR.Split(';');
            string[] arrKind = moreInfo.Split(',');
            string _stateWinner = "";
            bool checkcardshow = false;
            int noPlayerWIN = 0;
            for (int i = 0; i < arrResult.Length; i++)
            {
                string[] result = arrResult[i].Split('=');
                string[] values = result[1].Split(',');

                // result[0] is a user ID. GetNoPlayer turns it into a seat to find the user.
                POKERUser user = Main.ListUser[Main.GetNoPlayer(int.Parse(result[0])) - 1];
                int p = GetPosition(user.PlayerNo);
                p = p == 0 ? 1 : p;
                
                _stateWinner += ";" + Main.GetNickNameByUserID(int.Parse(result[0])) + "," + Global.FormatNum(values[1]) + ",";


                ListNotice[p - 1].text = Global.FormatNum(values[1]);
                if (i == 0)
                {
                    // The win effect sits over the winner's slot and is destroyed after 10
                    // seconds.
                    GameObject fxWin = (GameObject)GameObject.Instantiate(WinFX, transform);
                    fxWin.transform.localPosition = new Vector3(BoxCards[p - 1].transform.localPosition.x, BoxCards[p - 1].transform.localPosition.y, -3765);
                    Destroy(fxWin, 10);

                    if (MPlayerNo > 0 && int.Parse(result[0]) == Main.ListUser[MPlayerNo - 1].UserID)
                    {
                        if (Global.isSoundable)
                            transform.Find("soundWin").GetComponent<AudioSource>().Play();
                    }
                    noPlayerWIN = user.PlayerNo;
                }

                user.KindResult = int.Parse(arrKind[i]);
                // Coin gets back the stake plus the signed amount. For example, Coin 1000, CoinBet
                // 200 and amount 500 give 1700.
                user.Coin += user.CoinBet + double.Parse(values[1]);

                ((PlayerInfoManager)Players[p - 1]).Cent = user.Coin;
                ((PlayerInfoManager)Players[p - 1]).UpdateInfo();

                double value = double.Parse(values[1]);

                // Hand names are written only after seven cards with more than one player still
                // available. That same condition later triggers ShowCardEnd.
                if (Main.CountCard == 7 && Main.GetAmountUserAvailable() > 1)
                {
                    checkcardshow = true;
                    switch (int.Parse(arrKind[i]))
                    {
                        case 9:
                            _stateWinner += "THÙNG PHÁ SÃNH";
                            break;
                        case 8:
                            _stateWinner += "TỨ QUÍ";
                            break;
                        case 7:
                            _stateWinner += "CÙ";
                            break;
                        case 6:
                            _stateWinner += "THÙNG";
                            break;
                        case 5:
                            _stateWinner += "SÃNH";
                            break;
                        case 4:
                            _stateWinner += "XÁM";
                            break;
                        case 3:
                            _stateWinner += "THÚ";
                            break;
                        case 2:
                            _stateWinner += "DZÁCH";
                            break;
                        case 1:
                            _stateWinner += "MẬU THẦU";
                            break;
                        case 10:
                        case 11:
                            _stateWinner += "ÚP BỎ";
                            break;
                    }
                }
                else
                {
                    if (int.Parse(arrKind[i]) != 9)
                    {
                        _stateWinner += "";
                    }
                    else
                    {
                        _stateWinner += "ÚP BỎ";
                    }
                }
            }

            formatstring = "";
            if (_stateWinner != "")
            {
                // Appends ";" plus the empty formatstring, then removes the leading ";" added by
                // the first entry.
                _stateWinner += ";" + formatstring;
                _stateWinner = _stateWinner.Substring(1);
            }

            if (checkcardshow)
            {
                ShowCardEnd(noPlayerWIN);
            }
            return _stateWinner;
        }
        return "";
    }
    /// <summary>
    /// Restores a match in progress. Fields split by "|": 0 cards per user ("_" then ","), 1 coins,
    /// 2 bets, 3 seats, 4 user IDs, 5 card count, 6 statuses, 7 follow amounts, 8 current seat.
    /// Per-user lists line up by index, and an empty string only resets the table.
    /// </summary>
    public void ReceiveMatchData(string mydata)
    {
        UpdatePlayerID();
        Clear2Play();
        isRecData = true;
        if (mydata == "")
            return;

        ArrayList arrData = new ArrayList(mydata.Split('|'));
        ArrayList lstCardPlay = new ArrayList(arrData[0].ToString().Split('_'));
        ArrayList lstCoin = new ArrayList(arrData[1].ToString().Split('_'));
        ArrayList lstCoinBet = new ArrayList(arrData[2].ToString().Split('_'));
        ArrayList lstPos = new ArrayList(arrData[3].ToString().Split('_'));
        ArrayList lstID = new ArrayList(arrData[4].ToString().Split('_'));
        ArrayList lstStatus = new ArrayList(arrData[6].ToString().Split('_'));
        ArrayList lstFollow = new ArrayList(arrData[7].ToString().Split('_'));
        Global._manager.currentPlayer = int.Parse(arrData[8].ToString());
        // The number of coin entries sets how many users are read from each "_" list.
        TotalPlayer = lstCoin.Count;
        Main.CountCard = int.Parse(arrData[5].ToString());
        for (int i = 0; i < TotalPlayer; i++)
        {
            POKERUser user = Main.ListUser[int.Parse(lstPos[i].ToString()) - 1];
            user = new POKERUser();
            Main.ListUser[int.Parse(lstPos[i].ToString()) - 1] = user;
            user.ListCardPlay = new ArrayList(lstCardPlay[i].ToString().Split(','));
            user.Coin = double.Parse(lstCoin[i].ToString());
            user.CoinBet = double.Parse(lstCoinBet[i].ToString());
            user.PlayerNo = int.Parse(lstPos[i].ToString());
            user.UserID = int.Parse(lstID[i].ToString());
            // S2B turns the status text into the availability flag.
            user.IsAvailable = POKERRule.S2B(lstStatus[i].ToString());
            user.CoinFollow = double.Parse(lstFollow[i].ToString());

            int p = GetPosition(user.PlayerNo);
            Box2Cards[p - 1].gameObject.SetActive(true);
            ((PlayerInfoManager)Players[p - 1]).Cent = user.Coin;
            ((PlayerInfoManager)Players[p - 1]).UpdateInfo();
        }
        // The current seat's user ID is looked up after all seat users are rebuilt.
        Global._manager.currentPlayerID = Main.GetUserIDByNo(Global._manager.currentPlayer);

        lstCoin.Clear();
        lstCoinBet.Clear();
        arrData.Clear();
        lstPos.Clear();
        lstID.Clear();
        lstStatus.Clear();
    }
    /// <summary>
    /// Clears the action labels in all seven slots.
    /// </summary>
    public void ResetNotice()
    {
        for (int i = 0; i < 7; i++)
        {
            ListNotice[i].text = "";
        }
    }
    /// <summary>
    /// Shows or hides the bet dialog and sets all four action buttons together.
    /// </summary>
    public void ShowHideControl(bool isShow)
    {
        if (isShow)
            BetDialog.Show();
        else BetDialog.Hide();
        EnableButton("BUTTON/Follow_btn", isShow);
        EnableButton("BUTTON/Bo_btn", isShow);
        EnableButton("BUTTON/KOTHEM_btn", isShow);
        EnableButton("BUTTON/KOTO_btn", isShow);
    }
    /// <summary>
    /// Moves toward pointB's current position every 0.05 seconds, stepping speed * Time.deltaTime
    /// each time. MoveTowards never overshoots, so the loop ends when the positions are exactly
    /// equal.
    /// </summary>
    IEnumerator IMove(GameObject objMove, Transform pointB, float speed, bool isDestroyFinish)
    {
        while (objMove.transform.position != pointB.position)
        {
            float step = speed * Time.deltaTime;
            objMove.transform.position = Vector3.MoveTowards(objMove.transform.position, pointB.transform.position, step);
            yield return new WaitForSeconds(0.05f);
        }
        if (isDestroyFinish)
            GameObject.Destroy(objMove);
    }
    /// <summary>
    /// A null pointA keeps obj where it is. The move then runs as a coroutine on this component.
    /// </summary>
    public void Move(GameObject obj, Transform pointA, Transform pointB, float speed, bool isDestroyFinish)
    {
        if (pointA != null)
            obj.transform.position = pointA.position;
        StartCoroutine(IMove(obj, pointB, speed, isDestroyFinish));
    }
    //-------------------------------process nhan data master gui ve---------
    public void ProcessDataButtonReceive(int nextPlayer, int currentPlayer, bool ShowCoin)
    {
        Global._manager.currentPlayer = nextPlayer;
        Global._manager.currentPlayerID = Main.GetUserIDByNo(Global._manager.currentPlayer);

        ShowHideControl(false);
        if (nextPlayer != MPlayerNo)
            return;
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
    }

    /// <summary>
    /// Sends p05 with the local seat.
    /// </summary>
    public void KOTHEMButtonClick()
    {
        string msg = "p05|" + MPlayerNo + "|" + Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(msg);

    }
    /// <summary>
    /// Sends p06 with the chosen amount. BetButtonClick sends the same message.
    /// </summary>
    public void TOButtonClick(double Coinbet)
    {
        string msg = "p06|" + MPlayerNo + "|" + Coinbet + "|" + Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(msg);
    }
    public void FollowButtonClick()
    {
        // Caps the call at the local user's Coin, then floors it at 0. For example, followCoin 800
        // with Coin 500 sends 500.
        double dbCoinFollow = followCoin > Main.ListUser[MPlayerNo - 1].Coin ? Main.ListUser[MPlayerNo - 1].Coin : followCoin;
        if (dbCoinFollow <= 0)
            dbCoinFollow = 0;
        string msg = "p03|" + MPlayerNo + "|" + dbCoinFollow + "|" + Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(msg);

    }
    /// <summary>
    /// Sends p04 with the local seat and the seat whose turn it is.
    /// </summary>
    public void BOButtonClick()
    {
        string msg = "p04|" + MPlayerNo + "|" + Global._manager.currentPlayer + "|" + Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(msg);
    }
    public void BetButtonClick(double Coinbet)
    {
        string msg = "p06|" + MPlayerNo + "|" + Coinbet + "|" + Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(msg);
    }
    /// <summary>
    /// Sets currentCoinGroup to the highest group with a positive total, or keeps it if none is
    /// positive, clamped to at least 1. Each seated user starts at -CoinBet. Each group's total
    /// then goes to the first eligible user after _DESC2 sorting, where eligible means GroupCoin is
    /// at least that group. Each group up to currentCoinGroup needs at least one such user, or
    /// list[0] throws.
    /// </summary>
    public void CalculateCoinWin()
    {
        for (int i = 1; i <= 6; i++)
        {
            if (ListGroupCoin[i - 1] > 0)
            {
                currentCoinGroup = i;
            }
        }
        for (int i = 1; i <= 7; i++)
        {
            if (Main.ListUser[i - 1].UserID > 0)
            {
                // CoinWin starts as the user's full stake lost, and won group totals are added to
                // it below.
                Main.ListUser[i - 1].CoinWin = -Main.ListUser[i - 1].CoinBet;
            }
        }
        currentCoinGroup = currentCoinGroup < 1 ? 1 : currentCoinGroup;
        for (int i = 1; i <= currentCoinGroup; i++)
        {
            ArrayList list = new ArrayList();
            for (int j = 1; j <= 7; j++)
            {
                if (Main.ListUser[j - 1].UserID > 0 && Main.ListUser[j - 1].GroupCoin >= i)
                {
                    list.Add(Main.ListUser[j - 1]);
                }
            }
            list.Sort(POKERRule._DESC2);
            ((POKERUser)list[0]).CoinWin += ListGroupCoin[i - 1];
        }

    }
    /// <summary>
    /// Labels a seat's action: 1 Không Tố, 6 Không Thêm, 2 Theo plus coinfollow, 3 Thêm plus
    /// coinbet, 4 Tố plus coinbet. Code 5 clears the label, and other codes leave it unchanged.
    /// </summary>
    public void ShowNotice(int noPlayer, int _kind, double coinbet, double coinfollow)
    {

        int p = GetPosition(noPlayer);
        p = p == 0 ? 1 : p;
        switch (_kind)
        {
            case 1:
                ListNotice[p - 1].text = "Không Tố";
                break;
            case 6:
                ListNotice[p - 1].text = " Không Thêm";
                break;
            case 2:
                ListNotice[p - 1].text = "Theo " + Global.FormatNum(coinfollow.ToString());
                break;
            case 3:
                ListNotice[p - 1].text = " Thêm " + Global.FormatNum(coinbet.ToString());
                break;
            case 4:
                ListNotice[p - 1].text = "Tố " + Global.FormatNum(coinbet.ToString());
                break;
            case 5:
                ListNotice[p - 1].text = "";
                break;
        }
    }
    /// <summary>
    /// Moves the coins followed this round out of the current group and splits them into layered
    /// groups. Contributors are seated users with CoinFollow over 0 who are either available, or
    /// unavailable with Coin 0. For each group, every contributor adds the first sorted user's
    /// CoinFollow. A single leftover contributor has the rest reported back.
    /// </summary>
    public void SendTRATIEN()
    {
        MyCL.StopTime();
        MyCL.transform.localPosition = new Vector3(2000.0f, 2000.0f);
        double groupcoin = 0;
        int nMinPlayer = 0;
        double valuereturn = 0;

        for (int i = 1; i <= 7; i++)
        {
            POKERUser user = Main.ListUser[i - 1];
            if (user.UserID > 0)
            {
                // This contributor test is repeated inside the group loop below and must stay the
                // same in both places.
                if ((user.IsAvailable && user.CoinFollow > 0) || ((!user.IsAvailable && user.CoinFollow > 0 && user.Coin == 0)))
                {
                    groupcoin += user.CoinFollow;
                }
            }
        }
        // The current group's total already includes these follows, so they are removed here
        // before being put back group by group.
        ListGroupCoin[currentCoinGroup - 1] -= groupcoin ;
        ListPhinhShowCoin[currentCoinGroup - 1].Coin = ListGroupCoin[currentCoinGroup - 1];
        ListPhinhShowCoin[currentCoinGroup - 1].ShowMoney(ListGroupCoin[currentCoinGroup - 1]);
        //dịch cũ
        int oldCurrentGroup = currentCoinGroup;
        for (int j = oldCurrentGroup; j <= 6; j++)
        {
            ArrayList list = new ArrayList();
            for (int i = 1; i <= 7; i++)
            {
                POKERUser user = Main.ListUser[i - 1];
                if (user.UserID > 0)
                {
                    if ((user.IsAvailable && user.CoinFollow > 0) || ((!user.IsAvailable && user.CoinFollow > 0 && user.Coin == 0)))
                    {
                        list.Add(user);
                    }
                }
            }
            // The amount each contributor adds to group j is the CoinFollow of the first user
            // after _ASC2 sorting.
            list.Sort(POKERRule._ASC2);
            if (list.Count > 1)
            {
                double lowerCoin = ((POKERUser)list[0]).CoinFollow;
                for (int h = 0; h < list.Count; h++)//them tien phinh
                {
                    // For example, with follows of 100 and 300 sorted in that order, group j gains
                    // 200, and the two users are left with 0 and 200.
                    ListGroupCoin[j - 1] += lowerCoin;
                    ListPhinhShowCoin[j - 1].Coin = ListGroupCoin[j - 1];
                    ListPhinhShowCoin[j - 1].ShowMoney(ListGroupCoin[j - 1]);
                    ((POKERUser)list[h]).CoinFollow -= lowerCoin;
                    ((POKERUser)list[h]).GroupCoin = j;
                }
                // Once a group is filled, the next group becomes current and the loop continues
                // with the remaining CoinFollow amounts.
                currentCoinGroup = j + 1;
            }
            else
            {
                if (list.Count == 0)
                {
                    if (j > oldCurrentGroup)
                    {
                        // If no one is left after at least one group was filled, the index is
                        // moved back to the last group that was filled.
                        currentCoinGroup--;
                    }
                    if (Global._manager.MyWinner.isDealer)
                    {
                        // The dealer reports "p11|0|0|MatchKey" when there is nothing to return.
                        string msg = "p11|" + nMinPlayer + "|" + valuereturn + "|" + Main.MatchKey;
                        Global.clientGAMEBAI.SendPlayMove(msg);
                    }
                    return;

                }
                else
                {
                    // When only one contributor is left, that user's remaining CoinFollow is
                    // returned to them, and the dealer sends their seat and amount in p11.
                    nMinPlayer = ((POKERUser)list[0]).PlayerNo;
                    valuereturn = ((POKERUser)list[0]).CoinFollow;
                    if (Global._manager.MyWinner.isDealer)
                    {
                        string msg = "p11|" + nMinPlayer + "|" + valuereturn + "|" + Main.MatchKey;
                        Global.clientGAMEBAI.SendPlayMove(msg);
                    }
                    return;
                }
             
            }
            
        }
        if (Global._manager.MyWinner.isDealer)
        {
            string msg = "p11|" + nMinPlayer + "|" + valuereturn + "|" + Main.MatchKey;
            Global.clientGAMEBAI.SendPlayMove(msg);
        }
    }
    /// <summary>
    /// Puts commas around both sides of the best-hand list so the lookup matches whole card codes:
    /// ",1," does not match inside ",12,". The first two hole cards not in the best hand get
    /// ShowBaiMo. Each of the five board cards gets SetBestCard if it is in the best hand,
    /// otherwise ShowBaiMo.
    /// </summary>
    public void ProcessWinnerBest(POKERUser user)
    {
        string t = "," + Global.ArrToString(user.ListCardMax, ",") + ",";
        for (int k = 0; k < 2; k++)
        {
            string test = "," + user.ListCardPlay[k] + ",";

            if (t.IndexOf(test) == -1)
            {
                int p = GetPosition(user.PlayerNo);
                BoxCards[p - 1].ShowBaiMo(int.Parse(user.ListCardPlay[k].ToString()));
            }
        }
        for (int k = 0; k < 5; k++)
        {
            string test = "," + Main.BoardCard[k] + ",";
            if (t.IndexOf(test) == -1)
            {
                Box5Cards.ShowBaiMo(int.Parse(Main.BoardCard[k].ToString()));
            }
            else
            {
                Box5Cards.SetBestCard(int.Parse(Main.BoardCard[k].ToString()));
            }
        }
    }
    /// <summary>
    /// Maps codes 1–9 to hand names, and both 10 and 11 to fold text. Any other code gives "".
    /// </summary>
    private string GetTEXTfromKindResult(int KindResult)
    {
        string s = "";
        switch (KindResult)
        {

            case 1:
                s = "Mậu Thầu";
                break;
            case 2:
                s = "Dzách";
                break;
            case 3:
                s = "Thú";
                break;
            case 4:
                s = "Xám";
                break;
            case 5:
                s = "Sãnh";
                break;
            case 6:
                s = "Thùng";
                break;
            case 7:
                s = "Cù";
                break;
            case 8:
                s = "Tứ Quí";
                break;
            case 9:
                s = "Thùng Quá Sãnh";
                break;
            case 10:
                s = "Bỏ Bài";
                break;
            case 11:
                s = "Bỏ Bài";
                break;
        }
        return s;
    }
    /// <summary>
    /// Acts only on seated users with KindResult below 10, so folded seats keep their state. Each
    /// such seat shows its hand name and open cards (adding the cards if the box is empty) and
    /// hides its two-card back. The winner gets best-card highlighting, and every other seat gets
    /// ShowAllBaiMo.
    /// </summary>
    private void ShowCardEnd(int noPlayerWIN)
    {
        for (int i = 1; i <= 7; i++)
        {
            POKERUser user = Main.ListUser[i - 1];
            if (user.UserID > 0)
            {
                int p = GetPosition(user.PlayerNo);
                if (user.KindResult < 10)
                {
                    ListKind[p - 1].SetActive(true);
                    ListKind[p - 1].transform.Find("Text").GetComponent<Text>().text = GetTEXTfromKindResult(user.KindResult);
                }
                if (user.KindResult < 10)
                {
                    BoxCards[p - 1].Show();
                    if (BoxCards[p - 1].Cards.Count == 0)
                    {
                        BoxCards[p - 1].DeleteAllCards();
                        BoxCards[p - 1].AddCards(user.ListCardPlay, user.PlayerNo, true, true);
                    }
                    Box2Cards[p - 1].gameObject.SetActive(false);
                    if (user.PlayerNo != noPlayerWIN)
                    {
                        BoxCards[p - 1].ShowAllBaiMo();
                    }
                    else
                    {
                        ProcessWinnerBest(user);
                    }
                }
            }
        }
    }
}
