using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds a bet amount from chip buttons, kept between MinBet and MaxBet, and sends it as a group bet
/// (Kind 1) or a solo bet against seat NoPlayer / UserID (Kind 2). The server's reply hides it.
/// </summary>
public class BetDialogCAO : MonoBehaviour
{
    public GamePlayManager_CAO gameplayCAO;

    public int Kind;//Kind 1: bet nhóm; =2 bet solo
    //Neu la bet solo: người được mời
    public int UserID;
    public int NoPlayer;

    //Lưu số bét tiền đặt
    private double CoinCreateBet;
    //Xác định giá trị min/max
    private double MinBet;
    private double MaxBet;
    private double HaftBet;

    /// <summary>
    /// Each opening resets the amount and recomputes the limits from the seat's current coins, from
    /// which the entry bet and earlier bets are already taken.
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive(true);
        this.transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = "0";
        CoinCreateBet = 0;
        double Coin = gameplayCAO.Main.ListUser[gameplayCAO.MPlayerNo - 1].Coin;
        MaxBet = Coin > 100000000 ? 100000000 : Coin;//Max bet tối đa là 100 triệu.
        //Min bet là mức cược của bàn, hoặc số tiền còn lại nếu ít hơn
        MinBet = Global._manager.betCoin < Coin ? Global._manager.betCoin : Coin;
        HaftBet = Mathf.Round(float.Parse(MaxBet.ToString()) / 2);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void CloseButton_Click()
    {
        Hide();
    }

    public void ResetButton_Click()
    {
        this.transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = "0";
        CoinCreateBet = 0;
    }

    public void PhinhButton_Click()
    {
        double BetAdd = 0;
        // The amount is chosen by the pressed button's name; unknown names add 0.
        GameObject Button = EventSystem.current.currentSelectedGameObject;
        if (Button != null)
        {
            switch (Button.name)
            {
                case "Bet50K_btn":
                    BetAdd = 50000;
                    break;
                case "Bet100K_btn":
                    BetAdd = 100000;
                    break;
                case "Bet500K_btn":
                    BetAdd = 500000;
                    break;
                case "Bet1Tr_btn":
                    BetAdd = 1000000;
                    break;
                case "Bet5Tr_btn":
                    BetAdd = 5000000;
                    break;
                case "Bet10Tr_btn":
                    BetAdd = 10000000;
                    break;
                case "Bet50Tr_btn":
                    BetAdd = 50000000;
                    break;
                case "Bet100Tr_btn":
                    BetAdd = 100000000;
                    break;
                case "Min_btn":
                    BetAdd = MinBet;
                    break;
                case "Max_btn":
                    BetAdd = MaxBet;
                    break;
                case "Haft_btn":
                    BetAdd = HaftBet;
                    break;
            }
            // The total lands at most on MaxBet and at least on MinBet.
            if (BetAdd + CoinCreateBet >= MaxBet)
            {
                BetAdd = MaxBet - CoinCreateBet;
            }
            CoinCreateBet = CoinCreateBet + BetAdd;
            if (CoinCreateBet < MinBet)
            {
                CoinCreateBet = MinBet;
            }
            this.transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = Global.FormatNum(CoinCreateBet.ToString());
        }
    }

    public void BetButton_Click()
    {
        if (Kind == 1)
        {
            gameplayCAO.CreateGroupBet(CoinCreateBet);
        }
        else
        {
            gameplayCAO.CreateBetSolo(CoinCreateBet, NoPlayer, UserID);
        }
    }
}
