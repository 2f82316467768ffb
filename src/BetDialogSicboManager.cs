/*
 * Runs the dialog where the player builds a stake for one Sicbo bet group and submits it. Show
 * clears the running total and sets the min, max and half limits from the player's WinCoin. Each
 * chip click in PhinhButton_Click adds to the total within those limits. BetButton_Click passes
 * the total and the group number to gameplaySicbo.SentBET. Show must run before any chip is
 * clicked, because the limits are only set there.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class BetDialogSicboManager : MonoBehaviour
{
    public GamePlaySicboManager gameplaySicbo;
    /// <summary>
    /// Name of the group button, e.g. "bet3_btn"; removing "bet" and "_btn" leaves the group number
    /// "3" for the title and for SentBET.
    /// </summary>
    public string strGroupBet = "";
    /// <summary>
    /// Running stake plus the limits fixed each time the dialog opens.
    /// </summary>
    private double CoinCreateBet, MinBet, MaxBet, HaftBet;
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
        transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = "0";
        string resp = strGroupBet.Replace("bet", "").Replace("_btn", "");
        transform.Find("TitleBet_txt").GetComponent<Text>().text = "Đặt cược Nhóm " + resp;
        CoinCreateBet = 0;
        // The cap is the smaller of WinCoin and 100,000,000, and the floor is the smaller of
        // 100,000 and WinCoin, so a player holding 60,000 gets both limits at 60,000.
        MaxBet = Global._manager.MyWinner.WinCoin;
        MaxBet = MaxBet > 100000000 ? 100000000 : MaxBet;
        MinBet = 100000;
        MinBet = MinBet < Global._manager.MyWinner.WinCoin ? MinBet : Global._manager.MyWinner.WinCoin;
        // Half of the cap, rounded, used by the half button.
        HaftBet = Mathf.Round((float.Parse(MaxBet.ToString()) / 2));
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void CloseButton_Click()
    {
        Hide();
    }
    public void ResetButton_Click()
    {
        transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = "0";
        CoinCreateBet = 0;
    }
    public void PhinhButton_Click()
    {
        double num = 0;
        // All chip buttons share this handler and are told apart by the selected object's name; a
        // name not listed adds 0.
        GameObject selectedObj = EventSystem.current.currentSelectedGameObject;
        if (selectedObj != null)
        {
            switch (selectedObj.name)
            {
                case "Bet50K_btn":
                    num = 50000;
                    break;
                case "Bet100K_btn":
                    num = 100000;
                    break;
                case "Bet500K_btn":
                    num = 500000;
                    break;
                case "Bet1Tr_btn":
                    num = 1000000;
                    break;
                case "Bet5Tr_btn":
                    num = 5000000;
                    break;
                case "Bet10Tr_btn":
                    num = 10000000;
                    break;
                case "Bet50Tr_btn":
                    num = 50000000;
                    break;
                case "Bet100Tr_btn":
                    num = 100000000;
                    break;
                case "Min_btn":
                    num = MinBet;
                    break;
                case "Max_btn":
                    num = MaxBet;
                    break;
                case "Haft_btn":
                    num = HaftBet;
                    break;
            }
            // Trims the chip so the total lands exactly on MaxBet: with a cap of 300,000 and a
            // total of 200,000, a 500K chip adds only 100,000.
            if (num + CoinCreateBet >= MaxBet)
            {
                num = MaxBet - CoinCreateBet;
            }

            CoinCreateBet += num;
            // Lifts a small first chip to the floor: with MinBet at 100,000, a 50K chip from zero
            // makes the total 100,000.
            if (CoinCreateBet < MinBet)
            {
                CoinCreateBet = MinBet;
            }
            transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = Global.FormatNum(CoinCreateBet.ToString());
        }
    }
    public void BetButton_Click()
    {
        // An empty stake sends nothing and leaves the dialog open.
        if (CoinCreateBet <= 0)
        {
            return;
        }
        string resp = strGroupBet.Replace("bet", "").Replace("_btn", "");
        gameplaySicbo.SentBET(CoinCreateBet, int.Parse(resp));
        Hide();
    }
}
