/*
 * Holds one player's state for a Mậu Binh round: identity, seat, coins, hand, three rows and the
 * instant-win flag and kind. CheckCHI splits a 13-card arrangement into ChiDau, ChiGiua and
 * ChiCuoi and checks their order with BINHRule's comparisons. GetNumA counts aces by id.
 */
using System;
using System.Collections;

public class BINHUser
{
    public int UserID;
    public int PlayerNo;
    public ArrayList CardList;
    public int RealChi;
    public bool IsPlay;

    public CardRow ChiDau;
    public CardRow ChiGiua;
    public CardRow ChiCuoi;
    public bool isAvailable;
    public double Coin;
    public string NickName;
    public int NumA;

    public bool IsMauBinh;
    public int KindMauBinh;

    public ArrayList arrNoPlayCompare;
    public ArrayList arrChi1Compare;
    public ArrayList arrChi2Compare;
    public ArrayList arrChi3Compare;
    public ArrayList arrRealChi;
    public ArrayList arrChi;
    public BINHUser()
    {
        CardList = new ArrayList();
        CardList.Add(111);
        ChiDau = new CardRow();
        ChiGiua = new CardRow();
        ChiCuoi = new CardRow();

        IsPlay = false;
        RealChi = 0;
        PlayerNo = 0;
        isAvailable = true;
        Coin = 0;
        NickName = "";
        NumA = 0;

        IsMauBinh = false;
        KindMauBinh = 0;

        arrNoPlayCompare = new ArrayList();
        arrChi1Compare = new ArrayList();
        arrChi2Compare = new ArrayList();
        arrChi3Compare = new ArrayList();

        arrRealChi = new ArrayList();
        arrChi = new ArrayList();
    }

    public void CardAdd(int lintCardValue)
    {
        CardList.Add(lintCardValue);
    }

    /// <summary>
    /// Removes the single entry at that index; an index outside the list throws.
    /// </summary>
    public void CardDelete(int lintItemIndex)
    {
        CardList.RemoveRange(lintItemIndex, 1);
    }

    /// <summary>
    /// Entries 0–2 form the front row, 3–7 the middle and 8–12 the back; at least 13 entries are
    /// needed and the rest are ignored. Each row is sorted descending because BINHRule reads
    /// adjacent cards. The rows are replaced even when the layout fails. Returns 2 for a back
    /// weaker than the middle (tested first), 1 for a front above the middle, otherwise 0, so ties
    /// pass.
    /// </summary>
    public int CheckCHI(ArrayList CardTemp_arr)
    {
        ArrayList cardchi1 = new ArrayList();
        cardchi1.Add(CardTemp_arr[0]);
        cardchi1.Add(CardTemp_arr[1]);
        cardchi1.Add(CardTemp_arr[2]);

        ArrayList cardchi2 = new ArrayList();
        cardchi2.Add(CardTemp_arr[3]);
        cardchi2.Add(CardTemp_arr[4]);
        cardchi2.Add(CardTemp_arr[5]);
        cardchi2.Add(CardTemp_arr[6]);
        cardchi2.Add(CardTemp_arr[7]);

        ArrayList cardchi3 = new ArrayList();
        cardchi3.Add(CardTemp_arr[8]);
        cardchi3.Add(CardTemp_arr[9]);
        cardchi3.Add(CardTemp_arr[10]);
        cardchi3.Add(CardTemp_arr[11]);
        cardchi3.Add(CardTemp_arr[12]);

        cardchi1.Sort(BINHRule._DESC);
        cardchi2.Sort(BINHRule._DESC);
        cardchi3.Sort(BINHRule._DESC);

        ChiDau.CardList = cardchi1;
        ChiGiua.CardList = cardchi2;
        ChiCuoi.CardList = cardchi3;

        int rs1 = BINHRule.CompareEqualCHI(ChiCuoi, ChiGiua);
        if (rs1 == -1)
        {
            return 2;
        }
        int rs2 = BINHRule.CompareNotEqualCHI(ChiDau, ChiGiua);
        if (rs2 == -1)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Ids 48–51 are the aces in BINHRule's table, so this counts entries of 48 or more.
    /// </summary>
    public int GetNumA()
    {
        int kq = 0;
        for (int i = 0; i < CardList.Count; i++)
        {
            if (int.Parse(CardList[i].ToString()) >= 48)
            {
                kq++;
            }
        }
        return kq;
    }
}
