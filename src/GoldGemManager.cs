/*
 * Shows the player's Cent, Gold and Gem balances and sends exchange requests for the option picked
 * in GroupCentGoldGem. Update refreshes the three labels every frame from MyWinner, so they follow
 * balance changes made elsewhere. ChangeButtonClick checks the input locally and only then sends
 * an I001 message; it does not change any balance itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldGemManager : MonoBehaviour
{
    public Text Cent, Gold, Gem;
    public InputField NumGemChange;
    public ToggleGroupCentGoldGem GroupCentGoldGem;
    public MessageBox msgBox;
    public Text msgTxt;

    private int _kindReturn = 0;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Cent.text = Global.FormatNum(Global._manager.MyWinner.WinCoin.ToString()) + " Cent";
        Gold.text = Global.FormatNum(Global._manager.MyWinner.NumGold.ToString()) + " Gold";
        Gem.text = Global.FormatNum(Global._manager.MyWinner.NumGem.ToString()) + " Gem";
    }

    public void Show()
    {
        gameObject.SetActive(true);
        msgTxt.text = "";
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ChangeButtonClick()
    {
        try
        {
            string toggleName = GroupCentGoldGem.GetCurrentChildName();
            string data = "";
            // Toggle names other than the two below do nothing.
            switch (toggleName)
            {
                case "ToggleGoldToCent":
                    if (Global._manager.MyWinner.NumGold <= 0)
                    {
                        msgTxt.text = "Bạn không có GOLD để đổi.";
                        return;
                    }
                    // The gold exchange sends type 2 with no amount field.
                    data = "I001;" + Global._manager.MyWinner.UserID + ";" + 2;
                    Global.clientGAMEBAI.ClientSend(data, true);
                    break;
                case "ToggleGemToCent":
                    // An empty or non-numeric amount makes int.Parse throw, and the catch below
                    // logs it, so nothing is sent. A non-positive amount is reported through
                    // msgBox, and a zero gem balance through msgTxt.
                    if (int.Parse(NumGemChange.text) <= 0)
                        msgBox.Show("Số Gem đổi phải > 0");
                    else if (Global._manager.MyWinner.NumGem <= 0)
                        msgTxt.text = "Bạn không có GEM để đổi.";
                    else
                    {
                        data = "I001;" + Global._manager.MyWinner.UserID + ";" + 3 + ";" + NumGemChange.text;
                        Global.clientGAMEBAI.ClientSend(data, true);
                    }
                    break;
            }

        }
        catch (System.Exception ex)
        {
            Debug.Log("ChangeButtonClick " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }

    }

}
