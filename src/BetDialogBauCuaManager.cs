/*
 * Runs the Bau Cua bet dialog. Show reads strGroupBet, which must be set before it is called, to
 * title the dialog, and it derives the allowed range from the player's WinCoin. Chip clicks then
 * build CoinCreateBet inside that range, and BetButton_Click passes the total and the group number
 * to gameplayBauCua.SentBET. Every Show resets CoinCreateBet, MinBet, MaxBet and HaftBet.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BetDialogBauCuaManager : MonoBehaviour
{
    public GamePlayBauCuaManager gameplayBauCua;
    /// <summary>
    /// Running bet total, changed only by Show, ResetButton_Click and PhinhButton_Click.
    /// </summary>
    private double CoinCreateBet = 0;
    private double MinBet = 0;
    private double MaxBet = 0;
    private double HaftBet = 0;
    public string strGroupBet = "";

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private string GetBetGroupName(int kind)
    {
        // Maps group numbers 1 to 6 to their labels; any other number gives an empty label.
        switch(kind)
        {
            case 1: return "HƯƠU";
            case 2: return "BẦU";
            case 3: return "GÀ";
            case 4: return "CÁ";
            case 5: return "CUA";
            case 6: return "TÔM";
            default: return "";
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = "0";
        // Strips "bet" and "_btn" so only the number remains, e.g. "bet3_btn" gives "3"; int.Parse
        // throws if anything non-numeric is left.
        var strGBet = strGroupBet.Replace("bet", "").Replace("_btn", "");
        transform.Find("TitleBet_txt").GetComponent<Text>().text = "Đặt cược " + GetBetGroupName(int.Parse(strGBet));
        CoinCreateBet = 0;
        // MaxBet is the balance capped at 100000000, MinBet is 100000 or the balance if lower, and
        // HaftBet is half of MaxBet, rounded. Example: WinCoin 300000 gives 300000, 100000 and
        // 150000.
        MaxBet = Global._manager.MyWinner.WinCoin;
        MaxBet = (MaxBet > 100000000) ? 100000000 : MaxBet;
        MinBet = 100000;
        MinBet = (MinBet < Global._manager.MyWinner.WinCoin) ? MinBet : Global._manager.MyWinner.WinCoin;
        HaftBet = Mathf.Round(float.Parse(MaxBet.ToString())/2);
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
        double addCoin = 0;
        GameObject currC = EventSystem.current.currentSelectedGameObject;
        if (currC != null)
        {
            switch (currC.name)
            {
                case "Bet50K_btn": addCoin = 50000; break;
                case "Bet100K_btn": addCoin = 100000; break;
                case "Bet500K_btn": addCoin = 500000; break;
                case "Bet1Tr_btn": addCoin = 1000000; break;
                case "Bet5Tr_btn": addCoin = 5000000; break;
                case "Bet10Tr_btn": addCoin = 10000000; break;
                case "Bet50Tr_btn": addCoin = 50000000; break;
                case "Bet100Tr_btn": addCoin = 100000000; break;
                case "Min_btn": addCoin = MinBet; break;
                case "Max_btn": addCoin = MaxBet; break;
                case "Haft_btn": addCoin = HaftBet; break;
            }
            // Clamps the total so it never passes MaxBet, then lifts it to at least MinBet. With
            // the numbers above, Bet500K_btn from 0 gives 300000, and Bet50K_btn from 0 gives
            // 50000, lifted to 100000.
            if (addCoin + CoinCreateBet >= MaxBet)
            {
                addCoin = MaxBet - CoinCreateBet;
            }
            CoinCreateBet = CoinCreateBet + addCoin;
            if (CoinCreateBet < MinBet)
            {
                CoinCreateBet = MinBet;
            }

            transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = Global.FormatNum(CoinCreateBet.ToString());
        }
    }

    public void BetButton_Click()
    {
        // Nothing is sent until a chip click has set a positive total.
        if (CoinCreateBet <= 0)
            return;
        var strGBet = strGroupBet.Replace("bet", "").Replace("_btn", "");
        gameplayBauCua.SentBET(CoinCreateBet, int.Parse(strGBet));
        Hide();
    }

}
