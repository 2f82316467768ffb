/*
 * Drives the client side of an eight-seat card table. Start wires scene children, builds the
 * seat-rotation rows and creates Main. ClearUI resets a round by rebuilding seats from
 * Global._manager.ListWinner before clearing the board. Button handlers send pipe-delimited
 * "pNN|..." moves through Global.clientGAMEBAI. Server data comes back through ReceiveMatchData,
 * PlayerStop, BrokenResult and DisplayResult, which open the remaining hands, paint win/loss
 * labels and build a summary string. Main's ListUser holds per-seat CAOUser state, indexed by seat
 * number minus one and shared by all handlers, while TimeOver decides whether an expired turn is
 * handled locally or reported to the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GamePlayManager_CAO : GamePlayManager
{
	#region "Variables"
	/// <summary>
	/// Found under the child named OnUIGameReceive in Start. It triggers dealing for the dealer in
	/// ClearUI and opens a seat's cards before results are shown.
	/// </summary>
	private OnUIGameReceive_CAO UIMessage;
    /// <summary>
    /// Board state whose ListUser is indexed by seat number minus one throughout. Start creates it
    /// before InitDataBegin, and every round and result handler reads it.
    /// </summary>
    public CAOBoard Main;

    public int MaxPlayer;
    public int iAutopos = 0;
    public bool isRecData = false;
	//Can biet la co phai nguoi choi ko
    public int MPlayerNo = 1;
    /// <summary>
    /// Starts at 8 but is overwritten from Global._manager.totalPlayer in UpdatePlayerID and
    /// Clear2Play, and from the coin-list length in ReceiveMatchData. ClearUI multiplies it by the
    /// bet to get the group pot.
    /// </summary>
    public int TotalPlayer = 8;
	//Biet co bi timeover hay ko
    public bool isTimeOver = false;
    //Set 1 bien la do choi xong chua ac
    //true la choi tiep
    public bool isReplayOver = true;
    public bool turnon;
    //So tien cuoc lon nhat
    public double maxBET = 0;
	//So tien cuoc nho nhat
    public double minBET = 0;
	//nua cua So tien cuoc lon nhat
    public double haftBET = 0;
	//Set trang thai cua game
	//0.Nhom nhan tien
	//1.Chuan bi
	//2.Bat Bai
	//3.Anim Bung bai
	//4.Lat Bai
	//5.Ket qua
	//6.Trang
    public int NumClick = 0;
    /// <summary>
    /// Value 1 allows CreateGroupBetButtonClick and makes AutoPassPlayer send p04. Value 2 makes
    /// AutoPassPlayer send p05. Any other value sends nothing on auto-pass.
    /// </summary>
    public int StatusBoard;
    /// <summary>
    /// Reset to 1 by ClearBoard at the start of each round.
    /// </summary>
    public int currentCoinGroup = 1;
    /// <summary>
    /// Filled in Start in the order BoxCard1, BoxCard2 and so on. ClearBoard and UpdatePlayerID
    /// index entries 0 to 7, while ReceiveMatchData indexes it by the display position from
    /// GetPosition rather than by seat.
    /// </summary>
    public List<BoxCardCAO> BoxCards;
    public Sprite[] cardFaces;
    public Text MsgBet;
    public BetDialogCAO betDialog;
    public ConfirmDialogManager confirmDialog;
    public BoxCardNanBaiCAO BoxCardNanBai;
    //Group:buoc 1
    public double GroupCoin1;
    #endregion

    #region "UnityFunction"
    /// <summary>
    /// Order matters here: the ListPos rows and component lookups come first, then the per-seat
    /// loop, and Main is created before InitDataBegin. These lookups sit outside any try block, so
    /// a missing child under any Find path throws here.
    /// </summary>
    void Start()
    {
        //Khoi tao list thu tu avatar
        int[] List0 = { 1, 2, 3, 4, 5, 6, 7, 8 };
        // For a seat k from 1 to 8, ListPos[k] is the sequence 1..8 rotated so that 1 sits at
        // index k-1; for example, row 3 is {7,8,1,2,...}. Index 0 holds a copy of row 1.
        int[] List1 = { 1, 2, 3, 4, 5, 6, 7, 8 };
        int[] List2 = { 8, 1, 2, 3, 4, 5, 6, 7 };
        int[] List3 = { 7, 8, 1, 2, 3, 4, 5, 6 };
        int[] List4 = { 6, 7, 8, 1, 2, 3, 4, 5 };
        int[] List5 = { 5, 6, 7, 8, 1, 2, 3, 4 };
        int[] List6 = { 4, 5, 6, 7, 8, 1, 2, 3 };
        int[] List7 = { 3, 4, 5, 6, 7, 8, 1, 2 };
        int[] List8 = { 2, 3, 4, 5, 6, 7, 8, 1 };
        ListPos.Add(List0);
        ListPos.Add(List1);
        ListPos.Add(List2);
        ListPos.Add(List3);
        ListPos.Add(List4);
        ListPos.Add(List5);
        ListPos.Add(List6);
        ListPos.Add(List7);
        ListPos.Add(List8);
        UIMessage = transform.Find("OnUIGameReceive").GetComponent<OnUIGameReceive_CAO>();
        msgBox = transform.Find("MessageBox").GetComponent<MessageBox>();
        menu = transform.Find("Menu").GetComponent<MenuGamePlay>();
        MyCL = transform.Find("TimerCoundown").GetComponent<RadialTimeCount>();
        chatBox = transform.Find("Chat").GetComponent<ChatManager>();
        InfoUserDetailDlg = transform.Find("InfoUserDetailDlg").GetComponent<InfoUserDetail>();
        SmileList = transform.Find("SmileList").GetComponent<SmileListManager>();
        betDialog = transform.Find("BetDialog").GetComponent<BetDialogCAO>();
		confirmDialog = transform.Find ("ConfirmDialog").GetComponent<ConfirmDialogManager> ();
        BoxCardNanBai = transform.Find("BoxCardNanBai").GetComponent<BoxCardNanBaiCAO>();

        // Keeps the device screen from dimming or locking during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        //Lay so nguoi max
        Global._manager.maxPlayer = Global.GetMaxPlayer(Global._manager.GameID);
        // Collects one bubble, PlayerInfo and BoxCard per seat up to maxPlayer, in seat-number
        // order, so list index i matches the child-name suffix i+1.
        for (int i = 0; i < Global._manager.maxPlayer; i++)
        {
            bubbleChat.Add(transform.Find("BubleChat" + (i + 1)).GetComponent<BubbleChatManager>());
            Players.Add(transform.Find("PLAYERINFO/PlayerInfo" + (i + 1)).GetComponent<PlayerInfoManager>());
            BoxCards.Add(transform.Find("BoxCard/BoxCard" + (i + 1)).GetComponent<BoxCardCAO>());
        }
        //Khoi tao bien Main
        Main = new CAOBoard();
        //Khoi tao nhung du lieu dau tien
        InitDataBegin();
    }

    void Update()
    {
    }

    /// <summary>
    /// Closes the game socket if it exists and is connected, then the general socket. Any exception
    /// is logged rather than propagated during shutdown.
    /// </summary>
    public void OnApplicationQuit()
    {
        try
        {
            if (Global.clientGAMEBAI != null && Global.clientGAMEBAI.IsConnertedServer())
            {
                Global.clientGAMEBAI.SocketClose();
            }

            if (Global.clientGENERAL.IsConnertedServer())
            {
                Global.clientGENERAL.SocketClose();
            }
        }
        catch (Exception ex)
        {
            Debug.Log("OnApplicationQuit:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    ///<summary>
    ///Clear cac thng so cua UI</summary>
    public void ClearUI()
    {
        try
        {
            // Shows the bet in thousands with a K suffix, formatted by Global.FormatNum.
            transform.Find("Bet_txt").GetComponent<Text>().text = Global.FormatNum((Global._manager.betCoin / 1000).ToString())+"K";

            // StepRun restarts at 0 here; TimeOver reports a timeout to the server only when
            // StepRun is not -1.
            Global._manager.StepRun = 0;

            EnableButton("StartGame_btn", false);
            BoxCardNanBai.Hide();

            if (Global._manager.MyWinner.isPlayer == true)
            {
                transform.Find("View_btn").gameObject.SetActive(false);
            }

            // UpdatePlayerID must run before Clear2Play. It recounts Global._manager.totalPlayer,
            // which Clear2Play copies into TotalPlayer and passes to Main.UpdateTotalUser.
            UpdatePlayerID();
            //Cap nhat nguoi choi
            Clear2Play();
            //Reset lai cac thong so
            transform.Find("Message_txt").GetComponent<Text>().text = "";
            NumClick = 0;
            //Hide Button And Info
            for (int i = 0; i < 8; i++)
            {
                //Tien Win
                EnableButton("COINWIN/CoinWin" + (i + 1), false);
                //Group
                EnableButton("GroupBet/group" + (i + 1), false);
                //SOLO
                EnableButton("SOLO/Solo" + (i + 1), false);
                EnableButton("READY/Ready" + (i + 1), false);
                EnableButton("POINT/Point" + (i + 1), false);
            }

			//Open Card button
            EnableButton("OpenCard_btn", false);
			//No Solo chk
            EnableButton("NoSOLO_chk", false);
			//Bat dau hien thi nhan tien
            transform.Find("group0").gameObject.SetActive(true);
            // The group pot is the bet times the seated players. For example, betCoin 1000 with 5
            // seated players shows 5000, formatted by CAORule.FormatStringNumber.
            GroupCoin1 = Global._manager.betCoin * TotalPlayer;
            transform.Find("group0/Coin").GetComponent<Text>().text = CAORule.FormatStringNumber(GroupCoin1);

            //Neu Dealer thi gui phat bai
            if (Global._manager.MyWinner.isDealer == true)
            {
                // Only the dealer's client triggers dealing, through UIMessage.SendRandomize.
                UIMessage.SendRandomize();
            }
            //Bat dau bo sung min player
            Global._manager.minPlayer = 0;
        }
        catch (Exception ex)
        {
            Debug.Log("CAO ClearUI:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
	
	///<summary>
    ///Cap nhat UserId</summary>
    private void UpdatePlayerID()
    {
        try
        {
            Global._manager.totalPlayer = 0;
            int playerNo;
            //Xoa bo bai
            for (int i = 1; i <= 8; i++)
            {
                // Every seat gets a fresh CAOUser first, so a seat without a current player keeps
                // no earlier player's data.
                Main.ListUser[i - 1] = new CAOUser();
                BoxCards[i - 1].DeleteAllCards();
            }
            //Cap nhat player
            foreach (Winner winner in new Hashtable(Global._manager.ListWinner).Values)
            {
                //Do co the spactator nen can check xem do co choi hay khong
                if (winner.isPlayer == true)
                {
                    // The loop iterates a Hashtable copy of ListWinner, so changes to the original
                    // during the loop do not break enumeration, and spectators are skipped.
                    // noPlayer is used as a one-based seat, so a value with no matching slot
                    // throws and is caught below, leaving TotalPlayer unchanged.
                    playerNo = winner.noPlayer;
                    Main.ListUser[playerNo-1].UserID = winner.UserID;
                    Main.ListUser[playerNo-1].PlayerNo = playerNo;
                    Main.ListUser[playerNo-1].Coin = winner.WinCoin;
                    Main.ListUser[playerNo - 1].NickName = winner.NickName;
                    Global._manager.totalPlayer++;
                }
            }
            TotalPlayer = Global._manager.totalPlayer;
        }
        catch (Exception ex)
        {
            Debug.Log("CAO UpdatePlayerID:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
	///<summary>
    ///Cap nhat luot choi trc</summary>
    private void Clear2Play()
    {
        try
        {
            //Reset bo bai
            ClearBoard();
            // MPlayerNo and TotalPlayer are refreshed from the shared manager after the board is
            // cleared, and isTimeOver is cleared for the new round.
            MPlayerNo = Global._manager.MyWinner.noPlayer;
            TotalPlayer = Global._manager.totalPlayer;
            //Biet co bi timeover hay ko
            isTimeOver = false;
            //Cap nhat so user
            Main.UpdateTotalUser(TotalPlayer);
            for (int j = 1; j <= 8; j++)
            {
                // Hides the mini group-bet indicators for all eight seats.
                transform.Find("GroupBetMini/GroupBetMini" + j).GetComponent<CAOGroupBetMini>().HideAllSubGroup();
            }
        }
        catch (Exception ex)
        {
            Debug.Log("Clear2Play:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Resets every CAOUser in Main and removes all cards from the eight card boxes. Clear2Play
    /// calls it first.
    /// </summary>
    public void ClearBoard()
    {
        for (int i = 0; i < 8; i++)
        {
            Main.ListUser[i].Reset();
            BoxCards[i].DeleteAllCards();
        }
        currentCoinGroup = 1;

    }
    /// <summary>
    /// Shows the board name and bet, then calls InitPlayers. Start calls it once, after Main
    /// exists.
    /// </summary>
    public void InitDataBegin()
    {
        try
        {
            transform.Find("BoardName_txt").GetComponent<Text>().text = Global._manager.boardName;
            transform.Find("Bet_txt").GetComponent<Text>().text = Global.FormatNum((Global._manager.betCoin / 1000).ToString()) + "K";
            InitPlayers();
        }
        catch (Exception ex)
        {
            Debug.Log("InitDataBegin:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Sends "p06|bet|mySeat|myUserID" only when this client is a player and the board record for
    /// its seat holds its own UserID. A spectator, or a client whose seat record does not match,
    /// sends nothing.
    /// </summary>
    public void CreateGroupBet(double BetCoin)
    {
        if (Global._manager.MyWinner.isPlayer == true && Main.ListUser[MPlayerNo - 1].UserID > 0 && Main.ListUser[MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
        {
            string temp = "p06|" + BetCoin + "|" + Global._manager.MyWinner.noPlayer + "|" + Global._manager.MyWinner.UserID;
            Global.clientGAMEBAI.SendPlayMove(temp, 0);
        }
    }
    /// <summary>
    /// Sends a solo invitation as "p10|mySeat|myUserID|inviteeSeat|inviteeUserID|bet|MatchKey",
    /// under the same own-seat check as CreateGroupBet.
    /// </summary>
    public void CreateBetSolo(double BetCoin,int PlayerNoInvite,int UserIDInvite)
    {
        if (Global._manager.MyWinner.isPlayer == true && Main.ListUser[MPlayerNo - 1].UserID > 0 && Main.ListUser[MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
        {
            string temp = "p10|" + Global._manager.MyWinner.noPlayer + "|" + Global._manager.MyWinner.UserID + "|" + PlayerNoInvite + "|" + UserIDInvite + "|" + BetCoin+"|"+Main.MatchKey;
            Global.clientGAMEBAI.SendPlayMove(temp, 0);
        }
    }
	//San sang
    public void SanSangButtonClick()
    {
        // Requires a seat number above 0. Each send adds to NumClick, which ProcessKetQua checks.
        if (Global._manager.MyWinner.isPlayer == true && Global._manager.MyWinner.noPlayer > 0)
        {
            string temp = "p09|"+Global._manager.MyWinner.noPlayer +"|"+Global._manager.MyWinner.UserID;
            Global.clientGAMEBAI.SendPlayMove(temp, 0);
            NumClick++;
        }
    }
	//Su kien click tao nhom
    public void CreateGroupBetButtonClick()
    {
        // Opens the bet dialog in kind 1 only while StatusBoard is 1 and this client holds a seat.
        if (Global._manager.MyWinner.isPlayer == true && Global._manager.MyWinner.noPlayer > 0 && StatusBoard == 1)
        {
            //Mo ra betbox
            betDialog.Kind = 1;
            betDialog.Show();
        }
    }
	//Su kien click tao solo
    public void SOLOButtonClick()
    {
        // Reads the clicked button from the EventSystem; a name such as "Solo3" maps to
        // Main.ListUser[2]. A name containing "Solo" with a non-numeric remainder makes int.Parse
        // throw, and this method has no try block.
        GameObject ObjSolo = EventSystem.current.currentSelectedGameObject;
        if (ObjSolo != null)
        {
            //Tim xem object class cua player thu bao nhieu
            if (ObjSolo.name.IndexOf("Solo") > -1)
            {
                string playerID = ObjSolo.name.Replace("Solo", "");
                CAOUser user = Main.ListUser[int.Parse(playerID) - 1];
                //Mo ra betbox
                betDialog.Kind = 2;
                betDialog.Show();
                betDialog.NoPlayer = user.PlayerNo;
                betDialog.UserID = user.UserID;
            }
        }
    }
    public void YesSOLOButtonClick(int NoPlayerBet,int UserIDBet,int NoPlayerInvite,int UserIDInvite,double CoinBet)
    {
        // Accepts a solo by sending both players' seats and UserIDs, the stake and MatchKey as
        // p11, then closes the confirm dialog.
        string temp = "p11|" + NoPlayerBet + "|" + UserIDBet + "|" + NoPlayerInvite + "|" + UserIDInvite + "|" + CoinBet+"|"+Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(temp, 0);
        confirmDialog.Hide();
    }
    public void OpenCardButtonClick()
    {
        //p02|PlayerNo|MatchKey
        string temp = "p02|" + MPlayerNo + "|" + Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(temp, 0);
        // Counted like the ready click, so ProcessKetQua can tell whether this player acted in the
        // round.
        NumClick++;
    }
    /// <summary>
    /// Cap nhat cac UI khi co ng vao
    /// </summary>
    public void UpdateWinnerOut()
    {
        try
        {
            // Puts every seat back into sit-choice mode and hides its info panel. It then redraws
            // avatars for every ListWinner entry with a seat above 0.
            for (int i = 1; i <= 8; i++)
            {
                InitSitChoice(i, true);
                ((PlayerInfoManager)Players[i - 1]).Hide();
            }
            foreach (Winner winner in new Hashtable(Global._manager.ListWinner).Values)
            {
                if (winner.noPlayer > 0)
                {
                    InitAvatarPlayGame(winner);
                }
            }
            // A seated client has all eight sit choices turned off after the redraw.
            if (Global._manager.MyWinner.isPlayer == true)
            {
                InitSitChoice(1, false);
                InitSitChoice(2, false);
                InitSitChoice(3, false);
                InitSitChoice(4, false);
                InitSitChoice(5, false);
                InitSitChoice(6, false);
                InitSitChoice(7, false);
                InitSitChoice(8, false);
            }
        }
        catch (Exception ex)
        {
            Debug.Log("UpdateWinnerOut:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
	///<summary>
    ///Hien thi : Tien, Buoc di<para/>
    ///Tra ve thng tin Winner</summary>
    public string DisplayResult(string szR,string moreInfo)
    {
        try
        {
            // Expects szR as semicolon-separated "P<userID>=<x>,<amount>" entries, and reads only
            // the UserID and the second value after "=". For "P101=x,2000;P102=x,-2000", user
            // 101's label shows "+" plus the formatted 2000 in yellow and user 102's shows the
            // formatted -2000 in black.
            MyCL.StopTime();
            szR = szR.Replace("P", "");
            EnableButton("OpenCard_btn", false);
            transform.Find("Message_txt").GetComponent<Text>().text = "KẾT QUẢ";
            //Trc khi tra ket qua phai xem cac nguoi choi da lat con bai nao chua,neu chua phai lat ra tat,sau do moi lam phan ket qua
            for (int i = 1; i <= 8; i++)
            {
                CAOUser user = Main.ListUser[i - 1];
                if (user.UserID > 0)
                {
                    // Every occupied seat is opened and passed to Main.UpdateLoser before labels
                    // are painted. When CAORule.GetType returns 3 for this client's own hand, this
                    // client sends "10601;userID".
                    UIMessage.ProcessOpenCard(user.PlayerNo);
                    Main.UpdateLoser(Main.ListUser[user.PlayerNo - 1]);
                    //b.Ngu linh báo báo
                    int type = CAORule.GetType(user.ListCardPlay);
                    if (type == 3 && Global._manager.MyWinner.UserID == user.UserID)
                    {
                        string temp = "10601;" + user.UserID;
                        Global.clientGAMEBAI.ClientSend(temp, false);
                    }
                }
            }

            // "_" or an empty string means no per-player result. Labels, ProcessKetQua and
            // ProcessTayAo are all skipped, and an empty string is returned.
            if (szR != "_" && szR != "")
            {
                string[] arrWin = szR.Split(';');
                //Hien thi ket qua cuoc
                ProcessKetQua(moreInfo);
                string moreResult = "";
                for (int i = 0; i < arrWin.Length; i++)
                {
                    string[] objWin = arrWin[i].Split('=');
                    string[] subObjWin = objWin[1].Split(',');
                    // Amounts are parsed with int.Parse, so a non-integer amount throws and the
                    // catch returns an empty string.
                    moreResult = moreResult + ";" + Main.GetNickNameByUserID(int.Parse(objWin[0])) + "," + Global.FormatNum(subObjWin[1]) + ",";
                    if (int.Parse(subObjWin[1]) >= 0)
                    {
                        //Hien thi
                        int displayPos = GetPosition(Main.GetNoPlayer(int.Parse(objWin[0])));
                        //Bat len roi moi check
                        EnableButton("COINWIN/CoinWin" + displayPos, true);
                        transform.Find("COINWIN/CoinWin" + displayPos + "/Text").GetComponent<Text>().text = "+" + Global.FormatNum(subObjWin[1]);
                        transform.Find("COINWIN/CoinWin" + displayPos + "/Text").GetComponent<Text>().color = new Color(250 / 255f, 246 / 255f, 63 / 255f);//Vang trung
                        if (Global._manager.MyWinner.UserID == int.Parse(objWin[0]))
                        {
                            if (Global.isSoundable == true)
                            {
                                transform.Find("SOUND/SoundWin").GetComponent<AudioSource>().Play();
                            }
                        }
                    }
                    else if (int.Parse(subObjWin[1]) < 0)
                    {
                        //Hien thi
                        int displayPos = GetPosition(Main.GetNoPlayer(int.Parse(objWin[0])));
                        if (Global._manager.MyWinner.UserID == int.Parse(objWin[0]))
                        {
                            if (Global.isSoundable == true)
                            {
                                transform.Find("SOUND/SoundLose").GetComponent<AudioSource>().Play();
                            }
                        }
                        //Hien thi nguoi thua
                        int displayPos2 = GetPosition(Main.GetNoPlayer(int.Parse(objWin[0])));
                        //Bat len roi moi check
                        EnableButton("COINWIN/CoinWin" + displayPos2, true);
                        transform.Find("COINWIN/CoinWin" + displayPos + "/Text").GetComponent<Text>().text = Global.FormatNum(subObjWin[1]);
                        transform.Find("COINWIN/CoinWin" + displayPos + "/Text").GetComponent<Text>().color = new Color(0f, 0f, 0f);//den
                    }
                    if (moreResult == null)
                    {
                        moreResult = "";
                    }
                }
                //Kiem tra tay ao
                ProcessTayAo(moreInfo);
                string htmlresult = "";
                if (moreResult != "")
                {
                    moreResult = moreResult + ";" + htmlresult;
                    // With htmlresult empty, the result is the collected pieces plus a trailing
                    // ";", minus the leading ";". For example, ";A,100,;B,-100," plus ";" becomes
                    // "A,100,;B,-100,;".
                    moreResult = moreResult.Substring(1, moreResult.Length - 1);
                }
                return moreResult;
            }
            return "";
        }
        catch (Exception ex)
        {
            Debug.Log("DisplayResult:" + ex.Message + " - StackTrace: " + ex.StackTrace);
            return "";
        }
    }

    /// <summary>
    /// Appends a result section to MsgBet from "|"-separated groups, each comma-split with a type
    /// code first. Code 0 names a winner by the UserID at index 1. Code 1 is a group win whose gain
    /// is (ratio - 1) * stake, taken from indexes 3 and 1, with the winner at index 2. Code 2 is a
    /// solo with the winner at 2, loser at 3 and amount at 1; other codes are ignored.
    /// </summary>
    void ProcessKetQua(string strKQ)
    {
        //Nếu mới vào có kết quả thì thoát ra luôn
        if(Global._manager.MyWinner.isPlayer == true && Main.ListUser[MPlayerNo - 1].UserID > 0 && Main.ListUser[MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
        {
            // NumClick 0 means this seated client neither readied nor opened cards this round, so
            // BackLobby2 is called. The results are still appended afterwards.
            if (NumClick == 0)
            {
                BackLobby2();
            }
        }
        if (strKQ == "")
        {
            return;
        }
        //p:0,4318511; /g:1,4318511,4318465,3.333333
        string[] arrResult = strKQ.Split('|');
        MsgBet.text += "\n----------------------- KẾT QUẢ ------------------------";
        int iGroup = 0;
        for (int i = 0; i < arrResult.Length; i++)
        {
            string[] subResult = arrResult[i].Split(',');
            int iGroupResult = int.Parse(subResult[0]);
            switch (iGroupResult)
            {
                case 0:
                    MsgBet.text += "\n[Nhóm 0] " + Main.GetNickNameByUserID(int.Parse(subResult[1])) + " thắng";
                    break;
                case 1:
                    //Tính tiền nhóm
                    iGroup++;
                    // Example: stake 30000 and ratio 3.5 give (3.5 - 1) * 30000 = 75000. iGroup
                    // numbers the groups 1, 2, and so on in arrival order.
                    double sub = (double.Parse(subResult[3]) - 1) * double.Parse(subResult[1]);
                    string strGroup = "\n[Nhóm " + iGroup + "] " + Main.GetNickNameByUserID(int.Parse(subResult[2])) + " thắng: +" + CAORule.FormatStringNumber(sub) + " Cent";
                    MsgBet.text += strGroup;
                    break;
                case 2:
                    string strSolo = "\n[Solo]" + Main.GetNickNameByUserID(int.Parse(subResult[2])) + " thắng "+ Main.GetNickNameByUserID(int.Parse(subResult[3])) + " : "+CAORule.FormatStringNumber(double.Parse(subResult[1])) + " Cent";
                    MsgBet.text += strSolo;
                    break;
            }
        }
    }

    /// <summary>
    /// Looks only at the last "|" group. When it starts with code 4 and has at least one more
    /// field, each following field is a UserID whose CoinWin label is shown with fixed text. An
    /// empty string splits into one empty field, so nothing happens.
    /// </summary>
    void ProcessTayAo(string strKQ)
    {
        string[] arrResult = strKQ.Split('|');
        string[] subResult = arrResult[arrResult.Length-1].Split(',');
        if (subResult.Length > 1 && subResult[0] == "4")
        {
            for (int i = 1; i < subResult.Length; i++)
            {
                //Hien thi
                int displayPos = GetPosition(Main.GetNoPlayer(int.Parse(subResult[i])));
                //Bat len roi moi check
                EnableButton("COINWIN/CoinWin" + displayPos, true);
                transform.Find("COINWIN/CoinWin" + displayPos + "/Text").GetComponent<Text>().text = "Tẩy Ảo";
            }
        }
    }
	///<summary>
    ///Kich hoat mot player dung</summary>
    public void PlayerStop(int player)
    {
        try
        {
            // Local state is updated for any seat, but the p03 stop message goes out only when
            // this client owns its seat record. The message carries the given seat, not MPlayerNo.
            Main.UpdateLoser(Main.ListUser[player - 1]);
            Main.ListUser[player - 1].NumWinLienTiep = 0;
            if (Global._manager.MyWinner.isPlayer == true && Main.ListUser[MPlayerNo-1].UserID > 0 && Main.ListUser[MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
            {
				//P|PlayerNo|MatchKey
                string temp = "p03|" + player+"|"+Main.MatchKey;
                Global.clientGAMEBAI.SendPlayMove(temp,0);
            }
        }
        catch (Exception ex)
        {
            Debug.Log("PlayerStop:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    public string BrokenResult(int noPlayer)
    {
        try
        {
            // Stops the timer and opens the given seat first. It then opens every occupied seat
            // still marked IsAvailable, updating losers for each, and returns the fixed string
            // "2,2"; any exception returns an empty string.
            MyCL.StopTime();

            Main.UpdateLoser(Main.ListUser[noPlayer - 1]);
            UIMessage.ProcessOpenCard(noPlayer);
            for (int i = 1; i <= 8; i++)
            {
                //Trc khi tra ket qua phai xem cac nguoi choi da lat con bai nao chua,neu chua phai lat ra tat,sau do moi lam phan ket qua
                CAOUser user = Main.ListUser[i - 1];
                if (user.UserID > 0 && user.IsAvailable == true)
                {
                        UIMessage.ProcessOpenCard(user.PlayerNo);
                        Main.UpdateLoser(Main.ListUser[user.PlayerNo - 1]);
                }
            }
            return "2,2";
        }
        catch (Exception ex)
        {
            Debug.Log("BrokenResult:" + ex.Message + " - StackTrace: " + ex.StackTrace);
            return "";
        }
    }
    /// <summary>
    /// Nhan du lieu match dang choi
    /// </summary>
    /// <param name="mydata"></param>
    public void ReceiveMatchData(string mydata)
    {
        try
        {
            //Clear du lieu
            Clear2Play();
            //Vc check xem nhan du lieu ma match chua tham gia:xem co bi timout k
            isRecData = true;
            //Đảm bảo không bị lỗi nếu trơn bay
            if (mydata == "")
            {
                return;
            }
            // Payload fields are split by "|". [0] holds hands separated by "_", with cards
            // separated by ","; [1] coins, [2] seat numbers, [3] stop flags read by CAORule.S2B
            // and [4] UserIDs, all "_"-separated in the same player order. [5] is the current
            // seat.
            ArrayList arrMatchData = new ArrayList(mydata.Split('|'));
            //Danh sach cac con bai
            ArrayList arrCards = new ArrayList(arrMatchData[0].ToString().Split('_'));
            //Danh sach coin cua user
            ArrayList arrUserCoin = new ArrayList(arrMatchData[1].ToString().Split('_'));
            //Danh sach PlayerNo
            ArrayList arrPlayerNo = new ArrayList(arrMatchData[2].ToString().Split('_'));
            //Danh sach trang thai
            ArrayList arrPlayerStop = new ArrayList(arrMatchData[3].ToString().Split('_'));
            //Danh sach UserID
            ArrayList arrUserID = new ArrayList(arrMatchData[4].ToString().Split('_'));
            //Nguoi choi hien tai
            Global._manager.currentPlayer = int.Parse(arrMatchData[5].ToString());
            // The player count comes from the coin list; for example, coins "1000_2000" give 2.
            // The seat, hand, flag and UserID lists then need at least two entries, or parsing
            // throws and the catch skips the rest.
            TotalPlayer = arrUserCoin.Count;
            //Cap nhat du lieu
            for(int i = 0; i < TotalPlayer; i++)
            {
                Main.ListUser[int.Parse(arrPlayerNo[i].ToString()) - 1] = new CAOUser();
                Main.ListUser[int.Parse(arrPlayerNo[i].ToString()) - 1].ListCardPlay = new ArrayList(arrCards[i].ToString().Split(','));
                Main.ListUser[int.Parse(arrPlayerNo[i].ToString()) - 1].Coin = double.Parse(arrUserCoin[i].ToString());
                Main.ListUser[int.Parse(arrPlayerNo[i].ToString()) - 1].PlayerNo = int.Parse(arrPlayerNo[i].ToString());
                Main.ListUser[int.Parse(arrPlayerNo[i].ToString()) - 1].UserID = int.Parse(arrUserID[i].ToString());
                Main.ListUser[int.Parse(arrPlayerNo[i].ToString()) - 1].IsAvailable = CAORule.S2B(arrPlayerStop[i].ToString());
                //Hien thi bai
                int pos = GetPosition(Main.ListUser[int.Parse(arrPlayerNo[i].ToString()) - 1].PlayerNo);
                BoxCards[pos - 1].Show();
                BoxCards[pos - 1].AddCards(Main.ListUser[int.Parse(arrPlayerNo[i].ToString()) - 1].ListCardPlay, int.Parse(arrPlayerNo[i].ToString()), false, false);
                BoxCards[pos - 1].ShowAll();
                ((PlayerInfoManager)Players[pos - 1]).Cent = Main.ListUser[int.Parse(arrPlayerNo[i].ToString()) - 1].Coin;
                ((PlayerInfoManager)Players[pos - 1]).UpdateInfo();
            }
            // Looked up after the loop, so the current seat's UserID comes from the freshly
            // rebuilt board.
            Global._manager.currentPlayerID = Main.GetUserIDByNo(Global._manager.currentPlayer);
        }
        catch (Exception ex)
        {
            Debug.Log("ReceiveMatchData:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    public void ProcessTimeOver(int noPlayer)
    {
        try
        {
            // With isReplayOver true the turn is auto-passed; otherwise the seat is stopped
            // through PlayerStop.
            if (isReplayOver == true)
            {
                AutoPassPlayer(noPlayer);
                return;
            }
            PlayerStop(noPlayer);
        }
        catch (Exception ex)
        {
            Debug.Log("ProcessTimeOver:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    //Tu bo luot
    public void AutoPassPlayer(int player)
    {
        try
        {
            // Guards Main.ListUser[MPlayerNo - 1] against index -1 when this client has no seat.
            if (MPlayerNo == 0)
            {
                return;
            }
            if (Global._manager.MyWinner.isPlayer == true && Main.ListUser[MPlayerNo - 1].UserID > 0 && Main.ListUser[MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
            {
                // Only StatusBoard 1 and 2 produce a message, and the player argument is not sent.
                switch (StatusBoard)
                {
                    case 1:
                        //Nhom nhan tien
						//P|MatchKey
                        string tempGroup = "p04|"+Main.MatchKey;
                        Global.clientGAMEBAI.SendPlayMove(tempGroup,0);
                        break;
                    case 2:
                        //Bat bai
						//P|MatchKey
                        string tempNB = "p05|"+Main.MatchKey;
                        Global.clientGAMEBAI.SendPlayMove(tempNB, 0);
                        break;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("AutoPassPlayer :"+ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
	///<summary>
    ///Timeover<para/>
    ///Neu dang requestmatch thi nem qua processtimeover
	///chu neu ko requestmatch thi danh cho client</summary>
    public void TimeOver()
    {
        try
        {
            // The timer is stopped first, even when nothing else follows.
            MyCL.StopTime();
            //Neu khong dang choi thi k gui
            if (Global._manager.isPlaying == false)
            {
                return;
            }
            // When it is this client's turn, it handles its own timeout. A seated client waiting
            // on another player handles the timeout locally for the listed GameIDs, or otherwise
            // reports "026;StepRun;currentPlayerID" unless StepRun is -1. Spectators do neither.
            if (Global._manager.MyWinner.isPlayer == true && Global._manager.MyWinner.noPlayer == Global._manager.currentPlayer)
            {
                ProcessTimeOver(Global._manager.MyWinner.noPlayer);
            }
            else if (Global._manager.MyWinner.isPlayer == true && Global._manager.MyWinner.noPlayer != Global._manager.currentPlayer)
            {
                switch (Global._manager.GameID)
                {
                    case 1://Thang
                    case 2://Nga
                    case 3://Dinh
                    case 6://Xam
                    case 7://Dui
                    case 8://Minh
                    case 9://Tiến Lên
                    case 10://Chặn
                    case 11://Tiến Lên MN
                    case 19://Mạt chược
                    case 20://TLDDup
                    case 21://Phỏm
                        ProcessTimeOver(Global._manager.currentPlayer);
                        break;
                    default:
                        //Neu khong la game phom thi gui cmd timeout len server
                        if (Global._manager.StepRun != -1)
                        {
                            string temp = "026;"+Global._manager.StepRun+";"+ Global._manager.currentPlayerID;
                            Global.clientGAMEBAI.ClientSend(temp, false);
                        }
                        break;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("TimeOver : " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    #endregion

    #region "Finding Card Function"

    #endregion
}
