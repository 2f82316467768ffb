/*
 * Drives the game list screen. CheckLoginGAMEClientSucess and GetInfoGameServerSuccess only set
 * flags, which Update consumes. A login flag loads the lobby. A server-info flag either sends the
 * player into one of four scene-specific games or connects the shared card-game client. Every
 * frame, Update also mirrors fields of Global._manager.MyWinner onto the gift, daily-bonus and
 * top-up promotion boxes and refreshes the jackpot text. Button handlers load scenes or send
 * requests, and some clear the matching MyWinner field so Update stops reopening a box.
 */
using System.Xml;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[System.Serializable]
public class ListGameManager : MonoBehaviour
{
    /// <summary>
    /// Points to the most recently awakened instance; it is null before Awake.
    /// </summary>
    private static ListGameManager _listGameManager;
    public static ListGameManager Instance { get { return _listGameManager; } }

    /// <summary>
    /// Both flags are set by the public success methods and cleared only in Update, so each success
    /// is acted on once.
    /// </summary>
    private bool isLoginGAMEClientSucess = false;
    private bool isGetInfoGameServerSucess = false;

    public MessageBox MsgBox;
    public GameObject GiftBox;
    public GameObject NapTheBox;
    public GameObject BonusDayBox;

    public ToggleGroupCentGoldGem GroupBet;
    public SwipeMenu ListGame;
    public Text Jackpot;

    private void Awake()
    {
        _listGameManager = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The lobby load returns at once, so the remaining box updates are skipped for that frame.
        if (isLoginGAMEClientSucess)
        {
            isLoginGAMEClientSucess = false;
            Loader.Load(Loader.Scene.Lobby);
            return;
        }

        if (isGetInfoGameServerSucess)
        {

            isGetInfoGameServerSucess = false;
           
            // With an empty address nothing happens, and since the flag is already cleared there
            // is no retry until GetInfoGameServerSuccess is called again.
            if (Global.IPAddressGameServer != "")
            {
                // The card-game client is created on first use and then reused for later joins.
                if (Global.clientGAMEBAI == null )
                {
                    Global.clientGAMEBAI = new ClientGameBAI();
                }

                // The address is expected as "host:port"; "a:9000" splits into "a" and "9000".
                // Without a colon, ipAdress[1] throws.
                string[] ipAdress = Global.IPAddressGameServer.Split(':');
                // IDs 27 to 30 only store host and port as strings in their game's PubMessage
                // class and then load that scene; no connection is made here.
                switch(Global.GameIDJoin)
                {
                    case 27:    //Vao game Bau Cua
                        PubMessage_BauCua.IPADDRESS = ipAdress[0];
                        PubMessage_BauCua.PORT = ipAdress[1];
                        Loader.Load(Loader.Scene.GamePlayBAUCUA);
                        return;
                    case 28:    //Vao game Sic Bo
                        PubMessage_Sicbo.IPADDRESS = ipAdress[0];
                        PubMessage_Sicbo.PORT = ipAdress[1];
                        Loader.Load(Loader.Scene.GamePlaySICBO);
                        return;
                    case 29:    //Vao game Roullete
                        PubMessage_Roullete.IPADDRESS = ipAdress[0];
                        PubMessage_Roullete.PORT = ipAdress[1];
                        Loader.Load(Loader.Scene.GamePlayRoulette);
                        return;
                    case 30:    //Vao game SocDia
                        PubMessage_SocDia.IPADDRESS = ipAdress[0];
                        PubMessage_SocDia.PORT = ipAdress[1];
                        Loader.Load(Loader.Scene.GamePlaySOCDIA);
                        return;
                    default:
                        // Any other ID connects the shared client now, and the port must parse as
                        // an integer. The lobby only loads after CheckLoginGAMEClientSucess sets
                        // its flag.
                        if (Global.clientGAMEBAI.SocketConnectToServer(ipAdress[0], int.Parse(ipAdress[1])))
                        {
                            MsgBox.Show("Đang kết nối vào phòng chờ Game");
                            Global.clientGAMEBAI.SendCheckLogin();
                        }
                        else
                        {
                            MsgBox.Show("Kết nối tới máy chủ game thất bại.");
                        }
                        break;
                }
                 
                
            }
        }

        // Visibility follows dataGiftBox on every frame, so the box stays open until
        // OpenGiftBoxClick clears that field.
        if (Global._manager.MyWinner.dataGiftBox != "")
        {
            GiftBox.SetActive(true);
        }
        else
        {
            GiftBox.SetActive(false);
        }

        // The cent gift message shows once because the field is cleared right after. In that frame
        // the daily-bonus box keeps whatever state it had.
        if(Global._manager.MyWinner.CentHopQua != "")
        {
            MsgBox.Show("Chúc mừng bạn nhận được " + Global.FormatNum(Global._manager.MyWinner.CentHopQua) + " Cent từ hệ thống. Cảm ơn bạn đã đồng hành cùng 1000Gem trong thời gian vừa qua. ");
            Global._manager.MyWinner.CentHopQua = "";
        }
        else if(Global._manager.MyWinner.dataBonusDay != "")
        {
            // While dataBonusDay is non-empty, the box is reopened and re-parsed every frame.
            BonusDayBox.SetActive(true);
            ParseInfoBonusDay(Global._manager.MyWinner.dataBonusDay);
        }
        else
        {
            BonusDayBox.SetActive(false);
        }

        if (Global._manager.MyWinner.dataBonusNapThe != "")
        {
            NapTheBox.SetActive(true);
            // dataBonusNapThe must hold at least three comma-separated fields: percent, count and
            // the end day.
            string[] arrBonusNapThe = Global._manager.MyWinner.dataBonusNapThe.Split(',');
            NapTheBox.transform.Find("Percent_txt").GetComponent<Text>().text = "- Nạp Cent qua thẻ điện thoại được khuyến mãi " + arrBonusNapThe[0] + " % giá trị thẻ nạp";
            NapTheBox.transform.Find("Quantity_txt").GetComponent<Text>().text = "- Số lần được khuyến mãi: " + arrBonusNapThe[1] + " lần";
            NapTheBox.transform.Find("Date_txt").GetComponent<Text>().text = "- Thời gian hiệu lực: từ lúc nhận thông báo đến 23h ngày " + arrBonusNapThe[2];
        }
        else
        {
            NapTheBox.SetActive(false);
        }

        // TotalJackpot is turned into a string because FormatNum takes one.
        Jackpot.text = Global.FormatNum(Global.TotalJackpot+"");
    }


    /// <summary>
    /// Empties Global.QueueUI from the front. No key has a handler here, so each node is just
    /// removed. On an exception only the head node is dropped and the loop ends, leaving any
    /// remaining nodes for a later call or for NaptheManager, which drains the same queue.
    /// </summary>
    public void OnUIReceive()
    {
        try
        {
            while (Global.QueueUI.Count > 0)
            {
                XmlNode node = (XmlNode)Global.QueueUI[0];
                string KEY = node.Name;
                switch (KEY)
                {
                    case "abc":
                        break;
                }

                // The count is checked again so that removing from an already empty queue cannot
                // throw.
                if (Global.QueueUI.Count > 0)
                {
                    Global.QueueUI.RemoveAt(0);
                }
            }
        }
        catch (System.Exception e)
        {
            if (Global.QueueUI.Count > 0)
            {
                Global.QueueUI.RemoveAt(0);
            }
            Debug.Log("Lobby OnUIReceive:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }

    public void JackpotButtonClick()
    {
        Loader.Load(Loader.Scene.GamePlayJackpot);

    }

    /// <summary>
    /// The scene load is requested before the general socket is closed.
    /// </summary>
    public void BackButtonClick()
    {
        Loader.Load(Loader.Scene.Login);
        Global.clientGENERAL.SocketClose();
    }
   

    public void NapTheClick()
    {
        Loader.Load(Loader.Scene.NapTheDT);
    }

    public void ChangeCentGoldGemClick()
    {
        Loader.Load(Loader.Scene.ChangeCentGold);
    }

    public void TransferCentClick()
    {
        Loader.Load(Loader.Scene.ChuyenCent);
    }
    public void OpenGiftBoxClick()
    {
        GiftBox.SetActive(false);
        // Clearing dataGiftBox stops Update from reopening the box on the next frame.
        Global._manager.MyWinner.dataGiftBox = "";
        Global.clientGENERAL.SendRequestGiftBonus();
    }

    public void BonusDayClick()
    {
        Global.clientGENERAL.SendRequestReceiveBonusDay();
        BonusDayBox.SetActive(false);
    }

    public void CloseBonusDayClick()
    {
        BonusDayBox.SetActive(false);
        // Clearing dataBonusDay is what keeps Update from showing the box again on the next frame.
        Global._manager.MyWinner.dataBonusDay = "";
    }

    public void BangHoiButtonClick()
    {
        // Only a positive BangID opens the scene; zero or a negative value shows the message
        // instead.
        if (Global._manager.MyWinner.BangID > 0)
        {
            Loader.Load(Loader.Scene.BangHoi);
        }
        else
        {
            MsgBox.Show("Bạn chưa gia nhập Bang.");
        }
    }

    public void CheckLoginGAMEClientSucess()
    {
        isLoginGAMEClientSucess = true;
       
    }

    public void GetInfoGameServerSuccess()
    {
        isGetInfoGameServerSucess = true;

    }

    public void ParseInfoBonusDay(string info)
    {
        // The info string is "status;amount". Status 1 shows the button, 2 shows the amount from
        // field 1 and hides the button, and 3 shows the eligibility rule. Only status 2 reads
        // field 1; any other status leaves the box unchanged.
        string[] arrInfoBonus = info.Split(';');
        int Status = int.Parse(arrInfoBonus[0]);

        switch (Status)
        {
            case 1:
                BonusDayBox.transform.Find("Notice_txt").GetComponent<Text>().text = "Hôm nay bạn chưa nhận CENT THƯỞNG";
                BonusDayBox.transform.Find("Bonus_btn").GetComponent<Button>().gameObject.SetActive(true);
                break;
            case 2:
                BonusDayBox.transform.Find("Notice_txt").GetComponent<Text>().text = "CENT THƯỞNG bạn đã nhận hôm nay là " + Global.FormatNum(arrInfoBonus[1]) + " Cent";
                BonusDayBox.transform.Find("Bonus_btn").GetComponent<Button>().gameObject.SetActive(false);
                break;
            case 3:
                BonusDayBox.transform.Find("Notice_txt").GetComponent<Text>().text = "Bạn chưa đủ điều kiện để nhận Cent Thưởng hôm nay. Để được thưởng: ngày chơi cuối, trước ngày chơi hiện tại bạn phải tham gia ít nhất 10 trận.";
                BonusDayBox.transform.Find("Bonus_btn").GetComponent<Button>().gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    public void OnToggleGroupClick()
    {
        // Toggle names map to categories 0–3 passed to ListGame.LoadXML. An unknown name loads
        // nothing.
        string activeName = GroupBet.GetCurrentChildName();
        string smg = "";
        switch (activeName)
        {
            case "ToggleAll":
                ListGame.LoadXML(0);
                break;
            case "ToggleBAI":
                ListGame.LoadXML(1);
                break;
            case "ToggleMini":
                ListGame.LoadXML(2);
                break;
            case "ToggleCo":
                ListGame.LoadXML(3);
                break;
        }
        Global.clientGENERAL.ClientSend(smg);
    }



}
