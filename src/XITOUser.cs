/*
 * Holds one player's state for a XITO hand: cards in play, coin amounts, result and status fields.
 * GetCard gives the cards without index 1, and CardType passes that list to XITORule to build a
 * text description of the hand. Reset clears per-hand fields, while UserID, PlayerNo, Level,
 * NickName and NumDonTay keep their values.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class XITOUser
{
    public ArrayList ListCardPlay;
    public int UserID;
    public int PlayerNo;
    public int KindResult;
    public double Coin;
    public double CoinBet;
    public double CoinWin;
    public double CoinFollow;
    public bool IsAvailable;
    public int Level;
    public bool IsChangeBet;
    public int NumWin;
    public int GroupCoin;
    public int NumDonTay;
    public string NickName;

    public XITOUser()
    {
        UserID = 0;
        PlayerNo = 0;
        ListCardPlay = new ArrayList();
        Coin = 0;
        IsAvailable = true;
        Level = 0;
        CoinFollow = 0;
        IsChangeBet = false;
        NumWin = 0;
        CoinBet = 0;
        GroupCoin = 1;
        CoinWin = 0;
        NumDonTay = 0;
        NickName = "";
    }

    /// <summary>
    /// Copies every card except index 1: [a, b, c, d, e] gives [a, c, d, e]; a one-card list is
    /// copied whole.
    /// </summary>
    public ArrayList GetCard()
    {
        ArrayList Temp = new ArrayList();

        for (int i = 0; i < ListCardPlay.Count; i++)
        {
            if (i != 1) Temp.Add(ListCardPlay[i]);
        }

        return Temp;
    }

    // reset lai gia tri
    public void Reset()
    {
        ListCardPlay.Clear();
        // Coin is cleared only when the player was marked unavailable; an available player keeps
        // the coin for the next hand.
        if (!IsAvailable)
            Coin = 0;
        IsAvailable = true;
        CoinFollow = 0;
        IsChangeBet = false;
        NumWin = 0;
        KindResult = 0;
        CoinBet = 0;
        GroupCoin = 1;
        CoinWin = 0;
    }

    /// <summary>
    /// Returns "Type,rank;details" and expects ListCardPlay to be non-empty, since the other branch
    /// reads the last GetCard entry. In the five-card branch, types with no case leave just
    /// "Type,".
    /// </summary>
    public string CardType(XITOBoard board)
    {
        string strType = "";

        ArrayList temp = GetCard();
        if (ListCardPlay.Count == 5)
        {
            // With five cards in play, the GetCard list holds four. Type and Score are the first
            // two comma fields of StyleCardMax's answer, and Score is appended to the four and
            // sorted with them, so the cases below treat it as a card.
            string[] arrMax = XITORule.StyleCardMax(temp, board).Split(',');

            int Type = int.Parse(arrMax[0]);
            int Score = int.Parse(arrMax[1]);
            temp.Add(Score);
            temp.Sort(XITORule._DESC);

            strType = Type + ",";

            ArrayList diff = new ArrayList();
            ArrayList doi = new ArrayList();

            switch (Type)
            {
                case XITORule.MauThau:
                    strType += XITORule.GetCard(int.Parse(temp[0].ToString())) + ";" + Global.ArrToString(temp, ",");
                    break;

                case XITORule.Zach:
                    doi = XITORule.GetDOI(temp);
                    diff = XITORule.GetCardDifferent(temp, doi);
                    doi.Sort(XITORule._DESC);
                    diff.Sort(XITORule._DESC);

                    strType += XITORule.GetCard(int.Parse(doi[0].ToString())) + ";" + Global.ArrToString(diff, ",");
                    break;

                case XITORule.Xam:
                    doi = XITORule.GetDOI(temp);
                    diff = XITORule.GetCardDifferent(temp, doi);
                    doi.Sort(XITORule._DESC);

                    // Unlike the other cases, two ranks go before the ';', taken from the first
                    // two entries of the sorted GetDOI result.
                    strType += XITORule.GetCard(int.Parse(doi[0].ToString())) + "," + XITORule.GetCard(int.Parse(doi[1].ToString())) + ";" + Global.ArrToString(diff, ",");
                    break;

                case XITORule.Thu:
                case XITORule.ThungPha:
                    ArrayList xam = XITORule.GetXAM(temp);
                    diff = XITORule.GetCardDifferent(temp, xam);
                    xam.Sort(XITORule._DESC);
                    diff.Sort(XITORule._DESC);

                    strType += XITORule.GetCard(int.Parse(xam[0].ToString())) + ";" + Global.ArrToString(diff, ",");
                    break;

                case XITORule.Tu:
                    int Quan = XITORule.GetCardTUQUI(temp);
                    strType += XITORule.GetCard(Quan) + ";" + Global.ArrToString(temp, ",");
                    break;

                case XITORule.CuThung:
                case XITORule.Sanh:
                case XITORule.Sanh8910JQ:
                    strType += XITORule.GetCard(int.Parse(temp[0].ToString())) + ";" + Global.ArrToString(temp, ",");
                    break;
            }
        }
        else
        {
            // For any count other than five, GetType2 classifies the list, and the rank of its
            // last entry follows the type.
            int Type = XITORule.GetType2(temp);
            strType = Type + "," + XITORule.GetCard(int.Parse(temp[temp.Count - 1].ToString())) + ";";

            switch (Type)
            {
                case XITORule.Chot:
                    ArrayList arr1 = new ArrayList();

                    for (int i = 0; i < temp.Count - 1; i++)
                        arr1.Add(temp[i]);

                    arr1.Sort(XITORule._DESC);

                    strType += temp[temp.Count - 1] + "," + Global.ArrToString(arr1, ",");
                    break;
                case XITORule.AnChot:
                    // Appends the first entry whose rank differs from the last entry's rank, or 0
                    // when every entry shares that rank.
                    int Max = 0;

                    for (int i = 0; i < temp.Count - 1; i++)
                    {
                        if (XITORule.GetCard(int.Parse(temp[temp.Count - 1].ToString())) != XITORule.GetCard(int.Parse(temp[i].ToString())))
                        {
                            Max = int.Parse(temp[i].ToString());
                            break;
                        }
                    }

                    strType += Max;
                    break;
            }
        }
        return strType;
    }
}
