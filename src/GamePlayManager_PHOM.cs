/*
 * Runs the client side of a Phom card table. It links the scene objects of four seats to parallel
 * lists and turns button clicks, card selections and turn timeouts into messages sent through
 * Global.clientGAMEBAI, either directly or through UIMessage. It also redraws the seats from
 * server strings. Shared state lives in Main (a PhomBoard holding users, board phoms and the
 * candidate and removal card lists), in MPlayerNo (the local player's number) and in
 * Global._manager. Seat slot 1 (list index 0) is always the local hand. Start builds the lists;
 * ClearUI resets each match; ProcessAfterDealCard follows the deal; CheckDownPhom and HaPhom drive
 * laying down; DisplayResult and ReceiveMatchData rebuild state from server results.
 */
using BaseballBasic.Network;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds on GamePlayManager, whose Players, bubbleChat, ListPos, MyCL, msgBox, EnableButton,
/// GetPosition, StartTimeOut, Notice and GameStop callers all appear here; every seat list below is
/// indexed by GetPosition(player) - 1.
/// </summary>
public class GamePlayManager_PHOM : GamePlayManager
{
    /// <summary>
    /// Overwritten from Global._manager.totalPlayer in Clear2Play and UpdatePlayerID, and from the
    /// number of listed players in ReceiveMatchData.
    /// </summary>
    public int TotalPlayer = 4;
    /// <summary>
    /// Player number of a winner detected straight after the deal; 0 means none, and Clear2Play
    /// resets it each match.
    /// </summary>
    public int noPlayerUBegin = 0;
    /// <summary>
    /// Phoms of that winner as cards joined by ',' and phoms joined by '_'; ProcessAfterDealCard
    /// lays them down only when this is non-empty.
    /// </summary>
    public string CardListPlayerUBegin;
    /// <summary>
    /// Holds "1", "2" or "3" and picks the win text in ShowNoticeFinishMatch and
    /// ProcessAfterDealCard; ProcessWhenU and CheckU set "2" when the phoms hold ten cards.
    /// </summary>
    public string KindUBegin;
    private string matchResult = "";                                        // Kết quả ván đấu
    /// <summary>
    /// Shown by ProcessAfterDealCard through UpdateRemainCard, which hides the counter when the
    /// value is 0 or less.
    /// </summary>
    public int remainCard;                                                      // So la bai
    public bool allowChotHaUDen = true;                                         //Y/c chặn hạ ù đền
    /// <summary>
    /// Set true once ReceiveMatchData has applied a snapshot and reset to false by Clear2Play.
    /// </summary>
    public bool isRecData = false;                                          //Đã có callback receive data
    /// <summary>
    /// ProcessTimeOver auto-plays for a timed-out player while this is true and ejects the player
    /// through PlayerStop when it is false.
    /// </summary>
    public bool isReplayOver = true;
    /// <summary>
    /// Set when AutoPassPlayer draws a card on a player's behalf; Clear2Play clears it.
    /// </summary>
    public bool isTimeOver = false;                                          // Time out or not ? 
    public bool isThrowEnd = false;                                         // Ném xong
    public bool isBackLobbyWhenTimeOver = true;
    public bool IsRoundChotHa = false;
    /// <summary>
    /// Once AutoPassPlayer sets this, later AutoPassPlayer calls and the discard button do nothing
    /// until Clear2Play clears it, so a timeout produces at most one automatic move.
    /// </summary>
    public bool IsSendPlay = false;
    /// <summary>
    /// Blocks a second draw in NhanBai_btn_Click, gates discard and eat in CallbackSelectedCard,
    /// and decides whether AutoPassPlayer draws or discards.
    /// </summary>
    public bool isReceiveCard = false;
    /// <summary>
    /// 0 = no lay-down in progress, 1 = choosing cards to add to board phoms, 2 = choosing own
    /// phoms; CheckDownPhom sets it, CallbackSelectedCardAdd reads it and ClearUI resets it.
    /// </summary>
    public int StatusHaBai = 0;
    /// <summary>
    /// Counts timeouts of the local player in AutoPassPlayer; ClearUI zeroes it each match.
    /// </summary>
    public int NumTimeOut = 0;
    /// <summary>
    /// Local player's number, copied from MyWinner.noPlayer in Clear2Play; every "local or remote"
    /// branch compares a player number against it.
    /// </summary>
    public int MPlayerNo = 1;
    public PhomBoard Main;
    /// <summary>
    /// One Image per seat slot, coloured per player by SetColorKindK.
    /// </summary>
    public ArrayList KindK = new ArrayList();
    /// <summary>
    /// One Text per seat slot, written by ShowPlayingNotice and DisplayResult.
    /// </summary>
    public ArrayList PlayingNotice = new ArrayList();
    public int MaxPlayer;
    public int iAutopos;
    /// <summary>
    /// Status keys; apart from PN_EMPTY and PN_CALCULATEPOINT, which ShowPlayingNotice handles
    /// itself, they are passed to Global.GameConfig.GetValueConfig to fetch the text to display.
    /// </summary>
    public const string PN_EMPTY = "";
    public const string PN_WAITING = "PN_Waiting";
    public const string PN_RECEIVECARD = "PN_ReceiveCard";
    public const string PN_SELECTCARD = "PN_SelectCard";
    public const string PN_ANCHOT = "PN_ANCHOT";
    public const string PN_BIANCHOT = "PN_BIANCHOT";
    public const string PN_U = "PN_U";
    public const string PN_UDEN = "PN_UDEN";
    public const string PN_QUIT = "PN_Quit";
    public const string PN_CALCULATEPOINT = "CALCULATEPOINT";        //Kết thúc ván
    public const string PN_MOM = "PN_Mom";
    public const string PN_BIANGA = "PN_BiAnGa";
    public const string PN_ANGA = "PN_AnGa";
    public Sprite[] cardFaces;                               //Sprite for card
    /// <summary>
    /// These seat lists get four entries each in Start, in the order of the scene children suffixed
    /// 1 to 4.
    /// </summary>
    public List<BoxCardsPhomAn> BoxCardPhomAn;                          //Hộp phỏm đã ăn
    public List<BoxCardsPhomAn> BoxCardPhomThrow;
    public List<BoxCardsPhom> BoxCardDown;
    public List<BoxCardsPhom> BoxCards;
    public List<PHOMCardPoint> CardPoint;
    public GameObject CardBack;
    public GameObject WinFX;
    public List<GameObject> CoinEnd;
    /// <summary>
    /// Looked up in Start; most card moves (draw, discard, eat, lay down, throw) go out through it.
    /// </summary>
    OnUIGameReceive_PHOM UIMessage;
    #region Unity Generate

    /// <summary>
    /// Start the first run
    /// </summary>
    private void Start()
    {
        // Five rows go into ListPos: rows 2 to 5 are successive rotations of 1,2,3,4, and row 1
        // equals row 2.
        int[] arr1 = { 1, 2, 3, 4 };
        int[] arr2 = { 1, 2, 3, 4 };
        int[] arr3 = { 4, 1, 2, 3 };
        int[] arr4 = { 3, 4, 1, 2 };
        int[] arr5 = { 2, 3, 4, 1 };
        ListPos.Add(arr1);
        ListPos.Add(arr2);
        ListPos.Add(arr3);
        ListPos.Add(arr4);
        ListPos.Add(arr5);
        // Only these four lists are cleared here, so each of them ends Start with exactly the four
        // seat entries added in the loop.
        BoxCardPhomAn.Clear();
        BoxCardPhomThrow.Clear();
        Players.Clear();
        BoxCardDown.Clear();
        // A fresh board object per scene load; ClearUI and Clear2Play reset it between matches
        // rather than replacing it.
        Main = new PhomBoard();
        UIMessage = this.transform.Find("OnUIGameReceive").GetComponent<OnUIGameReceive_PHOM>();
        chatBox = this.transform.Find("Chat").GetComponent<ChatManager>();
        menu = this.transform.Find("Menu").GetComponent<MenuGamePlay>();
        // Slot i + 1 binds the children whose names end in i + 1; a missing child makes Find
        // return null and the GetComponent call throw, so Start stops before InitDataBegin.
        for (int i = 0; i < 4; i++)
        {
            BoxCardPhomAn.Add(transform.Find("BOX/BOXCARDPHOM/BoxCardPhom" + (i + 1).ToString()).GetComponent<BoxCardsPhomAn>());
            BoxCardPhomThrow.Add(transform.Find("BOX/BOXCARDTHROW/BoxCardPhomThrow" + (i + 1).ToString()).GetComponent<BoxCardsPhomAn>());
            BoxCardDown.Add(transform.Find("BOX/BOXCARDDOWN/BoxCardDown" + (i + 1).ToString()).GetComponent<BoxCardsPhom>());
            BoxCards.Add(transform.Find("BOX/BOXCARD/BoxCard" + (i + 1).ToString()).GetComponent<BoxCardsPhom>());
            KindK.Add(transform.Find("KINDK/KindK" + (i + 1).ToString()).GetComponent<Image>());
            Players.Add(transform.Find("PLAYERINFO/PlayerInfo" + (i + 1).ToString()).GetComponent<PlayerInfoManager>());
            PlayingNotice.Add(transform.Find("PLAYINGNOTE/PlayingNotice" + (i + 1).ToString() + "_txt").GetComponent<Text>());
            bubbleChat.Add(transform.Find("BUBBLECHAT/BubleChat" + (i + 1).ToString()).GetComponent<BubbleChatManager>());
            CoinEnd.Add(transform.Find("COINEND/COINEND" + (i + 1).ToString()).gameObject);
            CardPoint.Add(transform.Find("POINT/POINT" + (i + 1).ToString()).GetComponent<PHOMCardPoint>());
        }
        MyCL = transform.Find("TimerCoundown").GetComponent<RadialTimeCount>();
        msgBox = transform.Find("MessageBox").GetComponent<MessageBox>();
        SmileList = transform.Find("SmileList").GetComponent<SmileListManager>();
        InfoUserDetailDlg = transform.Find("InfoUserDetailDlg").GetComponent<InfoUserDetail>();
        // Runs after every lookup because it uses the buttons and the player panels bound above.
        InitDataBegin();
        // Keeps the device screen awake for the whole table session.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
        // The flag is polled every frame: the message is shown once, the game socket is closed if
        // still connected, and the flag is cleared so the message does not repeat.
        if (Global.isQuitGameBai == true)
        {
            this.msgBox.Show("Bạn đã mất kết nối với máy chủ.");
            if (Global.clientGAMEBAI.IsConnertedServer())
                Global.clientGAMEBAI.SocketClose();
            Global.isQuitGameBai = false;
        }
    }
    public void OnApplicationQuit()
    {
        // Closes the game socket and the general socket on exit if each is still connected.
        if (Global.clientGAMEBAI != null && Global.clientGAMEBAI.IsConnertedServer())
        {
            Global.clientGAMEBAI.SocketClose();
        }
        if (Global.clientGENERAL.IsConnertedServer())
        {
            Global.clientGENERAL.SocketClose();
        }
    }
    public void HaBai_btn_Click()
    {
        // After an automatic move has been sent for this turn, the manual discard is ignored.
        if (IsSendPlay)
            return;
        // Discards the first selected card; CallbackSelectedCard only enables the button when
        // exactly one card is selected, and selections are stored as objects, hence ToString then
        // parse.
        int cardBai = int.Parse(BoxCards[0].SelectedCards[0].ToString());
        UIMessage.SendDownCard(cardBai, MPlayerNo);
        BoxCards[0].UnSelectAll();
    }

    public void NhanBai_btn_Click()
    {
        // A card already drawn this turn blocks another draw; MPlayerNo of 0 or less means the
        // local user holds no seat.
        if (isReceiveCard)
            return;
        if (MPlayerNo > 0)
        {
            UIMessage.SendGetCard(MPlayerNo);
        }
    }

    public void SapXep_btn_Click()
    {
        // Sorting clears the selection, so discard is disabled until a card is picked again.
        BoxCards[0].Sort();
        BoxCards[0].UnSelectAll();
        EnableButton("HaBai_btn", false);
    }

    public void AnPhom_btn_Click()
    {
        // Sends the current selection; CallbackSelectedCard only enables this button for exactly
        // two selected cards that pass Main.CheckAnPhom before a draw.
        UIMessage.SendAnPhom(BoxCards[0].SelectedCards);
        EnableButton("AnPhom_btn", false);
    }

    public void HaPhom_btn_Click()
    {
        // Disabled before HaPhom runs so a second click cannot send the lay-down twice.
        EnableButton("HaPhom_btn", false);
        HaPhom();
    }

    public void DoiPhom_btn_Click()
    {
        // Builds "p07|eatenCardsPicked|handCardsPicked|player|matchKey"; for example, swapping
        // eaten card 6 for hand card 7 as player 2 gives "p07|6|7|2|" followed by the match key.
        string s = "p07|" + Global.ArrToString(BoxCardPhomAn[0].SelectedCards, ",") + "|" +
            Global.ArrToString(BoxCards[0].SelectedCards, ",") + "|" +
            MPlayerNo.ToString() + "|" + Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(s);
        EnableButton("DoiPhom_btn", false);
    }

    public void UCaK_chkChangeValue()
    {
        // Sends the toggle state as "071;p14|1" when checked and "071;p14|0" when not.
        bool flag = this.transform.Find("chk_CaK").GetComponent<Toggle>().isOn;
        string is_check = "";
        if (flag == true)
            is_check = "1";
        else
            is_check = "0";
        string s = "071;p14|" + is_check;
        Global.clientGAMEBAI.ClientSend(s);
    }
    public void NgoiSao_chkChangeValue()
    {
        // Same pattern as the other toggle, with "071;p13|" followed by 1 or 0.
        bool flag = this.transform.Find("chk_Ngoisao").GetComponent<Toggle>().isOn;
        string is_check = "";
        if (flag == true)
            is_check = "1";
        else
            is_check = "0";
        string s = "071;p13|" + is_check;
        Global.clientGAMEBAI.ClientSend(s);
    }
    /// <summary>
    /// Set color cho Kind k
    /// </summary>
    /// <param name="KindK"></param>
    /// <param name="noPlayer"></param>
    public void SetColorKindK(Image KindK, int noPlayer)
    {
        // Activates the image first, so a player number outside 1 to 4 shows it with whatever
        // colour it already had.
        KindK.gameObject.SetActive(true);
        switch (noPlayer)
        {
            case 1:
                // Colours are RGB bytes scaled to 0–1; player 1 gets (150, 0, 0).
                KindK.color = new Color(150.0f / 255.0f, 0f, 0f);
                break;
            case 2:
                KindK.color = new Color(35.0f / 255.0f, 149.0f / 255.0f, 0f);
                break;
            case 3:
                KindK.color = new Color(0f, 85.0f / 255.0f, 149.0f / 255.0f);
                break;
            case 4:
                KindK.color = new Color(255.0f / 255.0f, 144.0f / 255.0f, 0f);
                break;
        }
    }
    /// <summary>
    /// Hiển thị ngôi sao trước hộp bài
    /// </summary>
    /// <param name="player"></param>
    public void MoveStarUI(int player)
    {
        // Moves the "HaBai" image to the local position of the player's down-card box; width and
        // height are read but only x and y are applied.
        int pos = GetPosition(player);
        RectTransform rct = BoxCardDown[pos - 1].transform as RectTransform;
        float width = rct.rect.width;
        float height = rct.rect.height;
        float x = BoxCardDown[pos - 1].transform.localPosition.x;
        float y = BoxCardDown[pos - 1].transform.localPosition.y;
        GameObject obj = this.transform.Find("HaBai").GetComponent<Image>().gameObject;
        obj.transform.localPosition = new Vector3(x, y);
    }

    /// <summary>
    /// Set visible/invisible for the button
    /// </summary>
    public void ButtonsPlayerView()
    {
        // Hides five action buttons when the local user is seated; HaPhom_btn is not among them,
        // and for a spectator nothing changes.
        if (Global._manager.MyWinner.isPlayer == true)
        {
            this.transform.Find("AnPhom_btn").gameObject.SetActive(false);
            this.transform.Find("DoiPhom_btn").gameObject.SetActive(false);
            this.transform.Find("HaBai_btn").gameObject.SetActive(false);
            this.transform.Find("NhanBai_btn").gameObject.SetActive(false);
            this.transform.Find("SapXep_btn").gameObject.SetActive(false);
        }
    }
    public void ShowButtons(bool isVisible)
    {
        // Toggles five action buttons together; AnPhom_btn is left out and is handled only through
        // EnableButton.
        this.transform.Find("DoiPhom_btn").gameObject.SetActive(isVisible);
        this.transform.Find("HaPhom_btn").gameObject.SetActive(isVisible);
        this.transform.Find("HaBai_btn").gameObject.SetActive(isVisible);
        this.transform.Find("NhanBai_btn").gameObject.SetActive(isVisible);
        this.transform.Find("SapXep_btn").gameObject.SetActive(isVisible);
    }
    /// <summary>
    /// Update remain card
    /// </summary>
    /// <param name="num"></param>
    public void UpdateRemainCard(int num)
    {
        // Any count above 0 shows the deck icon with the number; 0 or a negative value hides it
        // and blanks the text.
        if (num > 0)
        {
            this.transform.Find("CardRemain").gameObject.SetActive(true);
            this.transform.Find("RemainCards_txt").GetComponent<Text>().text = num.ToString();
        }
        else
        {
            this.transform.Find("CardRemain").gameObject.SetActive(false);
            this.transform.Find("RemainCards_txt").GetComponent<Text>().text = "";
        }
    }
    /// <summary>
    /// Show noti khi người chơi thay đổi trạng thái
    /// </summary>
    /// <param name="Player"></param>
    /// <param name="Status"></param>
    public void ShowPlayingNotice(int Player, string Status)
    {
        // A position of 0 falls back to slot 1, so the notice then lands on the local seat.
        int pos = GetPosition(Player);
        pos = pos == 0 ? 1 : pos;
        Text PlayNotice = PlayingNotice[pos - 1] as Text;
        switch (Status)
        {
            case PN_EMPTY:
                PlayNotice.text = "";
                break;
            case PN_CALCULATEPOINT:
                ShowNoticeFinishMatch(Player, PlayNotice);
                break;
            // Chot notices are not written here; ShowPlayingNoticeWhenANCHOT and DisplayResult
            // handle them.
            case PN_ANCHOT:

                break;
            case PN_BIANCHOT:

                break;
            case PN_RECEIVECARD:
                // When the draw button is already non-interactable the player has drawn, so the
                // "select a card" text is shown instead of "receive card".
                if (transform.Find("NhanBai_btn").GetComponent<Button>().interactable == false)
                    Status = PN_SELECTCARD;
                PlayNotice.text = Global.GameConfig.GetValueConfig(Status);
                break;
            case PN_BIANGA:
                PlayNotice.text = Global.GameConfig.GetValueConfig(Status);
                break;
            case PN_ANGA:
                PlayNotice.text = Global.GameConfig.GetValueConfig(Status);
                break;

            default:
                PlayNotice.text = Global.GameConfig.GetValueConfig(Status);
                break;
        }
    }

    public void CheckPlayingNotice()
    {
        // Blanks the notice of every seat except the local player's.
        for (int i = 1; i <= 4; i++)
        {
            if (i != MPlayerNo)
                ShowPlayingNotice(i, PN_EMPTY);
        }
    }

    #endregion

    public void ShowNoticeFinishMatch(int PlayerNo, Text playNotice)
    {
        // Text depends on the user's KindResult; values not listed in the switch leave the label
        // unchanged.
        PhomUser user = Main.GetUserByNoPlayer(PlayerNo);
        switch (user.KindResult)
        {
            case 1:
                playNotice.text = Global.GameConfig.GetValueConfig(PN_U);
                ShowU(PlayerNo);
                break;
            case 3:
                playNotice.text = Global.GameConfig.GetValueConfig(PN_UDEN);
                break;
            case 10:
                playNotice.text = "Bị Ù Đền Tròn";
                break;
            case 4:
                playNotice.text = Global.GameConfig.GetValueConfig(PN_QUIT);
                break;
            case 5:
                playNotice.text = Global.GameConfig.GetValueConfig(PN_MOM);
                break;
            case 6:
                // Score 0 is treated as a win and KindUBegin picks the wording ("3" uses the
                // config text); any other score prints the points, e.g. 25 gives "25 điểm".
                if (user.CardListScore == 0)
                {
                    if (KindUBegin == "3")
                        playNotice.text = Global.GameConfig.GetValueConfig(PN_U);
                    else if (KindUBegin == "1")
                        playNotice.text = "Ù Khan";
                    else if (KindUBegin == "2")
                        playNotice.text = "Ù Tròn";
                }
                else
                    playNotice.text = user.CardListScore + " điểm";
                break;
        }
    }


    public void ShowU(int PlayerNo)
    {
        // The local player always maps to slot 1; other players go through GetPosition.
        PhomUser user = Main.GetUserByNoPlayer(PlayerNo);
        int pos = MPlayerNo == PlayerNo ? 1 : GetPosition(PlayerNo);

        var player = Players[pos - 1] as PlayerInfoManager;
        RectTransform rct = player.transform as RectTransform;
        float width = rct.rect.width;
        float height = rct.rect.height;
        float x = player.transform.localPosition.x;
        float y = player.transform.localPosition.y;
        // The "U" marker takes the local position of that player's info panel.
        this.transform.Find("U").localPosition = new Vector3(x, y);

        // The deck counter is hidden once someone has won.
        this.transform.Find("CardRemain").gameObject.SetActive(false);
        this.transform.Find("RemainCards_txt").GetComponent<Text>().text = "";

        if (Global.isSoundable == true)
            this.transform.Find("USound").GetComponent<AudioSource>().Play();
    }

    public void ProcessWhenU(int noPlayer, string strU, ArrayList arrBegin)
    {
        // Handles a player's win: it may send dealer-only reports, records the winning phoms, lays
        // them on the board, redraws the board and, for the local winner, stops the match; any
        // exception is only logged.
        try
        {
            bool isU = true;
            // Checks whether no card in arrBegin has colour 1 according to PhomRule.GetColor; a
            // single card of that colour ends the check.
            for (int i = 0; i < arrBegin.Count; i++)
            {
                if (PhomRule.GetColor(int.Parse(arrBegin[i].ToString())) == (byte)1)
                {
                    isU = false;
                    break;
                }
            }
            PhomUser user = Main.GetUserByNoPlayer(noPlayer);
            // Only the dealer at a full four-user table reports, and the code depends on whether
            // the winner has any NumGa or NumChot.
            if (isU && Global._manager.MyWinner.isDealer == true && Main.TotalUser == 4)
            {
                if (user.NumGa == 0 && user.NumChot == 0)
                {
                    string s = "10112" + ";" + user.UserID;
                    Global.clientGAMEBAI.ClientSend(s);
                }
                else
                {
                    string s = "10106" + ";" + user.UserID;
                    Global.clientGAMEBAI.ClientSend(s);
                }
            }
            isU = true;
            // Repeats the same check and report for colour 2, so both can be sent for the same
            // win.
            for (int i = 0; i < arrBegin.Count; i++)
            {
                if (PhomRule.GetColor(int.Parse(arrBegin[i].ToString())) == (byte)2)
                {
                    isU = false;
                    break;
                }
            }
            if (isU && Global._manager.MyWinner.isDealer == true && Main.TotalUser == 4)
            {
                if (user.NumGa == 0 && user.NumChot == 0)
                {
                    string s = "10112" + ";" + user.UserID;
                    Global.clientGAMEBAI.ClientSend(s);
                }
                else
                {
                    string s = "10106" + ";" + user.UserID;
                    Global.clientGAMEBAI.ClientSend(s);
                }
            }
            int tempCountPhom = 0;
            // strU lists phoms separated by '_' and cards by ','; for example "3,4,5_10,11,12"
            // becomes two phoms.
            ArrayList arrU = new ArrayList(strU.Split('_'));
            string selectedCardAll = "";
            // Replaces whatever eaten phoms were recorded for this user with the phoms parsed from
            // strU.
            user.ListPhomAn = new ArrayList();
            for (int i = 0; i < arrU.Count; i++)
            {
                ArrayList arrPhom = new ArrayList(arrU[i].ToString().Split(','));
                PhomAn phomAn = new PhomAn(int.Parse(arrPhom[0].ToString()), -1, arrPhom);
                user.ListPhomAn.Add(phomAn);
                // For the local player the cards leave the hand box; for others they leave the
                // user's card list, since the hand box of a remote seat is drawn from that list.
                if (MPlayerNo == noPlayer)
                    BoxCards[0].DeleteCards(phomAn.CardList);
                // Each phom is prefixed with '_'; the leading one is stripped below, giving
                // "3,4,5_10,11,12".
                selectedCardAll += "_" + Global.ArrToString(arrPhom, ",");
                if (noPlayer != MPlayerNo)
                    user.DeleteCardPlay(arrPhom);
            }
            int pos = -1;
            if (noPlayer != MPlayerNo)
                pos = GetPosition(noPlayer);
            if (selectedCardAll != "")
            {
                selectedCardAll = selectedCardAll.Substring(1, selectedCardAll.Length - 1);
                // Only the local winner announces the phoms to the server, with begin = 2.
                if (MPlayerNo == noPlayer)
                    SendOwnerPhom(selectedCardAll, 2);
            }

            // Adds every phom to the board list tagged with its owner and counts the cards in
            // them.
            for (int i = 0; i < user.ListPhomAn.Count; i++)
            {
                Phom infoBoard = new Phom(((Phom)(user.ListPhomAn[i])).CardList);
                infoBoard.noPlayerBelong = noPlayer;
                Main.ListBoardPhom.Add(infoBoard);
                tempCountPhom += ((Phom)(user.ListPhomAn[i])).CardList.Count;
                // Dealer-only report for a three-card phom whose card ids are all 48 or higher, at
                // a full four-user table.
                if (infoBoard.CardList.Count == 3 && int.Parse(infoBoard.CardList[0].ToString()) >= 48
                    && int.Parse(infoBoard.CardList[1].ToString()) >= 48
                    && int.Parse(infoBoard.CardList[2].ToString()) >= 48
                    && Global._manager.MyWinner.isDealer == true && Main.TotalUser == 4)
                {
                    string s = "10105" + ";" + user.UserID;
                    Global.clientGAMEBAI.ClientSend(s);
                }
            }
            // Clears the winner's eaten-phom box, because those cards are now drawn from
            // Main.ListBoardPhom in the throw box by RefreshBoardPhom.
            pos = GetPosition(noPlayer);
            BoxCardsPhomAn boxPhomAn = BoxCardPhomAn[pos - 1];
            boxPhomAn.DeleteAllCards();
            boxPhomAn.ListPHOM.Clear();
            RefreshBoardPhom();
            // Ten cards in phoms marks the win kind "2"; for example 3 + 3 + 4 = 10 triggers it,
            // while 3 + 3 + 3 = 9 does not.
            if (tempCountPhom == 10)
            {
                noPlayerUBegin = noPlayer;
                KindUBegin = "2";
                Notice(user.NickName + " đã Ù Tròn");
            }
            // The local winner stops the match with type 1 for nine or fewer cards in phoms and
            // type 5 for ten.
            if (MPlayerNo == noPlayer)
            {
                if (tempCountPhom <= 9)
                    GameStop(1, noPlayer);
                else
                {
                    GameStop(5, noPlayer);
                }
            }
            // Stops the turn timer and shows the win marker for every client, winner or not.
            MyCL.StopTime();
            ShowU(noPlayer);
        }
        catch (Exception e)
        {
            Debug.Log("ProcessWhenU:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }

    /// <param name="selectedCards"></param> 
    public void SendOwnerPhom(string selectedCards, int begin)
    {
        // Calls Main.GetNextUserForMoveStar with the current star holder before sending
        // "p10|cards|player|begin|matchKey"; begin is 1 from ProcessAfterDealCard and 2 from
        // ProcessWhenU.
        Main.GetNextUserForMoveStar(Main.UserStarAfter);
        string s = "p10" + "|" + selectedCards + "|" + MPlayerNo + "|" + begin + "|" + Main.MatchKey;
        Global.clientGAMEBAI.SendPlayMove(s);
    }

    public void RefreshBoardPhom()
    {
        try
        {
            // Rebuilds every throw box from scratch: all four are emptied, then each board phom is
            // added to its owner's box, so repeated calls give the same result.
            for (int i = 0; i < 4; i++)
            {
                BoxCardPhomThrow[i].DeleteAllCards();
            }
            for (int i = 0; i < Main.ListBoardPhom.Count; i++)
            {
                Phom infoBoard = (Phom)Main.ListBoardPhom[i];
                // Board phoms with an owner number of 0 or less are not drawn.
                if (infoBoard.noPlayerBelong > 0)
                {
                    int pos = GetPosition(infoBoard.noPlayerBelong);
                    BoxCardPhomThrow[pos - 1].AddPhom(infoBoard);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("RefreshBoardPhom:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }

    public bool CheckU(int player, int remain)
    {
        try
        {
            PhomUser user = Main.GetUserByNoPlayer(player);
            // A win is reached with no cards left, or with one card left when the player holds
            // three eaten phoms.
            if (remain == 0 || (remain == 1 && user.ListPhomAn.Count == 3))
            {
                // Throws the eaten phoms first; ThrowPhomAn only sends when the local user is a
                // matching seated player.
                ThrowPhomAn(player);
                int tempCountPhom = 0;
                // With exactly one card in hand, all phom cards plus that card are regrouped by
                // PhomRule.GetListU; for example three 3-card phoms plus one card can regroup into
                // 3 + 3 + 4 = 10 cards.
                if (user.ListCardPlay.Count == 1)
                {
                    ArrayList cardDownALL = new ArrayList();
                    for (int i = 0; i < user.ListPhomAn.Count; i++)
                    {
                        Phom p = new Phom(((Phom)user.ListPhomAn[i]).CardList);
                        cardDownALL.AddRange(((Phom)user.ListPhomAn[i]).CardList);
                    }
                    cardDownALL.Add(int.Parse(user.ListCardPlay[0].ToString()));
                    string szU = PhomRule.GetListU(cardDownALL, null);
                    ArrayList arrU = new ArrayList(szU.Split('_'));
                    for (int i = 0; i < arrU.Count; i++)
                    {
                        ArrayList arrPhom = new ArrayList(arrU[i].ToString().Split(','));
                        tempCountPhom += arrPhom.Count;
                    }
                    if (tempCountPhom == 10)
                    {
                        noPlayerUBegin = player;
                        KindUBegin = "2";
                        Notice(user.NickName + " đã Ù Tròn");
                    }
                }
                // With no single leftover card the count stays 0, so the local winner stops with
                // type 1; ten counted cards give type 5.
                if (tempCountPhom <= 9)
                {
                    if (MPlayerNo == player)
                        GameStop(1, player);
                }
                else
                {
                    if (MPlayerNo == player)
                        GameStop(5, player);
                }

                ShowU(player);
                MyCL.StopTime();
                // True means a win was handled; false covers both "no win" and an exception.
                return true;
            }
            return false;
        }
        catch (Exception e)
        {
            Debug.Log("CheckU:" + e.Message + " - StackTrace: " + e.StackTrace);
            return false;
        }
    }

    /// <param name="NoPlayer"></param>
    public bool ThrowPhomAn(int NoPlayer)
    {
        try
        {
            // Joins the phoms shown in that player's eaten box as "a,b,c_d,e,f"; an empty box
            // gives "".
            string szCardList = "";
            int pos = GetPosition(NoPlayer);
            BoxCardsPhomAn BoxCards = BoxCardPhomAn[pos - 1];
            for (int i = 0; i < BoxCards.ListPHOM.Count; i++)
            {
                szCardList += "_" + Global.ArrToString(((PhomAn)BoxCards.ListPHOM[i]).CardList, ",");
            }
            if (szCardList != "")
                szCardList = szCardList.Substring(1);
            if (MPlayerNo > 0)
            {
                PhomUser user = Main.GetUserByNoPlayer(MPlayerNo);
                // Sends only when there is something to throw and the local seat's user id matches
                // MyWinner's; the message carries NoPlayer, so it can throw for another player.
                if (szCardList != "" && Global._manager.MyWinner.isPlayer && user.UserID > 0 && user.UserID == Global._manager.MyWinner.UserID)
                {
                    UIMessage.SendThrowPhom(szCardList, NoPlayer);
                }
            }
            // Returns whether the box held any phom, whether or not a message was sent.
            if (szCardList != "")
                return true;
            return false;
        }
        catch (Exception e)
        {
            Debug.Log("ThrowPhomAn:" + e.Message + " - StackTrace: " + e.StackTrace);
            return false;
        }
    }

    public void HighLight()
    {

    }

    /// <param name="PlayerNo"></param>
    public bool CheckDownPhom(int PlayerNo)
    {

        // Tries three lay-down cases in order: a long interlocking phom, cards that can join board
        // phoms, then the player's own phoms. Each hit makes PlayerNo the current player and
        // restarts the timer, and for the local player it preselects cards or opens a choice.
        PhomUser user = Main.GetUserByNoPlayer(PlayerNo);
        bool isPhom = false;
        BoxCardsPhom boxCards = BoxCards[0];
        // A long interlocking phom needs a choice, so the local player gets the selection box with
        // the two options computed by HasPhomLongNhau; remote players just return true.
        if (PhomRule.HasPhomLong(user.ListCardPlay))
        {
            Global._manager.currentPlayer = PlayerNo;
            Global._manager.currentPlayerID = Main.getUserID(Global._manager.currentPlayer);
            Main.CurrentUser = PlayerNo;
            Global._manager.currentPlayer = Main.CurrentUser;
            HighLight();
            StartTimeOut(PlayerNo);
            if (MPlayerNo == PlayerNo)
            {
                user.HasPhomLongNhau();
                PhomLongManager selectBox = this.transform.Find("SelectBox").GetComponent<PhomLongManager>();
                selectBox.Show(((Phom)user.ListPhomLongNhau[0]).CardList, ((Phom)user.ListPhomLongNhau[1]).CardList, user.PlayerNo);
            }
            return true;
        }

        bool hasCardAdd = PhomRule.HasCardAdd(user.ListCardPlay, Main.ListBoardPhom, user.ListPhomAn);
        isPhom = PhomRule.HasPhom(user.ListCardPlay);
        if (hasCardAdd)
        {
            // With nine or more cards in hand and no own phom, the add case is refused and the
            // method returns false.
            if (user.ListCardPlay.Count >= 9 && !isPhom)
                return false;
            Global._manager.currentPlayer = PlayerNo;
            Global._manager.currentPlayerID = Main.getUserID(Global._manager.currentPlayer);
            Main.CurrentUser = PlayerNo;
            Global._manager.currentPlayer = Main.CurrentUser;
            HighLight();
            StartTimeOut(PlayerNo);
            // Candidates for adding lose every card the player has already put in the removal
            // list.
            Main.ListCardCanAdd = PhomRule.FindCardsCanAdd(user.ListCardPlay, Main.ListBoardPhom);
            if (Main.ListCardCanAddRemove.Count > 0)
            {
                PhomRule.DeteleCards(Main.ListCardCanAdd, Main.ListCardCanAddRemove);
            }
            if (MPlayerNo == PlayerNo)
            {
                // The local player sees the candidates preselected and the lay-down button
                // enabled, in mode 1; with no candidates left the method falls through to the
                // own-phom case.
                if (Main.ListCardCanAdd.Count > 0)
                {
                    boxCards.UnSelectAll();
                    boxCards.SelectCards(Main.ListCardCanAdd);
                    EnableButton("HaPhom_btn", true);
                    StatusHaBai = 1;
                    return true;
                }
            }
            else
            {
                if (Main.ListCardCanAdd.Count > 0)
                {
                    return true;
                }
            }
        }

        if (isPhom)
        {
            Global._manager.currentPlayer = PlayerNo;
            Global._manager.currentPlayerID = Main.getUserID(Global._manager.currentPlayer);
            Main.CurrentUser = PlayerNo;
            Global._manager.currentPlayer = Main.CurrentUser;
            HighLight();
            StartTimeOut(PlayerNo);
            // Works on a clone so that GetListPhom2 cannot alter the hand list; the cards of the
            // phoms it returns become the lay-down candidates.
            ArrayList listCardPhom2 = PhomRule.GetListPhom2(((ArrayList)(user.ListCardPlay.Clone())));
            Main.ListCardCanDown = new ArrayList();
            boxCards.UnSelectAll();
            for (int i = 0; i < listCardPhom2.Count; i++)
            {
                Phom p = (Phom)(listCardPhom2[i]);
                Main.ListCardCanDown.AddRange(p.CardList);
            }
            // Cards the player has excluded earlier are taken out again before preselection.
            if (Main.ListCardCanDownRemove.Count > 0)
            {
                PhomRule.DeteleCards(Main.ListCardCanDown, Main.ListCardCanDownRemove);
            }
            if (MPlayerNo == PlayerNo)
            {
                if (Main.ListCardCanDown.Count > 0)
                {
                    boxCards.SelectCards(Main.ListCardCanDown);
                    EnableButton("HaPhom_btn", true);
                    // Mode 2: CallbackSelectedCardAdd now edits ListCardCanDown instead of
                    // ListCardCanAdd.
                    StatusHaBai = 2;
                    return true;
                }
            }
            else
            {
                if (Main.ListCardCanDown.Count > 0)
                {
                    return true;
                }
            }
        }
        // False means the player has nothing to lay down.
        return false;
    }

    /// <param name="player"></param>
    public void MoveLuckyStar(int player)
    {
        // A position of 0 falls back to slot 1 before the star is moved onto that seat's panel.
        int pos = GetPosition(player);
        pos = pos == 0 ? 1 : pos;
        GameObject lblPhat = this.transform.Find("LuckyStar").gameObject;
        PlayerInfoManager obj = Players[pos - 1] as PlayerInfoManager;
        lblPhat.transform.position = obj.gameObject.transform.position;
        // Only the new owner sees the notice about the lucky star.
        if (MPlayerNo == player)
        {
            Notice("Bạn đã sở hữu ngôi sao may mắn. Về 1 bạn sẽ ăn mỗi nhà thêm 1 lần tiền cược.");
        }
    }

    public void InitEffectAnPhom(int playerANPHOM, int playerBIANPHOM, ArrayList cards)
    {
    }

    /// <summary>
    /// Hiển thị thông báo ăn chắn
    /// </summary>
    /// <param name="strListUser"></param>
    /// <param name="player"></param>
    public void ShowPlayingNoticeWhenANCHOT(string strListUser, int player)
    {
        // The list is comma separated and its second entry is the player number whose down-card
        // box gets the boom effect; an empty string does nothing.
        if (strListUser != "")
        {
            ArrayList temp = new ArrayList(strListUser.Split(','));
            int pos = GetPosition(int.Parse(temp[1].ToString()));
            pos = pos == 0 ? 1 : pos;
            BoxCardDown[pos - 1].AddBoom();
            if (Global.isSoundable == true)
            {
                this.transform.Find("AnChotSound").GetComponent<AudioSource>().Play();
            }
        }
    }

    public void MoveCardUI(int loser, int getter)
    {
        // Skipped when the current player is the star holder in Main.UserStarAfter.
        if (Global._manager.currentPlayer == Main.UserStarAfter)
            return;
        int pos = GetPosition(loser);
        // Moves the loser's last discard to the getter's down box only when DeleteLastCard returns
        // a card id of 0 or more.
        int cardID = BoxCardDown[pos - 1].DeleteLastCard();
        if (cardID >= 0)
        {
            pos = GetPosition(getter);
            BoxCardDown[pos - 1].AddCard(cardID, loser, true, true);
        }
    }

    public void HaPhom()
    {
        try
        {
            // Only the local current player can send; it first tries to add cards to board phoms,
            // then to lay its own phoms, and otherwise sends "p15|player|matchKey".
            if (MPlayerNo == Global._manager.currentPlayer)
            {
                if (Main.ListCardCanAdd.Count > 0)
                {
                    // Re-filters the candidates against the board; cards dropped by the filter go
                    // to the removal list. For example, candidates {7, 20} filtered to {7} leave
                    // {20} in temp, which is recorded as removed, and {7} is sent in mode 1.
                    ArrayList temp = (ArrayList)Main.ListCardCanAdd.Clone();
                    Main.ListCardCanAdd = PhomRule.FindCardsCanAdd(Main.ListCardCanAdd, Main.ListBoardPhom);
                    if (Main.ListCardCanAdd.Count > 0)
                    {
                        if (Main.ListCardCanAdd.Count < temp.Count)
                        {
                            PhomRule.DeteleCards(temp, Main.ListCardCanAdd);
                            Main.ListCardCanAddRemove.AddRange(temp);
                        }
                        UIMessage.SendDownPhom(Main.ListCardCanAdd, 1, Global.ArrToString(Main.ListCardCanAddRemove, ","), Global.ArrToString(Main.ListCardCanDownRemove, ","));
                        return;
                    }
                    else
                    {
                        // No candidate can be added, so all of them are recorded as removed and
                        // the own-phom stage runs.
                        Main.ListCardCanAddRemove.AddRange(temp);
                    }
                }
                // When no own-phom candidates exist yet, CheckDownPhom is run again; if it finds
                // something it has just set up a new selection, so this call returns and the
                // player confirms with a further click.
                if (Main.ListCardCanDown.Count == 0)
                {
                    if (CheckDownPhom(MPlayerNo))
                        return;
                }

                if (Main.ListCardCanDown.Count > 0)
                {
                    ArrayList temp = ((ArrayList)Main.ListCardCanDown.Clone());
                    // Regroups the remaining candidates into valid phoms and sends their cards in
                    // mode 2 along with both removal lists.
                    ArrayList listCardPhom2 = PhomRule.GetListPhom2((ArrayList)Main.ListCardCanDown.Clone());
                    Main.ListCardCanDown = new ArrayList();
                    for (int i = 0; i < listCardPhom2.Count; i++)
                    {
                        Phom p = (Phom)(listCardPhom2[i]);
                        Main.ListCardCanDown.AddRange(p.CardList);
                    }
                    if (Main.ListCardCanDown.Count > 0)
                    {
                        UIMessage.SendDownPhom(Main.ListCardCanDown, 2, Global.ArrToString(Main.ListCardCanAddRemove, ","), Global.ArrToString(Main.ListCardCanDownRemove, ","));
                        return;
                    }
                    else
                    {
                        // Nothing regrouped into a phom, so every candidate is recorded as removed
                        // before the "p15" message.
                        Main.ListCardCanDownRemove.AddRange(temp);
                    }
                }
                string s = "p15" + "|" + MPlayerNo + "|" + Main.MatchKey;
                Global.clientGAMEBAI.SendPlayMove(s);
            }
        }
        catch (Exception e)
        {
            Debug.Log("Ha Phom:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }

    /// <param name="szPhoms"></param>
    public void ReBuildPhomBoard(string szPhoms)
    {
        try
        {
            // szPhoms lists phoms separated by '_', each as cards followed by the owner's number;
            // for example "1,2,3,2_14,15,16,4" gives phom 1,2,3 for player 2 and phom 14,15,16 for
            // player 4.
            Main.ListBoardPhom.Clear();
            ArrayList arrPhom = new ArrayList(szPhoms.Split('_'));
            for (int i = 0; i < arrPhom.Count; i++)
            {
                ArrayList arr = new ArrayList(arrPhom[i].ToString().Split(','));
                int noPlayerBelong = int.Parse(arr[arr.Count - 1].ToString());
                arr.RemoveRange(arr.Count - 1, 1);
                Phom info = new Phom(arr);
                info.noPlayerBelong = noPlayerBelong;
                Main.ListBoardPhom.Add(info);
            }
            arrPhom.Clear();
        }
        catch (Exception e)
        {
            Debug.Log("ReBuildPhomBoard:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }

    /// <param name="num"></param>
    public void CallbackSelectPhom(int num)
    {
        // 0 picks the first option from the selection box and any other value picks the second;
        // the choice is sent in mode 0 and the options are cleared.
        PhomUser user = Main.GetUserByNoPlayer(MPlayerNo);
        if (num == 0)
        {
            UIMessage.SendDownPhom(((Phom)user.ListPhomLongNhau[0]).CardList, 0);
            user.ListPhomLongNhau.Clear();
        }
        else
        {
            UIMessage.SendDownPhom(((Phom)user.ListPhomLongNhau[1]).CardList, 0);
            user.ListPhomLongNhau.Clear();
        }
    }

    public void HidePlayingNotice()
    {
        // Blanks all four notices, including the local one.
        for (int i = 1; i <= 4; i++)
        {
            (PlayingNotice[i - 1] as Text).text = "";
        }
    }
    /// <param name="PlayerNo"></param>
    /// <param name="CardsList"></param>
    public void ShowOtherCards(int PlayerNo, ArrayList CardsList)
    {
        // Replaces the seat's hand with CardsList and turns every card face up.
        int pos = GetPosition(PlayerNo);
        BoxCardsPhom BoxCard = BoxCards[pos - 1];
        BoxCard.DeleteAllCards();
        BoxCard.AddCards(CardsList, PlayerNo, false);
        BoxCard.OpenAll();
    }

    /// <summary>
    /// Xử lý khi người chơi chọn một lá bài
    /// </summary>
    public void CallbackSelectedCard()
    {
        // Recomputes the button states after each selection change in the local hand or the eaten
        // box.
        int selectedCard = BoxCards[0].SelectedCards.Count;
        if (MPlayerNo == Global._manager.currentPlayer)
        {
            // On the match's first move a discard needs only one selected card; after that it also
            // needs a card drawn this turn.
            if (Global._manager.totalPlayMove == 0)
            {
                EnableButton("HaBai_btn", selectedCard == 1);
            }
            else
            {
                EnableButton("HaBai_btn", selectedCard == 1 && isReceiveCard == true);
                int noPlayerBefore = Main.GetBeforeUser(MPlayerNo);
                // Eating needs exactly two selected cards, no draw yet, Main.CheckAnPhom passing
                // and the previous player equal to Main.UserBefore.
                EnableButton("AnPhom_btn", selectedCard == 2 && !isReceiveCard && Main.CheckAnPhom(BoxCards[0].SelectedCards) && noPlayerBefore == Main.UserBefore);
            }
        }
        // A swap is checked only when the same number of cards is selected in the eaten box and in
        // the hand.
        if ((BoxCardPhomAn[0].SelectedCards.Count > 0) && (BoxCards[0].SelectedCards.Count == BoxCardPhomAn[0].SelectedCards.Count))
        {
            int count = 0;
            // Each selected eaten card is replaced by the hand card at the same selection index,
            // and the button is enabled only if the result is still a phom; for example eaten {4,
            // 5, 6}, picked 6 for hand card 7, gives {4, 5, 7} for IsPhom to judge.
            ArrayList temPhomAn = (ArrayList)BoxCardPhomAn[0].arrPhomAn.Clone();
            for (int i = 0; i < temPhomAn.Count; i++)
            {
                for (int j = 0; j < BoxCardPhomAn[0].SelectedCards.Count; j++)
                {
                    if (int.Parse(temPhomAn[i].ToString()) == int.Parse(BoxCardPhomAn[0].SelectedCards[j].ToString()))
                    {
                        temPhomAn[i] = BoxCards[0].SelectedCards[j];
                        count++;
                    }
                }
            }
            // If no replacement happened the button keeps its previous state.
            if (count > 0)
                EnableButton("DoiPhom_btn", PhomRule.IsPhom(temPhomAn));
        }
        else
            EnableButton("DoiPhom_btn", false);
    }

    public void CallbackDoiPhom()
    {
        // Same swap check as in CallbackSelectedCard, without the discard and eat logic.
        if ((BoxCardPhomAn[0].SelectedCards.Count > 0) && (BoxCards[0].SelectedCards.Count == BoxCardPhomAn[0].SelectedCards.Count))
        {
            int count = 0;
            ArrayList temPhomAn = (ArrayList)BoxCardPhomAn[0].arrPhomAn.Clone();
            for (int i = 0; i < temPhomAn.Count; i++)
            {
                for (int j = 0; j < BoxCardPhomAn[0].SelectedCards.Count; j++)
                {
                    if (int.Parse(temPhomAn[i].ToString()) == int.Parse(BoxCardPhomAn[0].SelectedCards[j].ToString()))
                    {
                        temPhomAn[i] = BoxCards[0].SelectedCards[j];
                        count++;
                    }
                }
            }
            if (count > 0)
                EnableButton("DoiPhom_btn", PhomRule.IsPhom(temPhomAn));
        }
        else
            EnableButton("DoiPhom_btn", false);
    }
    /// <param name="card"></param>
    /// <param name="isSelect"></param>
    public void CallbackSelectedCardAdd(int card, bool isSelect)
    {
        // Keeps a card in exactly one of the candidate and removal lists: selecting moves it to
        // removal, unselecting moves it back. For example, in mode 1 selecting 7 with candidates
        // {7, 9} leaves {9} and removal {7}.
        if (StatusHaBai == 1)
        {
            if (isSelect)
            {
                Main.ListCardCanAddRemove.Add(card);
                PhomRule.DeteleCards(Main.ListCardCanAdd, Main.ListCardCanAddRemove);
            }
            else
            {
                Main.ListCardCanAdd.Add(card);
                ArrayList temp = new ArrayList();
                temp.Add(card);
                PhomRule.DeteleCards(Main.ListCardCanAddRemove, temp);
            }
        }
        else if (StatusHaBai == 2)
        {
            // Mode 2 applies the same toggle to the own-phom lists.
            if (isSelect)
            {
                Main.ListCardCanDownRemove.Add(card);
                PhomRule.DeteleCards(Main.ListCardCanDown, Main.ListCardCanDownRemove);
            }
            else
            {
                Main.ListCardCanDown.Add(card);
                ArrayList temp = new ArrayList();
                temp.Add(card);
                PhomRule.DeteleCards(Main.ListCardCanDownRemove, temp);
            }
        }

    }
    public void EffectGetCard(int player)
    {
        // Animates a card back from the deck counter to the player's hand box and destroys it on
        // arrival.
        int pos = GetPosition(player);
        GameObject cardBack = (GameObject)Instantiate(CardBack, this.transform);
        cardBack.name = "card" + player;
        Move(cardBack, this.transform.Find("CardRemain").gameObject.transform, BoxCards[pos - 1].transform, 100.0f, true);
    }

    public void EffectDownCard(int player, int CardIDRemove)
    {
        // Animates a card back from the hand box to the down-card box; CardIDRemove is not used
        // for the animation.
        int pos = GetPosition(player);
        GameObject cardBack = (GameObject)Instantiate(CardBack, this.transform);
        cardBack.name = "card" + player;
        Move(cardBack, BoxCards[pos - 1].transform, BoxCardDown[pos - 1].transform, 100.0f, true);
    }
    public void EffectAnPhom(int player)
    {
        // Two card backs fly into the eaten-phom box, one from the hand and one from the down-card
        // box.
        int pos = GetPosition(player);
        GameObject cardBack1 = (GameObject)Instantiate(CardBack, this.transform);
        GameObject cardBack2 = (GameObject)Instantiate(CardBack, this.transform);
        cardBack1.name = "card1" + player;
        cardBack2.name = "card2" + player;
        Move(cardBack1, BoxCards[pos - 1].transform, BoxCardPhomAn[pos - 1].transform, 100.0f, true);
        Move(cardBack2, BoxCardDown[pos - 1].transform, BoxCardPhomAn[pos - 1].transform, 100.0f, true);
    }
    private IEnumerator IMove(GameObject objMove, Transform pointB, float speed, bool isDestroyFinish)
    {
        // Steps towards the target by speed * Time.deltaTime every 0.05 s; MoveTowards lands
        // exactly on the target once it is within one step, which ends the loop.
        while (objMove.transform.position != pointB.position)
        {
            float step = speed * Time.deltaTime;
            objMove.transform.position = Vector3.MoveTowards(objMove.transform.position, pointB.transform.position, step);
            yield return new WaitForSeconds(0.05f);
        }
        // The moving object is destroyed only when the caller asked for it.
        if (isDestroyFinish)
            Destroy(objMove);
    }

    public void Move(GameObject obj, Transform pointA, Transform pointB, float speed, bool isDestroyFinish)
    {
        // A null start point keeps the object where it already is.
        if (pointA != null)
            obj.transform.position = pointA.position;
        StartCoroutine(IMove(obj, pointB, speed, isDestroyFinish));
    }

    public void InitDataBegin()
    {
        // Shows the board name and the bet divided by 1000 with a "K" suffix; for example a bet of
        // 5000 is formatted from "5" and then "K" is appended.
        this.transform.Find("BoardName_txt").GetComponent<Text>().text = Global._manager.boardName;
        this.transform.Find("Bet_txt").GetComponent<Text>().text = Global.FormatNum((((double)Global._manager.betCoin) / 1000).ToString()) + "K";
        // Action buttons start hidden and eating disabled until a match is dealt.
        ShowButtons(false);
        EnableButton("AnPhom_btn", false);
        InitPlayers();
    }

    public void ClearUI()
    {
        // Resets the table for a new match; any exception is swallowed without logging.
        try
        {
            this.transform.Find("Bet_txt").GetComponent<Text>().text = Global.FormatNum((((double)Global._manager.betCoin) / 1000).ToString()) + "K";
            Global._manager.StepRun = 0;
            EnableButton("StartGame_btn", false);
            // User records are rebuilt from the winner list before Clear2Play copies MPlayerNo and
            // TotalPlayer, so the copies see the new seating.
            UpdatePlayerID();
            Clear2Play();
            if (Global._manager.MyWinner.isPlayer == true)
            {
                this.transform.Find("View_btn").gameObject.SetActive(false);
            }
            // Off-screen coordinates park the KeepChot and U markers.
            this.transform.Find("KeepChot").GetComponent<Image>().gameObject.transform.localPosition = new Vector3(1000, 1000);
            this.transform.Find("U").GetComponent<Image>().gameObject.transform.localPosition = new Vector3(1000, 1000);
            IsRoundChotHa = false;
            StatusHaBai = 0;
            NumTimeOut = 0;
            
            // With no current player set, player 1 becomes current.
            if (Global._manager.currentPlayer == 0)
            {
                Global._manager.currentPlayer = 1;
                Global._manager.currentPlayerID = Main.getUserID(Global._manager.currentPlayer);
                Main.CurrentUser = 1;
            }
            HighLight();
            // Only the client whose seat is current sends the randomize request.
            if (Global._manager.MyWinner.noPlayer == Global._manager.currentPlayer)
            {
                UIMessage.SendRandomize();
            }
            Global._manager.minPlayer = 0;
        }
        catch { }
    }

    private void Clear2Play()
    {
        try
        {
            // The local eaten box shows all cards only for a seated user.
            if (Global._manager.MyWinner.isPlayer)
            {

                BoxCardPhomAn[0].IsShowAll = true;
            }
            else
            {
                BoxCardPhomAn[0].IsShowAll = false;
            }
            // Clears the visible board, then copies seat and count from Global._manager and zeroes
            // the per-match flags and the deal-win state.
            ClearBoard();
            MPlayerNo = Global._manager.MyWinner.noPlayer;
            TotalPlayer = Global._manager.totalPlayer;
            isRecData = false;
            isReceiveCard = false;
            IsSendPlay = false;
            isTimeOver = false;
            isThrowEnd = false;
            matchResult = "";
            Main.ResetBoard();
            Main.UpdateTotalUser(TotalPlayer);
            
            noPlayerUBegin = 0;
            CardListPlayerUBegin = "";
            KindUBegin = "";
        }
        catch { }
    }

    private void UpdatePlayerID()
    {
        try
        {
            // Every user slot is replaced with a fresh PhomUser, then filled from each seated
            // winner in a copied Hashtable; the count of seated winners becomes the new total.
            Global._manager.totalPlayer = 0;
            for (int noPlayer = 1; noPlayer <= 4; noPlayer++)
            {
                Main.ListUser[noPlayer - 1] = new PhomUser();
            }
            foreach (Winner user in new Hashtable(Global._manager.ListWinner).Values)
            {
                if (user.isPlayer)
                {
                    int noPlayer = (int)(user.noPlayer);
                    Main.ListUser[noPlayer - 1].UserID = user.UserID;
                    Main.ListUser[noPlayer - 1].PlayerNo = noPlayer;
                    Main.ListUser[noPlayer - 1].Coin = user.WinCoin;
                    Main.ListUser[noPlayer - 1].NickName = user.NickName;
                    Global._manager.totalPlayer++;
                }
            }
            TotalPlayer = Global._manager.totalPlayer;
        }
        catch { }
    }

    public void ClearBoard()
    {
        try
        {
            // Empties every box, hides the markers and points, and then recolours the KindK image
            // of each occupied seat.
            HidePlayingNotice();
            for (int pos = 1; pos <= 4; pos++)
            {
                BoxCardPhomAn[pos - 1].DeleteAllCards();
                BoxCardPhomAn[pos - 1].ListPHOM.Clear();
                BoxCardPhomThrow[pos - 1].DeleteAllCards();
                BoxCardDown[pos - 1].DeleteAllCards();
                BoxCards[pos - 1].DeleteAllCards();

                ((Image)KindK[pos - 1]).gameObject.SetActive(false);
                CoinEnd[pos - 1].gameObject.SetActive(false);
                CardPoint[pos - 1].Hide();
            }
            // The deck icon is shown with an empty count until UpdateRemainCard fills it.
            this.transform.Find("CardRemain").gameObject.SetActive(true);
            this.transform.Find("RemainCards_txt").GetComponent<Text>().text = "";
            this.transform.Find("Winner").transform.localPosition = new Vector3(2000, 2000);
            for (int i = 1; i <= 4; i++)
            {
                PhomUser user = Main.GetUserByNoPlayer(i);
                if (user.UserID > 0)
                {
                    int pos = GetPosition(user.PlayerNo);
                    SetColorKindK((Image)KindK[pos - 1], user.PlayerNo);
                }
            }
        }
        catch { }
    }

    public void ProcessAfterDealCard()
    {
        try
        {
            // Runs after the deal: it shows the deck count, enables sorting for a seated user,
            // sends a dealer report and then either plays out a deal win or starts the first turn.
            UpdateRemainCard(remainCard);
            if (Global._manager.MyWinner.isPlayer)
            {
                EnableButton("SapXep_btn", true);
            }
            // The value is used as a player number (1-based index into Main.ListUser), and 0 or
            // less means none; only the dealer at a full four-user table reports.
            int pos = Main.FoundPlayer3K();
            if(pos > 0 && Global._manager.MyWinner.isDealer == true && Main.TotalUser == 4)
            {
                string s = "10103" + ";" + Main.ListUser[pos - 1].UserID;
                Global.clientGAMEBAI.ClientSend(s);
            }    
            // A non-empty deal-win list means someone won at the deal: the phoms are moved to the
            // board, the winner's hand is redrawn, and the match is stopped by the winner.
            if (CardListPlayerUBegin != "")
            {
                if (KindUBegin == "1")
                    Notice(Main.GetNickNameByUserID(Main.getUserID(noPlayerUBegin)) + " đã Ù Khan");
                else if (KindUBegin == "3")
                    Notice(Main.GetNickNameByUserID(Main.getUserID(noPlayerUBegin)) + " đã Ù Tròn");
                // Same phom parsing as ProcessWhenU, but the phoms are added to the user's eaten
                // list instead of replacing it.
                ArrayList arrU = new ArrayList(CardListPlayerUBegin.Split('_'));
                string selectedCardAll = "";
                for (int i = 0; i < arrU.Count; i++)
                {
                    ArrayList arrPhom = new ArrayList(arrU[i].ToString().Split(','));
                    PhomAn phomAn = new PhomAn(int.Parse(arrPhom[0].ToString()), -1, arrPhom);
                    Main.ListUser[noPlayerUBegin - 1].ListPhomAn.Add(phomAn);
                    if (noPlayerUBegin == MPlayerNo)
                        BoxCards[0].DeleteCards(phomAn.CardList);
                    selectedCardAll += "_" + Global.ArrToString(arrPhom, ",");
                    Phom infoBoard = new Phom(arrPhom);
                    infoBoard.noPlayerBelong = noPlayerUBegin;
                    Main.ListBoardPhom.Add(infoBoard);
                    if (noPlayerUBegin != MPlayerNo)
                        Main.ListUser[noPlayerUBegin - 1].DeleteCardPlay(arrPhom);
                    arrPhom.Clear();
                }
                // A remote winner's hand box is redrawn from the user's remaining card list.
                if (noPlayerUBegin != MPlayerNo)
                {
                    int pos1 = GetPosition(noPlayerUBegin);
                    BoxCardsPhom BoxCards = this.BoxCards[pos1 - 1];
                    BoxCards.DeleteAllCards();
                    BoxCards.AddCards(Main.ListUser[noPlayerUBegin - 1].ListCardPlay, noPlayerUBegin, false);
                }
                if (selectedCardAll != "")
                {
                    selectedCardAll = selectedCardAll.Substring(1, selectedCardAll.Length - 1);
                    // Only the local winner announces the phoms, with begin = 1.
                    if (MPlayerNo == noPlayerUBegin)
                        SendOwnerPhom(selectedCardAll, 1);
                }
                RefreshBoardPhom();
                if (MPlayerNo == noPlayerUBegin)
                {
                    GameStop(1, noPlayerUBegin);
                }
                ShowU(noPlayerUBegin);
                arrU.Clear();
            }
            else
            {
                // With no deal win, other notices are cleared, the current player is asked to pick
                // a card and the timer starts.
                CheckPlayingNotice();
                ShowPlayingNotice(Global._manager.currentPlayer, PN_SELECTCARD);
                StartTimeOut(Global._manager.currentPlayer);
            }
        }
        catch (Exception e)
        {
            Debug.Log("ProcessAfterDealCard:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }

    public void TimeOver()
    {
        try
        {
            // Stops the timer first, then does nothing more when no match is running.
            MyCL.StopTime();
            if (Global._manager.isPlaying == false)
                return;
            // The local current player handles its own timeout; a spectator does nothing.
            if (Global._manager.MyWinner.isPlayer == true && Global._manager.MyWinner.noPlayer ==
                Global._manager.currentPlayer)
            {
                ProcessTimeOver(Global._manager.MyWinner.noPlayer);
            }
            else if (Global._manager.MyWinner.isPlayer == true &&
                Global._manager.MyWinner.noPlayer != Global._manager.currentPlayer)
            {
                // For the listed games a seated non-current client also runs the timeout handling
                // for the current player; other games send "026;StepRun;currentPlayerID" unless
                // StepRun is -1.
                GameID gameID = (GameID)Global._manager.GameID;
                switch (gameID)
                {
                    case GameID.TLMN:
                    case GameID.TLMN_DEMLA:
                    case GameID.LOB_TLMN:
                    case GameID.PHOM:
                    case GameID.SAM:
                    case GameID.XITO:
                    case GameID.XAM:
                    case GameID.MAUBINH:
                    case GameID.BAU_CUA:
                    case GameID.LIENG:
                    case GameID.XOC_DIA_LIVE:
                    case GameID.LIENG_DIA_LIVE:
                        ProcessTimeOver(Global._manager.currentPlayer);
                        break;
                    default:
                        if (Global._manager.StepRun != -1)
                        {
                            string s = "026" + ";" + Global._manager.StepRun.ToString() + ";" + Global._manager.currentPlayerID.ToString();//out lượt time out
                            Global.clientGAMEBAI.ClientSend(s);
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

    public void ProcessTimeOver(int noPlayer)
    {
        // Chooses auto-play or ejection for the timed-out player by isReplayOver.
        if (isReplayOver == true)
        {
            AutoPassPlayer(noPlayer);
        }
        else
        {
            PlayerStop(noPlayer);
        }
    }

    public void AutoPassPlayer(int player)
    {
        try
        {
            // Sends at most one automatic move until Clear2Play resets the flag.
            if (IsSendPlay == true)
                return;
            IsSendPlay = true;
            if (MPlayerNo == player)
            {
                // For the local player: when Main.isEnd reports the end, the match stops with type
                // 0; with four or more cards already played "p15" is sent; otherwise the player
                // draws if not yet drawn, else discards.
                NumTimeOut++;
                if (Main.isEnd() == true)
                {
                    MyCL.StopTime();
                    ShowButtons(false);
                    GameStop(0,0);
                    return;
                }
                PhomUser user = Main.GetUserByNoPlayer(player);
                if (user.ListCardAlreadyPlay.Count >= 4)
                {
                    string s = "p15" + "|" + player + "|" + Main.MatchKey;
                    Global.clientGAMEBAI.SendPlayMove(s);
                    return;
                }
                // Draws only if no card was drawn this turn and the hand holds nine cards or
                // fewer; the extra 1 marks the move as automatic.
                if (isReceiveCard == false && user.ListCardPlay.Count <= 9)
                {
                    EnableButton("NhanBai_btn", false);
                    UIMessage.SendGetCard(MPlayerNo, 1);
                    isTimeOver = true;
                }
                else
                {
                    int num;
                    BoxCardsPhom BoxCards = this.BoxCards[0];
                    // Discards the first selected card, or the first card in the hand box when
                    // nothing is selected.
                    if (BoxCards.SelectedCards.Count >= 1)
                        num = int.Parse(BoxCards.SelectedCards[0].ToString());
                    else
                        num = int.Parse(BoxCards.Cards[0].ToString());
                    UIMessage.SendDownCard(num, MPlayerNo, 1);
                    EnableButton("HaBai_btn", false);
                    EnableButton("HaPhom_btn", false);
                }
            }
            else
            {
                // A remote player's timeout is acted on only by a client whose seated user id
                // matches MyWinner, using the same steps; a discard takes the first card in that
                // player's card list.
                PhomUser m = Main.GetUserByNoPlayer(MPlayerNo);
                if (Global._manager.MyWinner.isPlayer && m.UserID > 0 && m.UserID == Global._manager.MyWinner.UserID)
                {
                    if (Main.isEnd() == true)
                    {
                        MyCL.StopTime();
                        ShowButtons(false);
                        GameStop(0,0);
                        return;
                    }
                    PhomUser user = Main.GetUserByNoPlayer(player);
                    if (user.ListCardAlreadyPlay.Count >= 4)
                    {
                        string s = "p15" + "|" + player + "|" + Main.MatchKey;
                        Global.clientGAMEBAI.SendPlayMove(s);
                        return;
                    }
                    if (isReceiveCard == false && user.ListCardPlay.Count <= 9)
                    { 
                        UIMessage.SendGetCard(player, 1);
                        isTimeOver = true;
                    }
                    else
                    {
                        int num = int.Parse(user.ListCardPlay[0].ToString());
                        UIMessage.SendDownCard(num, player, 1);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("AutoPassPlayer:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }

    public void PlayerStop(int player)
    {
        try
        {
            // Marks the player as loser, shows the quit notice, and sends "p09|player|matchKey"
            // only from a client whose seated user id matches MyWinner.
            if (MPlayerNo == player)
            {
                ShowButtons(false);
            }
            PhomUser pl = Main.GetUserByNoPlayer(player);
            Main.UpdateLoser(pl);
            ShowPlayingNotice(player, PN_QUIT);
            string strResult = "p09" + "|" + player + "|" + Main.MatchKey;
            PhomUser temp = Main.GetUserByNoPlayer(MPlayerNo);
            if (Global._manager.MyWinner.isPlayer && temp.UserID > 0 && temp.UserID == Global._manager.MyWinner.UserID)
                Global.clientGAMEBAI.SendPlayMove(strResult);
        }
        catch (Exception e)
        {
            Debug.Log("PlayerStop:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }

    public string DisplayResult(string szR, string moreInfo)
    {
        try
        {
            // Hides actions, the deck count and the timer before parsing the results.
            ShowButtons(false);
            UpdateRemainCard(0);
            MyCL.StopTime();
            // szR lists "userId=x,coin" entries separated by ';' with every "P" removed; moreInfo
            // holds one ','-separated info entry per result, in the same order, followed by two
            // flags.
            szR = szR.Replace("P", "");
            // The rule toggles can only be changed by the dealer while no match is running.
            if (Global._manager.MyWinner.isDealer == true && Global._manager.isPlaying == false)
            {
                transform.Find("chk_Ngoisao").GetComponent<Toggle>().interactable = true;
                transform.Find("chk_CaK").GetComponent<Toggle>().interactable = true;
            }
            else
            {
                transform.Find("chk_Ngoisao").GetComponent<Toggle>().interactable = false;
                transform.Find("chk_CaK").GetComponent<Toggle>().interactable = false;
            }
            int no9 = 0;
            if (szR != "_" && szR != "")
            {
                this.transform.Find("SelectBox").GetComponent<PhomLongManager>().Hide();
                ArrayList arrResult = new ArrayList(szR.Split(';'));
                ArrayList arrInfo = new ArrayList(moreInfo.Split('|'));
                string Str_displayResult = "";
                bool isChotNha = false;
                bool isNhanChot = false;
                // The second-last flag sets isChotNha and the last sets isNhanChot, each when
                // greater than 0.
                if (int.Parse(arrInfo[arrInfo.Count - 2].ToString()) > 0)
                {
                    isChotNha = true;
                }
                if (int.Parse(arrInfo[arrInfo.Count - 1].ToString()) > 0)
                {
                    isNhanChot = true;
                }
                for (int i = 0; i < arrResult.Count; i++)
                {
                    ArrayList arrTemp = new ArrayList(arrResult[i].ToString().Split('='));
                    ArrayList arrResultTemp = new ArrayList(arrTemp[1].ToString().Split(','));
                    // Info fields used: [0] chot count, [1] points, [2] result kind, [3] ga eaten,
                    // [4] ga lost, [5] K value, [6] lucky star.
                    ArrayList arrResultInfo = new ArrayList(arrInfo[i].ToString().Split(','));
                    int player = Main.GetNoPlayer(int.Parse(arrTemp[0].ToString()));
                    int pos = GetPosition(player);
                    // Hands of other players are revealed only once the match is no longer
                    // running.
                    if (player != MPlayerNo && Global._manager.isPlaying == false)
                    {
                        ShowOtherCards(player, Main.ListUser[player - 1].ListCardPlay);
                    }
                    // Each entry adds ";nickname,coin," followed later by "Điểm points" and the
                    // kinds; for example "12=0,5000" yields the nickname of user 12 and the
                    // formatted 5000.
                    Str_displayResult += ";" + Main.GetNickNameByUserID(int.Parse(arrTemp[0].ToString())) + "," + Global.FormatNum(arrResultTemp[1].ToString()) + ",";
                    string tempResult = "Điểm " + arrResultInfo[1].ToString();
                    CoinEnd[pos - 1].gameObject.SetActive(true);
                    this.CoinEnd[pos - 1].transform.Find("Text").GetComponent<Text>().text = Global.FormatNum(arrResultTemp[1].ToString());
                    CardPoint[pos - 1].Show();
                    CardPoint[pos - 1].CardPOINT = int.Parse(arrResultInfo[1].ToString());
                    // The first result gets the win effect, destroyed after 10 seconds, and the
                    // Winner marker on its panel.
                    if (i == 0)
                    {
                        GameObject clone = Instantiate(WinFX, this.transform);
                        clone.transform.localPosition = new Vector3(BoxCards[pos - 1].transform.localPosition.x, BoxCards[pos - 1].transform.localPosition.y, -3765);
                        Destroy(clone, 10);
                        transform.Find("Winner").transform.localPosition = ((PlayerInfoManager)Players[pos - 1]).transform.localPosition;
                    }
                    for (int j = 1; j <= 4; j++)
                    {
                        // Updates points and coins for the matching user and sets the end-of-match
                        // notice; the loop stops at the first match.
                        if (Main.ListUser[j - 1].UserID > 0 && Main.ListUser[j - 1].UserID.ToString() == arrTemp[0].ToString())
                        {
                            Main.ListUser[j - 1].CardListScore = int.Parse(arrResultInfo[1].ToString());
                            Main.ListUser[j - 1].Coin = Main.ListUser[j - 1].Coin + int.Parse(arrResultTemp[1].ToString());
                            ShowPlayingNotice(Main.ListUser[j - 1].PlayerNo, PN_CALCULATEPOINT);
                            if (i == 0)
                                break;
                            break;
                        }
                    }
                    string strKind = "";
                    // u, u ì, u tròn, u den, mo, muu
                    switch (int.Parse(arrResultInfo[2].ToString()))
                    {
                        // Kinds 7 and 8 store the user id in no9 and, with U ca K on, send a
                        // dealer report whose code depends on whether the K value is above 0.
                        case 7://ù khan 7; ù tròn 8; ù thối dính 10;  
                            no9 = int.Parse(arrTemp[0].ToString());
                            strKind += "Ù Khan";
                            if (Main.UseUCaK == true)
                            {
                                if (int.Parse(arrResultInfo[5].ToString()) <= 0)
                                {
                                    if (Global._manager.MyWinner.isDealer == true && Main.TotalUser == 4)
                                    {
                                        string s = "10101" + ";" + no9;
                                        Global.clientGAMEBAI.ClientSend(s);
                                    }                                   
                                }
                                else if (int.Parse(arrResultInfo[5].ToString()) > 0)
                                {
                                    if (Global._manager.MyWinner.isDealer == true && Main.TotalUser == 4)
                                    {
                                        string s = "10109" + ";" + no9;
                                        Global.clientGAMEBAI.ClientSend(s);
                                    }
                                }
                            }
                            break;
                        case 1:
                            no9 = int.Parse(arrTemp[0].ToString());
                            strKind += Global.GameConfig.GetValueConfig(PN_U);
                            break;
                        case 8:
                            no9 = int.Parse(arrTemp[0].ToString());
                            strKind += "Ù Tròn";
                            if (Main.UseUCaK == true)
                            {
                                if (int.Parse(arrResultInfo[5].ToString()) <= 0)
                                {
                                    if (Global._manager.MyWinner.isDealer == true && Main.TotalUser == 4)
                                    {
                                        string s = "10100" + ";" + no9;
                                        Global.clientGAMEBAI.ClientSend(s);
                                    }
                                    
                                }
                                else if (int.Parse(arrResultInfo[5].ToString()) > 0)
                                {
                                    if (Global._manager.MyWinner.isDealer == true && Main.TotalUser == 4)
                                    {
                                        string s = "10108" + ";" + no9;
                                        Global.clientGAMEBAI.ClientSend(s);
                                    }
                                 }
                            }
                            break;
                        case 3:
                            // An empty branch runs when the chot keeper is this user; only the
                            // UDEN text is appended.
                            if (Main.KeepChot > 0 && arrTemp[0].ToString() == Main.ListUser[Main.KeepChot - 1].UserID.ToString())
                            {

                            }
                            strKind += Global.GameConfig.GetValueConfig(PN_UDEN);
                            break;
                        case 10:
                            strKind += "Bị Ù Đền Tròn";
                            break;
                        case 4:
                            strKind += Global.GameConfig.GetValueConfig(PN_QUIT);
                            break;
                        case 5:
                            strKind += Global.GameConfig.GetValueConfig(PN_MOM);
                            break;
                    }

                    //an ga
                    int anga = int.Parse(arrResultInfo[3].ToString());
                    // A count above 2 shows 2 and any other non-zero count shows 1; for example 3
                    // shows ":2" and -1 shows ":1".
                    if (anga != 0)
                    {
                        anga = anga > 2 ? 2 : 1;
                        if (strKind != "")
                            strKind += " " + Global.GameConfig.GetValueConfig(PN_ANGA) + ":" + anga;
                        else
                            strKind += Global.GameConfig.GetValueConfig(PN_ANGA) + ":" + anga;
                    }
                    else
                    {
                        // Kind 1 with no ga eaten sends a dealer report with no9.
                        if (int.Parse(arrResultInfo[2].ToString()) == 1)
                        {
                            if (Global._manager.MyWinner.isDealer == true && Main.TotalUser == 4)
                            {
                                string s = "10102" + ";" + no9;
                                Global.clientGAMEBAI.ClientSend(s);
                            }                               
                        }
                    }

                    //bi an ga
                    int bianga = int.Parse(arrResultInfo[4].ToString());
                    // Same clamping to 1 or 2 as the eaten-ga count.
                    if (bianga != 0)
                    {
                        bianga = bianga > 2 ? 2 : 1;
                        if (strKind != "")
                            strKind += " " + Global.GameConfig.GetValueConfig(PN_BIANGA) + ":" + bianga;
                        else
                            strKind += Global.GameConfig.GetValueConfig(PN_BIANGA) + ":" + bianga;
                    }

                    //an chot
                    int anchot = int.Parse(arrResultInfo[0].ToString());
                    // The chot count is shown as is.
                    if (anchot != 0)
                    {
                        if (strKind != "")
                            strKind += " " + Global.GameConfig.GetValueConfig(PN_ANCHOT) + ":" + anchot;
                        else
                            strKind += Global.GameConfig.GetValueConfig(PN_ANCHOT) + ":" + anchot;
                    }

                    //ăn k - chốt người chơi đó qua nhà khác
                    int posPlayerNoNext = Main.GetNoPlayer(int.Parse(arrTemp[0].ToString()));
                    // Looks up this result's seat label so the K text can be appended to it.
                    int posUIPosNext = GetPosition(posPlayerNoNext);
                    Text lblPlayNextNotice = PlayingNotice[posUIPosNext - 1] as Text;


                    int KindK = int.Parse(arrResultInfo[5].ToString());
                    // Values 4 and -4 map to win or lose K. For 8 or more, isChotNha turns a win
                    // into "Sập K" plus a dealer report. For -8 and below the nhan and chot flags
                    // pick the wording. Other values add nothing.
                    if (KindK != 0)
                    {
                        if (KindK == 4)
                        {
                            strKind += " Thắng K";
                            lblPlayNextNotice.text += ",Thắng K";
                        }
                        else if (KindK == -4)
                        {
                            strKind += " Thua K";
                            lblPlayNextNotice.text += ",Thua K";
                        }
                        else if (KindK >= 8)
                        {
                            if (isChotNha == true)
                            {
                                strKind += " Sập K";
                                lblPlayNextNotice.text += ",Sập K";
                                if (Global._manager.MyWinner.isDealer == true && Main.TotalUser == 4)
                                {
                                    string s = "10107" + ";" + int.Parse(arrTemp[0].ToString());
                                    Global.clientGAMEBAI.ClientSend(s);
                                }                                   
                            }
                            else
                            {
                                strKind += " Thắng K";
                                lblPlayNextNotice.text += ",Thắng K";
                            }
                        }
                        else if (KindK == -8)
                        {
                            if (isChotNha == true)
                            {
                                if (isNhanChot == true)
                                {
                                    strKind += " Đền K";
                                    lblPlayNextNotice.text += ",Đền K";
                                }
                                else
                                {
                                    strKind += " Bị Sập K";
                                    lblPlayNextNotice.text += ",Đền K";
                                }
                            }
                            else
                            {
                                strKind += " Thua K";
                                lblPlayNextNotice.text += ",Thua K";
                            }
                        }
                        else if (KindK < -8)
                        {
                            if (isNhanChot == true)
                            {
                                strKind += " Đền K";
                                lblPlayNextNotice.text += ",Đền K";
                            }
                            else
                            {
                                strKind += " Thua K";
                                lblPlayNextNotice.text += ",Thua K";
                            }
                        }
                    }

                    //ngoi sao may man
                    if (int.Parse(arrResultInfo[6].ToString()) > 0)
                    {
                        strKind += " Ngôi sao may mắn";
                        if (int.Parse(arrResultInfo[2].ToString()) == 1 || int.Parse(arrResultInfo[2].ToString()) == 8)
                        {
                            if (int.Parse(arrResultInfo[0].ToString()) > 0 && KindK > 0)
                            {
                                if (Global._manager.MyWinner.isDealer == true && Main.TotalUser == 4)
                                {
                                    string s = "10104" + ";" + int.Parse(arrTemp[0].ToString());
                                    Global.clientGAMEBAI.ClientSend(s);
                                }                                    
                            }
                        }
                    }

                    if (strKind != "")
                    {
                        tempResult = tempResult + " " + strKind;
                    }
                    // Overwrites the seat label, including anything the K branches appended, with
                    // strKind.
                    lblPlayNextNotice.text = strKind;
                    Str_displayResult = Str_displayResult + tempResult;
                }
                string strFriend = "";
                if (Str_displayResult != "")
                {
                    // Appends ";" and the empty strFriend, then strips the leading ';', so the
                    // text ends with ';'.
                    Str_displayResult = Str_displayResult + ";" + strFriend;
                    Str_displayResult = Str_displayResult.Substring(1, Str_displayResult.Length - 1);
                }
                // The dealer sends a closing report with its own user id once results are shown.
                if (Global._manager.MyWinner.isDealer == true)
                {
                    string s = "10111" + ";" + Global._manager.MyWinner.UserID;
                    Global.clientGAMEBAI.ClientSend(s);
                }    
                arrResult.Clear();
                return Str_displayResult;
            }
            // An empty or "_" result string shows nothing and returns "".
            return "";
        }
        catch (Exception e)
        {
            Debug.Log("DisplayResult:" + e.Message + " - StackTrace: " + e.StackTrace);
            return "";
        }
    }

    public string BrokenResult(int noPlayer)
    {
        try
        {
            // Marks the player as loser, then lists the zero-based slots of users with KindResult
            // 4; for example slots 1 and 3 give "2_1,3_" followed by the match key.
            Main.UpdateLoser(Main.ListUser[noPlayer - 1]);
            string jun = "";
            for (int i = 0; i < 4; i++)
            {
                if (Main.ListUser[i].UserID > 0 && Main.ListUser[i].KindResult == 4)
                {
                    jun += "," + i.ToString();
                }
            }
            // If no user has KindResult 4 the list is empty, Substring throws and the catch
            // returns "".
            jun = jun.Substring(1, jun.Length - 1);
            string s = "p09" + "|" + noPlayer + "|" + Main.MatchKey;
            // "p09" is sent only for a player number above 0.
            if (noPlayer > 0)
                Global.clientGAMEBAI.SendPlayMove(s);
            return "2" + "_" + jun + "_" + Main.MatchKey;
        }
        catch (Exception e)
        {
            Debug.Log("BrokenResult:" + e.Message + " - StackTrace: " + e.StackTrace);
            return "";
        }
    }


    /// <param name="type"></param>
    /// <param name="noPlayer"></param>
    public void GameStop(int type, int noPlayer)
    {
        // Sends "type_player_matchKey", for example "1_2_" followed by the key; the types used
        // here are 0, 1 and 5.
        string dataStr = type + "_" + noPlayer + "_" + Main.MatchKey;
        Global.clientGAMEBAI.SendStopMatch(dataStr);
    }

    public void UpdateWinnerOut()
    {
        // Resets every seat choice and hides every panel, then shows the avatar of each winner
        // with a seat number above 0.
        for (int i = 1; i <= 4; i++)
        {
            InitSitChoice(i, true);
            ((PlayerInfoManager)Players[i - 1]).Hide();
        }
        foreach (Winner user in new Hashtable(Global._manager.ListWinner).Values)
        {
            if (user.noPlayer > 0)
            {
                InitAvatarPlayGame(user);
            }
        }
        // A seated local user gets InitSitChoice(false) on all four seats.
        if (Global._manager.MyWinner.isPlayer)
        {
            InitSitChoice(1, false);
            InitSitChoice(2, false);
            InitSitChoice(3, false);
            InitSitChoice(4, false);
        }
    }

    public void ReceiveMatchData(string mydata)
    {
        try
        {
            // Clears the table before rebuilding users, the reverse of the order used in ClearUI.
            Clear2Play();
            UpdatePlayerID();
            isRecData = true;
            // Fields by index: [0] star holder, [1] down cards per player ('-'), [2] eaten phoms
            // per player ('-'), [3] board phoms, [4] deck count, [5] hands ('_'), [7] coins, [8]
            // player numbers, [9] user ids, [10] star flag, [11] star keeper, [12] U ca K flag.
            ArrayList arrInfo = new ArrayList(mydata.Split('|'));
            ArrayList arrUserPlay = new ArrayList(arrInfo[1].ToString().Split('-'));
            ArrayList arrUCard = new ArrayList(arrInfo[2].ToString().Split('-'));
            ArrayList arrUserPlayed = new ArrayList(arrInfo[5].ToString().Split('_'));
            ArrayList arrCoinPlayed = new ArrayList(arrInfo[7].ToString().Split('_'));
            ArrayList arrUserPlay_2 = new ArrayList(arrInfo[8].ToString().Split('_'));
            ArrayList arrUserIDPlay_2 = new ArrayList(arrInfo[9].ToString().Split('_'));
            int numberOfCardsRemain = int.Parse(arrInfo[10].ToString());
            int PlayerKeepStarLucky = int.Parse(arrInfo[11].ToString());
            int useUCaK = int.Parse(arrInfo[12].ToString());
            // A value of 1 turns the lucky star on; non-dealers have their toggle mirror the
            // server setting, and the dealer's own toggle is left alone.
            if (numberOfCardsRemain == 1)
            {
                Main.UseStarLucky = true;
                this.transform.Find("LuckyStar").gameObject.SetActive(true);
                if(!Global._manager.MyWinner.isDealer) 
                    this.transform.Find("chk_Ngoisao").GetComponent<Toggle>().isOn = true;
            }
            else
            {
                Main.UseStarLucky = false;
                this.transform.Find("LuckyStar").gameObject.SetActive(false);
                if (!Global._manager.MyWinner.isDealer)
                    this.transform.Find("chk_Ngoisao").GetComponent<Toggle>().isOn = false;
            }
            // Same mirroring for U ca K: a value of 1 turns it on.
            if (useUCaK == 1)
            {
                Main.UseUCaK = true;
                if (!Global._manager.MyWinner.isDealer)
                    this.transform.Find("chk_CaK").GetComponent<Toggle>().isOn = true;
            }
            else
            {
                Main.UseUCaK = false;
                if (!Global._manager.MyWinner.isDealer)
                    this.transform.Find("chk_CaK").GetComponent<Toggle>().isOn = false;
            }
            if (PlayerKeepStarLucky > 0)
            {
                Main.PlayerKeepStarLucky = PlayerKeepStarLucky;
                MoveLuckyStar(PlayerKeepStarLucky);
            }
            allowChotHaUDen = true; // co cho phep chan ha phom den 
            // Per-player arrays are aligned by index i, with their length taken from the
            // player-number list.
            TotalPlayer = arrUserPlay_2.Count;
            MoveStarUI(int.Parse(arrInfo[0].ToString()));
            Main.UserStarBefore = Main.UserStarAfter = int.Parse(arrInfo[0].ToString());
            for (int i = 0; i < TotalPlayer; i++)
            {
                int pos = GetPosition(int.Parse(arrUserPlay_2[i].ToString()));

                if (arrUserPlay[i].ToString() != "")
                {
                    BoxCardsPhom BoxCardsDown = BoxCardDown[pos - 1];
                    ArrayList arrlistdowncards = new ArrayList(arrUserPlay[i].ToString().Split(','));
                    BoxCardsDown.AddCards(arrlistdowncards, int.Parse(arrUserPlay_2[i].ToString()), true);
                    arrlistdowncards.Clear();
                }
                if (arrUCard[i].ToString() != "")
                {
                    ArrayList arrlistPhomAn = new ArrayList(arrUCard[i].ToString().Split('_'));
                    for (int count = 0; count < arrlistPhomAn.Count; count++)
                    {
                        // Each eaten phom is "cards:number"; the number after ':' becomes the
                        // first PhomAn argument.
                        ArrayList arrTemp = new ArrayList(arrlistPhomAn[count].ToString().Split(':'));
                        PhomAn infoph = new PhomAn(int.Parse(arrTemp[1].ToString()), 0, new ArrayList(arrTemp[0].ToString().Split(',')));
                        BoxCardPhomAn[pos - 1].AddPhomAn(infoph);
                        arrTemp = null;
                    }
                    arrlistPhomAn.Clear();
                }
                int noPlayer = int.Parse(arrUserPlay_2[i].ToString());
                // Rebuilds the user's hand, number, coins and id, then redraws the hand box after
                // stopping its running animations.
                Main.ListUser[noPlayer - 1].ListCardPlay = new ArrayList(arrUserPlayed[i].ToString().Split(','));
                Main.ListUser[noPlayer - 1].PlayerNo = int.Parse(arrUserPlay_2[i].ToString());
                Main.ListUser[noPlayer - 1].Coin = double.Parse(arrCoinPlayed[i].ToString());
                Main.ListUser[noPlayer - 1].UserID = int.Parse(arrUserIDPlay_2[i].ToString());
                PhomUser tempUser = Main.ListUser[noPlayer - 1];
                BoxCardsPhom BoxCards = this.BoxCards[pos - 1];
                BoxCards.StopAllCoroutines();
                if (tempUser.ListCardPlay.Count > 0)
                {
                    BoxCards.AddCards(tempUser.ListCardPlay, tempUser.PlayerNo, false);
                }
            }
            // Board phoms are rebuilt and redrawn only when the field is non-empty.
            if (arrInfo[3].ToString() != "")
            {
                ReBuildPhomBoard(arrInfo[3].ToString());
                RefreshBoardPhom();
            }
            UpdateRemainCard(int.Parse(arrInfo[4].ToString()));
            arrUserPlay.Clear();
            arrUCard.Clear();
            arrInfo.Clear();
        }
        catch (Exception e)
        {
            Debug.Log("ReceiveMatchData:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }
}
