using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds a raise from chip buttons, kept between MinBet and MaxBet, and sends it through the Xì tố
/// table (the twin of BetDialogPOKER).
/// </summary>
public class BetDialogXITO : MonoBehaviour
{
    public GamePlayManager_XITO gameplayXITO;

    private double CoinCreateBet;
    private double MinBet;
    private double MaxBet;
    private double HaftBet;

    /// <summary>
    /// Each opening resets the amount; the limits come from the wallet: at most 100,000,000, at
    /// least 100,000 or the whole wallet if smaller, and half of the maximum.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = "0";
        CoinCreateBet = 0;
        MaxBet = Global._manager.MyWinner.WinCoin;
        MaxBet = MaxBet > 100000000 ? 100000000 : MaxBet;
        MinBet = 100000;
        MinBet = MinBet < Global._manager.MyWinner.WinCoin ? MinBet : Global._manager.MyWinner.WinCoin;
        HaftBet = Mathf.Round(float.Parse(MaxBet.ToString()) / 2);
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

    /// <summary>
    /// Adds the pressed chip (by button name), capped at MaxBet and raised to MinBet.
    /// </summary>
    public void PhinhButton_Click()
    {
        double BetAdd = 0;
        GameObject Button = EventSystem.current.currentSelectedGameObject;
        if (Button != null)
        {
            switch (Button.name)
            {
                case "Bet50K_btn": BetAdd = 50000; break;
                case "Bet100K_btn": BetAdd = 100000; break;
                case "Bet500K_btn": BetAdd = 500000; break;
                case "Bet1Tr_btn": BetAdd = 1000000; break;
                case "Bet5Tr_btn": BetAdd = 5000000; break;
                case "Bet10Tr_btn": BetAdd = 10000000; break;
                case "Bet50Tr_btn": BetAdd = 50000000; break;
                case "Bet100Tr_btn": BetAdd = 100000000; break;
                case "Min_btn": BetAdd = MinBet; break;
                case "Max_btn": BetAdd = MaxBet; break;
                case "Haft_btn": BetAdd = HaftBet; break;
            }
            if (BetAdd + CoinCreateBet >= MaxBet)
            {
                BetAdd = MaxBet - CoinCreateBet;
            }
            CoinCreateBet = CoinCreateBet + BetAdd;
            if (CoinCreateBet < MinBet)
            {
                CoinCreateBet = MinBet;
            }
            transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = Global.FormatNum(CoinCreateBet.ToString());
        }
    }

    public void BetButton_Click()
    {
        gameplayXITO.BetButtonClick(CoinCreateBet);
        Hide();
    }
}
