/*
 * Sends a rescue of a fixed CENT amount to a guild member, paid from the guild's CENT when the
 * kind is 1 and from the player's own CENT for any other kind. ParseData, called by
 * DetailBangMember, stores the kind and target user and sets the labels. ChuyenCentButtonClick
 * later reads the selected toggle, checks funds locally against banghoiManager.CentBang or
 * MyWinner.WinCoin as they are at click time, and sends m1012 or m1013.
 */
using UnityEngine;
using UnityEngine.UI;

public class CuuCentManager : MonoBehaviour
{
    public ToggleGroupCentGoldGem GroupCoin;
    public BangHoiManager banghoiManager;
    /// <summary>
    /// Kind and UserID come from the last ParseData, which must run before the send button is used.
    /// </summary>
    int Kind;
    int UserID;
    string Reason;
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

    public void ChuyenCentButtonClick()
    {
        string ToggleCentButtonActiveName = GroupCoin.GetCurrentChildName();
        double money = 0;
        // The amount comes from the active toggle's name. A name outside these six leaves money at
        // 0, so the checks compare against 0 and, if they pass, a request for 0 is sent.
        switch (ToggleCentButtonActiveName)
        {
            case "Toggle1Tr":
                money = 1000 * 1000;
                break;
            case "Toggle5Tr":
                money = 5 * 1000 * 1000;
                break;
            case "Toggle10Tr":
                money = 10 * 1000 * 1000;
                break;
            case "Toggle20Tr":
                money = 20 * 1000 * 1000;
                break;
            case "Toggle50Tr":
                money = 50 * 1000 * 1000;
                break;
            case "Toggle100Tr":
                money = 100 * 1000 * 1000;
                break;
        }
        if (Kind == 1)
        {
            //Check Cent cua bang truoc khi cuu
            if (banghoiManager.CentBang < (money + (money * 2) / 100))
            {
                // Guild funds must cover the amount plus 2%: rescuing 5,000,000 needs at least
                // 5,100,000.
                banghoiManager.Notice("Để cứu " + Global.FormatNum(money.ToString()) + " Cent. Cent Bang phải có tối thiểu " + Global.FormatNum((money + (money * 2) / 100).ToString()) + " Cent.");
            }
            else
            {
                Reason = this.transform.Find("reason_txt").GetComponent<InputField>().text;
                // Only the guild-funded request carries a reason, read from reason_txt at click
                // time.
                string message_send = "m1012;" + money + ";" + UserID + ";" + Reason;
                Global.clientGENERAL.ClientSend(message_send);
                Hide();
            }
        }else
        {
            //Check so cent user truoc khi cuu
            if (Global._manager.MyWinner.WinCoin < (2 * money))
            {
                // A personal rescue requires WinCoin of at least twice the amount: 10,000,000
                // needs 20,000,000.
                banghoiManager.Notice("Để cứu " + Global.FormatNum(money.ToString()) + " Cent. Bạn phải có tối thiểu " + Global.FormatNum((2 * money).ToString()) + " Cent.");
            }
            else
            {
                string message_send = "m1013;" + money + ";" + UserID;
                Global.clientGENERAL.ClientSend(message_send);
                // The dialog closes only after a request is sent; a failed check leaves it open
                // behind the notice.
                Hide();
            }
        }
    }

    public void ParseData(int _kind, string nickname,int _UserID)
    {
        Kind = _kind;
        UserID = _UserID;
        if(Kind == 1)
        {
            this.transform.Find("Title_txt").GetComponent<Text>().text = "CỨU BẰNG CENT BANG";
            this.transform.Find("nickname_txt").GetComponent<Text>().text = "Bang viên được cứu: " + nickname;
            // The balance is read once here and not refreshed while the dialog stays open.
            this.transform.Find("wincoin_txt").GetComponent<Text>().text = "Cent Bang: " + Global.FormatNum(banghoiManager.CentBang.ToString()) + " cent";
            this.transform.Find("Fee_txt").GetComponent<Text>().text = "Phí 2%";
        }else
        {
            this.transform.Find("Title_txt").GetComponent<Text>().text = "CỨU BẰNG CENT CÁ NHÂN";
            this.transform.Find("nickname_txt").GetComponent<Text>().text = "Bang viên được cứu: " + nickname;
            this.transform.Find("wincoin_txt").GetComponent<Text>().text = "Cent hiện có của bạn: " + Global.FormatNum(Global._manager.MyWinner.WinCoin.ToString()) + " cent";
            this.transform.Find("Fee_txt").GetComponent<Text>().text = "Phí 5%";
        }
        
    }
}
