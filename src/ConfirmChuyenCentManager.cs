/*
 * Shows one CENT transfer record and offers the single action the viewing user may take on it.
 * ParseData splits a ';' record and fills the labels. For pending records it decides whether the
 * local player is the sender by comparing nicknames, then rewires Chuyen_btn to send one of three
 * action kinds. The ID kept by ParseData is what ChuyenButtonClick sends, and the server's m139
 * reply is handled by ChuyenCENTManager, which hides this dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmChuyenCentManager : MonoBehaviour
{
    public ChuyenCENTManager GamePlayChuyenCent;
    public Text TitleButton;
    /// <summary>
    /// Record id from field 0 of the last ParseData, sent back with the chosen action.
    /// </summary>
    string ID;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void ParseData(string data)
    {
        // Fields used are 0 id, 1 date, 2 sender nick, 3 sender confirmed, 4 receiver nick, 5
        // receiver confirmed, 6 amount, 8 message and 9 status; field 7 is skipped. A record with
        // fewer than 10 fields throws IndexOutOfRangeException.
        string[] tmp = data.Split(';');
        ID = tmp[0];
        this.transform.Find("ID_txt").GetComponent<Text>().text = tmp[0];
        this.transform.Find("DateCreate_txt").GetComponent<Text>().text = tmp[1];
        this.transform.Find("SendNickName_txt").GetComponent<Text>().text = tmp[2];
        // A confirm flag counts as unconfirmed only when it is exactly "False"; any other text
        // reads as confirmed.
        if(tmp[3] == "False")
        {
            this.transform.Find("SendCoinfirm_txt").GetComponent<Text>().text = "chưa xác nhận";
        }
        else
        {
            this.transform.Find("SendCoinfirm_txt").GetComponent<Text>().text = "đã xác nhận";
        }
        this.transform.Find("ReceiveNickName_txt").GetComponent<Text>().text = tmp[4];
        if (tmp[5] == "False")
        {
            this.transform.Find("ReceiveConfirm_txt").GetComponent<Text>().text = "chưa xác nhận";
        }
        else
        {
            this.transform.Find("ReceiveConfirm_txt").GetComponent<Text>().text = "đã xác nhận";
        }
        this.transform.Find("Cent_txt").GetComponent<Text>().text = Global.FormatNum(tmp[6]);
        this.transform.Find("Message_txt").GetComponent<Text>().text = tmp[8];
        // Status 1 and 2 are final: the button is hidden and the method returns before role
        // handling. Status 0, and any other number, falls through, and its Status_txt stays unless
        // a branch below overwrites it.
        switch (int.Parse(tmp[9]))
        {
            case 0:
                this.transform.Find("Status_txt").GetComponent<Text>().text = "chờ 2 bên xác nhận";
                break;
            case 1:
                this.transform.Find("Status_txt").GetComponent<Text>().text = "Hủy. CENT đã trả về cho người chuyển.";
                TitleButton.text = "";
                this.transform.Find("Chuyen_btn").GetComponent<Button>().gameObject.SetActive(false);
                return;
            case 2:
                this.transform.Find("Status_txt").GetComponent<Text>().text = "Thành công. CENT đã chuyển cho người nhận.";
                TitleButton.text = "";
                this.transform.Find("Chuyen_btn").GetComponent<Button>().gameObject.SetActive(false);
                return;
        }

        // Nickname equality alone decides the role, so any viewer who is not the sender is handled
        // as the receiver.
        if(Global._manager.MyWinner.NickName == tmp[2])//NickName La nguoi Chuyen
        {
            if(tmp[5] == "False")//Nguoi Nhan chua xac nhan
            {
                TitleButton.text = "Hủy giao dịch";
                this.transform.Find("Chuyen_btn").GetComponent<Button>().gameObject.SetActive(true);
                this.transform.Find("Status_txt").GetComponent<Text>().text = "Chờ người Nhận xác nhận";
                // ParseData runs again for each record shown, so listeners are cleared before
                // adding one to keep a single handler on the button.
                this.transform.Find("Chuyen_btn").GetComponent<Button>().onClick.RemoveAllListeners();
                // Kind 3 is the cancel action; its m139 reply produces the cancel notices in
                // ChuyenCENTManager.
                this.transform.Find("Chuyen_btn").GetComponent<Button>().onClick.AddListener(() => ChuyenButtonClick(3));
            }else
            {
                if (tmp[3] == "False")//nguoi chuyen chua xac nhan
                {
                    TitleButton.text = "Đồng ý chuyển CENT";
                    this.transform.Find("Chuyen_btn").GetComponent<Button>().gameObject.SetActive(true);
                    this.transform.Find("Status_txt").GetComponent<Text>().text = "Chờ người chuyển xác nhận";
                    this.transform.Find("Chuyen_btn").GetComponent<Button>().onClick.RemoveAllListeners();
                    // The sender's confirmation (kind 2) is offered only after the receiver has
                    // confirmed.
                    this.transform.Find("Chuyen_btn").GetComponent<Button>().onClick.AddListener(() => ChuyenButtonClick(2));
                }
                else
                { 
                    TitleButton.text = "";
                    this.transform.Find("Chuyen_btn").GetComponent<Button>().gameObject.SetActive(false);
                    this.transform.Find("Status_txt").GetComponent<Text>().text = "Giao dịch Thành công";
                }
            }
        }else //Nick name La nguoi nhan
        {
            if (tmp[5] == "False")//Nguoi Nhan chua xac nhan
            {
                // Kind 1 is the receiver's confirmation. Status_txt keeps the text set by the
                // status switch above.
                TitleButton.text = "Đồng ý Nhận CENT";
                this.transform.Find("Chuyen_btn").GetComponent<Button>().gameObject.SetActive(true);
                this.transform.Find("Chuyen_btn").GetComponent<Button>().onClick.RemoveAllListeners();
                this.transform.Find("Chuyen_btn").GetComponent<Button>().onClick.AddListener(() => ChuyenButtonClick(1));
            }else
            {
                TitleButton.text = "";
                this.transform.Find("Chuyen_btn").GetComponent<Button>().gameObject.SetActive(false);
                this.transform.Find("Status_txt").GetComponent<Text>().text = "Chờ người chuyển xác nhận";
            }
        }
    }

    public void ChuyenButtonClick(int kind)
    {
        // For example, kind 2 with ID 57 sends m139;2;57.
        string message_send = "m139;" + kind + ";" + ID;
        Global.clientGENERAL.ClientSend(message_send);
    }
}
