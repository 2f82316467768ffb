/*
 * Drives one game table: each frame it drains Global.QueueUI, sending each queued XmlNode to a
 * handler chosen by its element name with "G" removed, and the handlers update the clock, round
 * label, bet slots, dice result and the user's coin display. The handlers share state through
 * fields: isGDDatCuoc gates bet clicks, PointXN1 to PointXN3 hold the three dice faces used by
 * KQXN and the win highlights, and KQData holds the payout list read after the shake animation.
 * Outgoing requests go through XMLSocket.ClientSend as semicolon-joined strings. Start must run
 * before any handler, because it looks up the child components the handlers use.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
public class GamePlayBauCuaManager : MonoBehaviour {

    public XMLSocket_BauCua XMLSocket;
    /// <summary>
    /// Balance shown in curcoin_txt; set from login and accepted-bet replies and raised by winnings
    /// in ParseKQ.
    /// </summary>
    private double UserCurrentCoin;
    /// <summary>
    /// Semicolon-separated "userId|amount" entries from the result message; an empty string means
    /// no payouts are checked.
    /// </summary>
    private string KQData = "";
    //Tham số trạng thái
    private bool isGDDatCuoc;
    private int timeCount;
    /// <summary>
    /// Dice faces 1 to 6 for the current result; RunZoomInOut ignores any other value.
    /// </summary>
    private int PointXN1;
    private int PointXN2;
    private int PointXN3;
    public Sprite[] PhinhBetFace;
    public Sprite[] XNDoFace;
    public Sprite[] XNTimFace;
    public Sprite[] XNXanhFace;
    /// <summary>
    /// The list items index this array by face number minus one, so face 1 is element 0.
    /// </summary>
    public Sprite[] XNTrangFace;

    private ClockDigitalManager MyCL;
    private BetDialogBauCuaManager betDialog;
    private HisPhienBauCuaDialog HisPhienDlg;
    private DetailPhienBauCua DetailPhienDlg;
    private OwnerBetBauCua OwnerBetDlg;
    private KQXNBauCuaManager KQXN;
    public Animator aniXN1;
    public Animator aniXN2;
    public Animator aniXN3;

    /// <summary>
    /// One highlight animator per face 1 to 6; RunZoomInOut turns them on and ResetData turns them
    /// all off.
    /// </summary>
    public Animator ShowaniXN1;
    public Animator ShowaniXN2;
    public Animator ShowaniXN3;
    public Animator ShowaniXN4;
    public Animator ShowaniXN5;
    public Animator ShowaniXN6;
    // Use this for initialization
    void Start () {
        // Each child name here must exist under this object; a missing child makes Find return
        // null, the GetComponent call throws, and Start stops before wiring the bet buttons.
        MyCL = transform.Find("Clock").GetComponent<ClockDigitalManager>();
        XMLSocket = transform.Find("XMLSocket").GetComponent<XMLSocket_BauCua>();
        betDialog = transform.Find("BetDialog").GetComponent<BetDialogBauCuaManager>();
        KQXN = transform.Find("KQXN").GetComponent<KQXNBauCuaManager>();
        HisPhienDlg = transform.Find("HisPhien").GetComponent<HisPhienBauCuaDialog>();
        DetailPhienDlg = transform.Find("DetailPhienDialog").GetComponent<DetailPhienBauCua>();
        OwnerBetDlg = transform.Find("OwnerBetDialog").GetComponent<OwnerBetBauCua>();

        InitDataBETButton();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
	
	// Update is called once per frame
	void Update () {
        // Handling the queue in Update keeps every UI change on Unity's main thread.
        OnUIReceive();
    }

    public void OnUIReceive()
    {
        try
        {
            // Handles every queued message this frame, oldest first; item 0 is removed only after
            // its handler returns.
            while (Global.QueueUI.Count > 0)
            {
                XmlNode node = ((XmlNode)Global.QueueUI[0]);
                string cmd = node.Name;
                // Replace removes every "G", so "G004" becomes "004". Codes not listed, and "009",
                // are removed without any action.
                switch (cmd.Replace("G", ""))
                {
                    case "001": ReceiveCheckLogin(node); break;
                    case "003": ReceiveGDDatCuoc(node); break;
                    case "004": ReceiveGDKetQua(node); break;
                    case "005": ReceiveSentBET(node); break;
                    case "006": RefreshTotalBetBAUCUA(node); break;
                    case "007": ProcessDataHistoryOwner(node); break;
                    case "008": ProcessDataDetailPHIEN(node); break;
                    case "010": ProcessDataDsPHIENByPageIndex(node); break;
                    case "009": break;
                    default: { break; }
                }
                if (Global.QueueUI.Count > 0)
                {
                    Global.QueueUI.RemoveAt(0);
                }
            }
        }
        catch (Exception ex)
        {
            // A throwing handler ends this frame's loop and drops the message it was handling; the
            // remaining messages wait for the next Update.
            if (Global.QueueUI.Count > 0)
            {
                Global.QueueUI.RemoveAt(0);
            }
            Debug.Log("BauCua OnUIReceive:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    private void ReceiveCheckLogin(XmlNode node)
    {
        // P13 is the balance and P05 to P10 are the six slot totals in CreateListDataGroupBet's
        // parameter order. A missing attribute or bad number throws into OnUIReceive's catch.
        UserCurrentCoin = double.Parse(node.Attributes["P13"].Value);
        transform.Find("curcoin_txt").GetComponent<Text>().text = "$ " + Global.FormatNum(UserCurrentCoin.ToString());
        string _DataGroupBet = CreateListDataGroupBet(double.Parse(node.Attributes["P05"].Value), double.Parse(node.Attributes["P06"].Value), double.Parse(node.Attributes["P07"].Value), double.Parse(node.Attributes["P08"].Value), double.Parse(node.Attributes["P09"].Value), double.Parse(node.Attributes["P10"].Value));

        // P01 of 1 opens betting: reset, start the clock from P11, show the slot totals and the
        // bet buttons. Otherwise P12 of "0" only resets, and any other round shows the stored dice
        // P02 to P04 with the bet buttons hidden.
        if (int.Parse(node.Attributes["P01"].Value) == 1)
        {
            //Ván mới
            ResetData();
            isGDDatCuoc = true;
            timeCount = int.Parse(node.Attributes["P11"].Value);
            MyCL.TotalSecond = timeCount;
            MyCL.StartTime();
            transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #" + node.Attributes["P12"].Value;
            // Totals are applied after ResetData, so ShowMoney adds them to zeroed slots.
            ParseListDataGroupBet(_DataGroupBet);
            transform.Find("notice_txt").GetComponent<Text>().text = "Mời đặt cược...";
            transform.Find("GROUPBETBUTTON").gameObject.SetActive(true);
            KQXN.Hide();
        }
        else
        {
            if (node.Attributes["P12"].Value == "0")
            {
                //Reset
                ResetData();
                return;
            }
            else
            {
                //Ván giữa
                ResetData();
                PointXN1 = int.Parse(node.Attributes["P02"].Value);
                PointXN2 = int.Parse(node.Attributes["P03"].Value);
                PointXN3 = int.Parse(node.Attributes["P04"].Value);
                timeCount = int.Parse(node.Attributes["P11"].Value);
                MyCL.TotalSecond = timeCount;
                MyCL.StartTime();
                transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #" + node.Attributes["P12"].Value;
                ParseListDataGroupBet(_DataGroupBet);
                transform.Find("notice_txt").GetComponent<Text>().text = "";
                transform.Find("GROUPBETBUTTON").gameObject.SetActive(false);
                KQXN.ParseKQ(PointXN1, PointXN2, PointXN3);
                KQXN.Show();
                ShowBgGroupWin();
            }
        }

    }

    public void ReceiveGDDatCuoc(XmlNode node)
    {
        //Ván mới
        Notice("Mời đặt cược...");
        // P01 is the clock length in seconds and P02 the round id.
        int _TotalSecond = int.Parse(node.Attributes["P01"].Value);
        int _PhienID = int.Parse(node.Attributes["P02"].Value);
        //Reset
        ResetData();

        transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #" + _PhienID;

        isGDDatCuoc = true;
        timeCount = _TotalSecond;
        MyCL.TotalSecond = timeCount;
        MyCL.StartTime();
        transform.Find("notice_txt").GetComponent<Text>().text = "Mời đặt cược...";
        KQXN.Hide();
        transform.Find("GROUPBETBUTTON").gameObject.SetActive(true);
    }

    public void ReceiveGDKetQua(XmlNode node)
    {
        // The bet dialog closes and betting is disabled before the shake, so no bet can be opened
        // during the result phase.
        betDialog.Hide();
        int _TotalSecond = int.Parse(node.Attributes["P01"].Value);
        PointXN1 = int.Parse(node.Attributes["P02"].Value);
        PointXN2 = int.Parse(node.Attributes["P03"].Value);
        PointXN3 = int.Parse(node.Attributes["P04"].Value);
        transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #" + node.Attributes["P11"].Value;

        // Kept for ParseKQ, which runs only after the shake animation ends.
        KQData = node.Attributes["P12"].Value;
        isGDDatCuoc = false;
        MyCL.TotalSecond = _TotalSecond;
        MyCL.StartTime();
        transform.Find("notice_txt").GetComponent<Text>().text = "";
        transform.Find("GROUPBETBUTTON").gameObject.SetActive(false);
        StartCoroutine(LacXN());
    }
    /// <summary>
    /// Plays the shake sound if sound is on, runs the three shake animations for 3.7 seconds, hides
    /// them and then reveals the result.
    /// </summary>
    IEnumerator LacXN()
    {
        if (Global.isSoundable)
        {
            transform.Find("LacXNSound").GetComponent<AudioSource>().Play();
        }
        transform.Find("LacXNContain").gameObject.SetActive(true);
        aniXN1.SetBool("IsLacXN", true);
        aniXN2.SetBool("IsLacXN", true);
        aniXN3.SetBool("IsLacXN", true);
        yield return new WaitForSeconds(3.7f);
        aniXN1.SetBool("IsLacXN", false);
        aniXN2.SetBool("IsLacXN", false);
        aniXN3.SetBool("IsLacXN", false);
        transform.Find("LacXNContain").gameObject.SetActive(false);
        // ParseKQ reads PointXN1 to PointXN3 and KQData only now, so values stored by a message
        // handled during the wait are the ones shown.
        ParseKQ();
    }
    public void ParseKQ()
    {
        KQXN.ParseKQ(PointXN1, PointXN2, PointXN3);
        KQXN.Show();
        ShowBgGroupWin();
        // Empty KQData means no payout list, so only the dice and highlights are shown.
        if (KQData == "")
        {
            return;
        }
        else
        {
            // Example: "12|5000;37|200" gives two entries; if MyWinner.UserID is 37, 200 is added
            // to the balance and the loop stops at that first match.
            string[] KQUser = KQData.Split(';');
            foreach (string _inguser in KQUser)
            {
                string[] _kq = _inguser.Split('|');
                if (Global._manager.MyWinner.UserID == int.Parse(_kq[0]))
                {
                    //nếu mình thắng
                    Notice("+" + Global.FormatNum(_kq[1]) + " Cent");
                    UserCurrentCoin = UserCurrentCoin + double.Parse(_kq[1]);
                    Global._manager.MyWinner.WinCoin = UserCurrentCoin;
                    transform.Find("curcoin_txt").GetComponent<Text>().text = "$ " + Global.FormatNum(UserCurrentCoin.ToString());
                    break;
                }
            }
        }
    }

    public void SentBET(double CoinCreateBet, int _kind)
    {
        // Example: 10000 on kind 3 sends "005;10000;3;" followed by the address and port; the
        // reply returns as message 005 and reaches ReceiveSentBET.
        string mLogin = "005;" + CoinCreateBet + ";" + _kind + ";" + PubMessage_BauCua.IPADDRESS + ";" + PubMessage_BauCua.PORT;
        XMLSocket.ClientSend(mLogin, false);
    }
    public void ReceiveSentBET(XmlNode node)
    {
        // Codes 1 to 3 only show a notice, and code 3 also closes the dialog; code 4 accepts the
        // bet and P02 becomes the balance. Any other code does nothing.
        int Error = int.Parse(node.Attributes["P01"].Value);
        switch (Error)
        {
            case 1:
                Notice("Không thể cược, Ván chơi game bài cũ chưa kết thúc.");
                break;
            case 2:
                Notice("Không đủ CENT để đặc cược.");
                break;
            case 3:
                Notice("Hết giờ đặt cược.");
                //Clear dialog
                betDialog.Hide();
                break;
            case 4:
                //OK
                //Close Dialog
                betDialog.Hide();

                // The balance is replaced by the reply value, not reduced locally by the stake.
                UserCurrentCoin = double.Parse(node.Attributes["P02"].Value);
                Global._manager.MyWinner.WinCoin = UserCurrentCoin;
                transform.Find("curcoin_txt").GetComponent<Text>().text = "$ " + Global.FormatNum(UserCurrentCoin.ToString());
                break;
        }
    }

    public void RefreshTotalBetBAUCUA(XmlNode node)
    {
        // P08 picks the slot, so "3" targets bet3_btn under GROUPSHOWPHINH, and P07 is added to
        // that slot's running total.
        string _StrGr = "bet" + node.Attributes["P08"].Value + "_btn";
        transform.Find("GROUPSHOWPHINH").transform.Find(_StrGr).GetComponent<BoxPhinhBetBauCua>().ShowMoney(double.Parse(node.Attributes["P07"].Value));
        if (Global.isSoundable)
        {
            transform.Find("nemphinhSound").GetComponent<AudioSource>().Play();
        }
    }

    public void ProcessDataHistoryOwner(XmlNode node)
    {
        string _Data = node.Attributes["P01"].Value;
        OwnerBetDlg.ParseData(_Data);
    }

    public void ProcessDataDetailPHIEN(XmlNode node)
    {
        string _Data = node.Attributes["P01"].Value;
        string _WinCoin = node.Attributes["P02"].Value;
        // The round list is hidden whenever a detail reply arrives, even when its data is empty
        // and no detail is shown.
        HisPhienDlg.Hide();
        if (_Data != "")
        {
            DetailPhienDlg.ParseData(_Data, _WinCoin);
        }
    }

    public void ProcessDataDsPHIENByPageIndex(XmlNode node)
    {
        string _Data = node.Attributes["P01"].Value;
        // The page number was stored in PageIndex when the request was sent.
        HisPhienDlg.Show();
        HisPhienDlg.ParseDataListPhien(_Data);
        HisPhienDlg.SetPage();
    }

    /// <summary>
    /// Joins "kind|amount" entries with ";" for each positive total, kinds 1 to 6 in parameter
    /// order. Example: Bau 500 and Tom 2000 give ";2|500;6|2000", trimmed to "2|500;6|2000"; all
    /// zeros give "".
    /// </summary>
    public string CreateListDataGroupBet(double Huou, double Bau, double Ga, double Ca, double Cua, double Tom)
    {
        string _Data = "";
        if (Huou > 0)
        {
            _Data = _Data + ";" + "1|" + Huou.ToString();
        }
        if (Bau > 0)
        {
            _Data = _Data + ";" + "2|" + Bau.ToString();
        }
        if (Ga > 0)
        {
            _Data = _Data + ";" + "3|" + Ga.ToString();
        }
        if (Ca > 0)
        {
            _Data = _Data + ";" + "4|" + Ca.ToString();
        }
        if (Cua > 0)
        {
            _Data = _Data + ";" + "5|" + Cua.ToString();
        }
        if (Tom > 0)
        {
            _Data = _Data + ";" + "6|" + Tom.ToString();
        }
        if (_Data != "")
        {
            _Data = _Data.Substring(1);
        }

        return _Data;
    }
    /// <summary>
    /// Hides the result and shake container, resets every slot and turns off all six highlights; it
    /// leaves isGDDatCuoc and the clock unchanged.
    /// </summary>
    public void ResetData()
    {
        KQXN.Hide();
        transform.Find("LacXNContain").gameObject.SetActive(false);
        foreach (Transform grBet in transform.Find("GROUPSHOWPHINH").transform)
        {
            // Every child whose name contains "bet" must carry a BoxPhinhBetBauCua, or
            // GetComponent returns null and Reset throws.
            if (grBet.name.IndexOf("bet") > -1)
            {
                grBet.GetComponent<BoxPhinhBetBauCua>().Reset();
            }
        }

        ShowaniXN1.SetBool("IsShow",false);
        ShowaniXN2.SetBool("IsShow", false);
        ShowaniXN3.SetBool("IsShow", false);
        ShowaniXN4.SetBool("IsShow", false);
        ShowaniXN5.SetBool("IsShow", false);
        ShowaniXN6.SetBool("IsShow", false);
    }
    private void InitDataBETButton()
    {
        foreach (Transform grBet in transform.Find("GROUPBETBUTTON").transform)
        {
            if (grBet.name.IndexOf("bet") > -1)
            {
                // Each closure captures this per-button copy, so a click passes its own button
                // name.
                string NameObj = grBet.name;
                // Clearing listeners first prevents duplicate click handlers if this runs again.
                grBet.GetComponent<Button>().onClick.RemoveAllListeners();
                grBet.GetComponent<Button>().onClick.AddListener(() => { GroupBetClick(NameObj); });
            }
        }
    }
    public void Notice(string msg)
    {
        Toast.Instance.Show(msg, 4);
    }

    /// <summary>
    /// Reverses CreateListDataGroupBet: each "kind|amount" entry adds amount to slot bet{kind}_btn.
    /// An empty string changes nothing.
    /// </summary>
    private void ParseListDataGroupBet(string DataGroupBet)
    {
        if (DataGroupBet != "")
        {
            string[] _ListIDBet = DataGroupBet.Split(';');
            foreach (string _itID in _ListIDBet)
            {
                string[] _ID = _itID.Split('|');
                string _StrGr = "bet" + _ID[0] + "_btn";

                transform.Find("GROUPSHOWPHINH").transform.Find(_StrGr).GetComponent<BoxPhinhBetBauCua>().ShowMoney(double.Parse(_ID[1]));


            }
        }
    }

    /// <summary>
    /// Repeated faces light the same highlight, so dice 2, 2, 5 light only faces 2 and 5.
    /// </summary>
    public void ShowBgGroupWin()
    {
        RunZoomInOut(PointXN1);
        RunZoomInOut(PointXN2);
        RunZoomInOut(PointXN3);
    }

    private void RunZoomInOut(int kind)
    {
        switch (kind)
        {
            case 1: ShowaniXN1.SetBool("IsShow", true); break;
            case 2: ShowaniXN2.SetBool("IsShow", true); break;
            case 3: ShowaniXN3.SetBool("IsShow", true); break;
            case 4: ShowaniXN4.SetBool("IsShow", true); break;
            case 5: ShowaniXN5.SetBool("IsShow", true); break;
            case 6: ShowaniXN6.SetBool("IsShow", true); break;
            default: break;
        }
    }
    //=== Click phần Ui ==================
    public void GroupBetClick(string name)
    {
        // Clicks outside the betting phase are ignored; otherwise the dialog is told which slot
        // button was clicked.
        if (!isGDDatCuoc)
        {
            return;
        }
        betDialog.strGroupBet = name;
        betDialog.Show();
    }
    public void HisPhienClick()
    {
        // Asks for page 1 of the round list; the reply is message 010.
        string mLogin = "010;" + 1;
        XMLSocket.ClientSend(mLogin, false);
        HisPhienDlg.PageIndex = 1;
    }
    public void HelpClick()
    {
        // The help address comes from the config key HelpBauCua.
        Application.OpenURL(Global.GenaralConfig.GetValueConfig("HelpBauCua"));
    }
    public void QuitButtonClick()
    {

        // The socket is closed before the scene changes.
        XMLSocket.SocketClose();
        Loader.Load(Loader.Scene.ListGame);
    }

    public void OwnerBetButtonClick()
    {
        // Asks for page 1 of the user's bets; the reply, message 007, fills the dialog already
        // shown below.
        string mLogin = "007;" + 1;
        XMLSocket.ClientSend(mLogin, false);
        OwnerBetDlg.PageIndex = 1;
        OwnerBetDlg.Show();

    }

}
