/*
 * Drives the CENT transfer screen. At Awake it caches three child dialogs. Button clicks become
 * ';'-separated requests sent through Global.clientGENERAL. Each frame it drains Global.QueueUI
 * and routes reply nodes m135 to m139 to handlers that update those dialogs, reading their fields
 * from XML attributes P01 to P06. Several handlers send a new request themselves: a confirm result
 * or a successful create sends a fresh m137 so the history reloads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class ChuyenCENTManager : MonoBehaviour
{
    HisSendCENT hisCentSendDlg;
    ConfirmChuyenCentManager ConfirmDlg;
    CreateChuyenCentManager CreateChuyenCentDlg;

    // Start is called before the first frame update
    void Awake()
    {
        // Transform.Find returns null for a missing child, so a renamed or removed child makes
        // this GetComponent call throw.
        hisCentSendDlg = transform.Find("HisSendDlg").GetComponent<HisSendCENT>();
        ConfirmDlg = transform.Find("ConfirmDlg").GetComponent<ConfirmChuyenCentManager>();
        CreateChuyenCentDlg = transform.Find("CreateTransferDlg").GetComponent<CreateChuyenCentManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Polling here runs the handlers on the main thread once per frame. It only happens while
        // this object is active, because Unity skips Update on inactive objects.
        OnUIReceive();
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void BackButtonClick()
    {
        Loader.Load(Loader.Scene.ListGame);
    }

    public void HelpButtonClick()
    {
        this.transform.Find("HelpDlg").gameObject.SetActive(true);
    }

    public void CreateButtonClick()
    {
        CreateChuyenCentDlg.Show();
    }

    public void HisReceiveButtonClick()
    {
        // Kind 2 is the receive history and kind 1 the transfer history, as the two notices show.
        // The kind is stored on the dialog before sending, so the m137 reply, which is read only
        // for P01, is displayed under the kind last requested.
        int KindHisCent = 2;
        hisCentSendDlg.KindHisCent = KindHisCent;
        string message_send = "m137;1;" + KindHisCent;
        Global.clientGENERAL.ClientSend(message_send);
        Notice("Đang lấy dữ liệu nhận CENT...");
    }

    public void HisTransferButtonClick()
    {
        int KindHisCent = 1;
        hisCentSendDlg.KindHisCent = KindHisCent;
        string message_send = "m137;1;" + KindHisCent;
        Global.clientGENERAL.ClientSend(message_send);
        Notice("Đang lấy dữ liệu chuyển CENT...");
    }

    public void HelpDlg_CloseButtonClick()
    {
        this.transform.Find("HelpDlg").gameObject.SetActive(false);
    }

    public void OnUIReceive()
    {
        try
        {
            // Each pass reads only the head entry and removes it after its handler returns. Every
            // node is removed, including names not handled here, and the Count check keeps
            // RemoveAt from failing on an emptied queue.
            while (Global.QueueUI.Count > 0)
            {

                XmlNode node = (XmlNode)Global.QueueUI[0];
                switch (node.Name)
                {
                    case "m135":
                        TranserCoinGetInfoReceiver(node);
                        break;
                    case "m136":
                        ReceiveTranserCoinCeateProcess(node);
                        break;
                    case "m137":
                        ReceiveHistorySendReceive(node);
                        break;
                    case "m138":
                        ReceiveSelectByID(node);
                        break;
                    case "m139":
                        ReceiveUpdateConfirm(node);
                        break;
                    default:
                        break;
                }
                if (Global.QueueUI.Count > 0)
                {
                    Global.QueueUI.RemoveAt(0);
                }
            }
        }
        catch (Exception ex)
        {
            // A handler exception, such as a missing attribute or an unparsable number, drops the
            // head node so it is not retried and ends the loop. Any remaining nodes wait for the
            // next frame.
            if (Global.QueueUI.Count > 0)
            {
                Global.QueueUI.RemoveAt(0);
            }
            Debug.Log("CHUYEN CENT OnUIReceive:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /////////////////////////////////////////////////////Khung nội dung lịch sự nhận + Confirm
    //////////////////////////////////////////////////////////////////////////////////////////
    public void ReceiveHistorySendReceive(XmlNode node)
    {
        String his_list = ((XmlNode)node.Attributes["P01"]).Value;
        hisCentSendDlg.Show();
        hisCentSendDlg.ParseData(his_list);
    }

    public void ReceiveSelectByID(XmlNode node)
    {
        ConfirmDlg.Show();
        String data = ((XmlNode)node.Attributes["P01"]).Value;
        ConfirmDlg.ParseData(data);
    }
    //////////////////////////////////////////////////////////////////////////////////////////
    public void ReceiveUpdateConfirm(XmlNode node)
    {
        // P02 is the action kind sent by ConfirmChuyenCentManager.ChuyenButtonClick. P01 is 0 for
        // failure and any other value for success. The confirm dialog closes first; a kind outside
        // 1 to 3 shows no notice and reloads nothing.
        int UpdateConfirm_Kind = int.Parse(((XmlNode)node.Attributes["P02"]).Value);
        int UpdateConfirm_Result = int.Parse(((XmlNode)node.Attributes["P01"]).Value);
        ConfirmDlg.Hide();
        switch (UpdateConfirm_Kind)
        {
            case 1:
                if (UpdateConfirm_Result == 0)
                    Notice("User nhận xác nhận thất bại");
                else
                    Notice("User nhận xác nhận thành công");
                // Kind 1 is the receiver's confirmation, so the receive history is reloaded. Kinds
                // 2 and 3 reload the transfer history instead.
                HisReceiveButtonClick();
                break;
            case 2:
                if (UpdateConfirm_Result == 0)
                    Notice("User chuyển xác nhận thất bại");
                else
                    Notice("User chuyển xác nhận thành công. Cent đã được chuyển cho người nhận.");
                HisTransferButtonClick();
                break;
            case 3:
                if (UpdateConfirm_Result == 0)
                    Notice("Hủy giao dịch chuyển CENT thất bại");
                else
                    Notice("Hủy giao dịch chuyển CENT thành công. Cent đã được trả về cho người chuyển.");
                HisTransferButtonClick();
                break;
        }
    }

    public void TranserCoinGetInfoReceiver(XmlNode node)
    {
        // Handles the reply to CreateChuyenCentManager.CheckUserButtonClick. Result 0 fills the
        // receiver panel, 1 and 2 hide it with a notice, and any other value does nothing. An
        // empty P02 leaves UserID at 0, which SetInfoReceiver accepts because it only rejects
        // negatives.
        int Result = int.Parse(((XmlNode)node.Attributes["P01"]).Value);
        int UserID = 0;
        if (((XmlNode)node.Attributes["P02"]).Value != "")
            UserID = int.Parse(((XmlNode)node.Attributes["P02"]).Value);
        String NickName = ((XmlNode)node.Attributes["P03"]).Value;
        String GameAvatar = ((XmlNode)node.Attributes["P04"]).Value;
        String BangName = ((XmlNode)node.Attributes["P05"]).Value;
        switch (Result)
        {
            case 0:
                CreateChuyenCentDlg.SetInfoReceiver(UserID, NickName, GameAvatar, BangName);
                break;
            case 1:
                Notice("User có mã tài khoản này không tồn tại");
                CreateChuyenCentDlg.ShowInfo(false);
                break;
            case 2:
                Notice("Bạn không thể chuyển được cho chính mình.");
                CreateChuyenCentDlg.ShowInfo(false);
                break;
        }
    }

    public void ReceiveTranserCoinCeateProcess(XmlNode node)
    {
        // Handles the reply to the m136 create request. Only P06 chooses the outcome; P02 and P05
        // feed the notice text, and any P06 other than 0 or 1 is ignored.
        int Result = int.Parse(((XmlNode)node.Attributes["P01"]).Value);
        String NickName = ((XmlNode)node.Attributes["P02"]).Value;
        int kind = int.Parse(((XmlNode)node.Attributes["P03"]).Value);
        String kindname = ((XmlNode)node.Attributes["P04"]).Value;
        double money = double.Parse(((XmlNode)node.Attributes["P05"]).Value);
        int CreateResult = int.Parse(((XmlNode)node.Attributes["P06"]).Value);
        switch (CreateResult)
        {
            case 0:
                string info_message = "Bạn đã tạo giao dịch chuyển <B>" + Global.FormatNum(money.ToString()) + " CENT đến " + NickName + ". Vui lòng chờ người nhận phản hồi.";
                Notice(info_message);
                CreateChuyenCentDlg.Hide();
                // This sends another m137 request, so the new pending transaction appears in the
                // transfer list.
                HisTransferButtonClick();
                break;
            case 1:
                // In this case the notice shows 120 minus P05 in its text, so a P05 of 45 displays
                // 75. The create dialog closes and no history reload follows.
                info_message = "Bạn không thể chuyển Cent khi ván chơi bạn tham gia trước chưa kết thúc. Ván chơi trước sẽ kết thúc trong <B>" + (120 - money) + " giây</B> nữa.";
                Notice(info_message);
                CreateChuyenCentDlg.Hide();
                break;
            default:
                break;
        }
    }

    public void Notice(string msg)
    {

        // Every notice on this screen goes through the Toast singleton with the same duration
        // argument of 4.
        Toast.Instance.Show(msg, 4f);

    }
}
