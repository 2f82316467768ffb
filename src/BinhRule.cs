/*
 * Classifies and ranks Mậu Binh card rows, where each card is an integer id 0–51 mapped to a rank
 * and suit through the CARDS table. GetType and GetTypeText sort a clone of a row and run the hand
 * tests from strongest to weakest. The Compare2* methods break ties within a type, CompareEqualCHI
 * compares two rows of the same size, and CompareNotEqualCHI compares a three-card row against a
 * five-card one. The Calculate* methods turn special rows into bonus points. Most tests read
 * adjacent cards, so rows must be in descending id order, and GetAmountBA, GetAmountDOI, HasXAM
 * and CountXAMLong change the list they are given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Orders card ids from high to low. Equal ids return 0.
/// </summary>
public class BINHDESC : IComparer
{
    /// <summary>
    /// Both arguments go through ToString and int.Parse, so a list may hold boxed ints or numeric
    /// strings; anything else throws FormatException. Ids rise with rank and aces hold 48–51, so
    /// sorting with this puts aces first, then kings down to twos.
    /// </summary>
    public int Compare(object x, object y)
    {
        if (int.Parse(x.ToString()) < int.Parse(y.ToString()))
        {
            return 1;
        }
        if (int.Parse(x.ToString()) == int.Parse(y.ToString()))
        {
            return 0;
        }
        return -1;
    }
}
/// <summary>
/// Orders card ids from low to high, by the same parsed-integer rule as BINHDESC, and equal ids
/// return 0.
/// </summary>
public class BINHASC : IComparer
{
    /// <summary>
    /// Returns 1 when x parses larger, so sorting with this puts twos first and aces (ids 48–51)
    /// last.
    /// </summary>
    public int Compare(object x, object y)
    {
        if (int.Parse(x.ToString()) > int.Parse(y.ToString()))
        {
            return 1;
        }
        if (int.Parse(x.ToString()) == int.Parse(y.ToString()))
        {
            return 0;
        }
        return -1;
    }
}

/// <summary>
/// All members are static. CARDS and the two comparer instances are the only shared state, and none
/// of these methods assigns them.
/// </summary>
public static class BINHRule
{
    /// <summary>
    /// The index is the card id and each entry is "rank,suit". Ranks 2–13 fill ids 0–47 four at a
    /// time and rank 1 (ace) takes 48–51, so ids rise with rank and the ace sits above the king.
    /// Example: id 49 is "1,2", an ace of suit 2, and id 0 is "2,1".
    /// </summary>
    private static string[] CARDS = {"2,1", "2,2", "2,3", "2,4",
                                  "3,1", "3,2", "3,3", "3,4",
                                  "4,1", "4,2", "4,3", "4,4",
                                  "5,1", "5,2", "5,3", "5,4",
                                  "6,1", "6,2", "6,3", "6,4",
                                  "7,1", "7,2", "7,3", "7,4",
                                  "8,1", "8,2", "8,3", "8,4",
                                  "9,1", "9,2", "9,3", "9,4",
                                  "10,1", "10,2", "10,3", "10,4",
                                  "11,1", "11,2", "11,3", "11,4",
                                  "12,1", "12,2", "12,3", "12,4",
                                  "13,1", "13,2", "13,3", "13,4",
                                 "1,1", "1,2", "1,3", "1,4"};
    /// <summary>
    /// The comparer classes keep no fields, so one shared instance serves every sort.
    /// </summary>
    public static BINHDESC _DESC = new BINHDESC();
    public static BINHASC _ASC = new BINHASC();

    /// <summary>
    /// Suit codes, equal to the second field of a CARDS entry as GetStyle returns it.
    /// </summary>
    public const int _BICH = 1;
    public const int _CHUON = 2;
    public const int _RO = 3;
    public const int _CO = 4;


    /// <summary>
    /// Row-type codes returned by GetType. A smaller code is a stronger row, and CompareEqualCHI's
    /// switch depends on that order.
    /// </summary>
    public const int _THUNGPHASANH = 0;
    public const int _TUQUI = 1;
    public const int _CU = 2;
    public const int _THUNG = 3;
    public const int _SANH = 4;
    public const int _XAM = 5;
    public const int _THU = 6;
    public const int _ZACH = 7;
    public const int _RAC = 8;
    public const int _DOI = 8;

    /// <summary>
    /// Instant-win codes; KIND reuses these values.
    /// </summary>
    public const int _WIN6DOI = 1;
    public const int _WIN3CHISANH = 2;
    public const int _WIN3CHITHUNG = 3;
    public const int _WINDONGHOA12 = 4;
    public const int _WIN6PHEBON = 5;
    public const int _WINSANHRONG = 6;
    public const int _WIN4XAM = 7;
    public const int _WINDONGHOA13 = 8;

    /// <summary>
    /// Suits as BINHBoard names them: DAM is bích.
    /// </summary>
    public enum STYLE { DAM = _BICH, CHUON = _CHUON, RO = _RO, CO = _CO }

    /// <summary>
    /// Instant-win kinds, numbered as the server's KindMauBinh (a higher kind beats a lower one),
    /// and THU, the row type whose middle-row win counts MM_CHIGIUA twice.
    /// </summary>
    public enum KIND
    {
        MB_SAUDOI_KXAM = _WIN6DOI, MB_BACHISANH = _WIN3CHISANH, MB_BACHITHUNG = _WIN3CHITHUNG, MB_DONGHOA12 = _WINDONGHOA12,
        MB_SAUDOI = _WIN6PHEBON, MB_SANHRONG = _WINSANHRONG, MB_BONXAM = _WIN4XAM, MB_DONGHOA13 = _WINDONGHOA13, THU = _THU
    }

    /// <summary>
    /// Points: MM_* for a row won (one each, the base under the Calculate* bonuses: xám in front
    /// 1 + 2, four of a kind in the middle 1 + 7), MB* for an instant win, and AN3, the rows of a
    /// sweep.
    /// </summary>
    public enum CHI { MM_CHIDAU = 1, MM_CHIGIUA = 1, MM_CHICUOI = 1, AN3 = 3, MB = 6, MB_SAUDOI = 12, MB_SANHRONG = 24, MB_BONXAM = 36, MB_DONGHOA13 = 48 }

    public const string RandCardMK = "p01";
    public const string XEPXONGMK = "p02";
    public const string XEPLAIMK = "p03";
    public const string VIEWALLMK = "p04";
    public const string LISTMAUBINHMK = "p05";
    public const string USERLEAVEMK = "p06";
    public const string CHECKMAUBINHDUMMK = "p07";

    /// <summary>
    /// Rank part of the CARDS entry: 1 for an ace, otherwise 2–13. An id outside 0–51 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int GetCard(int CardID)
    {
        return int.Parse(CARDS[CardID].Split(',')[0].ToString());
    }

    /// <summary>
    /// Suit part of the CARDS entry, 1–4, matching _BICH, _CHUON, _RO and _CO.
    /// </summary>
    public static int GetStyle(int CardID)
    {
        return int.Parse(CARDS[CardID].Split(',')[1].ToString());
    }

    /// <summary>
    /// Looks only at the first three entries, so it needs sorted input for equal ranks to sit
    /// together; fewer than three entries throws.
    /// </summary>
    public static bool IsBA(ArrayList Cards)
    {
        return (GetCard(int.Parse(Cards[0].ToString())) == GetCard(int.Parse(Cards[1].ToString())) &&
            GetCard(int.Parse(Cards[1].ToString())) == GetCard(int.Parse(Cards[2].ToString())));
    }

    /// <summary>
    /// Looks only at the first two entries.
    /// </summary>
    public static bool IsDOI(ArrayList Cards)
    {
        return (GetCard(int.Parse(Cards[0].ToString())) == GetCard(int.Parse(Cards[1].ToString())));
    }

    /// <summary>
    /// xep gia arraylist cards
    /// </summary>
    public static void XepGiam(ArrayList arr)
    {
        // Sorts in place, descending. Then, only for the run A-5-4-3-2, it moves the ace to the
        // end: ids 50,12,8,4,0 become 12,8,4,0,50. IsSANH12345 can hold only for exactly five
        // cards, because a longer list starting A,5 fails IsSANH, so Clone[i + 1] stays in range.
        arr.Sort(_DESC);
        if (arr != null && arr.Count >= 5)
        {
            ArrayList Clone = (ArrayList)arr.Clone();
            int length = arr.Count;
            if (IsSANH12345(arr)) // neu 5 la sanh
            {
                int _temp = int.Parse(Clone[0].ToString());
                for (int i = 0; i < length; i++)
                {
                    if (i == 4) // neu la con 5o cuoi
                    {
                        arr[i] = _temp; // thay quan 5 vao cuoi
                    }
                    else
                    {
                        arr[i] = Clone[i + 1]; // neu khong dich chuyen quan
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sorts descending and moves the highest id to the end, for any length: 51,47,40 becomes
    /// 47,40,51. An empty list throws at arr[0].
    /// </summary>
    public static void SwapA(ArrayList arr)
    {
        arr.Sort(_DESC);
        ArrayList Clone = (ArrayList)arr.Clone();
        int length = arr.Count;
        int _temp = int.Parse(arr[0].ToString());
        for (int i = 0; i < length; i++)
        {
            if (i == (length - 1))
            {
                arr[i] = _temp;
            }
            else
            {
                arr[i] = Clone[i + 1];
            }
        }
    }

    /// <summary>
    /// Expects descending ids, so an ace comes first. Each adjacent pair must drop by exactly one
    /// rank. Two cases let an ace through: an ace before a king, at any length, and an ace before a
    /// rank equal to the list length, at four or more cards (A-4-3-2, A-5-4-3-2). A repeated rank
    /// fails the step check, and fewer than three cards is never a run.
    /// </summary>
    public static bool IsSANH(ArrayList CardList)
    {
        int cardnum = CardList.Count - 1;
        if (CardList.Count >= 3)
        {
            for (int i = 0; i < cardnum; i++)
            {
                int Card1 = GetCard(int.Parse(CardList[i].ToString()));
                int Card2 = GetCard(int.Parse(CardList[i + 1].ToString()));
                // For A-5-4-3-2 the pair (A,5) lands here with 5 equal to Count and simply moves
                // on to the next pair. With three cards the same test rejects A-3-2.
                if (Card1 == 1 && Card2 == CardList.Count)
                {
                    if (CardList.Count == 3)
                    {
                        return false;
                    }
                }
                else if (Card1 == 1 && Card2 == 3 && CardList.Count == 3)
                {
                    continue;
                }
                else if (Card1 == 1 && Card2 == 13)
                {
                    continue;
                }
                else if (Card1 - 1 != Card2)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Requires an ace first and a 5 second. Under IsSANH's rules only the five-card A-5-4-3-2
    /// passes.
    /// </summary>
    public static bool IsSANH12345(ArrayList CardList)
    {
        int cardnum = CardList.Count - 1;
        if (IsSANH(CardList)
            && GetCard(int.Parse(CardList[0].ToString())) == 1
            && GetCard(int.Parse(CardList[1].ToString())) == 5)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Requires an ace first and a king second, so it matches A-K-Q-J-10 on a five-card row. In
    /// descending order, any run holding an ace together with a king starts this way.
    /// </summary>
    public static bool IsSANH10JQKA(ArrayList CardList)
    {
        int cardnum = CardList.Count - 1;
        if (IsSANH(CardList)
            && GetCard(int.Parse(CardList[0].ToString())) == 1
            && GetCard(int.Parse(CardList[1].ToString())) == 13)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// xac dinh xem bo co phai la thung ko
    /// </summary>
    public static bool IsTHUNG(ArrayList Cards)
    {
        // Every card must share its neighbour's suit, so one mismatch anywhere fails. Three-card
        // rows can never be a flush.
        if (Cards.Count > 3) // >3 la cu 4 bai ~ thung tu 4-13 bai
        {
            for (int i = 0; i < Cards.Count - 1; i++) // xet lan luot tung bai
            {
                if (GetStyle(int.Parse(Cards[i].ToString())) != GetStyle(int.Parse(Cards[i + 1].ToString())))
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// xac dinh xem bo co phai la cu hay ko
    /// </summary>
    public static bool IsCU(ArrayList Cards)
    {
        // Needs descending order so that equal ranks group together. A full house then reads
        // triple-then-pair (9 9 9 4 4) or pair-then-triple (K K 9 9 9), and only those two splits
        // of the first five cards are tried. The placeholders are added first because ArrayList
        // index assignment needs an existing slot.
        ArrayList ba = new ArrayList(3); // luu bo 3 quan
        ArrayList doi = new ArrayList(2); // luu bo doi
        ba.Add(0);
        ba.Add(0);
        ba.Add(0);
        doi.Add(0);
        doi.Add(0);
        if (Cards.Count >= 5)
        {
            ba[0] = Cards[0];  // lay 3 quan dau tien
            ba[1] = Cards[1];
            ba[2] = Cards[2];
            doi[0] = Cards[3]; // lay 2 quan tiep theo
            doi[1] = Cards[4];
            if (IsBA(ba) && IsDOI(doi))
            {
                return true;
            }
            doi[0] = Cards[0];
            doi[1] = Cards[1];
            ba[0] = Cards[2];
            ba[1] = Cards[3];
            ba[2] = Cards[4];
            if (IsBA(ba) && IsDOI(doi))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// xac dinh xem bo co phai la xam hay ko
    /// </summary>
    public static bool IsXAM(ArrayList Cards)
    {
        // GetAmountBA removes every triple it finds from Clone, so the third test reads the
        // leftover cards, and the count test runs before that removal. K 8 8 8 3 leaves K 3, which
        // differ, so it is xám. 8 8 8 3 3 leaves 3 3, a full house, so it is not.
        ArrayList Clone = (ArrayList)Cards.Clone();
        if (Clone.Count >= 5 // tu 5 quan tro len
            && GetAmountBA(Clone) > 0 // co it nhat 1 bo 3 quan
            && GetCard(int.Parse(Clone[0].ToString())) != GetCard(int.Parse(Clone[1].ToString()))) // 2 quan dau ko bang nhau --> 5576
        {
            return true;
        }
        // A three-card row is xám only when all three ranks match.
        if (Clone.Count == 3 && IsBA(Cards)) // 3 quan
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// xac dinh xem bo co phai la thu hay ko
    /// </summary>
    public static bool IsTHU(ArrayList Cards)
    {
        // GetAmountDOI removes the pairs it counts from Clone. A full house also counts as two
        // pairs (9 9 9 4 4 leaves a lone 9), so the !IsCU test must run first, on the untouched
        // clone.
        ArrayList Clone = (ArrayList)Cards.Clone();
        if (Clone.Count >= 5 // tu 5 quan tro len
            && !IsCU(Clone) // khong phai cu
            && GetAmountDOI(Clone) == 2) // 2 doi
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// xac dinh xem bo co phai la zach hay ko
    /// </summary>
    public static bool IsZACH(ArrayList Cards)
    {
        // After GetAmountDOI strips the single pair, the three tests compare the first three cards
        // left. Sorted K 9 9 5 2 leaves K 5 2, all different ranks, so it is zách.
        ArrayList Clone = (ArrayList)Cards.Clone();
        if (Clone.Count >= 5
            && !IsXAM(Clone)
            && GetAmountDOI(Clone) == 1
            && GetCard(int.Parse(Clone[0].ToString())) != GetCard(int.Parse(Clone[1].ToString())) //khac nhau ⇒ ko la xam
            && GetCard(int.Parse(Clone[0].ToString())) != GetCard(int.Parse(Clone[2].ToString()))
            && GetCard(int.Parse(Clone[1].ToString())) != GetCard(int.Parse(Clone[2].ToString())))
        {
            return true;
        }
        // GetAmountDOI removes the pair it counts, so a three-card row with one pair leaves one card.
        if (Clone.Count == 3 && !IsXAM(Clone) && GetAmountDOI(Clone) == 1 && Clone.Count == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// tra ve so bo 3 quan
    /// </summary>
    public static int GetAmountBA(ArrayList Cards)
    {
        // Counts disjoint triples of adjacent equal ranks and removes each one from Cards,
        // changing the caller's list, so callers pass a clone. Each hit restarts the scan. A pass
        // with no hit lowers curentcardnum to 2, which ends the loop. Example: 7 7 7 5 5 5 returns
        // 2 and leaves Cards empty.
        int kq = 0;
        if (Cards.Count >= 3)
        {
            int curentcardnum = 3;
            while (curentcardnum >= 3)
            {
                int pos = 0;// vi tri bat dau cat ra
                int CardNumRemove = 0;// so card can cat ra
                for (int i = 0; i <= Cards.Count - curentcardnum; i++)
                {
                    pos = i;
                    ArrayList a = new ArrayList(curentcardnum);// lay ra 3 la
                    int j = 0;
                    for (; j < curentcardnum; j++)
                    {
                        a.Add(Cards[i + j]);
                    }
                    if (IsBA(a))
                    {
                        kq++;
                        CardNumRemove = j;
                        break;
                    }

                }
                if (CardNumRemove > 0)
                {
                    // pos still holds the window where the triple was found, because the break
                    // leaves the loop straight after setting it.
                    Cards.RemoveRange(pos, CardNumRemove);
                }
                else
                {
                    curentcardnum--;
                }
            }
        }
        return kq;
    }





    /// <summary>
    /// tra ve so doi
    /// </summary>
    public static int GetAmountDOI(ArrayList Cards)
    {
        // Works like GetAmountBA but for pairs, and removes them from Cards. 7 7 7 3 3 removes 7
        // 7, then 3 3, returns 2 and leaves one 7. Four of a kind also returns 2.
        int kq = 0;
        if (Cards.Count >= 2)
        {
            int curentcardnum = 2;
            while (curentcardnum >= 2)
            {
                int pos = 0;
                int CardNumRemove = 0;
                for (int i = 0; i <= Cards.Count - curentcardnum; i++)
                {
                    pos = i;
                    ArrayList a = new ArrayList(curentcardnum);
                    int j = 0;
                    for (; j < curentcardnum; j++)
                    {
                        a.Add(Cards[i + j]);
                    }
                    if (IsDOI(a))
                    {
                        kq++;
                        CardNumRemove = j;
                        break;
                    }

                }
                if (CardNumRemove > 0)
                {
                    Cards.RemoveRange(pos, CardNumRemove);
                }
                else
                {
                    curentcardnum--;
                }
            }
        }
        return kq;
    }

    /// <summary>
    /// xac dinh loai chi
    /// </summary>
    public static int GetType(ArrayList Card_arr)
    {

        try
        {
            // Sorting a clone leaves the caller's order alone, while the tests below get the
            // descending order they rely on.
            ArrayList clone = new ArrayList();
            clone = (ArrayList)Card_arr.Clone();
            clone.Sort(_DESC);
            // The tests run strongest first and the first match wins. Weaker tests do not exclude
            // stronger hands: IsTHUNG holds for a straight flush, and IsTHU's pair count holds for
            // four of a kind.
            if (IsSANH(clone) && IsTHUNG(clone))
            {
                return _THUNGPHASANH;

            }
            if (HasTUQUI(clone))
            {
                return _TUQUI;


            }
            if (IsCU(clone) == true)
            {
                return _CU;

            }
            if (IsTHUNG(clone) == true)
            {
                return _THUNG;

            }
            // The count check keeps a three-card run such as Q-J-10 from being a straight, so it
            // falls through to the later tests.
            if (IsSANH(clone) && Card_arr.Count > 3)
            {
                return _SANH;

            }
            if (IsXAM(clone))
            {
                return _XAM;
            }
            if (IsTHU(clone))
            {
                return _THU;
            }
            if (IsZACH(clone))
            {
                return _ZACH;
            }
            return _RAC;
        }
        catch (Exception)
        {
            return _THUNGPHASANH;

        }

    }

    /// <summary>
    /// Returns the first window of four adjacent equal ranks, or null if none. Input must be
    /// sorted.
    /// </summary>
    public static ArrayList GetTUQUI(ArrayList Cards)
    {
        for (int i = 0; i < Cards.Count - 3; i++)
        {
            ArrayList TUQUI = new ArrayList();
            TUQUI.Add(Cards[i + 0]);
            TUQUI.Add(Cards[i + 1]);
            TUQUI.Add(Cards[i + 2]);
            TUQUI.Add(Cards[i + 3]);
            if (IsTUQUI(TUQUI) == true)
            {
                return TUQUI;
            }
        }
        return null;
    }

    /// <summary>
    /// Looks only at the first four entries.
    /// </summary>
    public static bool IsTUQUI(ArrayList Cards)
    {
        return (GetCard(int.Parse(Cards[0].ToString())) == GetCard(int.Parse(Cards[1].ToString())) &&
            GetCard(int.Parse(Cards[1].ToString())) == GetCard(int.Parse(Cards[2].ToString())) &&
            GetCard(int.Parse(Cards[2].ToString())) == GetCard(int.Parse(Cards[3].ToString())));
    }

    /// <summary>
    /// Returns the first window of three adjacent equal ranks, or null. Compare2CU and Compare2XAM
    /// read its element 0, and they are reached only for rows already typed as cù or xám, or for a
    /// front row that IsBA accepted.
    /// </summary>
    public static ArrayList GetBA(ArrayList Cards)
    {
        for (int i = 0; i < Cards.Count - 2; i++)
        {
            ArrayList Result = new ArrayList();
            Result.Add(Cards[i + 0]);
            Result.Add(Cards[i + 1]);
            Result.Add(Cards[i + 2]);
            if (BINHRule.IsBA(Result) == true)
            {
                return Result;
            }
        }
        return null;
    }

    /// <summary>
    /// Adds both cards of every adjacent equal-rank pair without changing Cards. Sorted K K 7 7 3
    /// gives K K 7 7.
    /// </summary>
    public static ArrayList GetDOI(ArrayList Cards)
    {
        ArrayList xdoi;
        xdoi = new ArrayList();
        for (int i = 0; i < Cards.Count - 1; i++)
        {
            if (IsDOI(new ArrayList() { Cards[i + 0], Cards[i + 1] }))
            {
                xdoi.Add(Cards[i + 0]);
                xdoi.Add(Cards[i + 1]);
            }
        }
        return xdoi;
    }

    /// <summary>
    /// A straight flush is ranked exactly like a straight.
    /// </summary>
    public static int Compare2THUNGPHASANH(CardRow Chi1, CardRow Chi2)
    {
        return Compare2SANH(Chi1, Chi2);
    }

    /// <summary>
    /// Compares the ids, not the ranks, of the first card of each four of a kind. Since ids rise
    /// with rank and aces are 48–51, four aces beat four kings. Equal ids give -1, not 0.
    /// </summary>
    public static int Compare2TUQUI(CardRow Chi1, CardRow Chi2)
    {
        int card1 = int.Parse(GetTUQUI((ArrayList)Chi1.CardList.Clone())[0].ToString());
        int card2 = int.Parse(GetTUQUI((ArrayList)Chi2.CardList.Clone())[0].ToString());
        if (card1 > card2)
        {
            return 1;
        }
        return -1;
    }

    /// <summary>
    /// The first card decides, with an ace counted as 14; on a tie the raw rank of the second card
    /// decides. With rows in descending order, A-K-Q-J-10 beats A-5-4-3-2 on the second card (13
    /// &gt; 5). 6-5-4-3-2 loses to A-5-4-3-2 because 6 &lt; 14.
    /// </summary>
    public static int Compare2SANH(CardRow Chi1, CardRow Chi2)
    {
        int card1;
        int card2;
        card1 = GetCard(int.Parse(Chi1.CardList[0].ToString()));
        card2 = GetCard(int.Parse(Chi2.CardList[0].ToString()));
        card1 = (card1 == 1) ? 14 : card1;
        card2 = (card2 == 1) ? 14 : card2;
        if (card1 > card2)
        {
            return 1;
        }
        else if (card1 < card2)
        {
            return -1;
        }
        else
        {
            card1 = GetCard(int.Parse(Chi1.CardList[1].ToString()));
            card2 = GetCard(int.Parse(Chi2.CardList[1].ToString()));
            if (card1 > card2)
            {
                return 1;
            }
            else if (card1 < card2)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Only the triple's first id matters; the pair is ignored. Equal ids give -1.
    /// </summary>
    public static int Compare2CU(CardRow Chi1, CardRow Chi2)
    {
        int card1 = int.Parse(GetBA((ArrayList)Chi1.CardList.Clone())[0].ToString());
        int card2 = int.Parse(GetBA((ArrayList)Chi2.CardList.Clone())[0].ToString());
        if (card1 > card2)
        {
            return 1;
        }
        return -1;
    }

    /// <summary>
    /// Walks positions 0 to Cards1.Count - 1 in list order, counting an ace as 14, and the first
    /// differing rank decides. Cards2 needs at least as many entries. Example: K 9 4 against K 8 7
    /// gives 1 at the second card (9 &gt; 8). Equal ranks everywhere give 0.
    /// </summary>
    public static int CompareEqualRAC(ArrayList Cards1, ArrayList Cards2)
    {
        int card1;
        int card2;
        for (int i = 0; i < Cards1.Count; i++)
        {
            card2 = GetCard(int.Parse(Cards2[i].ToString()));
            card1 = GetCard(int.Parse(Cards1[i].ToString()));
            card2 = (card2 == 1) ? 14 : card2;
            card1 = (card1 == 1) ? 14 : card1;
            if (card1 > card2)
            {
                return 1;
            }
            else if (card1 < card2)
            {
                return -1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns, in Card2's order, each entry of Card2 whose id is absent from Card1; neither list
    /// changes. With Card2 = K K 7 7 3 and Card1 = K K 7 7 the result is the lone 3.
    /// </summary>
    public static ArrayList GetCardDifferent(ArrayList Card2, ArrayList Card1)
    {
        ArrayList datree;
        datree = new ArrayList();
        for (int i = 0; i < Card2.Count; i++)
        {
            bool adda = true;
            for (int j = 0; j < Card1.Count; j++)
            {
                if (int.Parse(Card2[i].ToString()) == int.Parse(Card1[j].ToString()))
                {
                    adda = false;
                    break;
                }
            }
            if (adda)
            {
                datree.Add(Card2[i]);
            }
        }
        return datree;
    }

    /// <summary>
    /// Flushes are ranked card by card from the top, the same way as rác.
    /// </summary>
    public static int Compare2THUNG(CardRow Chi1, CardRow Chi2)
    {
        ArrayList cardclone1 = (ArrayList)Chi1.CardList.Clone();
        ArrayList cardclone2 = (ArrayList)Chi2.CardList.Clone();
        return CompareEqualRAC(cardclone1, cardclone2);
    }

    /// <summary>
    /// Compared by the id of the triple's first card; the kickers are ignored and equal ids give
    /// -1.
    /// </summary>
    public static int Compare2XAM(CardRow Chi1, CardRow Chi2)
    {
        int card1 = int.Parse(GetBA((ArrayList)Chi1.CardList.Clone())[0].ToString());
        int card2 = int.Parse(GetBA((ArrayList)Chi2.CardList.Clone())[0].ToString());
        if (card1 > card2)
        {
            return 1;
        }
        return -1;
    }

    /// <summary>
    /// GetDOI keeps descending order, so lady[0] is the higher pair, lady[2] the lower pair, and
    /// ladic[0] the single kicker; each step counts an ace as 14. Example: K K 7 7 3 against K K 5
    /// 5 A ties on kings, then wins on 7 &gt; 5.
    /// </summary>
    public static int Compare2THU(CardRow Chi1, CardRow Chi2)
    {
        ArrayList lady1 = GetDOI(Chi1.CardList);
        ArrayList lady2 = GetDOI(Chi2.CardList);
        ArrayList ladic1 = GetCardDifferent(Chi1.CardList, lady1);
        ArrayList ladic2 = GetCardDifferent(Chi2.CardList, lady2);
        int card1;
        int card2;


        card1 = GetCard(int.Parse(lady1[0].ToString()));
        card2 = GetCard(int.Parse(lady2[0].ToString()));
        card1 = (card1 == 1) ? 14 : card1;
        card2 = (card2 == 1) ? 14 : card2;
        if (card1 > card2)
        {
            return 1;
        }
        else if (card1 < card2)
        {
            return -1;
        }
        card1 = GetCard(int.Parse(lady1[2].ToString()));
        card2 = GetCard(int.Parse(lady2[2].ToString()));
        card1 = (card1 == 1) ? 14 : card1;
        card2 = (card2 == 1) ? 14 : card2;
        if (card1 > card2)
        {
            return 1;
        }
        else if (card1 < card2)
        {
            return -1;
        }
        card1 = GetCard(int.Parse(ladic1[0].ToString()));
        card2 = GetCard(int.Parse(ladic2[0].ToString()));
        card1 = (card1 == 1) ? 14 : card1;
        card2 = (card2 == 1) ? 14 : card2;
        if (card1 > card2)
        {
            return 1;
        }
        else if (card1 < card2)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// The pair rank decides first, then the other cards through CompareEqualRAC, which stops at
    /// ladic1's length. In CompareNotEqualCHI a three-card front with a pair has one kicker, so
    /// only the middle row's highest kicker is checked.
    /// </summary>
    public static int Compare2ZACH(CardRow Chi1, CardRow Chi2)
    {
        ArrayList lady1 = GetDOI(Chi1.CardList);
        ArrayList lady2 = GetDOI(Chi2.CardList);
        ArrayList ladic1 = GetCardDifferent(Chi1.CardList, lady1);
        ArrayList ladic2 = GetCardDifferent(Chi2.CardList, lady2);
        int card1;
        int card2;
        card1 = GetCard(int.Parse(lady1[0].ToString()));
        card2 = GetCard(int.Parse(lady2[0].ToString()));
        card1 = (card1 == 1) ? 14 : card1;
        card2 = (card2 == 1) ? 14 : card2;
        if (card1 > card2)
        {
            return 1;
        }
        else if (card1 < card2)
        {
            return -1;
        }
        return CompareEqualRAC(ladic1, ladic2);
    }

    /// <summary>
    /// Rác rows are ranked card by card from the top.
    /// </summary>
    public static int Compare2RAC(CardRow Chi1, CardRow Chi2)
    {
        ArrayList cardclone1 = (ArrayList)Chi1.CardList.Clone();
        ArrayList cardclone2 = (ArrayList)Chi2.CardList.Clone();
        return CompareEqualRAC(cardclone1, cardclone2);
    }

    /// <summary>
    /// Compares two rows of the same size by the codes from CardRow.Type(), where the smaller code
    /// is stronger. Returns 1 when Chi1 has the stronger type or wins the tie-break, and -1 when it
    /// is weaker. Each case lists every code below its own. The four of a kind, cù and xám
    /// tie-breaks never return 0.
    /// </summary>
    public static int CompareEqualCHI(CardRow Chi1, CardRow Chi2)
    {
        int loaichi1 = Chi1.Type();
        int loaichi2 = Chi2.Type();
        switch (loaichi1)
        {
            case _THUNGPHASANH:
                if (loaichi2 == _THUNGPHASANH)
                {
                    return Compare2THUNGPHASANH(Chi1, Chi2);
                }
                return 1;
            case _TUQUI:
                if (loaichi2 == _THUNGPHASANH)
                {
                    return -1;
                }
                if (loaichi2 == _TUQUI)
                {
                    return Compare2TUQUI(Chi1, Chi2);
                }
                return 1;
            case _CU:
                if (loaichi2 == _THUNGPHASANH || loaichi2 == _TUQUI)
                {
                    return -1;
                }
                if (loaichi2 == _CU)
                {
                    return Compare2CU(Chi1, Chi2);
                }
                return 1;
            case _THUNG:
                if (loaichi2 == _THUNGPHASANH || loaichi2 == _TUQUI || loaichi2 == _CU)
                {
                    return -1;
                }
                if (loaichi2 == _THUNG)
                {
                    return Compare2THUNG(Chi1, Chi2);
                }
                return 1;
            case _SANH:
                if (loaichi2 == _THUNGPHASANH || loaichi2 == _TUQUI || loaichi2 == _CU || loaichi2 == _THUNG)
                {
                    return -1;
                }
                if (loaichi2 == _SANH)
                {
                    return Compare2SANH(Chi1, Chi2);
                }
                return 1;
            case _XAM:
                if (loaichi2 == _THUNGPHASANH || loaichi2 == _TUQUI || loaichi2 == _CU
                    || loaichi2 == _THUNG || loaichi2 == _SANH)
                {
                    return -1;
                }
                if (loaichi2 == _XAM)
                {
                    return Compare2XAM(Chi1, Chi2);
                }
                return 1;
            case _THU:
                if (loaichi2 == _THUNGPHASANH || loaichi2 == _TUQUI || loaichi2 == _CU
                    || loaichi2 == _THUNG || loaichi2 == _SANH || loaichi2 == _XAM)
                {
                    return -1;
                }
                if (loaichi2 == _THU)
                {
                    return Compare2THU(Chi1, Chi2);
                }
                return 1;
            case _ZACH:
                if (loaichi2 == _THUNGPHASANH || loaichi2 == _TUQUI || loaichi2 == _CU
                    || loaichi2 == _THUNG || loaichi2 == _SANH || loaichi2 == _XAM
                    || loaichi2 == _THU)
                {
                    return -1;
                }
                if (loaichi2 == _ZACH)
                {
                    return Compare2ZACH(Chi1, Chi2);
                }
                return 1;
            default: // _RAC
                if (loaichi2 != _RAC)
                {
                    return -1;
                }
                return Compare2RAC(Chi1, Chi2);
        }
    }
    /// <summary>
    /// Compares a three-card Chi1 (the front row in CheckCHI) with a five-card Chi2. Chi1's type is
    /// never read, only whether it holds a triple, a pair or neither. Returns 1 when Chi2 ranks
    /// higher, -1 when Chi1 outranks it, and 0 on a full tie. Each Compare2* result on (Chi1, Chi2)
    /// is negated to fit that sign.
    /// </summary>
    public static int CompareNotEqualCHI(CardRow Chi1, CardRow Chi2)
    {
        int loaichi2 = Chi2.Type();
        // IsBA reads the first three cards, so a three-card row counts as a triple only when all
        // three ranks match.
        bool isBAChi1 = IsBA(Chi1.CardList);
        switch (loaichi2)
        {
            case _THUNGPHASANH:
            case _TUQUI:
            case _CU:
            case _THUNG:
            case _SANH:
                return 1;
            // A triple against a xám compares triple ids. A front 9 9 9 against a middle 7 7 7 K 2
            // gives -(1) = -1.
            case _XAM:
                if (!isBAChi1)
                {
                    return 1;
                }
                return -Compare2XAM(Chi1, Chi2);
            // Two pair beats any three-card row short of a triple.
            case _THU:
                if (!isBAChi1)
                {
                    return 1;
                }
                return -1;
            case _ZACH:
                if (!isBAChi1)
                {
                    // A front with no pair is below any pair. With a pair, the pair ranks are
                    // compared, then the front's kicker against the middle's top kicker.
                    if (GetAmountDOI((ArrayList)Chi1.CardList.Clone()) == 0)
                    {
                        return 1;
                    }
                    return -Compare2ZACH(Chi1, Chi2);
                }
                return -1;
            default: // RAC
                // A middle with no pair loses to a front triple or pair. Otherwise the front's
                // three cards are compared with the middle's top three.
                if (!isBAChi1 && GetAmountDOI((ArrayList)Chi1.CardList.Clone()) == 0)
                {
                    return -Compare2RAC(Chi1, Chi2);
                }
                return -1;
        }
    }

    /// <summary>
    /// Any four adjacent equal ranks count, so the list must be sorted; the outer loop runs once.
    /// Any exception gives false.
    /// </summary>
    public static bool HasTUQUI(ArrayList Cards)
    {
        try
        {
            if (Cards.Count >= 4)
            {
                for (int curentcardnum = 4; curentcardnum >= 4; curentcardnum--)
                {
                    for (int i = 0; i <= Cards.Count - curentcardnum; i++)
                    {
                        ArrayList a = new ArrayList(curentcardnum); // lay ra 4 quan
                        for (int j = 0; j < curentcardnum; j++)
                        {
                            a.Add(Cards[i + j]);
                        }
                        if (BINHRule.IsTUQUI(a))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Sorts the caller's list in place before scanning, so the caller sees its cards reordered.
    /// </summary>
    public static bool HasXAM(ArrayList Cards)
    {
        try
        {
            Cards.Sort(_DESC);
            if (Cards.Count >= 3)
            {
                for (int curentcardnum = 3; curentcardnum >= 3; curentcardnum--)
                {
                    for (int i = 0; i <= Cards.Count - curentcardnum; i++)
                    {
                        ArrayList a = new ArrayList(curentcardnum); // lay ra 3 quan
                        for (int j = 0; j < curentcardnum; j++)
                        {
                            a.Add(Cards[i + j]);
                        }
                        if (IsBA(a))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }

    // đếm xem có mấy bộ 3 quân
    public static int CountXAMLong(ArrayList Cards)
    {
        // Windows overlap, so 7 7 7 7 counts 2, and the caller's list is sorted in place.
        int xam = 0;
        Cards.Sort(_DESC);
        for (int i = 0; i < Cards.Count - 2; i++)
        {
            ArrayList clone = new ArrayList(3);
            clone.Add(Cards[i]);
            clone.Add(Cards[i + 1]);
            clone.Add(Cards[i + 2]);
            if (IsBA(clone))
            {
                xam++;
            }
        }
        return xam;
    }

    /// <summary>
    /// Groups cards by suit in the order 4, 3, 2, 1 (_CO, _RO, _CHUON, _BICH), each group passed
    /// through XepGiam. Cards itself is not changed.
    /// </summary>
    public static ArrayList SortStyle(ArrayList Cards)
    {
        ArrayList value = new ArrayList();
        ArrayList CardsRach = TachBai(Cards, 4); // cơ
        ArrayList CardZach = TachBai(Cards, 3); // rô
        ArrayList CardsCu = TachBai(Cards, 2); // chuồn
        ArrayList CardsThung = TachBai(Cards, 1); // bích

        value.AddRange(CardsRach);
        value.AddRange(CardZach);
        value.AddRange(CardsCu);
        value.AddRange(CardsThung);

        return value;
    }

    /// <summary>
    /// Collects the cards of one suit into a new list. XepGiam then sorts it and moves the ace to
    /// the end only when the group is exactly A-5-4-3-2.
    /// </summary>
    public static ArrayList TachBai(ArrayList Cards, int Style)
    {
        ArrayList Clone = new ArrayList();
        for (int i = 0; i < Cards.Count; i++)
        {
            if (GetStyle(int.Parse(Cards[i].ToString())) == Style)
            {
                Clone.Add(Cards[i]);
            }
        }
        BINHRule.XepGiam(Clone);
        return Clone;
    }

    /// <summary>
    /// Gives the display label for a row on a sorted clone. THÙNG and SÃNH are tested before CÙ
    /// here; IsSANH rejects repeated ranks, so a straight is never also a cù.
    /// </summary>
    public static string GetTypeText(ArrayList Card_arr) // Text
    {
        try
        {
            ArrayList cloneListCards = new ArrayList();
            cloneListCards = (ArrayList)Card_arr.Clone();
            cloneListCards.Sort(_DESC);
            if (IsSANH(cloneListCards) && IsTHUNG(cloneListCards))
            {
                return "THÙNG PHÁ SÃNH";

            }
            else if (HasTUQUI(cloneListCards))
            {
                return "TỨ QUÍ";

            }
            else if (IsTHUNG(cloneListCards) == true)
            {
                return "THÙNG";

            }
            else if (IsSANH(cloneListCards) == true && Card_arr.Count > 3)
            {
                return "SÃNH";

            }
            else if (IsCU(cloneListCards) == true)
            {
                return "CÙ";

            }
            else if (IsXAM(cloneListCards))
            {
                return "XÁM";
            }
            else if (IsTHU(cloneListCards))
            {
                return "THÚ";
            }
            else if (IsZACH(cloneListCards))
            {
                return "DZÁCH";
            }
            else
            {
                return "MẬU";
            }
        }
        catch (Exception)
        {
            // A test that throws gives an empty label.
            return "";
        }
    }

    // tính chi đầu
    public static int CalculateXamChiDau(CardRow chi1)
    {
        // GetType sorts its own clone. All three cards of a three-card xám share a rank, so an id
        // of 48 or more in CardList[0] means three aces, scoring 8 rather than 2. Any other type
        // scores 0.
        int typechi1 = GetType((ArrayList)chi1.CardList.Clone());
        int score = 0;
        if (typechi1 == _XAM)
        {
            if (int.Parse(chi1.CardList[0].ToString()) >= 48)//co c
            {
                score = 8; // xam bet rip
            }
            else
            {
                score = 2; // xam
            }
        }
        return score;
    }
    // tính chi giữa
    public static int CalculateTuQuiGiua(CardRow chi1)
    {
        // Four aces score 23, any other four of a kind 7, and other types 0. GetTUQUI reads
        // CardList in its own order, so the row must already be descending, as CheckCHI leaves it.
        int typechi1 = GetType((ArrayList)chi1.CardList.Clone());
        int score = 0;

        if (typechi1 == _TUQUI)
        {
            if (int.Parse(GetTUQUI((ArrayList)chi1.CardList.Clone())[0].ToString()) >= 48)//co cc
            {
                score = 23; // tu quy bet rip
            }
            else
            {
                score = 7; // tu quy
            }
        }
        return score;
    }
    // tính chi cuối
    public static int CalculateTuQuiCuoi(CardRow chi1)
    {
        // Same test as CalculateTuQuiGiua with back-row values: 11 for four aces, 3 otherwise.
        int typechi1 = GetType((ArrayList)chi1.CardList.Clone());
        int score = 0;
        if (typechi1 == _TUQUI)
        {
            if (int.Parse(GetTUQUI((ArrayList)chi1.CardList.Clone())[0].ToString()) >= 48)//co cc
            {
                score = 11; // tu quy bet rip
            }
            else
            {
                score = 3; // tu quy
            }
        }
        return score;
    }

    public static int CalculateThungPhaSanhGiua(CardRow chi1)
    {
        // A straight flush scores 19 for A-K-Q-J-10, 13 for A-5-4-3-2 and 9 for any other. Both
        // run tests need the ace first, so the row must be in descending order.
        int typechi1 = GetType((ArrayList)chi1.CardList.Clone());
        int score = 0;
        if (typechi1 == _THUNGPHASANH)
        {
            if (IsSANH10JQKA((ArrayList)chi1.CardList.Clone())) // 10-A
            {
                score = 19;
            }
            else if (IsSANH12345((ArrayList)chi1.CardList.Clone()))// 1-5
            {
                score = 13;
            }
            else
            {
                score = 9;// sanh
            }
        }
        return score;
    }

    public static int CalculateThungPhaSanhCuoi(CardRow chi1)
    {
        // Back-row values for the same three cases: 9, 6 and 4.
        int typechi1 = GetType((ArrayList)chi1.CardList.Clone());
        int score = 0;
        if (typechi1 == _THUNGPHASANH)
        {
            if (IsSANH10JQKA((ArrayList)chi1.CardList.Clone())) // 10-A
            {
                score = 9;
            }
            else if (IsSANH12345((ArrayList)chi1.CardList.Clone()))// 1-5
            {
                score = 6;
            }
            else
            {
                score = 4;// sanh
            }
        }
        return score;
    }

    /// <summary>
    /// Only 1 gets the dot; 0, -1 and any other value give an empty string.
    /// </summary>
    public static string TextCompareChi(int rst)
    {
        if (rst == 1)
        {
            return "●";
        }
        return "";
    }

    /// <summary>
    /// Joins the entries with commas and drops the trailing one: [50, 12, 8] gives "50,12,8". An
    /// empty list gives "".
    /// </summary>
    public static string GetStringCardList(ArrayList CardList)
    {
        string kq = "";
        for (int i = 0; i < CardList.Count; i++)
        {
            kq += CardList[i].ToString() + ",";
        }
        if (kq != "")
        {
            kq = kq.Substring(0, kq.Length - 1);
        }
        return kq;
    }
}
