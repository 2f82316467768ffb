/*
 * Fills one row of a bet list from a comma-separated record and formats its coin amounts.
 * ParseData writes the fields into named child Text objects, mapping the kind code to a payout
 * label. For kinds 6 and 7 it also maps the choice code to a range or even/odd label, and
 * ShortMoney abbreviates both amounts. Update repaints the row's Image every frame from the parity
 * of Index, giving alternating row colours.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDayBetXS : MonoBehaviour {

    public int Index;
    public GamePlayTIENDOAN gamePlayTIENDOAN;

    void Start() {
    }

    void Update() {        
        // An even Index gives the blue tone (65, 151, 208) and an odd Index gives grey. This runs
        // every frame, so changing Index later recolours the row on the next frame.
        if (Index % 2 == 0) {
            this.GetComponent<Image>().color = new Color(65 / 255f, 151 / 255f, 208 / 255f);
        } else {
            this.GetComponent<Image>().color = Color.grey;
        }        
    }

    /// <summary>
    /// Thresholds are inclusive and checked from largest down: 1000 gives "1K", 2500000 gives
    /// "2.5M" and 999 gives "999". The quotient is printed with default double formatting and no
    /// rounding, so 1234 shows as "1.234K".
    /// </summary>
    public string ShortMoney(double Coin) {
        string mm = "";
        if (Coin >= 1000000000) {
            mm = Coin / 1000000000.0f + "B";
            return mm;
        }
        if (Coin >= 1000000) {
            mm = Coin / 1000000.0f + "M";
            return mm;
        }
        if (Coin >= 1000) {
            mm = Coin / 1000.0f + "K";
            return mm;
        }

        mm = Coin + "";
        return mm;
    }

    public void ParseData(string data) {
        // Expected fields are 0 kind code, 1 chosen number or code, 2 bet amount, 3 received
        // amount or "(1)", 4 date and 5 name. A record with fewer than six fields throws
        // IndexOutOfRangeException.
        string[] dataItem = data.Split(',');

        this.transform.Find("DatePlay_txt").GetComponent<Text>().text = dataItem[4];
        this.transform.Find("Nickname_txt").GetComponent<Text>().text = dataItem[5];
        
        string kind_ = dataItem[0];

        // Kinds 1 to 5 show field 1 as sent, kind 6 maps 0 to 9 to a ten-number range (3 gives "30
        // đến 39"), and kind 7 maps 0 and 1 to even and odd. An unknown kind or an out-of-range
        // code leaves the earlier label text in place.
        switch (kind_) {
            case "1":
                this.transform.Find("KindBet_txt").GetComponent<Text>().text = "x80";
                this.transform.Find("NumChoice_txt").GetComponent<Text>().text = dataItem[1];
                break;
            case "2":
                this.transform.Find("KindBet_txt").GetComponent<Text>().text = "x3.5";
                this.transform.Find("NumChoice_txt").GetComponent<Text>().text = dataItem[1];
                break;
            case "3":
                this.transform.Find("KindBet_txt").GetComponent<Text>().text = "x9";
                this.transform.Find("NumChoice_txt").GetComponent<Text>().text = dataItem[1];
                break;
            case "4":
                this.transform.Find("KindBet_txt").GetComponent<Text>().text = "x35";
                this.transform.Find("NumChoice_txt").GetComponent<Text>().text = dataItem[1];
                break;

            case "5":
                this.transform.Find("KindBet_txt").GetComponent<Text>().text = "x90";
                this.transform.Find("NumChoice_txt").GetComponent<Text>().text = dataItem[1];
                break;

            case "6":
                this.transform.Find("KindBet_txt").GetComponent<Text>().text = "x8";
                int num6 = int.Parse(dataItem[1]);
                switch (num6) {
                    case 0: this.transform.Find("NumChoice_txt").GetComponent<Text>().text = "00 đến 09"; break;
                    case 1: this.transform.Find("NumChoice_txt").GetComponent<Text>().text = "10 đến 19"; break;
                    case 2: this.transform.Find("NumChoice_txt").GetComponent<Text>().text = "20 đến 29"; break;
                    case 3: this.transform.Find("NumChoice_txt").GetComponent<Text>().text = "30 đến 39"; break;
                    case 4: this.transform.Find("NumChoice_txt").GetComponent<Text>().text = "40 đến 49"; break;
                    case 5: this.transform.Find("NumChoice_txt").GetComponent<Text>().text = "50 đến 59"; break;
                    case 6: this.transform.Find("NumChoice_txt").GetComponent<Text>().text = "60 đến 69"; break;
                    case 7: this.transform.Find("NumChoice_txt").GetComponent<Text>().text = "70 đến 79"; break;
                    case 8: this.transform.Find("NumChoice_txt").GetComponent<Text>().text = "80 đến 89"; break;
                    case 9: this.transform.Find("NumChoice_txt").GetComponent<Text>().text = "90 đến 99"; break;
                }

                break;
            case "7":
                this.transform.Find("KindBet_txt").GetComponent<Text>().text = "x2";
                int num7 = int.Parse(dataItem[1]);
                switch (num7) {
                    case 0: this.transform.Find("NumChoice_txt").GetComponent<Text>().text = "Chẵn (0,2,4,6,8)"; break;
                    case 1: this.transform.Find("NumChoice_txt").GetComponent<Text>().text = "Lẻ (1,3,5,7,9)"; break;
                }
                break;
        }
        this.transform.Find("CoinBet_txt").GetComponent<Text>().text = this.ShortMoney(double.Parse(dataItem[2]));
        // A received value of "(1)" shows "chưa có" instead of an amount. Any other value must
        // parse as a double, or the row update throws.
        this.transform.Find("CoinReceive_txt").GetComponent<Text>().text = (dataItem[3] == "(1)" ? "chưa có" : this.ShortMoney(double.Parse(dataItem[3])));
    }
}
