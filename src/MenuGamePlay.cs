/*
 * Menu panel that opens the dealer settings, settings and gold/gem panels, hiding itself after
 * each choice. It also sends the 034 and 100 requests to the server.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGamePlay : MonoBehaviour
{
    public SettingDealerManager settingDealer;
    public SettingManager setting;
    public RuongManager ruong;
    public GoldGemManager goldgem;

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
        gameObject.SetActive(true);

        // Only the dealer in group type 2 sees the dealer settings button; SettingDealerManager
        // applies the same test before sending a lock change.
        if (Global._manager.MyWinner.isDealer && Global._manager.CurrentGroupType == 2)
        {
            transform.Find("SettingDealer_btn").gameObject.SetActive(true);
        }
        else
            transform.Find("SettingDealer_btn").gameObject.SetActive(false);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SettingDealerButton_Click()
    {
        settingDealer.Show();
        Hide();
    }

    public void Setting_btn_Click()
    {
        setting.Show();
        Hide();
    }

    public void Ruong_btn_Click()
    {
        // Opens nothing locally; it only sends the request and closes the menu.
        string data = "034;";
        Global.clientGAMEBAI.ClientSend(data, false);
        Hide();
    }

    public void GoldGem_btn_Click()
    {
        goldgem.Show();
        Hide();
    }

    public void TichGemClick()
    {
        bool TG = transform.Find("chk_TichGem").GetComponent<Toggle>().isOn;
        string _TG = "";
        if (TG)
            _TG = "1";
        else
            _TG = "0";
        // Sends 100 followed by 1 when chk_TichGem is on, else 0.
        string data = "100;" + _TG;
        Global.clientGAMEBAI.ClientSend(data, false);
    }


}
