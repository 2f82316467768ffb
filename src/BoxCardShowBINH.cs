/*
 * Shows one finished 13-card hand as three BoxCardBINH rows, CHIDAU, CHIGIUA and CHICUOI, plus
 * text labels for a message, a number and a coin amount. ParseCard empties the rows and, for
 * exactly 13 IDs, splits them 3/5/5 in list order, adding each card hidden and face-down. ShowCard
 * then makes the cards visible one after another, still face-down. OpenCard makes them visible and
 * turns them face-up. Every label is reached by child path through transform.Find, so the child
 * names "MessBINH", "NUMCHI", "CoinWin" and "BOXCARD" must exist. Reset clears the rows and hides
 * the labels before the next hand.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LitJson;


public class BoxCardShowBINH : MonoBehaviour
{
    public BoxCardBINH CHIDAU;
    public BoxCardBINH CHIGIUA;
    public BoxCardBINH CHICUOI;
    // Use this for initialization
    protected void Start()
    {
    }

    // Update is called once per frame
    protected void Update()
    {
    }

    public void Reset()
    {
        CHIDAU.DeleteAllCards();
        CHIGIUA.DeleteAllCards();
        CHICUOI.DeleteAllCards();

        transform.Find("MessBINH").gameObject.SetActive(false);
        transform.Find("NUMCHI").gameObject.SetActive(false);
        transform.Find("CoinWin").gameObject.SetActive(false);

        transform.Find("MessBINH/Text").GetComponent<Text>().text = "";
    }
    public void ParseCard(ArrayList Cards)
    {
        CHIDAU.DeleteAllCards();
        CHIGIUA.DeleteAllCards();
        CHICUOI.DeleteAllCards();
        // Any other count leaves all three rows empty. Indices 0–2 go to CHIDAU, 3–7 to CHIGIUA
        // and 8–12 to CHICUOI, the same order getArrCard builds.
        if (Cards.Count == 13)
        {
            //CHIDAU
            CHIDAU.AddCard(int.Parse(Cards[0].ToString()), 1, false, false);
            CHIDAU.AddCard(int.Parse(Cards[1].ToString()), 1, false, false);
            CHIDAU.AddCard(int.Parse(Cards[2].ToString()), 1, false, false);
            //CHIGIUA
            CHIGIUA.AddCard(int.Parse(Cards[3].ToString()), 1, false, false);
            CHIGIUA.AddCard(int.Parse(Cards[4].ToString()), 1, false, false);
            CHIGIUA.AddCard(int.Parse(Cards[5].ToString()), 1, false, false);
            CHIGIUA.AddCard(int.Parse(Cards[6].ToString()), 1, false, false);
            CHIGIUA.AddCard(int.Parse(Cards[7].ToString()), 1, false, false);
            //CHICUOI
            CHICUOI.AddCard(int.Parse(Cards[8].ToString()), 1, false, false);
            CHICUOI.AddCard(int.Parse(Cards[9].ToString()), 1, false, false);
            CHICUOI.AddCard(int.Parse(Cards[10].ToString()), 1, false, false);
            CHICUOI.AddCard(int.Parse(Cards[11].ToString()), 1, false, false);
            CHICUOI.AddCard(int.Parse(Cards[12].ToString()), 1, false, false);
        }
    }

    public void ShowCard()
    {
        CHIDAU.ShowAll();
        CHIGIUA.ShowAll();
        CHICUOI.ShowAll();
    }
    public void OpenCard()
    {
        CHIDAU.OpenAll();
        CHIGIUA.OpenAll();
        CHICUOI.OpenAll();
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void Show()
    {
        gameObject.SetActive(true);
    }
    public void Hide3Cards()
    {
        transform.Find("BOXCARD").gameObject.SetActive(false);
    }
    public void Show3Cards()
    {
        transform.Find("BOXCARD").gameObject.SetActive(true);
    }
    public void SetMAUBINH()
    {
        transform.Find("MessBINH").gameObject.SetActive(true);
        transform.Find("MessBINH/Text").GetComponent<Text>().text = "MẬU BINH";
    }
    public void SetCHUABINH()
    {
        transform.Find("MessBINH").gameObject.SetActive(true);
        transform.Find("MessBINH/Text").GetComponent<Text>().text = "CHƯA BINH";
    }
    public void SetNUMCHI(int numchi)
    {
        transform.Find("NUMCHI").gameObject.SetActive(true);
        // Zero and positive values get a plus sign: 3 shows "+3", 0 shows "+0" and -2 shows "-2".
        if (numchi >= 0)
            transform.Find("NUMCHI/Text").GetComponent<Text>().text = "+" + numchi.ToString();
        else
            transform.Find("NUMCHI/Text").GetComponent<Text>().text = numchi.ToString();
    }
    public void SetCoinWin(double Coin)
    {
        transform.Find("CoinWin").gameObject.SetActive(true);
        // The Text sits on the CoinWin object itself, not on a child, and the amount goes through
        // Global.FormatNum after the same plus-sign rule as SetNUMCHI.
        if (Coin >= 0)
            transform.Find("CoinWin").GetComponent<Text>().text = "+" + Global.FormatNum(Coin.ToString());
        else
            transform.Find("CoinWin").GetComponent<Text>().text = Global.FormatNum(Coin.ToString());
    }
}
