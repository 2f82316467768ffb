using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayManager_TLDL : GamePlayManager
{
    public int TotalPlayer = 4;
    public int MPlayerNo = 1;
    public TLDLBoard Main = new TLDLBoard();
    public bool isRecData = false;                                  //Đã có callback receive data
    public bool isPlay = false;                                     // a move was sent and its reply is awaited
    public bool isStartRound = false;                               // nothing played yet in this round
    public ArrayList arrCardMustPass = new ArrayList();             // a play nobody can beat
    public string strAutoWin = "";
    public const string PN_EMPTY = "";
    public Sprite[] cardFaces;                                      //Sprite for card
    public List<BoxCardTLDL> BoxCards;
    public List<BoxCardTLDL> BoxCardDown;
    public BoxCardThrowTLDL BoxThrowCard;
    public List<ShowFinishTLDL> ShowFinish;
    public TopThangTrangManager TopThangTrang;
    public DetailLaManager DetailLa;
    public ArrayList PlayingNotice = new ArrayList();
    OnUIGameReceive_TLDL UIMessage;
    static readonly string[] FinishNames = { "Bỏ cuộc", "Nhất", "Nhì", "Ba", "Bét" };
    static readonly int[] BombTypes = { 2, 4, 7, 10 };

    private void Start()
    {
        // Row n maps player numbers 1 to 4 to screen positions for local seat n; row 0 (not
        // seated) is the identity.
        ListPos.Add(new int[] { 1, 2, 3, 4 });
        ListPos.Add(new int[] { 1, 2, 3, 4 });
        ListPos.Add(new int[] { 4, 1, 2, 3 });
        ListPos.Add(new int[] { 3, 4, 1, 2 });
        ListPos.Add(new int[] { 2, 3, 4, 1 });
        UIMessage = transform.Find("OnUIGameReceive").GetComponent<OnUIGameReceive_TLDL>();
        chatBox = transform.Find("Chat").GetComponent<ChatManager>();
        menu = transform.Find("Menu").GetComponent<MenuGamePlay>();
        MyCL = transform.Find("TimerCoundown").GetComponent<RadialTimeCount>();
        msgBox = transform.Find("MessageBox").GetComponent<MessageBox>();
        SmileList = transform.Find("SmileList").GetComponent<SmileListManager>();
        InfoUserDetailDlg = transform.Find("InfoUserDetailDlg").GetComponent<InfoUserDetail>();
        BoxThrowCard = transform.Find("BOX/BoxThrowCard").GetComponent<BoxCardThrowTLDL>();
        TopThangTrang = transform.Find("TopThangTrang").GetComponent<TopThangTrangManager>();
        DetailLa = transform.Find("DetailLa").GetComponent<DetailLaManager>();
        // Index i of every per-seat list is screen position i+1; position 1 is the local player.
        for (int i = 1; i <= 4; i++)
        {
            BoxCards.Add(transform.Find("BOX/BOXCARD/BoxCard" + i).GetComponent<BoxCardTLDL>());
            BoxCardDown.Add(transform.Find("BOX/BOXCARDDOWN/BoxCardDown" + i).GetComponent<BoxCardTLDL>());
            ShowFinish.Add(transform.Find("SHOWFINISH/ShowFinish" + i).GetComponent<ShowFinishTLDL>());
            Players.Add(transform.Find("PLAYERINFO/PlayerInfo" + i).GetComponent<PlayerInfoManager>());
            PlayingNotice.Add(transform.Find("PLAYINGNOTE/PlayingNotice" + i + "_txt").GetComponent<Text>());
            bubbleChat.Add(transform.Find("BUBBLECHAT/BubleChat" + i).GetComponent<BubbleChatManager>());
        }
        InitDataBegin();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void InitDataBegin()
    {
        transform.Find("BoardName_txt").GetComponent<Text>().text = Global._manager.boardName;
        // The bet is shown in thousands. Example: 25000 displays as "25K".
        transform.Find("Bet_txt").GetComponent<Text>().text = Global.FormatNum((((double)Global._manager.betCoin) / 1000).ToString()) + "K";
        ShowButtons(false);
        for (int i = 0; i < 4; i++)
            ShowFinish[i].ShowFinish(0);
        TopThangTrang.Hide();
        DetailLa.Hide();
        InitPlayers();
    }

    /// <summary>
    /// Plays the selected cards when they beat the table; the first play of the match must hold
    /// the forced card.
    /// </summary>
    public void Play_btn_Click()
    {
        if (isPlay)
            return;
        ArrayList cards = (ArrayList)BoxCards[0].SelectedCards.Clone();
        if ((Main.IsFirstPlay && !cards.Contains(Main.CardFirstPlay)) || !TLDLRule.CanBeat(cards, Main.CurrentCards))
        {
            Notice("Bài đánh không hợp lệ.");
            return;
        }
        isPlay = true;
        UIMessage.SendDownCard(MPlayerNo, cards, Main.ListUser[MPlayerNo - 1].CardList.Count - cards.Count, 0);
        BoxCards[0].UnSelectAll();
    }

    public void Pass_btn_Click()
    {
        if (isPlay)
            return;
        isPlay = true;
        UIMessage.SendPassPlay();
    }

    public void SapXep_btn_Click()
    {
        BoxCards[0].Sort();
    }

    public void ShowButtons(bool isVisible)
    {
        EnableButton("Play_btn", isVisible);
        EnableButton("Pass_btn", isVisible);
        EnableButton("SapXep_btn", isVisible);
    }

    /// <summary>
    /// Play and Pass show on the local player's turn only. The leader of a round may not pass; a
    /// player who passed in this round plays again only with four pairs in sequence, and nobody
    /// plays over a play that cannot be beaten.
    /// </summary>
    public void DisplayPB()
    {
        CheckEndRound();
        bool myTurn = Global._manager.isPlaying && MPlayerNo > 0 && Main.CurrentUser == MPlayerNo;
        TLDLUser me = myTurn ? Main.ListUser[MPlayerNo - 1] : null;
        myTurn = myTurn && me.IsAvailable && me.CardList.Count > 0;
        EnableButton("Play_btn", myTurn && (isStartRound || (arrCardMustPass.Count == 0 && (me.IsInRound || TLDLRule.Has4DOITHONG(me.CardList)))));
        EnableButton("Pass_btn", myTurn && !isStartRound);
    }

    /// <summary>
    /// The round is over when the turn comes back to the last player who played (after passes, a
    /// finish or the server's new round). isPass is 1 when a pass ended it: everyone declined the
    /// play, so it goes to the throw pile; otherwise it stays in view until the next play.
    /// </summary>
    public void CheckEndRound(int isPass = 0)
    {
        if (Main.CurrentUser != Main.UserAfter)
            return;
        if (isPass == 1)
        {
            BoxThrowCard.AddCards(Main.CurrentCards);
            RemoveCardDown();
        }
        Main.NewRound();
        isStartRound = true;
        arrCardMustPass.Clear();
    }

    public void ShowPlayingNotice(int Player, string Status)
    {
        Text notice = (Text)PlayingNotice[GetPosition(Player) - 1];
        notice.text = Status == PN_EMPTY ? "" : Global.GameConfig.GetValueConfig(Status);
    }

    /// <summary>
    /// Pass and quit notices stay until the round is over; the others are cleared.
    /// </summary>
    public void CheckPlayingNotice()
    {
        for (int i = 1; i <= 4; i++)
        {
            if (Main.ListUser[i - 1].IsInRound && Main.ListUser[i - 1].IsAvailable)
                ShowPlayingNotice(i, PN_EMPTY);
        }
    }

    /// <summary>
    /// Clears the notice of the player who is playing now (a pass mark when he chops after
    /// passing).
    /// </summary>
    public void PlayingNoticeBeginDown()
    {
        if (Main.CurrentUser > 0)
            ShowPlayingNotice(Main.CurrentUser, PN_EMPTY);
    }

    public void RemoveCardDown()
    {
        for (int i = 0; i < 4; i++)
            BoxCardDown[i].DeleteAllCards();
    }

    /// <summary>
    /// PlayCard is the finish move "p06|seat|place|mk" from TLDLBoard.PlayCards.
    /// </summary>
    public void UpdateGUIWhenPlayerFinish(string PlayCard)
    {
        string[] arr = PlayCard.Split('|');
        int player = int.Parse(arr[1]);
        ShowFinish[GetPosition(player) - 1].ShowFinish(int.Parse(arr[2]));
        if (player == MPlayerNo)
            ShowButtons(false);
        MyCL.StopTime();
    }

    public void ClearUI()
    {
        try
        {
            Global._manager.StepRun = 0;
            EnableButton("StartGame_btn", false);
            if (Global._manager.MyWinner.isPlayer)
                EnableButton("View_btn", false);
            Clear2Play();
            UpdatePlayerID();
            // If no current player is set, play starts at seat 1.
            if (Global._manager.currentPlayer == 0)
            {
                Global._manager.currentPlayer = 1;
                Global._manager.currentPlayerID = Main.getUserID(1);
            }
            Main.CurrentUser = Global._manager.currentPlayer;
            // Only the client whose seat is the current player asks for the deal, so it is asked
            // once per table.
            if (Global._manager.MyWinner.noPlayer == Global._manager.currentPlayer)
                UIMessage.SendRandomize();
        }
        catch (Exception e)
        {
            Debug.Log("ClearUI:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }

    private void Clear2Play()
    {
        Main = new TLDLBoard();
        MPlayerNo = Global._manager.MyWinner.noPlayer;
        isRecData = false;
        isPlay = false;
        isStartRound = true;
        arrCardMustPass.Clear();
        strAutoWin = "";
        for (int i = 0; i < 4; i++)
        {
            BoxCards[i].DeleteAllCards();
            BoxCardDown[i].DeleteAllCards();
            ShowFinish[i].ShowFinish(0);
            ((Text)PlayingNotice[i]).text = "";
        }
        BoxThrowCard.DeleteAllCards();
    }

    private void UpdatePlayerID()
    {
        Global._manager.totalPlayer = 0;
        // Iterates over a copy of the winner table, which can change while this loop runs.
        foreach (Winner user in new Hashtable(Global._manager.ListWinner).Values)
        {
            if (user.isPlayer)
            {
                TLDLUser tlUser = Main.ListUser[user.noPlayer - 1];
                tlUser.UserID = user.UserID;
                tlUser.PlayerNo = user.noPlayer;
                tlUser.Coin = user.WinCoin;
                tlUser.NickName = user.NickName;
                Global._manager.totalPlayer++;
            }
        }
        TotalPlayer = Global._manager.totalPlayer;
    }

    public void ProcessAfterDealCard()
    {
        isPlay = false;
        if (Global._manager.MyWinner.isPlayer)
            EnableButton("SapXep_btn", true);
        CheckPlayingNotice();
        StartTimeOut(Main.CurrentUser);
        DisplayPB();
    }

    public void TimeOver()
    {
        MyCL.StopTime();
        // Every seated client moves for the player whose time ran out, so an absent player's turn
        // passes too.
        if (Global._manager.isPlaying && Global._manager.MyWinner.isPlayer)
            ProcessTimeOver(Global._manager.currentPlayer);
    }

    /// <summary>
    /// The timed-out move: a round's leader plays the forced first card or his lowest card, anyone
    /// else passes. Sent with the time-out flag 1.
    /// </summary>
    public void ProcessTimeOver(int noPlayer)
    {
        if (isPlay || noPlayer <= 0 || MPlayerNo <= 0 || Main.ListUser[MPlayerNo - 1].UserID != Global._manager.MyWinner.UserID)
            return;
        isPlay = true;
        TLDLUser user = Main.ListUser[noPlayer - 1];
        if (isStartRound)
        {
            int card = Main.IsFirstPlay ? Main.CardFirstPlay : user.CardList.Cast<object>().Min(c => int.Parse(c.ToString()));
            UIMessage.SendDownCard(noPlayer, new ArrayList { card }, user.CardList.Count - 1, 1);
        }
        else
            Global.clientGAMEBAI.SendPlayMove("p02|" + noPlayer + "|" + (BombTypes.Contains(TLDLRule.GetType(Main.CurrentCards)) ? 1 : 0) + "|" + Main.MatchKey + "|1");
        if (noPlayer == MPlayerNo)
            BoxCards[0].UnSelectAll();
    }

    /// <summary>
    /// The player stops (left, or timed out too often): he is out of the match, and the seated
    /// clients tell the server with "p04|seat|mk".
    /// </summary>
    public void PlayerStop(int player)
    {
        try
        {
            TLDLUser user = Main.ListUser[player - 1];
            if (!user.IsAvailable)
                return;
            user.IsAvailable = false;
            if (player == MPlayerNo)
                ShowButtons(false);
            ((Text)PlayingNotice[GetPosition(player) - 1]).text = FinishNames[0];
            if (Global._manager.MyWinner.isPlayer && MPlayerNo > 0 && Main.ListUser[MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID)
                Global.clientGAMEBAI.SendPlayMove("p04|" + player + "|" + Main.MatchKey);
        }
        catch (Exception e)
        {
            Debug.Log("PlayerStop:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }

    /// <summary>
    /// The stop request when a leave leaves too few players: "2_idx,idx_mk" with the 0-based seats
    /// of the players who quit.
    /// </summary>
    public string BrokenResult(int noPlayer)
    {
        try
        {
            Main.ListUser[noPlayer - 1].IsAvailable = false;
            string jun = string.Join(",", Enumerable.Range(0, 4).Where(i => Main.ListUser[i].UserID > 0 && !Main.ListUser[i].IsAvailable));
            Global.clientGAMEBAI.SendPlayMove("p04|" + noPlayer + "|" + Main.MatchKey);
            return "2_" + jun + "_" + Main.MatchKey;
        }
        catch (Exception e)
        {
            Debug.Log("BrokenResult:" + e.Message + " - StackTrace: " + e.StackTrace);
            return "";
        }
    }

    /// <summary>
    /// szR is P02: ';'-separated "P&lt;uid&gt;=level,coin change,…". moreInfo is P03: the finishing
    /// place of each P02 entry, '|'-separated in the same order (0 = quit). Returns the rows
    /// "nick,coin,note" joined by ';' and a trailing ';'. Every hand is shown face up.
    /// </summary>
    public string DisplayResult(string szR, string moreInfo)
    {
        try
        {
            ShowButtons(false);
            MyCL.StopTime();
            szR = szR.Replace("P", "");
            if (szR == "_" || szR == "")
                return "";
            string[] arrResult = szR.Split(';');
            string[] arrInfo = moreInfo.Split('|');
            string result = "";
            for (int i = 0; i < arrResult.Length; i++)
            {
                string[] arrTemp = arrResult[i].Split('=');
                int userID = int.Parse(arrTemp[0]);
                int place = int.Parse(arrInfo[i]);
                int player = Main.GetNoPlayer(userID);
                int pos = GetPosition(player);
                TLDLUser user = Main.ListUser[player - 1];
                ShowFinish[pos - 1].ShowFinish(place);
                if (player != MPlayerNo)
                {
                    BoxCards[pos - 1].DeleteAllCards();
                    BoxCards[pos - 1].AddCards(user.CardList, player, true, true);
                }
                string note = FinishNames[place] + (user.CardList.Count > 0 ? " - còn " + user.CardList.Count + " lá" : "");
                result += ";" + Main.GetNickNameByUserID(userID) + "," + Global.FormatNum(arrTemp[1].Split(',')[1]) + "," + note;
            }
            return result.Substring(1) + ";";
        }
        catch (Exception e)
        {
            Debug.Log("DisplayResult:" + e.Message + " - StackTrace: " + e.StackTrace);
            return "";
        }
    }

    public void UpdateWinnerOut()
    {
        for (int i = 1; i <= 4; i++)
        {
            InitSitChoice(i, true);
            ((PlayerInfoManager)Players[i - 1]).Hide();
        }
        foreach (Winner user in new Hashtable(Global._manager.ListWinner).Values)
        {
            if (user.noPlayer > 0)
                InitAvatarPlayGame(user);
        }
        // A seated player sees no sit-choice buttons.
        if (Global._manager.MyWinner.isPlayer)
        {
            for (int i = 1; i <= 4; i++)
                InitSitChoice(i, false);
        }
    }

    /// <summary>
    /// The snapshot for a spectator (014 P01), '|' fields: [0] current seat, [1] last seat to play,
    /// [2] table cards "c,c", [3] hands '_' per player, [4] coins '_', [5] seats '_', [6] user IDs
    /// '_'. Hands are shown face down.
    /// </summary>
    public void ReceiveMatchData(string mydata)
    {
        try
        {
            Clear2Play();
            UpdatePlayerID();
            isRecData = true;
            string[] arrInfo = mydata.Split('|');
            string[] hands = arrInfo[3].Split('_'), coins = arrInfo[4].Split('_'), seats = arrInfo[5].Split('_'), userIDs = arrInfo[6].Split('_');
            TotalPlayer = seats.Length;
            for (int i = 0; i < seats.Length; i++)
            {
                int noPlayer = int.Parse(seats[i]);
                TLDLUser user = Main.ListUser[noPlayer - 1];
                user.PlayerNo = noPlayer;
                user.UserID = int.Parse(userIDs[i]);
                user.Coin = double.Parse(coins[i]);
                user.CardList = hands[i] == "" ? new ArrayList() : new ArrayList(hands[i].Split(','));
                if (user.CardList.Count > 0)
                    BoxCards[GetPosition(noPlayer) - 1].AddCards(new ArrayList("1,2,3".Split(',')), noPlayer, false, true);
            }
            Main.CurrentUser = Global._manager.currentPlayer = int.Parse(arrInfo[0]);
            Global._manager.currentPlayerID = Main.getUserID(Main.CurrentUser);
            Main.UserBefore = Main.UserAfter = int.Parse(arrInfo[1]);
            if (arrInfo[2] != "")
            {
                Main.CurrentCards = new ArrayList(arrInfo[2].Split(','));
                BoxCardDown[GetPosition(Main.UserAfter) - 1].AddCards(Main.CurrentCards, Main.UserAfter, true, true);
                isStartRound = false;
            }
            StartTimeOut(Main.CurrentUser);
        }
        catch (Exception e)
        {
            Debug.Log("ReceiveMatchData:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }
}
