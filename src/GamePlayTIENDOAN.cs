/*
 * Drives a daily betting screen. Awake sends an m087 request, and Update drains the shared
 * Global.QueueUI list every frame, routing each XmlNode by element name (m087 to m090) to a
 * handler. Each handler reads P attributes and shows or fills the child dialogs. The m087 handler
 * picks the visible dialogs from the round status, and m088 and m090 pass a raw data string to the
 * history dialogs. m089 turns a bet reply status into a toast. The Back and Next buttons resend
 * m087 with the date shown in date_txt, so that label must first be filled by an m087 node.
 */
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayTIENDOAN : MonoBehaviour {

    
    public KQSXMBManager KQXSDlg;
    public HisOwnerBetXS HisOwnerDlg;
    public HisDayBetXS WinnerDlg;
    public BetXSManager BetXSDlg;    
    public BetNumXSManager SeleclBetXSDlg;
    public GameObject HelpDlg;
    
    void Awake() {
        // Runs when the object wakes and sends "m087;now;1;1". This is the same layout as the Back
        // and Next requests, but with "now" in place of a date.
        string userSend = "m087;now;" + 1 + ";" + 1;        
        Global.clientGENERAL.ClientSend(userSend, false);
    }

    void Update() {        
        // Polling in Update means queued nodes are handled on Unity's main thread, where the UI
        // objects below may be touched.
        OnUIReceive();
    }

    public void OnUIReceive() {
        try {
            // The head of the list is always taken, so nodes are handled in list order until the
            // list is empty.
            while (Global.QueueUI.Count > 0) {
                XmlNode node = (XmlNode)Global.QueueUI[0];
                // Names other than m087 to m090 match no case, and the node is removed below
                // without effect.
                switch (node.Name) {
                    case "m087":                        
                        this.ReceiveInfoXSDaily(node);
                        break;
                    case "m088":
                        this.ReceiveInfoXSHisOwnerBet(node);
                        break;                    
                    case "m089":
                        this.ReceiveXSBetDaily(node);
                        break;                    
                    case "m090":
                        this.ReceiveHisWinnerDay(node);                        
                        break;                    
                }

                // The head is removed only after its handler returns. The count check keeps
                // RemoveAt from failing on an already empty list.
                if (Global.QueueUI.Count > 0) {
                    Global.QueueUI.RemoveAt(0);
                }                
            }
        } catch (System.Exception ex) {
            // A handler that throws, for example on a missing attribute or a non-numeric value,
            // still has its node discarded, so one bad message cannot block the queue. The catch
            // sits outside the loop, so any remaining nodes wait for the next Update.
            if (Global.QueueUI.Count > 0) {
                Global.QueueUI.RemoveAt(0);
            }
            Debug.Log("GamePlayTIENDOAN OnUIReceive:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
        
    /// <summary>
    /// P06 exists only while the round is open for bets. It is read only when P04 is 1, so
    /// a closed-round message may leave it out.
    /// </summary>
    public void ReceiveInfoXSDaily(XmlNode node) {
        // P01 is shown in date_txt and later sent back by the Back and Next buttons.
        string date = ((XmlNode)node.Attributes["P01"]).Value;

        string daiPlay = ((XmlNode)node.Attributes["P02"]).Value;

        string numResult = ((XmlNode)node.Attributes["P03"]).Value;

        int kyStatus = int.Parse(((XmlNode)node.Attributes["P04"]).Value);

        string numLimit = ((XmlNode)node.Attributes["P05"]).Value;

        // Stays 0 unless the status is 1, so the mode switch below only matters for an open round.
        int modegame = 0;
        if (kyStatus == 1) {
            modegame = int.Parse(((XmlNode)node.Attributes["P06"]).Value);
        }

        // Both history dialogs close whenever a day's info arrives.
        this.HisOwnerDlg.Hide();
        this.WinnerDlg.Hide();

        transform.Find("date_txt").GetComponent<Text>().text = date;
        transform.Find("dai_txt").GetComponent<Text>().text = daiPlay;

        // Status 0 hides both dialogs, 1 shows the bet dialog, 2 shows the result dialog with
        // "-1", and 3 shows it with P03. Any other value only updates the labels and the history
        // dialogs.
        switch (kyStatus) {
            case 0:
                this.BetXSDlg.Hide();
                this.KQXSDlg.Hide();
                break;
            case 1:
                //full show
                this.BetXSDlg.Show();
                this.KQXSDlg.Hide();
                // HideAll is called first, then the mode switch shows the number list limited by
                // P05. Mode 1 also turns on the Togglex80 toggle, and any mode other than 1 or 2
                // shows nothing more.
                this.BetXSDlg.HideAll();

                switch (modegame) {                    
                    case 1:
                        this.BetXSDlg.listNum.Show();
                        this.BetXSDlg.listNum.ParseLimitNumber(numLimit, modegame);
                        this.BetXSDlg.GroupBet.transform.Find("Togglex80").GetComponent<Toggle>().isOn = true;                        
                        break;
                    case 2:
                        this.BetXSDlg.listNum.Show();
                        this.BetXSDlg.listNum.ParseLimitNumber(numLimit, modegame);
                        break;
                }                
                break;
            case 2:                
                this.BetXSDlg.Hide();
                this.KQXSDlg.Show();
                // Status 2 passes the fixed string "-1" to ParseKQ rather than P03.
                this.KQXSDlg.ParseKQ("-1");
                break;
            case 3:
                //show result
                this.BetXSDlg.Hide();
                this.KQXSDlg.Show();
                this.KQXSDlg.ParseKQ(numResult);
                break;
        }
    }

    public void ReceiveInfoXSHisOwnerBet(XmlNode node) {
        // P01 goes to the dialog unparsed; its row format is handled inside ParseData.
        string data = ((XmlNode)node.Attributes["P01"]).Value;
        this.HisOwnerDlg.Show();
        this.HisOwnerDlg.ParseData(data);
    }

    public void ReceiveHisWinnerDay(XmlNode node) {
        string data = ((XmlNode)node.Attributes["P01"]).Value;
        this.WinnerDlg.Show();
        this.WinnerDlg.ParseData(data);
    }

    public void ReceiveXSBetDaily(XmlNode node) {
        // All five attributes are read before the status is checked. A refusal reply must
        // therefore still carry P02 to P05, or the read throws and OnUIReceive drops the node.
        string status = ((XmlNode)node.Attributes["P01"]).Value;
        string coinBet = ((XmlNode)node.Attributes["P02"]).Value;        
        string choiceNum = ((XmlNode)node.Attributes["P03"]).Value;
        string kindBet = ((XmlNode)node.Attributes["P04"]).Value;               
        string dateBet = ((XmlNode)node.Attributes["P05"]).Value;                       
        //toast notice
        string msg = "";
        int number = int.Parse(status);
        // Codes 1 to 4 each show a refusal toast and return, and code 4 quotes P02 as the allowed
        // maximum. Any code other than 1 to 5 shows nothing.
        switch (number) {
            case 1:
                Notice("Đã hết giờ Tiên đoán cho ngày " + dateBet);                
                return;
            case 2:
                Notice("Bạn không đủ Cent để Tiên Đoán.");                
                return;
            case 3:
                Notice("Bạn không thể Tiên Đoán do ván chơi cuối chưa kết thúc.");                
                return;
            case 4:
                Notice("Cent Tiên đoán vượt quá giới hạn cho phép. Bạn chỉ được tiên đoán tối đa " + Global.FormatNum(coinBet) + " Cent.");                
                return;
            case 5:
                // On success, P04 picks the payout label, and for kinds 6 and 7, P03 is replaced
                // by readable text. For example, kind 6 with P03 "3" gives "x8" and "30 đến 39".
                // An unknown kind leaves msg empty and P03 as sent.
                number = int.Parse(kindBet);
                switch(number) {                    
                    case 1:
                        msg = "x80";
                        break;
                    case 2:
                        msg = "x3.5";
                        break;
                    case 3:
                        msg = "x9";
                        break;
                    case 4:
                        msg = "x35";
                        break;
                    case 5:
                        msg = "x90";
                        break;
                    case 6:
                        msg = "x8";
                        number = int.Parse(choiceNum);
                        switch (number) {
                            case 0: choiceNum = "00 đến 09"; break;
                            case 1: choiceNum = "10 đến 19"; break;
                            case 2: choiceNum = "20 đến 29"; break;
                            case 3: choiceNum = "30 đến 39"; break;
                            case 4: choiceNum = "40 đến 49"; break;
                            case 5: choiceNum = "50 đến 59"; break;
                            case 6: choiceNum = "60 đến 69"; break;
                            case 7: choiceNum = "70 đến 79"; break;
                            case 8: choiceNum = "80 đến 89"; break;
                            case 9: choiceNum = "90 đến 99"; break;
                        }
                        break;
                    case 7:
                        msg = "x2";
                        number = int.Parse(choiceNum);
                        switch (number) {
                            case 0: choiceNum = "Chẵn (0,2,4,6,8)"; break;
                            case 1: choiceNum = "Lẻ (1,3,5,7,9)"; break;
                        }
                        break;
                }
                // For example, kind 1 with P03 "25" yields "... Loại: x80 . Số : 25 . Cent : "
                // followed by Global.FormatNum of P02 and " Cent".
                string strThongbao = "Tiên đoán thành công.";
                strThongbao = strThongbao + " Loại: " + msg;
                strThongbao = strThongbao + " . Số : " + choiceNum;
                strThongbao = strThongbao + " . Cent : " + Global.FormatNum(coinBet) + " Cent";
                Notice(strThongbao);                
                return;            
        } 

    }

    public void BackListGameButtonClick() {
        Loader.Load(Loader.Scene.ListGame);
    }

    public void BackButtonClick() {
        string dateStr = transform.Find("date_txt").GetComponent<Text>().text;
        // With date_txt showing D, this sends "m087;D;-1;1", while Next sends "m087;D;1;1". The
        // sign of the third field is the only difference.
        string userSend = "m087;" + dateStr + ";-" + 1 + ";" + 1;        
        Global.clientGENERAL.ClientSend(userSend, false);
    }

    public void NextButtonClick() {
        string dateStr = transform.Find("date_txt").GetComponent<Text>().text;
        string userSend = "m087;" + dateStr + ";" + 1 + ";" + 1;        
        Global.clientGENERAL.ClientSend(userSend, false);        
    }

    public void CloseHelpDlg() {
        this.HelpDlg.SetActive(false);
    }

    public void Notice(string msg) {
        // Every toast on this screen goes through here, so changing the duration argument changes
        // all notices.
        Toast.Instance.Show(msg, 4);
    }
}
