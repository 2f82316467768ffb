/*
 * Drives the roulette table screen. Each frame it drains server replies from the shared
 * Global.QueueUI list and routes them by command code to handlers that update the clock, round
 * label, bet totals, balance and result marker. A round switches between a betting phase, opened
 * by code 003 and tracked by isGDDatCuoc, and a result phase, opened by code 004. The result phase
 * stores the winning number and winner list and starts the wheel, and ParseKQ later shows the
 * number and credits the player from that stored list. Player actions go out through
 * XMLSocket.ClientSend as semicolon-separated strings, and their replies come back through the
 * same queue to fill the bet, owner-history, session-list and session-detail dialogs.
 */
using System;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayRouletteManager : MonoBehaviour
{
    private ClockDigitalManager MyCL;
    public XMLSocKet_Roulette XMLSocket;
    /// <summary>
    /// Player balance shown in curcoin_txt; set from login (P13) and from accepted-bet replies, and
    /// increased by winnings in ParseKQ.
    /// </summary>
    private double UserCurrentCoin;
    /// <summary>
    /// True only during the betting phase; GroupBetClick ignores clicks while it is false.
    /// </summary>
    private bool isGDDatCuoc;
    private int timeCount;
    /// <summary>
    /// Winning number of the latest result; it selects the bet_&lt;n&gt;_mc cell for the NumWin
    /// marker and is handed to the wheel.
    /// </summary>
    private int Point;
    /// <summary>
    /// Winner list from the result message, kept until ParseKQ reads it; entries are userId|amount
    /// joined by ';'.
    /// </summary>
    private string KQData = "";
    public Sprite[] PhinhBetFace;
    private  BetDialogManager betDialog;
    private VongXoayRouletteManager VongXoay;
    private HisPhienRouletteDialog HisPhienDlg;
    private DetailPhienRoulette DetailPhienDlg;
    private OwnerBetRoulette OwnerBetDlg;
    void Awake()
    {
        // Every child below is looked up by exact name once; a renamed or missing child makes Find
        // return null and the GetComponent call throw.
        MyCL = transform.Find("Clock").GetComponent<ClockDigitalManager>();
        XMLSocket = transform.Find("XMLSocket").GetComponent<XMLSocKet_Roulette>();
        betDialog = transform.Find("BetDialog").GetComponent<BetDialogManager>();
        VongXoay = transform.Find("VongXoay").GetComponent<VongXoayRouletteManager>();
        HisPhienDlg = transform.Find("HisPhien").GetComponent<HisPhienRouletteDialog>();
        DetailPhienDlg = transform.Find("DetailPhienDialog").GetComponent<DetailPhienRoulette>();
        OwnerBetDlg = transform.Find("OwnerBetDialog").GetComponent<OwnerBetRoulette>();
        // Wires every bet button so its click forwards the button's name to GroupBetClick.
        InitDataBETButton();
        // Keeps the device screen from sleeping while the table is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    // Update is called once per frame
    void Update ()
    {
        OnUIReceive();
    }
    public void OnUIReceive()
    {
        try
        {
            // Items are read from the front and removed after handling, so replies are applied in
            // arrival order, and the whole list is drained within one frame.
            while (Global.QueueUI.Count > 0)
            {
                XmlNode node = (XmlNode)Global.QueueUI[0];
                string CmdChild = node.Name;
                // Node names carry a G prefix, e.g. G004 becomes 004 and goes to ReceiveGDKetQua.
                switch (CmdChild.Replace("G", ""))
                {
                    case "001":
                        ReceiveCheckLogin(node);
                        break;
                    case "003":
                        ReceiveGDDatCuoc(node);
                        break;
                    case "004":
                        ReceiveGDKetQua(node);
                        break;
                    case "005":
                        ReceiveSentBET(node);
                        break;
                    case "006":
                        RefreshTotalBetROULLETE(node);
                        break;
                    case "007":
                        ProcessDataHistoryOwner(node);
                        break;
                    case "008":
                        ProcessDataDetailPHIEN(node);
                        break;
                    case "010":
                        ProcessDataDsPHIENByPageIndex(node);
                        break;
                    case "009":
                       
                        break;
                }
                if (Global.QueueUI.Count > 0)
                {
                    Global.QueueUI.RemoveAt(0);
                }
            }
        }
        catch (Exception exce)
        {
            // On an exception the front item is dropped so it cannot throw again, and anything
            // behind it waits for the next Update because the catch sits outside the loop.
            if (Global.QueueUI.Count > 0)
            {
                Global.QueueUI.RemoveAt(0);
            }
            Debug.Log("Roulette OnUIReceive:" + exce.Message+" - StackTrace: "+ exce.StackTrace);
        }
    }
    /// <summary>
    /// Restores the table on entry. P13 is the balance, and P01 equal to 1 means a betting round is
    /// running. Otherwise a P12 of 0 leaves an empty board, and any other P12 shows the last result
    /// from P02 with the clock from P11.
    /// </summary>
    void ReceiveCheckLogin(XmlNode node)
    {
        UserCurrentCoin = double.Parse(((XmlNode)node.Attributes["P13"]).Value);
        transform.Find("curcoin_txt").GetComponent<Text>().text = "$ "+Global.FormatNum(UserCurrentCoin.ToString());

        if (int.Parse(((XmlNode)node.Attributes["P01"]).Value) == 1)
        {
            isGDDatCuoc = true;
            timeCount = int.Parse(((XmlNode)node.Attributes["P11"]).Value);
            // TotalSecond is set before StartTime on each phase change so the clock counts from
            // the server's remaining time.
            MyCL.TotalSecond = timeCount;
            MyCL.StartTime();
            transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #" + ((XmlNode)node.Attributes["P12"]).Value;
            // P05 holds the current per-group bet totals and is drawn in both branches.
            ParseListDataGroupBet(((XmlNode)node.Attributes["P05"]).Value);
            transform.Find("notice_txt").GetComponent<Text>().text = "Mời đặt cược...";
            transform.Find("Point_txt").GetComponent<Text>().text = "";
            transform.Find("GROUPBETBUTTON").gameObject.SetActive(true);
        }
        else
        {
            if (((XmlNode)node.Attributes["P12"]).Value == "0")
            {
                // No round to show, so only the board is cleared.
                ResetData();
                return;
            }
            ResetData();
            Point = int.Parse(((XmlNode)node.Attributes["P02"]).Value);
            timeCount = int.Parse(((XmlNode)node.Attributes["P11"]).Value);
            MyCL.TotalSecond = timeCount;
            MyCL.StartTime();
            transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #" + ((XmlNode)node.Attributes["P12"]).Value;
            ParseListDataGroupBet(((XmlNode)node.Attributes["P05"]).Value);
            transform.Find("notice_txt").GetComponent<Text>().text = "KẾT QUÁ";
            transform.Find("Point_txt").GetComponent<Text>().text = Point.ToString();
            transform.Find("GROUPBETBUTTON").gameObject.SetActive(false);


            // The cell name is built from the number, e.g. Point 17 gives bet_17_mc, and the
            // NumWin marker is moved onto that cell.
            BoxPhinhBet objResult = transform.Find("GROUPSHOWPHINH").transform.Find("bet_" + Point + "_mc").GetComponent<BoxPhinhBet>();

            transform.Find("NumWin").localPosition = objResult.gameObject.transform.localPosition;
        }
    }
    /// <summary>
    /// Opens a betting round: P01 is the countdown and P02 the round number. The previous round's
    /// totals and marker are cleared first.
    /// </summary>
    public  void ReceiveGDDatCuoc(XmlNode node)
    {
        Notice("Mời đặt cược...");
        int timecount = int.Parse(((XmlNode)node.Attributes["P01"]).Value);
        int phien = int.Parse(((XmlNode)node.Attributes["P02"]).Value);
        ResetData();
        transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #" + phien;


        isGDDatCuoc = true;
        timeCount = timecount;
        MyCL.TotalSecond = timeCount;
        MyCL.StartTime();
        transform.Find("notice_txt").GetComponent<Text>().text = "Mời đặt cược...";
        transform.Find("Point_txt").GetComponent<Text>().text = "";
        transform.Find("GROUPBETBUTTON").gameObject.SetActive(true);
    }
    /// <summary>
    /// Starts the result phase. It stores the winning number (P02) and the winner list (P04) for
    /// ParseKQ, closes the bet dialog and disables betting. The wheel's NumResult is set before Run
    /// is called.
    /// </summary>
    public  void ReceiveGDKetQua(XmlNode node)
    {
        Notice("Đang quay thưởng ...");
        betDialog.Hide();
        int timecount = int.Parse(((XmlNode)node.Attributes["P01"]).Value);
        Point = int.Parse(((XmlNode)node.Attributes["P02"]).Value);
        transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #" + ((XmlNode)node.Attributes["P03"]).Value;
        KQData = ((XmlNode)node.Attributes["P04"]).Value;

        isGDDatCuoc = false;
        MyCL.TotalSecond = timecount;
        MyCL.StartTime();
        transform.Find("notice_txt").GetComponent<Text>().text = "KẾT QUÁ";
        transform.Find("GROUPBETBUTTON").gameObject.SetActive(false);
        if (Global.isSoundable)
        {
            transform.Find("xoayrouletteSound").GetComponent<AudioSource>().Play();
        }
        VongXoay.NumResult = Point;
        VongXoay.Run();
    }

    /// <summary>
    /// Shows the stored result and credits the local player. The NumWin marker moves to the winning
    /// cell, then KQData is scanned for the player's ID. Example: KQData 12|500;40|200 with UserID
    /// 40 adds 200 to the balance and shows +200; the scan stops at the first match. An empty
    /// KQData stops right after the marker move.
    /// </summary>
    public  void ParseKQ()
    {

        transform.Find("Point_txt").GetComponent<Text>().text = Point.ToString();
        BoxPhinhBet objResult = transform.Find("GROUPSHOWPHINH").transform.Find("bet_" + Point + "_mc").GetComponent<BoxPhinhBet>();

        transform.Find("NumWin").localPosition = objResult.gameObject.transform.localPosition;

        if (KQData == "")
        {
            return;
        }
        string[] ListUser = KQData.Split(';');
        foreach(string ObjUser in ListUser)
        {
            string[] ThongTinUser = ObjUser.Split('|');
            if(Global._manager.MyWinner.UserID == int.Parse(ThongTinUser[0]))
            {
                Notice("+" + Global.FormatNum(ThongTinUser[1]) + " Cent");
                UserCurrentCoin = UserCurrentCoin + double.Parse(ThongTinUser[1]);
                // The new balance is also mirrored into the shared MyWinner record.
                Global._manager.MyWinner.WinCoin = UserCurrentCoin;
                transform.Find("curcoin_txt").GetComponent<Text>().text = "$ " + Global.FormatNum(UserCurrentCoin.ToString());
                break;
            }
        }
    }
    public void SentBET(double CoinCreateBet,int _kind)
    {
        // The message is 005;amount;group index; followed by IPADDRESS and PORT. For example, 500
        // on group 37 starts 005;500;37;. The reply comes back as code 005 to ReceiveSentBET.
        string str = "005;" + CoinCreateBet + ";" + _kind + ";" + PubMessage_Roullete.IPADDRESS + ";" + PubMessage_Roullete.PORT;
        XMLSocket.ClientSend(str);

    }

    /// <summary>
    /// P01 is the result code. Codes 1 to 3 show a notice, and 3 also closes the dialog. Code 4
    /// accepts the bet and sets the balance from P02. Any other code does nothing.
    /// </summary>
    public void ReceiveSentBET(XmlNode node)
    {
        int ID = int.Parse(((XmlNode)node.Attributes["P01"]).Value);
        switch (ID)
        {
            case 1:
                Notice("Không thể cược, Ván chơi game bài cũ chưa kết thúc.");
                break;
            case 2:
                Notice("Không đủ CENT để đặc cược.");
                break;
            case 3:
                Notice("Hết giờ đặt cược.");
                betDialog.Hide();
                break;
            case 4:
                betDialog.Hide();
                UserCurrentCoin = double.Parse(((XmlNode)node.Attributes["P02"]).Value);
                Global._manager.MyWinner.WinCoin = UserCurrentCoin;
                transform.Find("curcoin_txt").GetComponent<Text>().text ="$ "+ Global.FormatNum(UserCurrentCoin.ToString());
                break;
        }
    }
    /// <summary>
    /// Updates one group's displayed total from P01, with P02 as the ListGroup index. Example: P02
    /// of 37 maps to _0_1_ and the child bet_0_1_mc.
    /// </summary>
    public void RefreshTotalBetROULLETE(XmlNode node)
    {
        int kind = int.Parse(((XmlNode)node.Attributes["P02"]).Value);
        string groupText = "bet" + RouletteRule.GetNameGroupByID(kind) + "mc";

        BoxPhinhBet obj = transform.Find("GROUPSHOWPHINH").transform.Find(groupText).GetComponent<BoxPhinhBet>();
        obj.ShowMoney(double.Parse(((XmlNode)node.Attributes["P01"]).Value));

        if (Global.isSoundable)
        {
            transform.Find("nemphinhSound").GetComponent<AudioSource>().Play();
        }
    }
    #region "HistoryFunc"
    /// <summary>
    /// Passes the raw P01 list to the owner-bet dialog that OwnerBetButtonClick opened.
    /// </summary>
    public void ProcessDataHistoryOwner(XmlNode node)
    {
        string data = ((XmlNode)node.Attributes["P01"]).Value;
        OwnerBetDlg.ParseData(data);

    }
    /// <summary>
    /// Closes the session list and opens the detail dialog only when P01 has rows; P02 is passed
    /// along as the session ID.
    /// </summary>
    public void ProcessDataDetailPHIEN(XmlNode node)
    {
        string PHIENDETAIL = ((XmlNode)node.Attributes["P01"]).Value;
        string Phien_ID = ((XmlNode)node.Attributes["P02"]).Value;
        HisPhienDlg.Hide();
        if (PHIENDETAIL != "")
            DetailPhienDlg.ParseData(PHIENDETAIL, Phien_ID);
    }
    /// <summary>
    /// Fills the session list and passes this manager along so each created item can send its own
    /// detail request.
    /// </summary>
    public void ProcessDataDsPHIENByPageIndex(XmlNode node)
    {
        
        string listPhien = ((XmlNode)node.Attributes["P01"]).Value;
        HisPhienDlg.Show();
        HisPhienDlg.listPhien.ParseDataListPhien(listPhien,this);
        HisPhienDlg.SetPage();
    }
 #endregion
    /// <summary>
    /// Resets every child of GROUPSHOWPHINH whose name contains bet, then moves NumWin to
    /// 5000,5000,5000, far from the board, until a result places it again.
    /// </summary>
    public  void ResetData()
    {
        foreach (Transform obj in transform.Find("GROUPSHOWPHINH").transform)
        {
            if (obj.name.IndexOf("bet") > -1)
            { 

                obj.GetComponent<BoxPhinhBet>().Reset();
            }

        }
        transform.Find("NumWin").localPosition = new Vector3(5000,5000,5000);
    }
    /// <summary>
    /// Gives each child of GROUPBETBUTTON with bet in its name one click handler that passes the
    /// button's name to GroupBetClick.
    /// </summary>
    private void InitDataBETButton()
    {
        foreach (Transform obj in transform.Find("GROUPBETBUTTON").transform)
        {
            if (obj.name.IndexOf("bet") > -1)
            {
                // Copied to a local so each listener keeps its own button's name.
                string NameObj = obj.name;
                // Clearing first means repeated wiring cannot stack duplicate handlers.
                obj.GetComponent<Button>().onClick.RemoveAllListeners();
                obj.GetComponent<Button>().onClick.AddListener(() => { GroupBetClick(NameObj); });

            }

        }
    }

    public void Notice(string msg)
    {
        Toast.Instance.Show(msg, 4f);
    }

    /// <summary>
    /// Draws totals from groupIndex|amount entries joined by ';'. For example, 0|100;145|50 sets
    /// bet_0_mc to 100 and bet_den_mc to 50. An empty string changes nothing.
    /// </summary>
    private void ParseListDataGroupBet(string DataGroupBet)
    {
        if (DataGroupBet == "") return;
        string[] ListGroup = DataGroupBet.Split(';');
        foreach (string ObjUser in ListGroup)
        {
            string[] ThongTinGroup = ObjUser.Split('|');
            string groupText = "bet"+RouletteRule.GetNameGroupByID(int.Parse(ThongTinGroup[0]))+ "mc";
            BoxPhinhBet obj = transform.Find("GROUPSHOWPHINH").transform.Find(groupText).GetComponent<BoxPhinhBet>();
            obj.ShowMoney(double.Parse(ThongTinGroup[1]));

        }
    }
    #region EventClick
    /// <summary>
    /// The clicked button's name goes to the bet dialog, which opens only during betting.
    /// </summary>
    public  void GroupBetClick(string name)
    {
        if (!isGDDatCuoc) return;
        betDialog.strGroupBet=name;
        betDialog.Show();
    }
    /// <summary>
    /// Requests page 1 of the session list with 010;1; the reply reaches
    /// ProcessDataDsPHIENByPageIndex through the queue.
    /// </summary>
    public void HisPhienClick()
    {
        string strSend = "010;" + 1;
        XMLSocket.ClientSend(strSend);
        HisPhienDlg.PageIndex = 1;
    }
    public void HelpClick()
    {
        Application.OpenURL(Global.GenaralConfig.GetValueConfig("HelpRoulette"));
    }
    public void QuitButtonClick()
    {
        // The socket is closed before the scene changes to the game list.
        XMLSocket.SocketClose();
        Loader.Load(Loader.Scene.ListGame);
    }
    /// <summary>
    /// Requests page 1 of the player's own bets with 007;1 and shows the dialog at once;
    /// ProcessDataHistoryOwner fills it when the reply arrives.
    /// </summary>
    public void OwnerBetButtonClick()
    {
        string strSend = "007;1";
        XMLSocket.ClientSend(strSend);
        OwnerBetDlg.PageIndex = 1;
        OwnerBetDlg.Show();
    }
    #endregion
}
