using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds a bet amount from chip buttons and keeps it between MinBet and MaxBet.
/// </summary>
public class BetDialogPOKER : MonoBehaviour
{
    public GamePlayManager_POKER gameplayPOKER;

    public int Kind;//Kind 1: là bet thường; =2 Bet giúp
    //Neu la bet giúp; bet thường thì các thông số bên bét giúp không dùng đến
    public int UserID;
    //Neu la bet giúp thì là thông số bên bet giúp
    public int NoPlayer;


    //Lưu số bét tiền đặt
    private double CoinCreateBet;
    //Xác định giá trị min/max
    private double MinBet;
    private double MaxBet;
    /// <summary>
    /// Half of MaxBet, rounded to a whole number. For example, a MaxBet of 250,000 gives 125,000.
    /// </summary>
    private double HaftBet;
    
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each opening resets the amount and recomputes the limits from the current WinCoin.
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive(true);
        //Reset lại giá trị
        this.transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = "0";
        CoinCreateBet = 0;
        //Xác định giá trị Max Bet BigBlind
        MaxBet = Global._manager.MyWinner.WinCoin;
        // The cap is the wallet or 100,000,000, whichever is smaller. For example, a wallet of
        // 250,000,000 gives 100,000,000.
        MaxBet = MaxBet > 100000000 ? 100000000 : MaxBet;//Max bet tối đa là 100 triệu.

        //Xác định giá trị Min Bet BigBlind
        MinBet = 100000;
        // The minimum is 100,000, or the wallet if it is smaller. For example, a wallet of 60,000
        // gives a minimum of 60,000.
        MinBet = MinBet < Global._manager.MyWinner.WinCoin ? MinBet : Global._manager.MyWinner.WinCoin;//Phần tử bé nhất
                //Xác định nửa tiền của ví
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
        // The amount is chosen by the pressed button's GameObject name, so renaming a button
        // changes its value. Unknown names add 0.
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

            //Nếu mà số căng hơn tiền đổ vào thì set = tiền đổ vào 
            if (BetAdd + CoinCreateBet >= MaxBet)
            {
                // This lands the total exactly on MaxBet. For example, a 90M total plus a 50M chip
                // with a 100M cap adds only 10M.
                BetAdd = MaxBet - CoinCreateBet;
            }

            CoinCreateBet = CoinCreateBet + BetAdd;

            //Nếu mà nhỏ hơn big blind thì lấy Bigblind
            if (CoinCreateBet < MinBet)
            {
                // The total is raised to MinBet if it falls short. For example, a first 50K click
                // with a 100K minimum shows 100K.
                CoinCreateBet = MinBet;
            }

            this.transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = Global.FormatNum(CoinCreateBet.ToString());
        }

    }

    public void BetButton_Click()
    {
        gameplayPOKER.BetButtonClick(CoinCreateBet);
        Hide();
    }
}
