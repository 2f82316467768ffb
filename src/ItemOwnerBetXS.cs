/*
 * Fills one row of a bet history list from a comma-separated record. Field 0 is the bet kind,
 * field 1 the chosen value, field 2 the stake, field 3 the payout or "(1)", and fields 4 and 5 are
 * the two dates. ParseData turns the kind into a multiplier label and, for kinds 6 and 7, turns
 * the choice into a readable range. Amounts are shortened by ShortMoney. Update colours the row by
 * whether Index is even or odd, so neighbouring rows alternate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemOwnerBetXS : MonoBehaviour
{
    // Start is called before the first frame update
    public int Index;
    public GamePlayTIENDOAN gamePlayTIENDOAN;
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so a change to Index recolours the row at once: even rows are blue
        // (65,151,208) and odd rows grey.
        if (Index % 2 == 0)
        {
            GetComponent<Image>().color = new Color32(65, 151, 208, 255);
        }
        else
        {
            GetComponent<Image>().color = Color.grey;
        }
    }

    /// <summary>
    /// The division keeps fractions, so 2,500,000 gives "2.5M", 1,234,567 gives "1.234567M",
    /// exactly 1000 gives "1K" and 999 stays "999".
    /// </summary>
    public string ShortMoney(double Coin)
    {
        string sMoney = "";
        if (Coin >= 1000000000)
            sMoney = Coin / 1000000000 + "B";
        else if (Coin >= 1000000)
            sMoney = Coin / 1000000 + "M";
        else if (Coin >= 1000)
            sMoney = Coin / 1000 + "K";
        else
            sMoney = Coin.ToString();
        return sMoney;
    }
    public void ParseData(string data)
    {
        // At least six fields are needed, otherwise the indexing throws.
        string[] arr = data.Split(',');        
        transform.Find("DatePlay_txt").GetComponent<Text>().text = arr[4];
        transform.Find("DateOpen_txt").GetComponent<Text>().text = arr[5];
        // An unknown kind leaves the KindBet_txt and NumChoice_txt texts as they were.
        switch (arr[0])
        {
            case "1":
                transform.Find("KindBet_txt").GetComponent<Text>().text = "x80";
                transform.Find("NumChoice_txt").GetComponent<Text>().text = arr[1];                
                break;
            case "2":
                transform.Find("KindBet_txt").GetComponent<Text>().text = "x3.5";
                transform.Find("NumChoice_txt").GetComponent<Text>().text = arr[1];
                break;
            case "3":
                transform.Find("KindBet_txt").GetComponent<Text>().text = "x9";
                transform.Find("NumChoice_txt").GetComponent<Text>().text = arr[1];
                break;
            case "4":
                transform.Find("KindBet_txt").GetComponent<Text>().text = "x35";
                transform.Find("NumChoice_txt").GetComponent<Text>().text = arr[1];
                break;
            case "5":
                transform.Find("KindBet_txt").GetComponent<Text>().text = "x90";
                transform.Find("NumChoice_txt").GetComponent<Text>().text = arr[1];
                break;
            case "6":
                transform.Find("KindBet_txt").GetComponent<Text>().text = "x8";
                // The choice is a decade index: "3" shows "30 đến 39", and values outside 0 to 9
                // leave the text unchanged.
                switch(int.Parse(arr[1]))
                {
                    case 0:
                        transform.Find("NumChoice_txt").GetComponent<Text>().text = "00 đến 09";
                        break;
                    case 1:
                        transform.Find("NumChoice_txt").GetComponent<Text>().text = "10 đến 19";
                        break;
                    case 2:
                        transform.Find("NumChoice_txt").GetComponent<Text>().text = "20 đến 29";
                        break;
                    case 3:
                        transform.Find("NumChoice_txt").GetComponent<Text>().text = "30 đến 39";
                        break;
                    case 4:
                        transform.Find("NumChoice_txt").GetComponent<Text>().text = "40 đến 49";
                        break;
                    case 5:
                        transform.Find("NumChoice_txt").GetComponent<Text>().text = "50 đến 59";
                        break;
                    case 6:
                        transform.Find("NumChoice_txt").GetComponent<Text>().text = "60 đến 69";
                        break;
                    case 7:
                        transform.Find("NumChoice_txt").GetComponent<Text>().text = "70 đến 79";
                        break;
                    case 8:
                        transform.Find("NumChoice_txt").GetComponent<Text>().text = "80 đến 89";
                        break;
                    case 9:
                        transform.Find("NumChoice_txt").GetComponent<Text>().text = "90 đến 99";
                        break;
                }
                break;
            case "7":
                transform.Find("KindBet_txt").GetComponent<Text>().text = "x2";
                // 0 shows the even digits and 1 the odd digits.
                switch (int.Parse(arr[1]))
                {
                    case 0:
                        transform.Find("NumChoice_txt").GetComponent<Text>().text = "Chẵn (0,2,4,6,8)";
                        break;
                    case 1:
                        transform.Find("NumChoice_txt").GetComponent<Text>().text = "Lẻ (1,3,5,7,9)";
                        break;
                }
                break;
        }
        transform.Find("CoinBet_txt").GetComponent<Text>().text = ShortMoney(double.Parse(arr[2]));
        // "(1)" shows placeholder text instead of an amount; any other value must parse as a
        // number.
        transform.Find("CoinReceive_txt").GetComponent<Text>().text = arr[3]=="(1)"?"chưa có":ShortMoney(double.Parse(arr[3]));
    }
}
