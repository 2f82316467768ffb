/*
 * Collects a receiver and an amount for a new CENT transfer in two server round trips.
 * CheckUserButtonClick sends the typed id as m135, and ChuyenCENTManager passes the reply to
 * SetInfoReceiver, which stores the id and reveals the Info panel. ChuyenButtonClick then checks
 * the amount and sends m136 with the stored id.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateChuyenCentManager : MonoBehaviour
{
    public InputField UserID;
    /// <summary>
    /// Set only by SetInfoReceiver. It keeps the last accepted id even after Show hides the Info
    /// panel.
    /// </summary>
    private int receiverID;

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
        // Each time the dialog opens, the Info panel stays hidden until a lookup succeeds.
        ShowInfo(false);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void ShowInfo(bool isShow)
    {
        this.transform.Find("Info").gameObject.SetActive(isShow);
    }

    public void CheckUserButtonClick()
    {
        string message_send = "m135;" + UserID.text;
        Global.clientGENERAL.ClientSend(message_send);
    }

    public void SetInfoReceiver(int UserIDReceive, string NickNameReceive, string GameAvatar , string BangName)
    {
        if (UserIDReceive < 0)
            return;
        receiverID = UserIDReceive;
        ShowInfo(true);
        this.transform.Find("Info").transform.Find("NickName_txt").GetComponent<Text>().text = "Tên Nick: " + NickNameReceive;
        this.transform.Find("Info").transform.Find("Bang_txt").GetComponent<Text>().text = "Tên Bang: " + BangName;
        this.transform.Find("Info").transform.Find("CentChuyen_input").GetComponent<InputField>().text = "0";
        this.transform.Find("Info").transform.Find("Message_input").GetComponent<InputField>().text = "";
        // The cap is 30% of the player's WinCoin: 10,000,000 gives Max = 3,000,000. It is
        // recomputed from WinCoin at click time.
        double wincoinmax = Global._manager.MyWinner.WinCoin * 30 / 100;
        this.transform.Find("Info").transform.Find("Max_txt").GetComponent<Text>().text = "Max = " + Global.FormatNum(wincoinmax.ToString());
    }

    public void ChuyenButtonClick()
    {
        double cent = double.Parse(this.transform.Find("Info").transform.Find("CentChuyen_input").GetComponent<InputField>().text);
        double wincoinmax = Global._manager.MyWinner.WinCoin * 30 / 100;
        // An amount outside the range from 500,000 to the cap, inclusive, sends nothing and leaves
        // the dialog open with no message. Text that is not a number makes double.Parse throw.
        if (cent >= 500000 && cent <= wincoinmax)
        {
            // The receiver is the UserIDReceive returned by the lookup, not the id field's current
            // text.
            string MessageToSend = "m136;" + receiverID + ";" + cent + ";" + this.transform.Find("Info").transform.Find("Message_input").GetComponent<InputField>().text;
            Global.clientGENERAL.ClientSend(MessageToSend);
            Hide();
        }
    }

}
