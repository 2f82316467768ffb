/*
 * Builds a roulette bet amount for one bet group and sends it. Show resets the amount and derives
 * the limits from the player's WinCoin. Each chip button adds to a running total that is kept
 * between MinBet and MaxBet, and BetButton_Click passes the total and the group ID to the gameplay
 * manager.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BetDialogManager : MonoBehaviour
{
    public GamePlayRouletteManager gameplayRoulette;
    /// <summary>
    /// Group key as used by the UI; "bet" and "mc" are removed from it before every RouletteRule
    /// lookup.
    /// </summary>
    public string strGroupBet = "";
    /// <summary>
    /// Running total the player has built; it is reset by Show and ResetButton_Click.
    /// </summary>
    double CoinCreateBet = 0;
    double MinBet;
    double MaxBet;
    double HaftBet;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        this.transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = "0";
        string strKey = this.strGroupBet.Replace("bet", "").Replace("mc", "");
        int id = RouletteRule.GetIDGroup(strKey);
        this.transform.Find("TitleBet_txt").GetComponent<Text>().text = "Cửa đặt: " + RouletteRule.NameGoupBet(strKey) + " - Tỉ lệ Ăn: 1:" + RouletteRule.TILEGoupBet(strKey);
        CoinCreateBet = 0;
        MaxBet = Global._manager.MyWinner.WinCoin;
        // Capped at 100,000,000 even when the balance is larger.
        MaxBet = MaxBet > 100000000 ? 100000000 : MaxBet;
        MinBet = 100000;
        // 100,000 unless the balance is lower, in which case the minimum is the whole balance.
        MinBet = MinBet < Global._manager.MyWinner.WinCoin ? MinBet : Global._manager.MyWinner.WinCoin;
        HaftBet = Mathf.Round(float.Parse(MaxBet.ToString()) / 2);
    }


    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void CloseButton_Click()
    {
        this.Hide();
    }

    public void ResetButton_Click()
    {
        this.transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = "0";
        CoinCreateBet = 0;
    }

    /// <summary>
    /// All chip buttons share this handler and are told apart by the name of the selected UI
    /// object; an unknown name adds 0 but still goes through the clamping below.
    /// </summary>
    public void PhinhButton_Click()
    {
        double CoinBetPlus = 0;
        GameObject EventButton = EventSystem.current.currentSelectedGameObject;
        if (EventButton != null)
        {
            switch (EventButton.name)
            {
                case "Bet50K_btn":
                    CoinBetPlus = 50000;
                    break;
                case "Bet100K_btn":
                    CoinBetPlus = 100000;
                    break;
                case "Bet500K_btn":
                    CoinBetPlus = 500000;
                    break;
                case "Bet1Tr_btn":
                    CoinBetPlus = 1000000;
                    break;
                case "Bet5Tr_btn":
                    CoinBetPlus = 5000000;
                    break;
                case "Bet10Tr_btn":
                    CoinBetPlus = 10000000;
                    break;
                case "Bet50Tr_btn":
                    CoinBetPlus = 50000000;
                    break;
                case "Bet100Tr_btn":
                    CoinBetPlus = 100000000;
                    break;
                case "Min_btn":
                    CoinBetPlus = MinBet;
                    break;
                case "Max_btn":
                    CoinBetPlus = MaxBet;
                    break;
                case "Haft_btn":
                    CoinBetPlus = HaftBet;
                    break;
                default:
                    break;
            }
            if (CoinBetPlus + CoinCreateBet >= MaxBet)
            {
                // Trims the increment so the total lands exactly on MaxBet; with MaxBet 300,000
                // and a total of 250,000, pressing the 100K chip adds only 50,000.
                CoinBetPlus = MaxBet - CoinCreateBet;
            }
            CoinCreateBet += CoinBetPlus;
            if (CoinCreateBet < MinBet)
            {
                // The first press of a small chip is raised to the minimum; from 0, pressing 50K
                // with MinBet 100,000 gives 100,000.
                CoinCreateBet = MinBet;
            }
            this.transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = Global.FormatNum(CoinCreateBet.ToString());
        }
    }

    public void BetButton_Click()
    {
        // Nothing is sent until at least one chip has been added.
        if(CoinCreateBet <= 0) { return; }
        int id = RouletteRule.GetIDGroup(this.strGroupBet.Replace("bet", "").Replace("mc", ""));
        this.gameplayRoulette.SentBET(CoinCreateBet,id);
        this.Hide();
    }
}
