/*
 * Drains the server messages waiting in Global.QueueUI once per frame and routes each XML node, by
 * its element name with every "G" removed, to a handler that redraws the round screen. A round
 * alternates between a betting phase and a result phase. The betting phase is opened by command
 * 003, or by a login reply whose P01 is 1, and the result phase by command 004. isGDDatCuoc
 * records which phase is active and gates GroupBetClick. ReceiveGDKetQua fills the shared PointXN
 * fields and KQData, ShowXN draws the tiles, and LacXN waits one second before ParseKQ highlights
 * winning groups and credits the player. Requests go out as semicolon-joined strings through
 * XMLSocket.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class GamePlaySocDiaManager : MonoBehaviour
{
    public XMLSocket_SocDia XMLSocket;
    /// <summary>
    /// Balance taken from the server (login P13, bet reply P02) plus any payout added in ParseKQ.
    /// Each change is copied into curcoin_txt, and bet and payout changes also into
    /// MyWinner.WinCoin.
    /// </summary>
    double UserCurrentCoin;
    /// <summary>
    /// Set to true when a betting phase starts and to false by a result message. While it is false,
    /// GroupBetClick ignores clicks.
    /// </summary>
    bool isGDDatCuoc;
    int timeCount;
    /// <summary>
    /// Tile values are used as indexes into XNFace and passed to SocDiaRule.ListKQ, so each must
    /// fall within XNFace's bounds.
    /// </summary>
    int PointXN1;
    int PointXN2;
    int PointXN3;
    int PointXN4;
    public Animator LacDiskAnimator;
    public Animator NapRunAnimator;
    public Animator KQInOut1Animator;
    public Animator KQInOut2Animator;
    public Animator KQInOut3Animator;
    public Animator KQInOut4Animator;
    public Animator KQInOut5Animator;
    public Animator KQInOut6Animator;
    public Sprite[] PhinhBetFace;
    /// <summary>
    /// Tile sprites indexed by tile value. ItemOwnerBetSocDia rows read them through their
    /// gamePlaySocDia reference.
    /// </summary>
    public Sprite[] XNFace;

    //DIALOG
    ClockDigitalManager MyCL;
    BetDialogSocDiaManager betDialog;
    HisPhienSocDiaDialog HisPhienDlg;
    DetailPhienSocDia DetailPhienDlg;
    OwnerBetSocDia OwnerBetDlg;

    /// <summary>
    /// Children are found by exact name, so a renamed child makes Find return null and the chained
    /// GetComponent throw. Bet buttons are wired once here, and the screen is kept from dimming
    /// while the game runs.
    /// </summary>
    void Awake()
    {
        MyCL = transform.Find("Clock").GetComponent<ClockDigitalManager>();
        XMLSocket = transform.Find("XMLSocket").GetComponent<XMLSocket_SocDia>();
        betDialog = transform.Find("BetDialog").GetComponent<BetDialogSocDiaManager>();
        HisPhienDlg = transform.Find("HisPhien").GetComponent<HisPhienSocDiaDialog>();
        DetailPhienDlg = transform.Find("DetailPhienDialog").GetComponent<DetailPhienSocDia>();
        OwnerBetDlg = transform.Find("OwnerBetDialog").GetComponent<OwnerBetSocDia>();
        InitDataBETButton();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    // Update is called once per frame
    void Update()
    {
        OnUIReceive();
    }

    //DỮ LIỆU NHẬN TỪ SEVER
    public void OnUIReceive()
    {
        try
        {
            // Handles every queued message within one frame, oldest first. A node is removed only
            // after its handler returns, so index 0 always holds the message being processed.
            while (Global.QueueUI.Count > 0)
            {
                XmlNode LastNode = (XmlNode)Global.QueueUI[0];

                string cmd = LastNode.Name;

                // Removing every "G" lets "G003" and "003" reach the same handler. Unknown codes
                // and "009" fall through and are just dequeued.
                switch (cmd.Replace("G", ""))
                {
                    case "001": //Kiểm tra đăng nhập
                        ReceiveCheckLogin(LastNode);
                        break;

                    case "003": //Giao dịch đặt cược chính
                        ReceiveGDDatCuoc(LastNode);
                        break;

                    case "004": //Giao dịch kết quả
                        ReceiveGDKetQua(LastNode);
                        break;

                    case "005":
                        ReceiveSentBET(LastNode);
                        break;

                    case "006":
                        RefreshTotalBetSOCDIA(LastNode);
                        break;

                    case "007":
                        ProcessDataHistoryOwner(LastNode);
                        break;

                    case "008":
                        ProcessDataDetailPHIEN(LastNode);
                        break;

                    case "010":
                        ProcessDataDsPHIENByPageIndex(LastNode);
                        break;
                    case "009":
                        break;
                }

                // Guards the removal in case the queue is already empty.
                if (Global.QueueUI.Count > 0)
                {
                    Global.QueueUI.RemoveAt(0);
                }
            }
        }
        catch (Exception e)
        {
            // Drops the message that threw so the next frame does not retry the same node forever.
            // Messages behind it wait for the next Update, because the loop has already been left.
            if (Global.QueueUI.Count > 0)
            {
                Global.QueueUI.RemoveAt(0);
            }
            Debug.Log("SocDia OnUIReceive:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }

    /// <summary>
    /// Payout list from the latest result message: entries of the form "userId|amount" joined by
    /// ';'. An empty string means nobody is credited.
    /// </summary>
    string KQData = "";

    /// <summary>
    /// Rebuilds the screen for a player joining mid-round. P01 equal to 1 means betting is open:
    /// the clock restarts with P11 seconds and P06 restores the current group totals. Otherwise, a
    /// P12 of "0" only clears the table, while any other round number shows the result phase with
    /// tiles P02–P05 and the winning groups highlighted.
    /// </summary>
    private void ReceiveCheckLogin(XmlNode node)
    {
        UserCurrentCoin = double.Parse(node.Attributes["P13"].Value);
        transform.Find("curcoin_txt").GetComponent<Text>().text = "$ " + Global.FormatNum(UserCurrentCoin.ToString());
        if (int.Parse(node.Attributes["P01"].Value) == 1)
        {
            ResetData();
            isGDDatCuoc = true;

            timeCount = int.Parse(node.Attributes["P11"].Value);
            MyCL.TotalSecond = timeCount;
            MyCL.StartTime();
            transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #" + node.Attributes["P12"].Value;

            ParseListDataGroupBet(node.Attributes["P06"].Value);
            transform.Find("notice_txt").GetComponent<Text>().text = "Mời đặt cược...";
            transform.Find("GROUPBETBUTTON").gameObject.SetActive(true);
        }
        else
        {
            if(node.Attributes["P12"].Value == "0")
            {
                ResetData();
            }
            else
            {
                ResetData();
                PointXN1 = int.Parse(node.Attributes["P02"].Value);
                PointXN2 = int.Parse(node.Attributes["P03"].Value);
                PointXN3 = int.Parse(node.Attributes["P04"].Value);
                PointXN4 = int.Parse(node.Attributes["P05"].Value);
                timeCount = int.Parse(node.Attributes["P11"].Value);
                MyCL.TotalSecond = timeCount;
                MyCL.StartTime();
                transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #" + node.Attributes["P12"].Value;

                ParseListDataGroupBet(node.Attributes["P06"].Value);

                transform.Find("notice_txt").GetComponent<Text>().text = "KẾT QUẢ";
                transform.Find("GROUPBETBUTTON").gameObject.SetActive(false);

                ShowXN();
                NapRunAnimator.SetTrigger("Open");
                ShowBgGroupWin();
            }
        }
    }

    /// <summary>
    /// Starts a new betting round. It hides the previous tiles, closes the lid, shows the shaking
    /// disk and plays its sound if sound is enabled. It then counts down P01 seconds for round P02,
    /// after ResetData has cleared old totals and highlights.
    /// </summary>
    public void ReceiveGDDatCuoc(XmlNode node)
    {
        foreach (Transform trans in transform.Find("DiskIdle").transform.Find("Item").transform)
        {
            trans.gameObject.SetActive(false);
        }

        NapRunAnimator.SetTrigger("Close");
        transform.Find("DiskRun").gameObject.SetActive(true);
        LacDiskAnimator.SetBool("IsLac", true);
        if (Global.isSoundable)
        {
            transform.Find("LacXNSound").GetComponent<AudioSource>().Play();
        }

        Notice("Mời đặt cược...");

        timeCount = int.Parse(node.Attributes["P01"].Value);
        int Phien = int.Parse(node.Attributes["P02"].Value);

        ResetData();

        transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #" + Phien;
        isGDDatCuoc = true;
        MyCL.TotalSecond = timeCount;
        MyCL.StartTime();
        transform.Find("notice_txt").GetComponent<Text>().text = "Mời đặt cược...";
        transform.Find("GROUPBETBUTTON").gameObject.SetActive(true);
    }

    /// <summary>
    /// Ends betting and reveals the result. It stores tiles P02–P05 and payouts P12, blocks further
    /// bets and runs the clock for P01 seconds. Highlighting and crediting happen one second later
    /// through LacXN.
    /// </summary>
    public void ReceiveGDKetQua(XmlNode node)
    {
        betDialog.Hide();
        int TimeCountLac = int.Parse(node.Attributes["P01"].Value);

        PointXN1 = int.Parse(node.Attributes["P02"].Value);
        PointXN2 = int.Parse(node.Attributes["P03"].Value);
        PointXN3 = int.Parse(node.Attributes["P04"].Value);
        PointXN4 = int.Parse(node.Attributes["P05"].Value);

        transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #" + node.Attributes["P11"].Value;

        KQData = node.Attributes["P12"].Value;
        isGDDatCuoc = false;
        MyCL.TotalSecond = TimeCountLac;
        MyCL.StartTime();
        transform.Find("notice_txt").GetComponent<Text>().text = "KẾT QUẢ";
        transform.Find("GROUPBETBUTTON").gameObject.SetActive(false);

        ShowXN();
        LacDiskAnimator.SetBool("IsLac", false);

        NapRunAnimator.SetTrigger("Open");

        transform.Find("DiskRun").gameObject.SetActive(false);

        StartCoroutine(LacXN());
    }

    /// <summary>
    /// For example, a bet of 5000 on kind 2 produces "005;5000;2;" followed by the address and
    /// port. The reply arrives as command 005 in ReceiveSentBET.
    /// </summary>
    public void SentBET(double CoinCreateBet, int _kind)
    {
        //005 #1. Số xu đặt #2. Kind #3. IP #4. Port
        string strCmd = "005;" + CoinCreateBet + ";" + _kind + ";"
            + PubMessage_SocDia.IPADDRESS + ";" + PubMessage_SocDia.PORT;

        XMLSocket.ClientSend(strCmd, false);
    }
    /// <summary>
    /// Codes 1 and 2 only show a toast and leave the bet dialog open, and code 3 also closes it.
    /// Code 4 closes the dialog and replaces the balance with P02 rather than subtracting locally.
    /// Other codes are ignored.
    /// </summary>
    public void ReceiveSentBET(XmlNode node)
    {
        switch (int.Parse(node.Attributes["P01"].Value))
        {
            case 1: //Thông báo
                Notice("Không thể cược, Ván chơi game bài cũ chưa kết thúc.");
                break;
            case 2: //Thông báo
                Notice("Không đủ CENT để đặc cược.");
                break;
            case 3: //Hết giờ đặt cược
                Notice("Hết giờ đặt cược.");
                betDialog.Hide();
                break;
            case 4: //Cược thành công
                betDialog.Hide();
                UserCurrentCoin = double.Parse(node.Attributes["P02"].Value);
                Global._manager.MyWinner.WinCoin = UserCurrentCoin;
                transform.Find("curcoin_txt").GetComponent<Text>().text = "$ " + Global.FormatNum(UserCurrentCoin.ToString());
                break;
        }
    }

    public void RefreshTotalBetSOCDIA(XmlNode node)
    {
        // P02 names the group, so "3" targets child "bet3_btn". P01 is that group's new total,
        // shown as is.
        string NameObj = "bet" + node.Attributes["P02"].Value + "_btn";
        transform.Find("GROUPSHOWPHINH").transform.Find(NameObj).GetComponent<BoxPhinhBetSocDia>().ShowMoney(double.Parse(node.Attributes["P01"].Value));

        if (Global.isSoundable)
        {
            transform.Find("nemphinhSound").GetComponent<AudioSource>().Play();
        }
    }

    public void ProcessDataHistoryOwner(XmlNode node)
    {
        string data = node.Attributes["P01"].Value;
        OwnerBetDlg.ParseData(data);
    }

    public void ProcessDataDetailPHIEN(XmlNode node)
    {
        string data = node.Attributes["P01"].Value;
        string Phien = node.Attributes["P02"].Value;
        // The history list is hidden on every reply. The detail dialog is filled only when P01 is
        // non-empty, so an empty reply just closes the list.
        HisPhienDlg.Hide();
        if(data != "")
        {
            DetailPhienDlg.ParseData(data, Phien);
        }
    }

    public void ProcessDataDsPHIENByPageIndex(XmlNode node)
    {
        string data = node.Attributes["P01"].Value;
        // Each page reply reopens the list dialog and replaces its rows with the page in P01.
        HisPhienDlg.Show();
        HisPhienDlg.ParseDataListPhien(data);
        HisPhienDlg.SetPage();
    }

    /// <summary>
    /// Clears the six win highlights, resets every GROUPSHOWPHINH child whose name contains "bet",
    /// and hides every tile layout under DiskIdle/Item. Both phase openers and login call it before
    /// drawing new state.
    /// </summary>
    public void ResetData()
    {
        KQInOut1Animator.SetBool("IsShow", false);
        KQInOut2Animator.SetBool("IsShow", false);
        KQInOut3Animator.SetBool("IsShow", false);
        KQInOut4Animator.SetBool("IsShow", false);
        KQInOut5Animator.SetBool("IsShow", false);
        KQInOut6Animator.SetBool("IsShow", false);

        foreach (Transform trans in transform.Find("GROUPSHOWPHINH").transform)
        {
            if (trans.name.IndexOf("bet") > -1)
            {
                trans.GetComponent<BoxPhinhBetSocDia>().Reset();
            }
        }

        foreach (Transform trans in transform.Find("DiskIdle").transform.Find("Item").transform)
        {
            trans.gameObject.SetActive(false);
        }
    }
    
    private void InitDataBETButton()
    {
        foreach (Transform trans in transform.Find("GROUPBETBUTTON").transform)
        {
            if (trans.name.IndexOf("bet") > -1)
            {
                // The name is copied to a local, so each listener passes its own button's name.
                // RemoveAllListeners keeps a repeated call from stacking duplicate handlers.
                string NameObj = trans.name;
                trans.GetComponent<Button>().onClick.RemoveAllListeners();
                trans.GetComponent<Button>().onClick.AddListener(delegate { GroupBetClick(NameObj); });
            }
        }
    }

    //Thông báo
    public void Notice(string msg)
    {
        Toast.Instance.Show(msg, 4.0f);
    }

    private void ParseListDataGroupBet(string DataGroupBet)
    {
        if(DataGroupBet == "")
        {
            return;
        }
        // Entries are "group|amount" joined by ';'. For example, "1|5000;2|200" shows 5000 on
        // bet1_btn and 200 on bet2_btn. An entry without '|' or naming a missing child throws.
        string[] ListBet = DataGroupBet.Split(';');
        foreach(string bet in ListBet)
        {
            string[] ListInfo = bet.Split('|');
            string NameObj = "bet" + ListInfo[0] + "_btn";
            transform.Find("GROUPSHOWPHINH").transform.Find(NameObj).GetComponent<BoxPhinhBetSocDia>().ShowMoney(double.Parse(ListInfo[1]));
        }
    }

    public void ShowBgGroupWin()
    {
        // ListKQ yields comma-separated winning group numbers. Values 1–6 light the matching
        // animator and others are skipped, so "1,3" lights KQInOut1 and KQInOut3.
        string[] ListKQ = SocDiaRule.ListKQ(PointXN1, PointXN2, PointXN3, PointXN4).Split(',');
        foreach(string item in ListKQ)
        {
            switch (int.Parse(item))
            {
                case 1:
                    KQInOut1Animator.SetBool("IsShow", true);
                    break;
                case 2:
                    KQInOut2Animator.SetBool("IsShow", true);
                    break;
                case 3:
                    KQInOut3Animator.SetBool("IsShow", true);
                    break;
                case 4:
                    KQInOut4Animator.SetBool("IsShow", true);
                    break;
                case 5:
                    KQInOut5Animator.SetBool("IsShow", true);
                    break;
                case 6:
                    KQInOut6Animator.SetBool("IsShow", true);
                    break;
            }
        }
    }

    public void ShowXN()
    {
        // Picks a random layout child named "Item" plus the returned number. The four tile images
        // inside it get sprites for the current PointXN values.
        int p = SocDiaRule.randRange(1, 8);
        Transform KQ = transform.Find("DiskIdle").transform.Find("Item").transform.Find("Item" + p).transform;
        KQ.gameObject.SetActive(true);

        KQ.Find("XN1").GetComponent<Image>().sprite = XNFace[PointXN1];
        KQ.Find("XN2").GetComponent<Image>().sprite = XNFace[PointXN2];
        KQ.Find("XN3").GetComponent<Image>().sprite = XNFace[PointXN3];
        KQ.Find("XN4").GetComponent<Image>().sprite = XNFace[PointXN4];
    }

    /// <summary>
    /// Gives the lid-open animation one second before winners are highlighted and credited.
    /// </summary>
    IEnumerator LacXN()
    {
        yield return new WaitForSeconds(1);
        ParseKQ();
    }

    /// <summary>
    /// Highlights the winning groups, then scans KQData for the player's UserID. The first match
    /// shows a toast, adds its amount to the balance and returns, so at most one entry is credited.
    /// For example, user 34 with "12|5000;34|200" gains 200.
    /// </summary>
    public void ParseKQ()
    {
        ShowBgGroupWin();
        if (KQData == "")
        {
            return;
        }
        string[] ListUserID = KQData.Split(';');
        foreach(string user in ListUserID)
        {
            string[] arrInfo = user.Split('|');
            if (Global._manager.MyWinner.UserID == int.Parse(arrInfo[0]))
            {
                Notice("+" + Global.FormatNum(arrInfo[1]) + " Cent");
                UserCurrentCoin += double.Parse(arrInfo[1]);
                Global._manager.MyWinner.WinCoin = UserCurrentCoin;
                transform.Find("curcoin_txt").GetComponent<Text>().text = "$ " + Global.FormatNum(UserCurrentCoin.ToString());
                return;
            }
        }
    }

    public void GroupBetClick(string name)
    {
        if (!isGDDatCuoc)
        {
            return;
        }

        // Stores which button was clicked, e.g. "bet2_btn", so the bet dialog knows its target
        // group.
        betDialog.strGroupBet = name;
        betDialog.Show();
    }

    public void HisPhienClick()
    {
        // Requests page 1 as "010;1". The reply arrives as command 010 in
        // ProcessDataDsPHIENByPageIndex.
        string strCmd = "010;" + 1;
        XMLSocket.ClientSend(strCmd, false);
        HisPhienDlg.PageIndex = 1;
    }

    public void HelpClick()
    {
        Application.OpenURL(Global.GenaralConfig.GetValueConfig("HelpSocDia"));
    }

    public void QuitButtonClick()
    {
        // Closes the connection before switching to the game list scene.
        XMLSocket.SocketClose();
        Loader.Load(Loader.Scene.ListGame);
    }

    public void OwnerBetButtonClick()
    {
        // Requests page 1 of the player's own bets as "007;1". The dialog opens at once and is
        // filled when the 007 reply reaches ProcessDataHistoryOwner.
        string strCmd = "007" + ";" + 1;
        XMLSocket.ClientSend(strCmd, false);
        OwnerBetDlg.PageIndex = 1;
        OwnerBetDlg.Show();
    }
}
