/*
 * Suggests ways to split a hand, given as a comma-separated string of card numbers, into three
 * parts, and shows up to two suggestions in the UI. TimCacCachBINH runs six scanners (three-card
 * windows accepted by IsBA, four-card windows accepted by IsTUQUI, a triple plus a pair, TachBai
 * groups and their 5-card runs, and chains of consecutive GetCard values). It removes one found
 * group with CutCards, scans the rest for a second group, and pads the parts with leftover cards
 * into "part-part-part" strings joined by ';'. GetBESTBINH picks two of those strings, ParseGOIY
 * passes them to LenBaiGOIY for display, and ChonGOIYButtonClick hands the chosen display's cards
 * to the game. Data moves between methods only as these strings and ArrayLists; the only lasting
 * state is what the display boxes hold.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using System;
/// <summary>
/// Expects child objects named BoxCardShow1 and BoxCardShow2, each holding BoxCHI1, BoxCHI2 and
/// BoxCHI3 with a BoxCardBINH component, plus Chose1 and Chose2, all of which are found by path at
/// run time.
/// </summary>
public class GoiYBINH : MonoBehaviour {
    /// <summary>
    /// Read only in ChonGOIYButtonClick, to reach boxKeoBai; nothing in this class assigns it, so
    /// it has to be set from outside before a suggestion is chosen.
    /// </summary>
    public GamePlayManager_BINH GamePlayBINH;
    // Use this for initialization
    void Start () {

    }
	
    // Update is called once per frame
    void Update () {

    }
    //HAM GOI y CHC
    public string GetBESTBINH(string listKind)//chi1-chi2-chi3;chi1-chi2-chi3;chi1-chi2-chi3 tach nhau boi ;
    {
        // Returns two arrangements joined by ';': first the one with the lowest sum of part Type()
        // values, then the winner of a part-by-part CompareEqualCHI contest. Every arrangement in
        // listKind needs three '-'-separated parts, or the card[1] and card[2] lookups throw. With
        // a single arrangement, both halves of the result are that arrangement.
        string[] arrList = listKind.Split(';');
        CardRow best1 = new CardRow();
        CardRow best2 = new CardRow();
        CardRow best3 = new CardRow();
        string[] card;
        // The first arrangement seeds the contest without passing the
        // first-part-versus-second-part check applied to later candidates, and its parts are read
        // as best3, best2, best1 in string order.
        card = arrList[0].Split('-');
        best3.CardList = new ArrayList(card[0].Split(','));
        best2.CardList = new ArrayList(card[1].Split(','));
        best1.CardList = new ArrayList(card[2].Split(','));

        for (int j = 1; j < arrList.Length; j++)
        {
            CardRow best1_t = new CardRow();
            CardRow best2_t = new CardRow();
            CardRow best3_t = new CardRow();
            card = arrList[j].Split('-');
            best3_t.CardList = new ArrayList(card[0].Split(','));
            best2_t.CardList = new ArrayList(card[1].Split(','));
            best1_t.CardList = new ArrayList(card[2].Split(','));

            // A candidate takes part only when its first part compares at least equal to its own
            // second part under CompareEqualCHI.
            if ( BINHRule.CompareEqualCHI(best3_t , best2_t) >= 0)
            {
                // Sums the three part comparisons of the current best against the candidate, and a
                // negative sum makes the candidate the new best. A candidate can therefore lose
                // one part and still win: if the calls returned 1, -1 and -1, the sum -1 replaces
                // the best.
                int n = BINHRule.CompareEqualCHI(best3, best3_t);
                int k = +BINHRule.CompareEqualCHI(best2, best2_t);
                int i = BINHRule.CompareEqualCHI(best1, best1_t);
                if (n + k + i < 0)
                {
                    best1 = best1_t;
                    best2 = best2_t;
                    best3 = best3_t;
                }
            }
        }
        // Second, independent pass over the same arrangements that scores each one only by the sum
        // of CardRow.Type() over its three parts, with no ordering check between parts.
        CardRow CHI1_B = new CardRow();
        CardRow CHI2_B = new CardRow();
        CardRow CHI3_B = new CardRow();
        card = arrList[0].Split('-');
        CHI3_B.CardList = new ArrayList(card[0].Split(','));
        CHI2_B.CardList = new ArrayList(card[1].Split(','));
        CHI1_B.CardList = new ArrayList(card[2].Split(','));
        for (int i = 1; i < arrList.Length; i++)
        {
            CardRow CHI1_T = new CardRow();
            CardRow CHI2_T = new CardRow();
            CardRow CHI3_T = new CardRow();
            card = arrList[i].Split('-');
            CHI3_T.CardList = new ArrayList(card[0].Split(','));
            CHI2_T.CardList = new ArrayList(card[1].Split(','));
            CHI1_T.CardList = new ArrayList(card[2].Split(','));
            int Point_B = 1;
            int Point_T = 1;
            Point_B = CHI1_B.Type() + CHI2_B.Type() + CHI3_B.Type();
            Point_T = CHI1_T.Type() + CHI2_T.Type() + CHI3_T.Type();
            // Only a strictly lower sum replaces the current choice, so on a tie the earlier
            // arrangement stays. For example, sums of 9, 7 and 7 keep the second arrangement.
            if (Point_B > Point_T)
            {
                CHI1_B = CHI1_T;
                CHI2_B = CHI2_T;
                CHI3_B = CHI3_T;
            }
        }
        // Both results are written back in the part order they were read in (best3 or CHI3 first),
        // which is the order LenBaiGOIY splits on '-'.
        string Result = Global.ArrToString(CHI3_B.CardList, ",") + "-" + Global.ArrToString(CHI2_B.CardList, ",") + "-" + Global.ArrToString(CHI1_B.CardList, ",");
        Result += ";" + Global.ArrToString(best3.CardList, ",") + "-" + Global.ArrToString(best2.CardList, ",") + "-" + Global.ArrToString(best1.CardList, ",");

        return Result;
    }

    public string TimCacCachBINH(string Cards)//return 1,2,3,4,5,6-1,2,3,4,5-1,2,3,4,5
    {
        // Each found arrangement is appended as ";group1-group2-rest", and the leading ';' is
        // stripped at the end.
        string result = "";
        string listKindLe_1_Make10, listKind2, listKindLe;
        // Triples are found first because GetCardCU builds its triple-plus-pair groups from this
        // list.
        listKindLe_1_Make10 = GetCardXAM(Cards);
        // Joins the six scanner results with ';'. Each result may hold several ';'-separated
        // groups or be empty, so splitting later flattens them into one list of single groups.
        listKind2 = GetCardTHUNGPHASANH(Cards) + ";" + GetCardTUQUI(Cards) + ";" + GetCardCU(Cards, listKindLe_1_Make10) + ";" + GetCardTHUNG(Cards) + ";" + GetCardSANH(Cards) + ";" + listKindLe_1_Make10;
        // All six scanners empty leaves exactly five separators. The hand then has no group at all
        // and only the pair-based split of BINHBaiChiCoDoi is used.
        if (listKind2 == ";;;;;")
        {
            result = result + ";" + BINHBaiChiCoDoi(Cards);
        }
        else
        {
            string[] units = listKind2.Split(';');
            for (int i = 0; i < units.Length; i++)
            {
                if (units[i] != "")
                {
                    string[] c1 =units[i].Split(',');
                    ArrayList a1 = new ArrayList(c1);
                    // Removes the first group's cards and runs the same six scanners on the
                    // remainder to look for a second group.
                    string Cards2 = CutCards(Cards, units[i]);
                    listKindLe_1_Make10 = GetCardXAM(Cards2);
                    listKindLe = GetCardTHUNGPHASANH(Cards2) + ";" + GetCardTUQUI(Cards2) + ";" + GetCardCU(Cards2, listKindLe_1_Make10) + ";" + GetCardTHUNG(Cards2) + ";" + GetCardSANH(Cards2) + ";" + listKindLe_1_Make10;
                    // No second group: BINHCHIGIUACUOIChiCoDoi splits the remainder, and it is
                    // given the first group's size so it can return the filler cards that a 3- or
                    // 4-card group needs.
                    if (listKindLe == ";;;;;")
                    {
                        // A 5-card group is already complete, so it is joined with '-'. A 3- or
                        // 4-card group is joined with ',' so the fillers at the start of the
                        // returned string complete it to five, for example a triple plus two
                        // fillers.
                        if (a1.Count == 5)
                        {
                            result = result + ";" + Global.ArrToString(a1, ",") + "-" + BINHCHIGIUACUOIChiCoDoi(a1.Count, Cards2);
                        }
                        else
                        {
                            result = result + ";" + Global.ArrToString(a1, ",") + "," + BINHCHIGIUACUOIChiCoDoi(a1.Count, Cards2);
                        }

                    }
                    else
                    {
                        string[] units1 = listKindLe.Split(';');

                        for (int j = 0; j < units1.Length; j++)
                        {
                            if (units1[j] != "")
                            {
                                // a1 is rebuilt on every pass because the padding below grows it.
                                // a3 is the second group, and a4 holds the cards left after both,
                                // sorted with _DESC so the tail end comes off first.
                                a1 = new ArrayList(c1);
                                ArrayList a3 = new ArrayList(units1[j].Split(','));
                                ArrayList a4 = new ArrayList(CutCards(Cards2, units1[j]).Split(','));
                                a4.Sort(BINHRule._DESC);
                                // Each DeleteCardsTrung call drops from its second list any card
                                // also in the first, so no card ends up in two parts.
                                DeleteCardsTrung(a1, a3);
                                DeleteCardsTrung(a1, a4);
                                DeleteCardsTrung(a3, a4);
                                // Parts of 3 or 4 cards are padded to five from the tail of a4,
                                // with a1 padded before a3. For a triple plus a quad, a4 starts
                                // with 13 - 3 - 4 = 6 cards, gives 2 to a1 and 1 to a3, and keeps
                                // 3.
                                if (a1.Count == 3)
                                {
                                    a1.Add(a4[a4.Count - 1]);
                                    a1.Add(a4[a4.Count - 2]);
                                    a4.RemoveRange(a4.Count - 2, 2);
                                }
                                if (a3.Count == 3)
                                {
                                    a3.Add(a4[a4.Count - 1]);
                                    a3.Add(a4[a4.Count - 2]);
                                    a4.RemoveRange(a4.Count - 2, 2);
                                }
                                if (a1.Count == 4)
                                {
                                    a1.Add(a4[a4.Count - 1]);
                                    a4.RemoveRange(a4.Count - 1, 1);
                                }
                                if (a3.Count == 4)
                                {
                                    a3.Add(a4[a4.Count - 1]);
                                    a4.RemoveRange(a4.Count - 1, 1);
                                }

                                result = result + ";" + Global.ArrToString(a1, ",") + "-" + Global.ArrToString(a3, ",") + "-" + Global.ArrToString(a4, ",");
                            }
                        }
                    }
                }
            }

        }




        // Strips the leading ';'; an empty result stays empty.
        if (result != "")
            result = result.Substring(1);
        return result;
    }



    public string GetCardXAM(string Cards)
    {
        // Slides a 3-card window over the _DESC-sorted hand and keeps each window IsBA accepts.
        // Windows overlap, so two neighbouring windows can both pass and give triples that share
        // two cards.
        string Result = "";
        ArrayList arr = new ArrayList(Cards.Split(','));
        arr.Sort(BINHRule._DESC);
        // Runs Count - 2 times, so a hand of fewer than three cards tests nothing and returns an
        // empty string.
        for (int i = 0; i < arr.Count - 2; i++)
        {
            ArrayList arr1 = new ArrayList(3);
            arr1.Add(arr[i]);
            arr1.Add(arr[i + 1]);
            arr1.Add(arr[i + 2]);
            if (BINHRule.IsBA(arr1))
            {
                Result = Result + ";" + Global.ArrToString(arr1, ",");
            }
        }
        if (Result != "")
            Result = Result.Substring(1);
        return Result;
    }

    public string GetCardTHUNGPHASANH(string Cards)
    {
        // Splits the hand with BINHRule.TachBai for keys 4, 3, 2 and 1. Each resulting list with
        // at least five cards is searched for 5-card windows whose GetType is 0, and the hits from
        // all lists are joined by ';'.
        string Result = "";
        string item = "";
        ArrayList arr = new ArrayList(Cards.Split(','));
        ArrayList lefeTUQUI, lefeXAM, lefeDOI, lefeGACH;
        lefeTUQUI = BINHRule.TachBai(arr, 4);
        lefeXAM = BINHRule.TachBai(arr, 3);
        lefeDOI = BINHRule.TachBai(arr, 2);
        lefeGACH = BINHRule.TachBai(arr, 1);
        if (lefeTUQUI.Count >= 5)
        {
            item = GetCardTHUNGPHASANHFollowType(lefeTUQUI);
            if (item != "")
            {
                Result = Result + ";" + item;
            }
        }
        if (lefeXAM.Count >= 5)
        {
            item = GetCardTHUNGPHASANHFollowType(lefeXAM);
            if (item != "")
            {
                Result = Result + ";" + item;
            }
        }
        if (lefeDOI.Count >= 5)
        {
            item = GetCardTHUNGPHASANHFollowType(lefeDOI);
            if (item != "")
            {
                Result = Result + ";" + item;
            }
        }
        if (lefeGACH.Count >= 5)
        {
            item = GetCardTHUNGPHASANHFollowType(lefeGACH);
            if (item != "")
            {
                Result = Result + ";" + item;
            }
        }
        if (Result != "")
            Result = Result.Substring(1);
        return Result;
    }
    public string GetCardTHUNGPHASANHFollowType(ArrayList arr_card)
    {
        string Result = "";
        // Re-sorts with SortStyle, then tests every run of five consecutive entries. A list of n
        // cards gives n - 4 windows; for example, 7 cards give windows starting at 0, 1 and 2.
        arr_card = BINHRule.SortStyle(arr_card);
        for (int i = 0; i < arr_card.Count - 4; i++)
        {
            ArrayList arr1 = new ArrayList(5);
            arr1.Add(arr_card[i]);
            arr1.Add(arr_card[i + 1]);
            arr1.Add(arr_card[i + 2]);
            arr1.Add(arr_card[i + 3]);
            arr1.Add(arr_card[i + 4]);
            if (BINHRule.GetType(arr1) == 0)
            {
                Result = Result + ";" + Global.ArrToString(arr1, ",");
            }
        }
        // When the first sorted card's number is 48 or more, also tests that card together with
        // the last four, a window that wraps from the front of the list to its end.
        if (int.Parse(arr_card[0].ToString()) >= 48)
        {
            ArrayList arr1 = new ArrayList(5);
            arr1.Add(arr_card[0]);
            arr1.Add(arr_card[arr_card.Count - 4]);
            arr1.Add(arr_card[arr_card.Count - 3]);
            arr1.Add(arr_card[arr_card.Count - 2]);
            arr1.Add(arr_card[arr_card.Count - 1]);
            if (BINHRule.GetType(arr1) == 0)
            {
                Result = Result + ";" + Global.ArrToString(arr1, ",");
            }
        }
        if (Result != "")
            Result = Result.Substring(1);
        return Result;
    }
    public string GetCardTUQUI(string Cards)
    {
        // Same sliding scan as GetCardXAM, using a 4-card window tested by IsTUQUI.
        string Result = "";
        ArrayList arr = new ArrayList(Cards.Split(','));
        arr.Sort(BINHRule._DESC);
        for (int i = 0; i < arr.Count - 3; i++)
        {
            ArrayList arr1 = new ArrayList(4);
            arr1.Add(arr[i]);
            arr1.Add(arr[i + 1]);
            arr1.Add(arr[i + 2]);
            arr1.Add(arr[i + 3]);
            if (BINHRule.IsTUQUI(arr1))
            {
                Result = Result + ";" + Global.ArrToString(arr1, ",");
            }
        }
        if (Result != "")
            Result = Result.Substring(1);
        return Result;
    }

    public string GetCardTHUNG(string Cards)
    {
        // Every TachBai list with five or more cards is taken whole, and Cut5Card then turns each
        // into its 5-card runs. For example, a 7-card list yields up to three groups.
        string Result = "";
        ArrayList arr = new ArrayList(Cards.Split(','));
        ArrayList lefeTUQUI, lefeXAM, lefeDOI, lefeGACH;
        lefeTUQUI = BINHRule.TachBai(arr, 4);
        lefeXAM = BINHRule.TachBai(arr, 3);
        lefeDOI = BINHRule.TachBai(arr, 2);
        lefeGACH = BINHRule.TachBai(arr, 1);

        if (lefeTUQUI.Count >= 5)
        {
            Result = Result + ";" + Global.ArrToString(lefeTUQUI, ",");
        }
        if (lefeXAM.Count >= 5)
        {
            Result = Result + ";" + Global.ArrToString(lefeXAM, ",");
        }
        if (lefeDOI.Count >= 5)
        {
            Result = Result + ";" + Global.ArrToString(lefeDOI, ",");
        }
        if (lefeGACH.Count >= 5)
        {
            Result = Result + ";" + Global.ArrToString(lefeGACH, ",");
        }
        if (Result != "")
        {
            Result = Result.Substring(1);
            Result = Cut5Card(Result);
        }
        return Result;
    }
    public string GetCardCU(string Cards, string ListXAM)
    {
        // Builds groups only from the triples GetCardXAM found; with none there is nothing to
        // combine.
        if (ListXAM == "") return "";
        string Result = "";
        string[] units = ListXAM.Split(';');
        for (int i = 0; i < units.Length; i++)
        {
            // Removes each triple from the hand and pairs it with every pair GetCardDOI finds in
            // the rest. One triple with two available pairs therefore gives two 5-card groups.
            string CardTL = CutCards(Cards, units[i]);
            string listDOI = GetCardDOI(CardTL);
            if (listDOI != "")
            {
                string[] listUnitDOI = listDOI.Split(';');
                for (int j = 0; j < listUnitDOI.Length; j++)
                {
                    string item = units[i] + "," + listUnitDOI[j];
                    Result = Result + ";" + item;
                }
            }
        }
        if (Result != "")
        {
            Result = Result.Substring(1);
        }
        return Result;
    }
    public string GetCardSANH(string Cards)
    {
        // Builds chains of cards whose GetCard values step by one, in four passes over copies of
        // the hand: descending, descending with leading value-1 cards moved to the end, ascending,
        // and ascending with trailing value-1 cards moved to the front. A chain of five or more
        // that GetType reports as 4 is recorded, and its cards are removed from that pass's copy
        // before the scan restarts. All chains are cut into 5-card groups by Cut5Card at the end.
        string Result = "";
        ArrayList arr = new ArrayList(Cards.Split(','));
        ArrayList arr1;
        int temp;
        ArrayList arr3 = new ArrayList();
        arr.Sort(BINHRule._DESC);
        //sap theo AK-A
        arr1 = ((ArrayList)(((ICloneable)(arr)).Clone()));
        // Each round restarts the scan on what is left. The loop ends when fewer than five cards
        // remain, or when a full scan records nothing and empties arr1.
        while (arr1.Count >= 5)
        {
            arr3.Clear();
            for (int i = 0; i < arr1.Count - 1; i++)
            {
                // arr3 collects boxed ints while arr1 holds strings, which is why DeleteCards
                // compares entries through int.Parse.
                temp = int.Parse(arr1[i].ToString());
                arr3.Add(temp);
                for (int j = i + 1; j < arr1.Count; j++)
                {
                    // & binds tighter than |, so the chain grows when (the next value is 13 and
                    // the current is 1) or the next value is one lower. Equal values are skipped,
                    // and a drop of more than one ends the chain because the list is sorted. For
                    // example, values 1, 13, 12, 11, 10 in that order form one chain.
                    if ((((BINHRule.GetCard(int.Parse(arr1[j].ToString()))) == 13)) & (((BINHRule.GetCard(temp)) == 1)) | (((BINHRule.GetCard(temp)) == (BINHRule.GetCard(int.Parse(arr1[j].ToString()))) + 1)))
                    {
                        temp = int.Parse(arr1[j].ToString());
                        arr3.Add(temp);
                    }
                    else if (((BINHRule.GetCard(temp)) - (BINHRule.GetCard(int.Parse(arr1[j].ToString())))) > 1)
                    {
                        break;
                    }
                }
                if (arr3.Count >= 5)
                {
                    if (BINHRule.GetType(arr3) == 4)
                    {
                        Result = Result + ";" + Global.ArrToString(arr3, ",");
                        // Removing the recorded cards lets the next round find a second, separate
                        // chain in the same pass.
                        DeleteCards(arr1, arr3);
                        break;
                    }
                }
                else
                {
                    arr3.Clear();
                }
                // Reaching the last start index without recording a chain empties arr1, which ends
                // the while loop.
                if (i == arr1.Count - 2)
                {
                    arr1.Clear();
                }
            }
        }
        //END SAP TU AK-A

        //SAP TU 10-2
        arr1 = ((ArrayList)(((ICloneable)(arr)).Clone()));
        // Each call moves the first card to the end only if its value is 1, so the two calls move
        // at most two leading value-1 cards to the end.
        SwapTOPBOTTOM(arr1);
        //REsort
        SwapTOPBOTTOM(arr1);
        while (arr1.Count >= 5)
        {
            arr3.Clear();
            for (int i = 0; i < arr1.Count - 1; i++)
            {
                temp = int.Parse(arr1[i].ToString());
                arr3.Add(temp);
                for (int j = i + 1; j < arr1.Count; j++)
                {
                    // In this pass a value-1 card may follow value 2, so chains can end ..., 3, 2,
                    // 1.
                    if ((((BINHRule.GetCard(int.Parse(arr1[j].ToString()))) == 1)) & (((BINHRule.GetCard(temp)) == 2)) | (((BINHRule.GetCard(temp)) == (BINHRule.GetCard(int.Parse(arr1[j].ToString()))) + 1)))
                    {
                        temp = int.Parse(arr1[j].ToString());
                        arr3.Add(temp);
                    }
                    else if (((BINHRule.GetCard(temp)) - (BINHRule.GetCard(int.Parse(arr1[j].ToString())))) > 1)
                    {
                        break;
                    }
                }
                if (arr3.Count >= 5)
                {
                    if (BINHRule.GetType(arr3) == 4)
                    {
                        Result = Result + ";" + Global.ArrToString(arr3, ",");
                        DeleteCards(arr1, arr3);
                        break;
                    }
                }
                else
                {
                    arr3.Clear();
                }
                if (i == arr1.Count - 2)
                {
                    arr1.Clear();
                }
            }
        }
        //END SAP TU 10-2


        //SETP2

        //SAP TU A-K
        arr.Sort(BINHRule._ASC);
        // arr was re-sorted with _ASC just above, so the last two passes scan upward. A card
        // extends the chain when its value is one higher, or when a value-1 card follows 13.
        arr3.Clear();
        arr1 = ((ArrayList)(((ICloneable)(arr)).Clone()));

        while (arr1.Count >= 5)
        {
            arr3.Clear();
            for (int i = 0; i < arr1.Count - 1; i++)
            {
                temp = int.Parse(arr1[i].ToString());
                arr3.Add(temp);
                for (int j = i + 1; j < arr1.Count; j++)
                {
                    if ((((BINHRule.GetCard(int.Parse(arr1[j].ToString()))) == 1)) & (((BINHRule.GetCard(temp)) == 13)) | (((BINHRule.GetCard(temp)) == (BINHRule.GetCard(int.Parse(arr1[j].ToString()))) - 1)))
                    {
                        temp = int.Parse(arr1[j].ToString());
                        arr3.Add(temp);
                    }
                    else if (((BINHRule.GetCard(int.Parse(arr1[j].ToString()))) - (BINHRule.GetCard(temp))) > 1)
                    {
                        break;
                    }
                }
                if (arr3.Count >= 5)
                {
                    if (BINHRule.GetType(arr3) == 4)
                    {

                        Result = Result + ";" + Global.ArrToString(arr3, ",");
                        DeleteCards(arr1, arr3);
                        break;
                    }
                }
                else
                {
                    arr3.Clear();
                }
                if (i == arr1.Count - 2)
                {
                    arr1.Clear();
                }
            }
        }
        //SAP TU 2-10
        arr1 = ((ArrayList)(((ICloneable)(arr)).Clone()));
        // Each call moves a trailing value-1 card to the front, at most twice, so chains can start
        // 1, 2, 3, ...
        SwapBOTTOMTOP(arr1);
        //REsort
        SwapBOTTOMTOP(arr1);
        while (arr1.Count >= 5)
        {
            arr3.Clear();
            for (int i = 0; i < arr1.Count - 1; i++)
            {
                temp = int.Parse(arr1[i].ToString());
                arr3.Add(temp);
                for (int j = i + 1; j < arr1.Count; j++)
                {
                    if ((((BINHRule.GetCard(int.Parse(arr1[j].ToString()))) == 2)) & (((BINHRule.GetCard(temp)) == 1)) | (((BINHRule.GetCard(temp)) == (BINHRule.GetCard(int.Parse(arr1[j].ToString()))) - 1)))
                    {
                        temp = int.Parse(arr1[j].ToString());
                        arr3.Add(temp);
                    }
                    else if (((BINHRule.GetCard(int.Parse(arr1[j].ToString()))) - (BINHRule.GetCard(temp))) > 1)
                    {
                        break;
                    }
                }
                if (arr3.Count >= 5)
                {
                    if (BINHRule.GetType(arr3) == 4)
                    {
                        Result = Result + ";" + Global.ArrToString(arr3, ",");
                        DeleteCards(arr1, arr3);
                        break;
                    }
                }
                else
                {
                    arr3.Clear();
                }
                if (i == arr1.Count - 2)
                {
                    arr1.Clear();
                }
            }
        }

        //END SAP TU 2-10

        if (Result != "")
        {
            // The same run can come out of several passes; Cut5Card keeps only its first copy.
            Result = Result.Substring(1);
            Result = Cut5Card(Result);
        }

        return Result;
    }
    public string CutCards(string CardBegin, string CardCut)
    {
        // An empty CardCut returns the input unchanged.
        if (CardCut == "") return CardBegin;
        // Wrapping in commas makes each Replace match whole entries only, and the remaining cards
        // keep their order. For example, "3,12,25" minus "2" is unchanged, while minus "12" it
        // becomes ",3,25," and then "3,25".
        CardBegin = "," + CardBegin + ",";
        string[] units = CardCut.Split(',');
        for (int i = 0; i < units.Length; i++)
        {
            CardBegin = CardBegin.Replace("," + units[i] + ",", ",");
        }
        return CardBegin.Substring(1, CardBegin.Length - 2);
    }
    public string GetCardDOI(string Cards)
    {
        // Tests IsDOI first on neighbours in _DESC order, then on cards two apart. With three
        // matching cards in a row a, b, c, it reports a-b and b-c, then a-c. Returns ';'-separated
        // pairs, or an empty string.
        string Result = "";
        ArrayList arr = new ArrayList(Cards.Split(','));
        arr.Sort(BINHRule._DESC);
        ArrayList arr1 = new ArrayList();
        for (int i = 0; i < arr.Count - 1; i++)
        {
            arr1 = new ArrayList();
            arr1.Add(arr[i]);
            arr1.Add(arr[i + 1]);
            if (BINHRule.IsDOI(arr1))
            {
                Result = Result + ";" + Global.ArrToString(arr1, ",");
            }
        }
        for (int i = 0; i < arr.Count - 2; i++)
        {
            arr1 = new ArrayList();
            arr1.Add(arr[i]);
            arr1.Add(arr[i + 2]);
            if (BINHRule.IsDOI(arr1))
            {
                Result = Result + ";" + Global.ArrToString(arr1, ",");
            }
        }
        if (Result != "")
            Result = Result.Substring(1);
        return Result;
    }
    public string Cut5Card(string ListCard)
    {
        // Turns each ';'-separated group into 5-card groups sorted with _DESC. A group of exactly
        // five is kept, a longer one gives every run of five consecutive entries in its given
        // order, and a shorter one gives nothing. A group whose text already occurs in Result is
        // skipped, so the same run found twice is added once.
        string Result = "";
        string[] unit = ListCard.Split(';');
        foreach (string item in unit)
        {
            ArrayList bc = new ArrayList(item.Split(','));
            if (bc.Count == 5)
            {
                bc.Sort(BINHRule._DESC);
                string s = Global.ArrToString(bc, ",");
                if (Result.IndexOf(s) == -1)
                {
                    Result = Result + ";" + s;
                }
            }
            else
            {
                for (int i = 0; i <= bc.Count - 5; i++)
                {
                    ArrayList arr2 = new ArrayList(5);
                    arr2.Add(bc[i]);
                    arr2.Add(bc[i + 1]);
                    arr2.Add(bc[i + 2]);
                    arr2.Add(bc[i + 3]);
                    arr2.Add(bc[i + 4]);
                    arr2.Sort(BINHRule._DESC);
                    string s = Global.ArrToString(arr2, ",");
                    if (Result.IndexOf(s) == -1)
                    {
                        Result = Result + ";" + s;
                    }
                }
            }
        }
        if (Result != "")
            Result = Result.Substring(1);

        return Result;
    }
    public void DeleteCards(ArrayList ListCard, ArrayList ListCardDel)
    {
        // For each entry of ListCardDel, removes the first entry of ListCard equal to it as an
        // integer. The int.Parse comparison lets string entries and boxed int entries match.
        for (int i = 0; i < ListCardDel.Count; i++)
        {
            for (int j = 0; j < ListCard.Count; j++)
            {
                if (int.Parse(ListCard[j].ToString()) == int.Parse(ListCardDel[i].ToString()))
                {
                    ListCard.RemoveRange(j, 1);
                    break;
                }
            }
        }
    }
    public void DeleteCardsTrung(ArrayList ListCard, ArrayList ListCardDel)
    {
        // Works in the opposite direction to DeleteCards: for each card in ListCard, removes its
        // first integer match from ListCardDel, and ListCard itself is left unchanged.
        for (int i = 0; i < ListCard.Count; i++)
        {
            for (int j = 0; j < ListCardDel.Count; j++)
            {
                if (int.Parse(ListCard[i].ToString()) == int.Parse(ListCardDel[j].ToString()))
                {
                    ListCardDel.RemoveRange(j, 1);
                    break;
                }
            }
        }
    }
    public void SwapTOPBOTTOM(ArrayList ArrCard)
    {
        // Rotates the list one step left only when its first card has value 1. For example,
        // [1-card, x, y] becomes [x, y, 1-card].
        if (BINHRule.GetCard(int.Parse(ArrCard[0].ToString())) != 1) return;

        int temp = int.Parse(ArrCard[0].ToString());

        for (int i = 0; i < ArrCard.Count - 1; i++)
        {
            ArrCard[i] = ArrCard[i + 1];
        }
        ArrCard[ArrCard.Count - 1] = temp;
    }
    public void SwapBOTTOMTOP(ArrayList ArrCard)
    {
        // Rotates the list one step right only when its last card has value 1. For example, [x, y,
        // 1-card] becomes [1-card, x, y].
        if (BINHRule.GetCard(int.Parse(ArrCard[ArrCard.Count - 1].ToString())) != 1) return;

        int temp = int.Parse(ArrCard[ArrCard.Count - 1].ToString());

        for (int i = ArrCard.Count - 1; i > 0; i--)
        {
            ArrCard[i] = ArrCard[i - 1];
        }
        ArrCard[0] = temp;
    }
    public string BINHBaiChiCoDoi(string Cards)
    {
        // Used when the hand has no group: splits it into parts of 5, 5 and 3 according to how
        // many pairs GetCardDOI reports. Pairs are placed first, then the cards left after
        // CutCards fill the parts, taken from the end in their input order. With fewer than two
        // pairs or more than five, no case matches and the result is empty. The counts below
        // assume no two pairs share a card.
        string Result = "";
        string listDOI = GetCardDOI(Cards);
        string[] listUnitDOI = listDOI.Split(';');
        ArrayList arr1 = new ArrayList();
        ArrayList arr2 = new ArrayList();
        ArrayList arr3 = new ArrayList();
        ArrayList arrTemp = new ArrayList();
        switch (listUnitDOI.Length)
        {
            // Two pairs leave 9 loose cards: three go to each pair's part, and the last 3 form the
            // final part.
            case 2:
                arr3 = new ArrayList(listUnitDOI[0].Split(','));
                arr2 = new ArrayList(listUnitDOI[1].Split(','));
                listDOI = CutCards(Cards, listDOI.Replace(";", ","));
                arr1 = new ArrayList(listDOI.Split(','));
                arr3.Add(arr1[arr1.Count - 1]);
                arr3.Add(arr1[arr1.Count - 2]);
                arr3.Add(arr1[arr1.Count - 3]);
                arr1.RemoveRange(arr1.Count - 3, 3);
                arr2.Add(arr1[arr1.Count - 1]);
                arr2.Add(arr1[arr1.Count - 2]);
                arr2.Add(arr1[arr1.Count - 3]);
                arr1.RemoveRange(arr1.Count - 3, 3);
                Result = Global.ArrToString(arr3, ",") + "-" + Global.ArrToString(arr2, ",") + "-" + Global.ArrToString(arr1, ",");
                break;
            // Three pairs leave 7 loose cards: three go to each of the first two pairs and one to
            // the third, giving parts of 5, 5 and 3.
            case 3:
                arr3 = new ArrayList(listUnitDOI[0].Split(','));
                arr2 = new ArrayList(listUnitDOI[1].Split(','));
                arr1 = new ArrayList(listUnitDOI[2].Split(','));
                listDOI = CutCards(Cards, listDOI.Replace(";", ","));
                arrTemp = new ArrayList(listDOI.Split(','));
                arr3.Add(arrTemp[arrTemp.Count - 1]);
                arr3.Add(arrTemp[arrTemp.Count - 2]);
                arr3.Add(arrTemp[arrTemp.Count - 3]);
                arrTemp.RemoveRange(arrTemp.Count - 3, 3);
                arr2.Add(arrTemp[arrTemp.Count - 1]);
                arr2.Add(arrTemp[arrTemp.Count - 2]);
                arr2.Add(arrTemp[arrTemp.Count - 3]);
                arrTemp.RemoveRange(arrTemp.Count - 3, 3);
                arr1.Add(arrTemp[0]);
                Result = Global.ArrToString(arr3, ",") + "-" + Global.ArrToString(arr2, ",") + "-" + Global.ArrToString(arr1, ",");
                break;
            // Four pairs: pairs 0 and 3 share the first part, and the 5 loose cards are handed out
            // 1, 3 and 1.
            case 4:
                arr3 = new ArrayList((listUnitDOI[0] + "," + listUnitDOI[3]).Split(','));
                arr2 = new ArrayList(listUnitDOI[1].Split(','));
                arr1 = new ArrayList(listUnitDOI[2].Split(','));
                listDOI = CutCards(Cards, listDOI.Replace(";", ","));
                arrTemp = new ArrayList(listDOI.Split(','));
                arr3.Add(arrTemp[arrTemp.Count - 1]);
                arrTemp.RemoveRange(arrTemp.Count - 1, 1);
                arr2.Add(arrTemp[arrTemp.Count - 1]);
                arr2.Add(arrTemp[arrTemp.Count - 2]);
                arr2.Add(arrTemp[arrTemp.Count - 3]);
                arrTemp.RemoveRange(arrTemp.Count - 3, 3);
                arr1.Add(arrTemp[0]);
                Result = Global.ArrToString(arr3, ",") + "-" + Global.ArrToString(arr2, ",") + "-" + Global.ArrToString(arr1, ",");
                break;
            // Five pairs: pairs 0 and 4 share one part, pairs 1 and 3 share another, pair 2 stands
            // alone, and the 3 loose cards go one to each part.
            case 5:
                arr3 = new ArrayList((listUnitDOI[0] + "," + listUnitDOI[4]).Split(','));
                arr2 = new ArrayList((listUnitDOI[1] + "," + listUnitDOI[3]).Split(','));
                arr1 = new ArrayList(listUnitDOI[2].Split(','));
                listDOI = CutCards(Cards, listDOI.Replace(";", ","));
                arrTemp = new ArrayList(listDOI.Split(','));
                arr3.Add(arrTemp[arrTemp.Count - 1]);
                arrTemp.RemoveRange(arrTemp.Count - 1, 1);
                arr2.Add(arrTemp[arrTemp.Count - 1]);
                arrTemp.RemoveRange(arrTemp.Count - 1, 1);
                arr1.Add(arrTemp[0]);
                Result = Global.ArrToString(arr3, ",") + "-" + Global.ArrToString(arr2, ",") + "-" + Global.ArrToString(arr1, ",");
                break;

        }
        return Result;
    }
    public string BINHCHIGIUACUOIChiCoDoi(int ChiCuoiLength, string Cards)//chiGiua,Cuoi da la gia tri LE
    {
        // Splits the cards left after a first group into a 5-card part and a 3-card part. For a
        // first group of 3 or 4 cards, it first takes the 2 or 1 lowest cards as fillers and puts
        // them at the front of the result, so the caller can append them to that group with ','.
        // The output is "fillers-part5-part3", or "part5-part3" without fillers. In each case 8
        // cards remain after the fillers, for example 13 - 3 = 10 minus 2.
        string Result = "";
        string listDOI = GetCardDOI(Cards);
        string[] listUnitDOI = listDOI.Split(';');
        string Chi3Cuoi = "";
        //not doi
        ArrayList arr1 = new ArrayList();
        ArrayList arr2 = new ArrayList();
        ArrayList arr3 = new ArrayList();
        ArrayList arrTemp = new ArrayList();
        // No pairs: after the fillers are taken, the 5-card part gets the highest card plus the
        // four lowest, and the middle three cards form the last part.
        if (listDOI == "")
        {
            arr1 = new ArrayList(Cards.Split(','));//ds
            arr1.Sort(BINHRule._DESC);
            if (ChiCuoiLength == 3)
            {
                Chi3Cuoi = arr1[arr1.Count - 1] + "," + arr1[arr1.Count - 2];
                arr1.RemoveRange(arr1.Count - 2, 2);
            }
            else if (ChiCuoiLength == 4)
            {
                Chi3Cuoi = arr1[arr1.Count - 1].ToString();
                arr1.RemoveRange(arr1.Count - 1, 1);
            }
            arr2.Add(arr1[0]);
            arr1.RemoveRange(0, 1);
            arr2.Add(arr1[arr1.Count - 1]);
            arr2.Add(arr1[arr1.Count - 2]);
            arr2.Add(arr1[arr1.Count - 3]);
            arr2.Add(arr1[arr1.Count - 4]);
            arr1.RemoveRange(arr1.Count - 4, 4);
            if (Chi3Cuoi == "")
            {
                Result = Global.ArrToString(arr2, ",") + "-" + Global.ArrToString(arr1, ",");
            }
            else
            {
                Result = Chi3Cuoi + "-" + Global.ArrToString(arr2, ",") + "-" + Global.ArrToString(arr1, ",");
            }
            return Result;
        }
        switch (listUnitDOI.Length)
        {
            // One pair: the pair plus the three lowest loose cards make five, and the other three
            // loose cards form the last part.
            case 1:
                arr2 = new ArrayList(listUnitDOI[0].Split(','));
                listDOI = CutCards(Cards, listDOI.Replace(";", ","));
                arrTemp = new ArrayList(listDOI.Split(','));//ds
                arrTemp.Sort(BINHRule._DESC);
                if (ChiCuoiLength == 3)
                {
                    Chi3Cuoi = arrTemp[arrTemp.Count - 1] + "," + arrTemp[arrTemp.Count - 2];
                    arrTemp.RemoveRange(arrTemp.Count - 2, 2);
                }
                else if (ChiCuoiLength == 4)
                {
                    Chi3Cuoi = arrTemp[arrTemp.Count - 1].ToString();
                    arrTemp.RemoveRange(arrTemp.Count - 1, 1);
                }
                arr2.Add(arrTemp[arrTemp.Count - 1]);
                arr2.Add(arrTemp[arrTemp.Count - 2]);
                arr2.Add(arrTemp[arrTemp.Count - 3]);
                arrTemp.RemoveRange(arrTemp.Count - 3, 3);
                arr1 = arrTemp;
                if (Chi3Cuoi == "")
                {
                    Result = Global.ArrToString(arr2, ",") + "-" + Global.ArrToString(arr1, ",");
                }
                else
                {
                    Result = Chi3Cuoi + "-" + Global.ArrToString(arr2, ",") + "-" + Global.ArrToString(arr1, ",");
                }
                break;
            // Two pairs: the first pair takes the three lowest loose cards, and the second pair
            // takes the one loose card that is left.
            case 2:
                arr2 = new ArrayList(listUnitDOI[0].Split(','));
                arr1 = new ArrayList(listUnitDOI[1].Split(','));
                listDOI = CutCards(Cards, listDOI.Replace(";", ","));
                arrTemp = new ArrayList(listDOI.Split(','));//ds
                arrTemp.Sort(BINHRule._DESC);

                if (ChiCuoiLength == 3)
                {
                    Chi3Cuoi = arrTemp[arrTemp.Count - 1] + "," + arrTemp[arrTemp.Count - 2];
                    arrTemp.RemoveRange(arrTemp.Count - 2, 2);
                }
                else if (ChiCuoiLength == 4)
                {
                    Chi3Cuoi = arrTemp[arrTemp.Count - 1].ToString();
                    arrTemp.RemoveRange(arrTemp.Count - 1, 1);
                }
                arr2.Add(arrTemp[arrTemp.Count - 1]);
                arr2.Add(arrTemp[arrTemp.Count - 2]);
                arr2.Add(arrTemp[arrTemp.Count - 3]);
                arrTemp.RemoveRange(arrTemp.Count - 3, 3);
                arr1.Add(arrTemp[0]);
                if (Chi3Cuoi == "")
                {
                    Result = Global.ArrToString(arr2, ",") + "-" + Global.ArrToString(arr1, ",");
                }
                else
                {
                    Result = Chi3Cuoi + "-" + Global.ArrToString(arr2, ",") + "-" + Global.ArrToString(arr1, ",");
                }
                break;

            // Three or four pairs: only the first three pairs are cut out, leaving 8 - 6 = 2 loose
            // cards. Pairs 1 and 2 form a 4-card part plus the last loose card, and pair 0 takes
            // the other loose card.
            case 3:
            case 4:
                arr2 = new ArrayList((listUnitDOI[1] + "," + listUnitDOI[2]).Split(','));
                arr1 = new ArrayList(listUnitDOI[0].Split(','));
                listDOI = CutCards(Cards, listUnitDOI[0] + "," + listUnitDOI[1] + "," + listUnitDOI[2]);
                arrTemp = new ArrayList(listDOI.Split(','));//ds
                arrTemp.Sort(BINHRule._DESC);
                if (ChiCuoiLength == 3)
                {
                    Chi3Cuoi = arrTemp[arrTemp.Count - 1] + "," + arrTemp[arrTemp.Count - 2];
                    arrTemp.RemoveRange(arrTemp.Count - 2, 2);
                }
                else if (ChiCuoiLength == 4)
                {
                    Chi3Cuoi = arrTemp[arrTemp.Count - 1].ToString();
                    arrTemp.RemoveRange(arrTemp.Count - 1, 1);
                }
                arr2.Add(arrTemp[arrTemp.Count - 1]);
                arrTemp.RemoveRange(arrTemp.Count - 1, 1);
                arr1.Add(arrTemp[0]);
                if (Chi3Cuoi == "")
                {
                    Result = Global.ArrToString(arr2, ",") + "-" + Global.ArrToString(arr1, ",");
                }
                else
                {
                    Result = Chi3Cuoi + "-" + Global.ArrToString(arr2, ",") + "-" + Global.ArrToString(arr1, ",");
                }
                break;
        }
        return Result;
    }

    public void TestButton()
    {
        // Runs the whole suggestion flow on a fixed 13-card hand.
        string s = "0,2,4,5,7,29,30,32,42,43,44,45,47";



        ParseGOIY(new ArrayList(s.Split(',')));

    }
    public void ParseGOIY(ArrayList Cards)
    {
        // GetBESTBINH always appends a ';' and a second arrangement, so index 1 exists. When both
        // arrangements are identical, it is shown once, in display 1.
        string[] listCachBinh = GetBESTBINH(TimCacCachBINH(Global.ArrToString(Cards, ","))).Split(';');
        if (listCachBinh[0] == listCachBinh[1])
        {
            LenBaiGOIY(listCachBinh[0], 1);
        }
        else
        {
            LenBaiGOIY(listCachBinh[0], 1);
            LenBaiGOIY(listCachBinh[1], 2);
        }

    }
    public void LenBaiGOIY(string Cards, int Kind)
    {
        // Fills display Kind (1 or 2): the arrangement's third part goes to BoxCHI1 and its first
        // part to BoxCHI3, then that display's Chose button is shown. The string must have three
        // '-'-separated parts.
        Transform boxcardshow = transform.Find("BoxCardShow" + Kind).transform;
        string[] temp = Cards.Split('-');
        ArrayList chi3 = new ArrayList(temp[2].Split(','));
        ArrayList chi2 = new ArrayList(temp[1].Split(','));
        ArrayList chi1 = new ArrayList(temp[0].Split(','));
        boxcardshow.Find("BoxCHI1").GetComponent<BoxCardBINH>().AddCards(chi3, 1, true, true);
        boxcardshow.Find("BoxCHI2").GetComponent<BoxCardBINH>().AddCards(chi2, 1, true, true);
        boxcardshow.Find("BoxCHI3").GetComponent<BoxCardBINH>().AddCards(chi1, 1, true, true);
        transform.Find("Chose" + Kind).gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void Show()
    {
        gameObject.SetActive(true);
        // Reset runs after activation and empties both displays, so ParseGOIY has to be called
        // after Show for its suggestions to stay visible.
        Reset();
    }
    public void Reset()
    {
        // Clears all three boxes of both displays and hides both Chose buttons, so nothing from an
        // earlier hand remains shown.
        transform.Find("BoxCardShow1/BoxCHI1").GetComponent<BoxCardBINH>().DeleteAllCards();
        transform.Find("BoxCardShow1/BoxCHI2").GetComponent<BoxCardBINH>().DeleteAllCards();
        transform.Find("BoxCardShow1/BoxCHI3").GetComponent<BoxCardBINH>().DeleteAllCards();
        transform.Find("Chose1").gameObject.SetActive(false);
        transform.Find("BoxCardShow2/BoxCHI1").GetComponent<BoxCardBINH>().DeleteAllCards();
        transform.Find("BoxCardShow2/BoxCHI2").GetComponent<BoxCardBINH>().DeleteAllCards();
        transform.Find("BoxCardShow2/BoxCHI3").GetComponent<BoxCardBINH>().DeleteAllCards();
        transform.Find("Chose2").gameObject.SetActive(false);
    }
    public void ChonGOIYButtonClick()
    {
        // The clicked object's name must be "Chose" followed by its display number, for example
        // "Chose2" selects BoxCardShow2. Any other suffix makes int.Parse throw.
        GameObject btnGoiy = EventSystem.current.currentSelectedGameObject;
        if (btnGoiy != null)
        {
            int number = int.Parse(btnGoiy.name.Replace("Chose", ""));
            // Chi3 is read from BoxCHI1, which LenBaiGOIY filled with the arrangement's third
            // part, and Chi1 from BoxCHI3, which holds the first part.
            ArrayList Chi3 = transform.Find("BoxCardShow" + number + "/BoxCHI1").GetComponent<BoxCardBINH>().Cards;
            ArrayList Chi2 = transform.Find("BoxCardShow" + number + "/BoxCHI2").GetComponent<BoxCardBINH>().Cards;
            ArrayList Chi1 = transform.Find("BoxCardShow" + number + "/BoxCHI3").GetComponent<BoxCardBINH>().Cards;
            GamePlayBINH.boxKeoBai.SetBaiGOIY(Chi3, Chi2, Chi1);
            Hide();
        }
    }
}
