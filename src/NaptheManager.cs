/*
 * Runs the card top-up screen. Start fills the card-kind dropdown from the comma-separated
 * "ListCard" config value. NapTheClick reads the selected kind and face value plus the typed
 * serial and card code, checks them and sends the request. SendInfoCardSucess only sets a flag,
 * which Update turns into a one-time notice. Update also drains Global.QueueUI each frame and
 * routes "m083" nodes to ReceiveTopNap, which opens TopNapDlg.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

[System.Serializable]
public class NaptheManager : MonoBehaviour
{
    private static NaptheManager _NaptheManager;
    public static NaptheManager Instance { get { return _NaptheManager; } }

    public MessageBox msg;

    private bool isSendInfoCardSuccess = false;

    /// <summary>
    /// Found in Awake from the child "TopNapDlg", so that child must exist before any "m083" node
    /// is handled.
    /// </summary>
    private TopNapManager TopNapDlg;


    void Start()
    {
        // Example: a value of "A,B,C" gives three options in that order. Labels must match
        // GetValueNameCard's cases to get length checks and a non-zero kind.
        string[] arrListCard = Global.GenaralConfig.GetValueConfig("ListCard").Split(',');
        Dropdown mainDropdown = this.transform.Find("Kind_cbo").GetComponent<Dropdown>();
        mainDropdown.options.Clear();
        List<string> items = new List<string>();

        for (int i = 0; i< arrListCard.Length;i++)
        {
            items.Add(arrListCard[i]);
        }

        foreach (var item in items)
        {
            mainDropdown.options.Add(new Dropdown.OptionData() { text = item });
        }
        DropdownItemSelected(mainDropdown);
        // Removing listeners first ensures the delegate added next is the only one attached.
        mainDropdown.onValueChanged.RemoveAllListeners();
        mainDropdown.onValueChanged.AddListener(delegate {
            DropdownItemSelected(mainDropdown);
        });
        mainDropdown.value = -1;
    }


    private void Awake()
    {
        _NaptheManager = this;
        TopNapDlg = this.transform.Find("TopNapDlg").GetComponent<TopNapManager>();

    }

    void DropdownItemSelected(Dropdown dropdown)
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isSendInfoCardSuccess)
        {
            // The flag is cleared before the message shows, so each success produces a single
            // notice.
            isSendInfoCardSuccess = false;
            msg.Show("Yêu cầu nạp thẻ của bạn đã được gửi. Vui lòng chờ xử lý....");
        }
        // The shared UI queue is polled on every frame while this screen is active.
        OnUIReceive();
    }

    public void BackButtonClick()
    {
        Loader.Load(Loader.Scene.ListGame);
        
    }

 

    /// <summary>
    /// Maps an option label to a kind code from 1 to 3. Any other label returns 0, which skips the
    /// length checks and is sent as is.
    /// </summary>
    int GetValueNameCard(string NameCard)
    {
        int Value = 0;
        switch (NameCard)
        {
            case "Mobifone":
                Value = 1;
                break;
            case "Vinaphone":
                Value = 2;
                break;
            case "Viettel":
                Value = 3;
                break;
        }

        return Value;
    }

    /// <summary>
    /// Maps a face-value label to an amount, e.g. "50.000 VND" gives 50000. Unlisted labels give 0.
    /// </summary>
    int GetValueMenhGia(string MenhGia)
    {
        int Value = 0;
        switch (MenhGia)
        {
            case "10.000 VND":
                Value = 10000;
                break;
            case "20.000 VND":
                Value = 20000;
                break;
            case "30.000 VND":
                Value = 30000;
                break;
            case "50.000 VND":
                Value = 50000;
                break;
            case "100.000 VND":
                Value = 100000;
                break;
            case "200.000 VND":
                Value = 200000;
                break;
            case "300.000 VND":
                Value = 300000;
                break;
            case "500.000 VND":
                Value = 500000;
                break;
        }

        return Value;
    }

    public void SendInfoCardSucess()
    {
        isSendInfoCardSuccess = true;
    }

    public void NapTheClick()
    {
       
        Dropdown kindCards = this.transform.Find("Kind_cbo").GetComponent<Dropdown>();
        // Uses the text of the selected option, so the dropdown value must be a valid index into
        // options.
        string strKindCards = kindCards.options[kindCards.value].text;

        Dropdown menhgia = this.transform.Find("MenhGia_cbo").GetComponent<Dropdown>();
        string strMenhGia = menhgia.options[menhgia.value].text;


        string Seri = this.transform.Find("Seri_txt").GetComponent<InputField>().text;
        string Mathe = this.transform.Find("Mathe_txt").GetComponent<InputField>().text;

        // Checks run in order: empty serial, serial with spaces, empty code, code with spaces,
        // then kind-specific lengths. The first failure shows its message and returns without
        // sending.
        if (Seri == "")
        {
            msg.Show("Vui lòng nhập SERI.");
            return;
        }

        // Only the space character is rejected; other whitespace passes.
        if (Seri.IndexOf(" ")>-1)
        {
            msg.Show("SERI không được có khoảng trắng.");
            return;
        }

        if ( Mathe == "")
        {
            msg.Show("Vui lòng nhập MÃ THẺ.");
            return;
        }

        if (Mathe.IndexOf(" ") > -1)
        {
            msg.Show("MÃ THẺ không được có khoảng trắng.");
            return;
        }

        
        // Each kind needs exact lengths, e.g. kind 1 requires a 15-character serial and a
        // 12-character code. Kinds without a case are sent without length checks.
        switch (GetValueNameCard(strKindCards))
        {
            case 1: //Mobifone
                if (Seri.Length != 15)
                {
                    msg.Show("Độ dài chuỗi seri thẻ Mobifone phải có 15 ký tự");
                    return;
                }
                if (Mathe.Length != 12)
                {
                    msg.Show("Độ dài chuỗi mã thẻ Mobifone phải có 12 số");
                    return;
                }
                break;
            case 2: //Vinaphone
                if (Seri.Length != 14)
                {
                    msg.Show("Độ dài chuỗi seri thẻ Vinaphone phải có 14 ký tự");
                    return;
                }
                if (Mathe.Length != 14)
                {
                    msg.Show("Độ dài chuỗi mã thẻ Vinaphone phải có 14 số");
                    return;
                }
                break;
            case 3: //Viettel
                if (Seri.Length != 14)
                {
                    msg.Show("Độ dài chuỗi seri thẻ Viettel phải có 14 ký tự");
                    return;
                }
                if (Mathe.Length != 15)
                {
                    msg.Show("Độ dài chuỗi mã thẻ Viettel phải có 15 số");
                    return;
                }
                break;
            case 4: //Gate
                if (Seri.Length != 10)
                {
                    msg.Show("Độ dài chuỗi seri thẻ GATE phải có 10 ký tự");
                    return;
                }
                if (Mathe.Length != 10)
                {
                    msg.Show("Độ dài chuỗi mã thẻ GATE phải có 10 số");
                    return;
                }
                break;
        }

        // Kind and amount are worked out again from the labels. The success notice only appears
        // once SendInfoCardSucess is called.
        Global.clientGENERAL.SendRequestNapThe(GetValueNameCard(strKindCards), Seri, Mathe, GetValueMenhGia(strMenhGia));
    }

    public void HistoryClick()
    {
        Loader.Load(Loader.Scene.HistoryNaptheDT);
    }
    
    public void TopNapButtonClick()
    {
        string smg = "m083;";

        Global.clientGENERAL.ClientSend(smg, true);
    }

    /// <summary>
    /// Any node whose name is not "m083" is removed without action. On an exception only the head
    /// node is dropped, and the remaining nodes wait for the next frame's call.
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
                    case "m083":
                        ReceiveTopNap(node);
                        break;
                }

                if (Global.QueueUI.Count > 0)
                {
                    Global.QueueUI.RemoveAt(0);
                }
            }
        }
        catch (System.Exception e)
        {
            if (Global.QueueUI.Count > 0 )
            {
                Global.QueueUI.RemoveAt(0);
            }
            Debug.Log("Lobby OnUIReceive:" + e.Message + " - StackTrace: " + e.StackTrace);
        }
    }

    public void ReceiveTopNap(XmlNode node)
    {
        // All six attributes must be present. A missing one throws inside OnUIReceive's try block,
        // and that node is dropped there.
        string UserHang = node.Attributes["P02"].Value;
        string DienThoai = node.Attributes["P03"].Value;
        string NickName = node.Attributes["P04"].Value;
        string Email = node.Attributes["P05"].Value;
        string SoTienNap = node.Attributes["P06"].Value;
        string NgayNap = node.Attributes["P07"].Value;

        TopNapDlg.Show();
        // The arguments go in the order rank, phone, amount, date and then nickname, which differs
        // from the order they were read.
        TopNapDlg.ParseData(UserHang, DienThoai, SoTienNap, NgayNap, NickName);
    }


}
