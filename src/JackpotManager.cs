using System;
using System.Xml;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


/// <summary>
/// Jackpot screen. Its dialogs are child objects found by name in Awake, so renaming them in the
/// scene breaks loading.
/// </summary>
public class JackpotManager : MonoBehaviour
{
    public ItemCodeJacpot Code1;
    public ItemCodeJacpot Code2;
    public ItemCodeJacpot Code3;
    public ItemCodeJacpot Code4;
    public ItemCodeJacpot Code5;
    public Text TotalJacpot;
    public Text TotalCodeJacpot;
    int NumCodeJackpot = 0;
    OwnerBetJackpot OwnerBetDlg;
    WinnerJackpot WinnerDialog;
    UserBetJackpot UserBetDialog;
    void Awake()
    {
        OwnerBetDlg = transform.Find("OwnerBetDialog").GetComponent<OwnerBetJackpot>();
        WinnerDialog = transform.Find("WinnerDialog").GetComponent<WinnerJackpot>();
        UserBetDialog = transform.Find("UserBetDialog").GetComponent<UserBetJackpot>();
        // Requests the remaining code count and jackpot total as soon as the screen loads.
        string str = "m11003;";
        Global.clientGENERAL.ClientSend(str, false);
    }
    void Update()
    {
        // Server replies are drained from the shared QueueUI every frame.
        OnUIReceive();
    }

    /// <summary>
    ///  Chọn Ngẫu Nhiên Số code Jackpot
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public static int randRange(int min, int max)
    {
        // The upper bound is exclusive for ints, so randRange(0, 10) gives 0-9, a valid single
        // digit.
        return UnityEngine.Random.Range(min, max);
    }
    /// <summary>
    /// Click Vào nút random các số may mắn
    /// </summary>
    public void RandomButtonClick()
    {
        Code1.Num = randRange(0, 10);
        Code2.Num = randRange(0, 10);
        Code3.Num = randRange(0, 10);
        Code4.Num = randRange(0, 10);
        Code5.Num = randRange(0, 10);
    }

    public void BackButtonClick()
    {
        Loader.Load(Loader.Scene.ListGame);
    }
    /// <summary>
    /// Click vào nút chọn 5 số may mắn
    /// </summary>
    public void SelectButtonClick()
    {
        // NumCodeJackpot is the server's last reported count; the check is only local.
        if (NumCodeJackpot > 0)
        {
            // The five digits are joined with no separator, e.g. 0,4,7,1,9 becomes "04719".
            string str = "m11004;" + Code1.Num.ToString() + Code2.Num.ToString() + Code3.Num.ToString() + Code4.Num.ToString() + Code5.Num.ToString();
            Global.clientGENERAL.ClientSend(str, false);
        }
        else
        {
            Notice("Bạn không thể tạo dãy số may mắn do số mã CODE Jackpot = 0.");
        }
    }

    public void HelpButtonClick()
    {
        Application.OpenURL(Global.GenaralConfig.GetValueConfig("HelpJackpot"));
    }

    /// <summary>
    /// Xem danh sách chủ dãy số gần nhất
    /// </summary>
    public void HistoryOwnerButtonClick()
    {
        string str = "m11002;" + 1;
        Global.clientGENERAL.ClientSend(str, false);
    }

    /// <summary>
    /// Xem tổng số giải thưởng trong tháng
    /// </summary>
    public void WinnerButtonClick()
    {
        string str = "m11001;" + 1;
        Global.clientGENERAL.ClientSend(str, false);
    }

    /// <summary>
    /// Xem tổng số lượng dãy số may mắn đang tham gia
    /// </summary>
    public void UserBetButtonClick()
    {
        string str = "m11005;" + 1;
        Global.clientGENERAL.ClientSend(str, false);
    }

    public void OnUIReceive()
    {
        try
        {

            // Messages not named here are still removed, so every message in QueueUI is consumed
            // by this screen while it is open.
            while (Global.QueueUI.Count > 0)
            {
                XmlNode recvNode = (XmlNode)Global.QueueUI[0];
                switch (recvNode.Name)
                {
                    case "m11001":
                        ReceiveLUCKYNUMBERBONUSINMONTH(recvNode);
                        break;
                    case "m11002":
                        ReceveLUCKYNUMBEROWNER(recvNode);
                        break;
                    case "m11003":
                        ReiceiveLUCKYNUMBENUMCHOICE(recvNode);
                        break;
                    case "m11004":
                        ReceiveLUCKYNUMBERCREATE(recvNode);
                        break;
                    case "m11005":
                        ReceiveLUCKYNUMBEWHOATTENT(recvNode);
                        break;

                }
                if (Global.QueueUI.Count > 0)
                    Global.QueueUI.RemoveAt(0);
            }
        }
        catch (Exception ex)
        {
            // A message whose handler throws is dropped and the loop stops for this frame; the
            // rest are handled next frame.
            if (Global.QueueUI.Count > 0)
                Global.QueueUI.RemoveAt(0);
            Debug.Log("Lobby OnUIReceive:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /*
   p1: "codeJackpot,TotalMarkUser"
p2: LimitTicket
    */

    public void ReiceiveLUCKYNUMBENUMCHOICE(XmlNode node)
    {
        int LimitTicket = int.Parse(node.Attributes["P02"].Value);
        // Keeps only the text after the first comma of "codeJackpot,TotalMarkUser". With no comma,
        // IndexOf gives -1 and the whole value is kept.
        string TotalMarkUser = node.Attributes["P01"].Value.Substring(node.Attributes["P01"].Value.IndexOf(",") + 1);
        TotalJacpot.text = Global.FormatNum(TotalMarkUser);
        TotalCodeJacpot.text = "Số mã code Jackpot chưa sử dụng: " + LimitTicket;
        NumCodeJackpot = LimitTicket;
    }


    /// <summary>
    /// Kết quả xử lý tạo dãy số may mắn
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveLUCKYNUMBERCREATE(XmlNode node)
    {
        string LuckyNumber = node.Attributes["P01"].Value;
        int LimitTicket = int.Parse(node.Attributes["P02"].Value);
        Notice("Bạn đã chọn thành công dãy số may mắn " + LuckyNumber);
        TotalCodeJacpot.text = "Số mã code Jackpot chưa sử dụng: " + LimitTicket;
        // Updates the local count so SelectButtonClick uses the server's new figure.
        NumCodeJackpot = LimitTicket;
    }

    /// <summary>
    /// Độ dài danh sách chủ chơi
    /// </summary>
    /// <param name="node"></param>
    public void ReceveLUCKYNUMBEROWNER(XmlNode node)
    {
        OwnerBetDlg.Show();
        string lengthList = node.Attributes["P01"].Value;
        OwnerBetDlg.ParseData(lengthList);
    }
    /// <summary>
    /// Độ dài danh sách người trúng giải thưởng
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveLUCKYNUMBERBONUSINMONTH(XmlNode node)
    {
        WinnerDialog.Show();
        string lengthList = node.Attributes["P01"].Value;
        WinnerDialog.ParseData(lengthList);
    }
    /// <summary>
    /// Độ dài danh sách người đang chơi
    /// </summary>
    /// <param name="node"></param>
    public void ReceiveLUCKYNUMBEWHOATTENT(XmlNode node)
    {
        UserBetDialog.Show();
        string lengthList = node.Attributes["P01"].Value;
        UserBetDialog.ParseData(lengthList);
    }

    /// <summary>
    /// Notice
    /// </summary>
    /// <param name="msg"></param>
    public void Notice(string msg)
    {
        Toast.Instance.Show(msg, 2);
    }
}
