/*
 * Lets the player donate a fixed CENT amount chosen by toggle. ParseData fills the labels from
 * Global._manager.MyWinner. ChuyenCentButtonClick reads the active toggle, checks the balance
 * locally and then sends m1011.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaiTroManager : MonoBehaviour
{
    public ToggleGroupCentGoldGem GroupCoin;
    public BangHoiManager banghoiManager;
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
        // Uses the same toggle-name mapping as CuuCentManager; an unmatched name leaves money at
        // 0.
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
        //Check so cent user truoc khi tai tro
        if (Global._manager.MyWinner.WinCoin < (2 * money))
        {
            // WinCoin must be at least twice the donation, so 20,000,000 requires 40,000,000.
            // Otherwise the notice appears through banghoiManager and the dialog stays open.
            banghoiManager.Notice("Để tài trợ " + Global.FormatNum(money.ToString()) + " Cent. Bạn phải có tối thiểu " + Global.FormatNum((2 * money).ToString()) + " Cent.");
        }
        else
        {
            // Only the amount is sent, for example m1011;5000000.
            string message_send = "m1011;" + money ;
            Global.clientGENERAL.ClientSend(message_send);
            Hide();
        }

    }

    public void ParseData()
    {
        // The labels reflect MyWinner at the moment ParseData is called and are not refreshed
        // afterwards.
        this.transform.Find("nickname_txt").GetComponent<Text>().text = Global._manager.MyWinner.NickName;
        this.transform.Find("wincoin_txt").GetComponent<Text>().text = "Cent hiện có: " + Global.FormatNum(Global._manager.MyWinner.WinCoin.ToString()) + " cent";
        this.transform.Find("Fee_txt").GetComponent<Text>().text = "Phí 3%";

    }
}
