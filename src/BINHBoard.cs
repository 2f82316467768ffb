/*
 * Sets up and settles one round of a four-seat, thirteen-card game. GiveCard deals each seat's
 * cards from "seat:card,card,..." strings. CheckMauBinh classifies a whole hand against a fixed
 * priority list of special hands, and the CapNhatBai methods split a hand into rows of 3, 5 and 5.
 * SoSanhBai then scores each pair of occupied seats once, row by row, through UpdateScoreCompare.
 * It applies the all-three-rows bonuses (CalculateAn3Chi) and then the per-opponent NumA
 * difference (CalculateTinhXi), and MatchResult serialises the results. Seats are numbered 1 to 4
 * and stored at ListUser[seat - 1]; a seat with UserID of 0 or less is treated as empty
 * throughout.
 */
using System;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

public class BINHBoard
{
    /// <summary>
    /// Number of dealt seats. GiveCard reads exactly this many entries, getUserID and IsWin scan
    /// seats 1..TotalUser, and CalculateAn3Chi applies its sweep bonus only when it equals 4.
    /// </summary>
    public int TotalUser;
    /// <summary>
    /// Always holds four BINHUser objects, created in the constructor, indexed by seat number minus
    /// one; ResetBoard does not clear it.
    /// </summary>
    public List<BINHUser> ListUser;
    public int kindWinWhite;
    public int CardSelect1;
    public int CardSelect2;
    /// <summary>
    /// Seat where SoSanhBai and MatchResult start their wrap-around walk, and the seat that wins a
    /// tied row in UpdateScoreCompare. SoSanhBai indexes ListUser[FirstPlayer - 1], so it must be
    /// 1..4 before scoring; the constructor's 0 would throw there.
    /// </summary>
    public int FirstPlayer;

    public string MatchKey;

    /// <summary>
    /// Creates four empty seats whatever TotalUser later becomes, so seat lookups by number never
    /// need to grow the list.
    /// </summary>
    public BINHBoard()
    {
        this.kindWinWhite = 0;
        this.CardSelect1 = 0;
        this.CardSelect2 = 0; 
        FirstPlayer = 0;
        ListUser = new List<BINHUser>();
        for (int i = 0; i < 4; i++)
            ListUser.Add(new BINHUser());
    }

    /// <summary>
    /// Each of the first TotalUser entries must look like "seat:card,card,...". For example
    /// "2:7,40,13" sets ListUser[1].CardList to the strings "7","40","13", sorts them with
    /// BINHRule._ASC, and stores GetNumA() in NumA. Entry order does not need to match seat order,
    /// because the seat comes from the prefix.
    /// </summary>
    public void GiveCard(ArrayList Card_arr)
    {
        for (int i = 0; i < TotalUser; i++)
        {
            // Splitting on ':' yields [seat, cardList]; an entry without a colon makes
            // arrUserCard[1] throw.
            ArrayList arrUserCard = new ArrayList(Card_arr[i].ToString().Split(':'));

            // Cards are stored as strings here. The rest of the class reads every card through
            // int.Parse(x.ToString()), so lists that later mix these strings with boxed ints still
            // compare correctly.
            ListUser[int.Parse(arrUserCard[0].ToString()) - 1].CardList = new ArrayList(arrUserCard[1].ToString().Split(','));
            ListUser[int.Parse(arrUserCard[0].ToString()) - 1].CardList.Sort(BINHRule._ASC);
            // NumA is computed once at deal time from the sorted list and later used by
            // CalculateTinhXi.
            ListUser[int.Parse(arrUserCard[0].ToString()) - 1].NumA = ListUser[int.Parse(arrUserCard[0].ToString()) - 1].GetNumA();
        }
    }

    /// <summary>
    /// Sorts the caller's list in place with _DESC, then looks for any run of five consecutive
    /// positions that BINHRule.IsSANH accepts. Fewer than five cards returns false straight away.
    /// </summary>
    public bool HasThungPhaSanh(ArrayList Cards)
    {
        Cards.Sort(BINHRule._DESC);
        if (Cards.Count >= 5)
        {
            // The second pass runs after BINHRule.SwapA has rearranged the same list, so windows
            // are tested in both orderings; the list stays in the swapped order afterwards.
            for (int s = 0; s < 2; s++)
            {
                if (s == 1)
                {
                    BINHRule.SwapA(Cards);
                }

                // This loop runs only once, with i fixed at 5, so only five-card windows are
                // tested.
                for (int i = 5; i >= 5; i--)
                {
                    // Slides a window of i cards. For 7 cards, j goes 0, 1, 2, giving windows
                    // [0..4], [1..5] and [2..6]; the first window IsSANH approves returns true.
                    for (int j = 0; j <= Cards.Count - i; j++)
                    {
                        ArrayList Cards2 = new ArrayList(i);

                        for (int k = 0; k < i; k++)
                        {
                            Cards2.Add(Cards[j + k]);
                        }
                        if (BINHRule.IsSANH(Cards2))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns "seat*kind*cards" for the first special hand found, or "" for an empty seat or no
    /// match. Checks run in a fixed priority: DONGHOA13, BONXAM, SANHRONG, SAUDOI with CountXAMLong
    /// of 1, DONGHOA12, BACHITHUNG, BACHISANH, then SAUDOI_KXAM. Reordering them changes which kind
    /// a hand qualifying for several receives.
    /// </summary>
    public string CheckMauBinh(int noPlayer)
    {
        string mb = "";
        // Empty seats (UserID <= 0) skip every check and get "".
        if (ListUser[noPlayer - 1].UserID > 0)
        {
            // Each check gets a fresh clone because the checkers sort or SwapA their argument;
            // reusing one list would feed a later check cards left in an earlier check's order.
            ArrayList arrTemp = (ArrayList)ListUser[noPlayer - 1].CardList.Clone();

            if (KiemTraDongHoa13(arrTemp))
            {
                arrTemp.Sort(BINHRule._DESC);
                mb = noPlayer + "*" + (int)(BINHRule.KIND.MB_DONGHOA13) + "*" + BINHRule.GetStringCardList(arrTemp);
                return mb;
            }

            arrTemp = (ArrayList)ListUser[noPlayer - 1].CardList.Clone();
            if (KiemTraBonXam(arrTemp))
            {
                arrTemp.Sort(BINHRule._DESC);
                mb = noPlayer + "*" + (int)(BINHRule.KIND.MB_BONXAM) + "*" + BINHRule.GetStringCardList(arrTemp);
                return mb;
            }

            arrTemp = (ArrayList)ListUser[noPlayer - 1].CardList.Clone();
            if (KiemTraSanhRong(arrTemp))
            {
                arrTemp.Sort(BINHRule._DESC);
                mb = noPlayer + "*" + (int)(BINHRule.KIND.MB_SANHRONG) + "*" + BINHRule.GetStringCardList(arrTemp);
                return mb;
            }

            arrTemp = (ArrayList)ListUser[noPlayer - 1].CardList.Clone();
            // Six pairs is tested twice. Here it only counts when CountXAMLong on the sorted hand
            // is 1, giving MB_SAUDOI; the same hand with a count of 0 falls through to the later
            // MB_SAUDOI_KXAM check. A six-pair hand with any other count never matches either.
            if (KiemTraSauDoi(arrTemp))
            {
                arrTemp = (ArrayList)ListUser[noPlayer - 1].CardList.Clone();
                arrTemp.Sort(BINHRule._DESC);
                if (BINHRule.CountXAMLong(arrTemp) == 1)
                {
                    mb = noPlayer + "*" + (int)(BINHRule.KIND.MB_SAUDOI) + "*" + BINHRule.GetStringCardList(arrTemp);
                    return mb;
                }
            }

            arrTemp = (ArrayList)ListUser[noPlayer - 1].CardList.Clone();
            if (KiemTraDongHoa12(arrTemp))
            {
                arrTemp.Sort(BINHRule._DESC);
                mb = noPlayer + "*" + (int)(BINHRule.KIND.MB_DONGHOA12) + "*" + BINHRule.GetStringCardList(arrTemp);
                return mb;
            }

            arrTemp = (ArrayList)ListUser[noPlayer - 1].CardList.Clone();
            // On success KiemTraBaChiThung rewrites the seat's real CardList into row order. The
            // returned card string is built from arrTemp, the unsorted clone, not from that
            // rearranged list.
            if (KiemTraBaChiThung(arrTemp, noPlayer))
            {
                mb = noPlayer + "*" + (int)(BINHRule.KIND.MB_BACHITHUNG) + "*" + BINHRule.GetStringCardList(arrTemp);
                return mb;
            }

            arrTemp = (ArrayList)ListUser[noPlayer - 1].CardList.Clone();
            // KiemTraBaChiSanh also rewrites the seat's CardList on success. arrTemp here has been
            // sorted, and possibly SwapA'd, by that method, and that order is what goes into the
            // string.
            if (KiemTraBaChiSanh(arrTemp, noPlayer))
            {
                mb = noPlayer + "*" + (int)(BINHRule.KIND.MB_BACHISANH) + "*" + BINHRule.GetStringCardList(arrTemp);
                return mb;
            }

            arrTemp = (ArrayList)ListUser[noPlayer - 1].CardList.Clone();
            // Reached only when no earlier kind matched, so a six-pair hand with CountXAMLong of 1
            // has already returned above.
            if (KiemTraSauDoi(arrTemp))
            {
                arrTemp = (ArrayList)ListUser[noPlayer - 1].CardList.Clone();
                arrTemp.Sort(BINHRule._DESC);
                if (BINHRule.CountXAMLong(arrTemp) == 0)
                {
                    mb = noPlayer + "*" + (int)(BINHRule.KIND.MB_SAUDOI_KXAM) + "*" + BINHRule.GetStringCardList(arrTemp);
                    return mb;
                }
            }
        }
        return mb;
    }

    /// <summary>
    /// Sorts the caller's list in place before asking GetAmountDOI, so callers should pass a copy
    /// when order matters.
    /// </summary>
    public bool KiemTraSauDoi(ArrayList Card_arr)
    {
        Card_arr.Sort(BINHRule._DESC);

        if (BINHRule.GetAmountDOI(Card_arr) == 6)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Works on a clone, so the caller's list keeps its order. It splits the cards into DAM, CHUON,
    /// RO and CO lists by GetStyle and returns true if any one of them holds a five-card run by
    /// HasThungPhaSanh. Cards whose style is none of the four are dropped.
    /// </summary>
    public bool KiemTraThungPhaSanh(ArrayList Card_arr)
    {
        ArrayList Clone_arr = (ArrayList)Card_arr.Clone();

        ArrayList Dam_arr = new ArrayList();
        ArrayList Chuon_arr = new ArrayList();
        ArrayList Ro_arr = new ArrayList();
        ArrayList Co_arr = new ArrayList();

        for (int i = 0; i < Clone_arr.Count; i++)
        {
            if (BINHRule.GetStyle(int.Parse(Clone_arr[i].ToString())) == (int)(BINHRule.STYLE.DAM))
            {
                Dam_arr.Add(Clone_arr[i]);
            }
            if (BINHRule.GetStyle(int.Parse(Clone_arr[i].ToString())) == (int)(BINHRule.STYLE.CHUON))
            {
                Chuon_arr.Add(Clone_arr[i]);
            }
            if (BINHRule.GetStyle(int.Parse(Clone_arr[i].ToString())) == (int)(BINHRule.STYLE.RO))
            {
                Ro_arr.Add(Clone_arr[i]);
            }
            if (BINHRule.GetStyle(int.Parse(Clone_arr[i].ToString())) == (int)(BINHRule.STYLE.CO))
            {
                Co_arr.Add(Clone_arr[i]);
            }

        }

        // Stops at the first suit that qualifies; HasThungPhaSanh sorts only these local per-suit
        // lists.
        if (HasThungPhaSanh(Dam_arr))
        {
            return true;
        }
        if (HasThungPhaSanh(Chuon_arr))
        {
            return true;
        }
        if (HasThungPhaSanh(Ro_arr))
        {
            return true;
        }
        if (HasThungPhaSanh(Co_arr))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Puts each card in one of two groups, CO or RO against everything else, and returns true only
    /// when one group has exactly 13 cards.
    /// </summary>
    public bool KiemTraDongHoa13(ArrayList Card_arr)
    {
        int amount_chan = 0;
        int amount_le = 0;
        for (int i = 0; i < Card_arr.Count; i++)
        {
            if (BINHRule.GetStyle(int.Parse(Card_arr[i].ToString())) == (int)(BINHRule.STYLE.CO)
                ||
            BINHRule.GetStyle(int.Parse(Card_arr[i].ToString())) == (int)(BINHRule.STYLE.RO))
            {
                amount_chan++;
            }
            else
            {
                amount_le++;
            }
        }
        // With a 13-card hand this means all cards fall in one group: 13/0 is true, while a 12/1
        // split is false here and is left to KiemTraDongHoa12.
        if (amount_chan == 13 || amount_le == 13)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same two-group count as KiemTraDongHoa13, but needs exactly 12 in one group.
    /// </summary>
    public bool KiemTraDongHoa12(ArrayList Card_arr)
    {
        int amount_chan = 0;
        int amount_le = 0;

        for (int i = 0; i < Card_arr.Count; i++)
        {
            if (BINHRule.GetStyle(int.Parse(Card_arr[i].ToString())) == (int)(BINHRule.STYLE.CO)
                ||
            BINHRule.GetStyle(int.Parse(Card_arr[i].ToString())) == (int)(BINHRule.STYLE.RO))
            {
                amount_chan++;
            }
            else
            {
                amount_le++;
            }
        }
        // For 13 cards this matches only a 12/1 split; a 13/0 hand fails because neither count
        // equals 12. CheckMauBinh catches that hand earlier with the 13-card test.
        if (amount_chan == 12 || amount_le == 12)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sorts in place and returns true only when GetAmountBA reports exactly 4.
    /// </summary>
    public bool KiemTraBonXam(ArrayList CardList)
    {
        CardList.Sort(BINHRule._DESC);
        if (BINHRule.GetAmountBA(CardList) == 4)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sorts in place and asks IsSANH about the whole hand at once rather than about separate rows.
    /// </summary>
    public bool KiemTraSanhRong(ArrayList CardList)
    {
        CardList.Sort(BINHRule._DESC);

        return BINHRule.IsSANH(CardList);
    }

    /// <summary>
    /// Groups a clone of the hand by suit into CardStyle[GetStyle - 1], so GetStyle must return
    /// 1..4 or the indexing throws. Two suit shapes are accepted: one suit of 3 plus two suits of
    /// 5, or one suit of 8 plus one suit of 5. On success the seat's CardList (selected by
    /// NoPlayer) is rewritten into row order for CapNhatBai.
    /// </summary>
    public bool KiemTraBaChiThung(ArrayList CardList, int NoPlayer)
    {
        ArrayList cloneCard = (ArrayList)CardList.Clone();

        ArrayList CardStyle = new ArrayList(4);
        ArrayList arrCHI1 = new ArrayList();
        ArrayList arrCHI2 = new ArrayList();
        ArrayList arrCHI3 = new ArrayList();

        // Four empty buckets must exist before cards are added by style index.
        for (int i = 0; i < 4; i++)
        {
            ArrayList utmp_arr = new ArrayList();
            CardStyle.Add(utmp_arr);
        }

        for (int i = 0; i < cloneCard.Count; i++)
        {
            int style = BINHRule.GetStyle(int.Parse(cloneCard[i].ToString()));
            ((ArrayList)CardStyle[style - 1]).Add(cloneCard[i]);
        }

        int count8Card = 0;
        int count5Card = 0;
        int count3Card = 0;

        // Suit counts {3,5,5,0} fill arrCHI1 with the 3-card suit and arrCHI2 and arrCHI3 with the
        // two 5-card suits, in bucket order; each is sorted with _DESC.
        for (int i = 0; i < 4; i++)
        {
            if (((ArrayList)CardStyle[i]).Count == 3)
            {
                arrCHI1 = (ArrayList)((ArrayList)CardStyle[i]).Clone();
                arrCHI1.Sort(BINHRule._DESC);
                count3Card++;
            }
            if (((ArrayList)CardStyle[i]).Count == 5)
            {
                count5Card++;
                // The first 5-card suit found becomes arrCHI2 and the second becomes arrCHI3; a
                // third would overwrite arrCHI3, but count5Card would then be 3 and fail the test
                // below.
                if (count5Card == 1)
                {
                    arrCHI2 = (ArrayList)((ArrayList)CardStyle[i]).Clone();
                    arrCHI2.Sort(BINHRule._DESC);
                }
                else//5
                {
                    arrCHI3 = (ArrayList)((ArrayList)CardStyle[i]).Clone();
                    arrCHI3.Sort(BINHRule._DESC);
                }
            }
        }

        // Writes rows as 3 + 5 + 5, matching the 0-2, 3-7 and 8-12 split in CapNhatBai.
        if (count3Card == 1 && count5Card == 2)
        {
            ListUser[NoPlayer - 1].CardList.Clear();
            ListUser[NoPlayer - 1].CardList.AddRange(arrCHI1);
            ListUser[NoPlayer - 1].CardList.AddRange(arrCHI2);
            ListUser[NoPlayer - 1].CardList.AddRange(arrCHI3);
            return true;
        }

        // Reset so the second shape is counted from scratch; arrCHI1 and arrCHI2 may still hold
        // first-pass lists, but are overwritten whenever this pass finds its shapes.
        count5Card = 0;

        for (int i = 0; i < 4; i++)
        {
            if (((ArrayList)CardStyle[i]).Count == 5)
            {
                count5Card++;
                arrCHI2 = (ArrayList)((ArrayList)CardStyle[i]).Clone();
                arrCHI2.Sort(BINHRule._DESC);
            }
            if (((ArrayList)CardStyle[i]).Count == 8)
            {
                count8Card++;
                arrCHI1 = (ArrayList)((ArrayList)CardStyle[i]).Clone();
                arrCHI1.Sort(BINHRule._DESC);
            }
        }

        // Suit counts {8,5,0,0}: the 8-card suit is written first, so after CapNhatBai its cards
        // fill the 3-card row and the first 5-card row, and the 5-card suit fills the last row.
        if (count5Card == 1 && count8Card == 1)
        {
            ListUser[NoPlayer - 1].CardList.Clear();
            ListUser[NoPlayer - 1].CardList.AddRange(arrCHI1);
            ListUser[NoPlayer - 1].CardList.AddRange(arrCHI2);

            return true;
        }
        return false;
    }

    /// <summary>
    /// Searches for an arrangement into two five-card chains plus a three-card remainder that
    /// IsSANH accepts. arrCHI3 is built first, then arrCHI2 from what is left, and the leftover
    /// three become arrCHI1. On success the seat's CardList becomes arrCHI1 + arrCHI2 + arrCHI3.
    /// The caller's list is sorted, and in the second pass SwapA'd, in place.
    /// </summary>
    public bool KiemTraBaChiSanh(ArrayList CardList, int NoPlayer)
    {
        ArrayList card_arr;
        ArrayList arrCHI1 = new ArrayList();
        ArrayList arrCHI2 = new ArrayList();
        ArrayList arrCHI3 = new ArrayList();

        CardList.Sort(BINHRule._DESC);

        // Pass 0 uses the _DESC order; pass 1 first applies SwapA to CardList and to each working
        // copy, so chains can be found with the cards in that second order.
        for (int s = 0; s < 2; s++)
        {
            if (s == 1)
            {
                BINHRule.SwapA(CardList);
            }

            // Start index i stops at Count - 5, so at least four cards remain after the starting
            // card; for 13 cards i runs 0..8.
            for (int i = 0; i < CardList.Count - 4; i++)
            {
                {
                    arrCHI3.Clear();
                    arrCHI2.Clear();
                    arrCHI1.Clear();
                    // A fresh copy per start index lets DeleteCards remove one attempt's cards
                    // without touching CardList or later attempts.
                    card_arr = (ArrayList)CardList.Clone();

                    card_arr.Sort(BINHRule._DESC);

                    if (s == 1)
                    {
                        BINHRule.SwapA(card_arr);
                    }

                    // The start card comes from CardList, which has the same order as card_arr
                    // after the matching sort and SwapA.
                    int maxcar = int.Parse(CardList[i].ToString());

                    arrCHI3.Add(maxcar);
                    for (int j = i + 1; j < (card_arr.Count); j++)
                    {
                        // Builds the chain greedily. Besides the case below, this branch accepts a
                        // card with GetCard 13 right after a card with GetCard 1.
                        if (BINHRule.GetCard(int.Parse(card_arr[j].ToString())) == 13 && BINHRule.GetCard(maxcar) == 1)//A,A5
                        {
                            maxcar = int.Parse(card_arr[j].ToString());
                            arrCHI3.Add(maxcar);
                            if (arrCHI3.Count == 5)//Cắt sảnh 5 lá
                            {
                                break;
                            }
                        }
                        else
                        {
                            // A card joins only if its GetCard value is exactly one below the last
                            // added card's. Duplicate values are skipped: from values 9,8,8,7,6,5
                            // the chain is 9,8,7,6,5 and the second 8 stays behind.
                            if (BINHRule.GetCard(int.Parse(card_arr[j].ToString())) == BINHRule.GetCard(maxcar) - 1)
                            {
                                maxcar = int.Parse(card_arr[j].ToString());
                                arrCHI3.Add(maxcar);
                                if (arrCHI3.Count == 5)//Cắt sảnh 5 lá
                                {
                                    break;
                                }
                            }//if               
                        }


                    }//for j

                    // Only a complete five-card chain is worth continuing; shorter ones fall
                    // through to the next start index.
                    if (arrCHI3.Count == 5)//Chi cuối có thể xếp được
                    {
                        // Removes the chain's cards from the working copy so the middle-row search
                        // sees only the remaining eight.
                        DeleteCards(card_arr, arrCHI3);
                        card_arr.Sort(BINHRule._DESC);

                        if (s == 1)
                        {
                            BINHRule.SwapA(card_arr);
                        }

                        // Same start-index bound as the outer search: with 8 cards left, j runs
                        // 0..3.
                        for (int j = 0; j < card_arr.Count - 4; j++)
                        {
                            arrCHI2.Clear();
                            // card_arr2 starts from the eight remaining cards on each j, so a
                            // failed attempt for one j leaves nothing behind for the next.
                            ArrayList card_arr2 = (ArrayList)card_arr.Clone();
                            card_arr2.Sort(BINHRule._DESC);

                            if (s == 1)
                            {
                                BINHRule.SwapA(card_arr2);
                            }

                            maxcar = int.Parse(card_arr[j].ToString());
                            arrCHI2.Add(maxcar);


                            for (int k = j + 1; k < (card_arr2.Count); k++)
                            {
                                // Unlike the last-row search, this branch also accepts a GetCard 5
                                // card right after a GetCard 1 card, alongside the GetCard 13
                                // case.
                                if (BINHRule.GetCard(int.Parse(card_arr2[k].ToString())) == 13 && BINHRule.GetCard(maxcar) == 1
                                     || BINHRule.GetCard(int.Parse(card_arr2[k].ToString())) == 5 && BINHRule.GetCard(maxcar) == 1 //A,A5
                                    )
                                {
                                    maxcar = int.Parse(card_arr2[k].ToString());
                                    arrCHI2.Add(maxcar);
                                    if (arrCHI2.Count == 5)//Cắt sảnh 5 lá
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    if (BINHRule.GetCard(int.Parse(card_arr2[k].ToString())) == BINHRule.GetCard(maxcar) - 1)
                                    {
                                        maxcar = int.Parse(card_arr2[k].ToString());
                                        arrCHI2.Add(maxcar);
                                        if (arrCHI2.Count == 5)//Cắt sảnh 5 lá
                                        {
                                            break;
                                        }
                                    }

                                }//if == 13 && GetCard
                            }//for k

                            if (arrCHI2.Count == 5)//Chi giữa có thể xếp được
                            {
                                DeleteCards(card_arr2, arrCHI2);//xóa card

                                // arrCHI1 becomes the same list as card_arr2, now holding the last
                                // three cards after both chains were removed.
                                arrCHI1 = card_arr2;
                                arrCHI1.Sort(BINHRule._DESC);

                                // In the second pass SwapA is applied to these three only when
                                // their first card's value is at least 12 * 4.
                                if (s == 1 && int.Parse(arrCHI1[0].ToString()) >= 12 * 4)
                                {
                                    BINHRule.SwapA(arrCHI1);
                                }

                                // The first start pair whose leftover three pass IsSANH wins; the
                                // seat's CardList is rewritten as 3 + 5 + 5 and the search stops.
                                if (BINHRule.IsSANH(arrCHI1))//Nếu là sảnh thì xếp xong lấy ra
                                {
                                    //xếp card
                                    ListUser[NoPlayer - 1].CardList.Clear();
                                    ListUser[NoPlayer - 1].CardList.AddRange(arrCHI1);
                                    ListUser[NoPlayer - 1].CardList.AddRange(arrCHI2);
                                    ListUser[NoPlayer - 1].CardList.AddRange(arrCHI3);
                                    return true;
                                }
                            }
                        }//for j

                    }// with tCHI3.Count == 5

                }

            } //for i
        } //for s

        return false;

    }

    /// <summary>
    /// For each card to delete, removes the first card in ListCard with the same parsed value, one
    /// occurrence per entry. Values not present are ignored, and string and boxed-int entries
    /// compare equal.
    /// </summary>
    private void DeleteCards(ArrayList ListCard, ArrayList ListCardDel)
    {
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

    /// <summary>
    /// Splits the seat's CardList by position into ChiDau (indexes 0-2), ChiGiua (3-7) and ChiCuoi
    /// (8-12) without reordering. The list must hold at least 13 cards, or the indexing throws;
    /// later scoring reads these three rows.
    /// </summary>
    public void CapNhatBai(int noPlayer)
    {
        ArrayList arrDoiThanCHI = (ArrayList)ListUser[noPlayer - 1].CardList.Clone();
        ArrayList CHI1 = new ArrayList();
        CHI1.Add(arrDoiThanCHI[0]);
        CHI1.Add(arrDoiThanCHI[1]);
        CHI1.Add(arrDoiThanCHI[2]);

        ArrayList CHI2 = new ArrayList();
        CHI2.Add(arrDoiThanCHI[3]);
        CHI2.Add(arrDoiThanCHI[4]);
        CHI2.Add(arrDoiThanCHI[5]);
        CHI2.Add(arrDoiThanCHI[6]);
        CHI2.Add(arrDoiThanCHI[7]);

        ArrayList CHI3 = new ArrayList();
        CHI3.Add(arrDoiThanCHI[8]);
        CHI3.Add(arrDoiThanCHI[9]);
        CHI3.Add(arrDoiThanCHI[10]);
        CHI3.Add(arrDoiThanCHI[11]);
        CHI3.Add(arrDoiThanCHI[12]);

        // New CardRow objects each time, so rows from an earlier call are not shared with the new
        // lists.
        ListUser[noPlayer - 1].ChiDau = new CardRow();
        ListUser[noPlayer - 1].ChiGiua = new CardRow();
        ListUser[noPlayer - 1].ChiCuoi = new CardRow();

        ListUser[noPlayer - 1].ChiDau.CardList = CHI1;
        ListUser[noPlayer - 1].ChiGiua.CardList = CHI2;
        ListUser[noPlayer - 1].ChiCuoi.CardList = CHI3;
    }

    /// <summary>
    /// Same positional 3/5/5 split as CapNhatBai. Each row is then sorted with _DESC, and CardList
    /// is rebuilt from the rows so its order matches the sorted rows.
    /// </summary>
    public void CapNhatBai2(int noPlayer)
    {
        ArrayList arrDoiThanCHI = (ArrayList)ListUser[noPlayer - 1].CardList.Clone();
        ArrayList CHI1 = new ArrayList();
        CHI1.Add(arrDoiThanCHI[0]);
        CHI1.Add(arrDoiThanCHI[1]);
        CHI1.Add(arrDoiThanCHI[2]);

        ArrayList CHI2 = new ArrayList();
        CHI2.Add(arrDoiThanCHI[3]);
        CHI2.Add(arrDoiThanCHI[4]);
        CHI2.Add(arrDoiThanCHI[5]);
        CHI2.Add(arrDoiThanCHI[6]);
        CHI2.Add(arrDoiThanCHI[7]);

        ArrayList CHI3 = new ArrayList();
        CHI3.Add(arrDoiThanCHI[8]);
        CHI3.Add(arrDoiThanCHI[9]);
        CHI3.Add(arrDoiThanCHI[10]);
        CHI3.Add(arrDoiThanCHI[11]);
        CHI3.Add(arrDoiThanCHI[12]);

        CHI1.Sort(BINHRule._DESC);
        CHI2.Sort(BINHRule._DESC);
        CHI3.Sort(BINHRule._DESC);

        ListUser[noPlayer - 1].ChiDau = new CardRow();
        ListUser[noPlayer - 1].ChiGiua = new CardRow();
        ListUser[noPlayer - 1].ChiCuoi = new CardRow();

        ListUser[noPlayer - 1].ChiDau.CardList = CHI1;
        ListUser[noPlayer - 1].ChiGiua.CardList = CHI2;
        ListUser[noPlayer - 1].ChiCuoi.CardList = CHI3;

        // CardList is cleared and refilled in place rather than replaced, so any other holder of
        // this same list object sees the new order.
        ListUser[noPlayer - 1].CardList.Clear();
        ListUser[noPlayer - 1].CardList.AddRange(ListUser[noPlayer - 1].ChiDau.CardList);
        ListUser[noPlayer - 1].CardList.AddRange(ListUser[noPlayer - 1].ChiGiua.CardList);
        ListUser[noPlayer - 1].CardList.AddRange(ListUser[noPlayer - 1].ChiCuoi.CardList);
    }

    /// <summary>
    /// Scores User1 against User2 for one row and writes only into User1's parallel arrays; User2's
    /// arrays are never touched. It must be called with indexChi 1 first, because that call appends
    /// the entry that the calls for rows 2 and 3 update.
    /// </summary>
    public void UpdateScoreCompare(CardRow chi1, CardRow chi2, BINHUser User1, BINHUser User2, int indexChi)
    {
        // Appends one zeroed record per opponent: opponent seat, three row results, point total
        // (arrRealChi) and row tally (arrChi). All later writes target the last index.
        if (indexChi == 1)
        {
            User1.arrNoPlayCompare.Add(User2.PlayerNo);
            User1.arrChi1Compare.Add(0);
            User1.arrChi2Compare.Add(0);
            User1.arrChi3Compare.Add(0);
            User1.arrRealChi.Add(0);
            User1.arrChi.Add(0);
        }

        // If only User1 has a special hand, the whole result is set on the row-1 call: arrRealChi
        // gets the CHI value for that kind (CHI.MB for kinds without their own case), arrChi gets
        // AN3, and all three rows read 1. The calls for rows 2 and 3 then return here without
        // changing anything.
        if (User1.IsMauBinh && !User2.IsMauBinh)
        {
            if (indexChi == 1)
            {
                switch (User1.KindMauBinh)
                {
                    case (int)BINHRule.KIND.MB_BONXAM:
                        {
                            User1.arrRealChi[User1.arrRealChi.Count - 1] = (int)(BINHRule.CHI.MB_BONXAM);
                            break;
                        }
                    case (int)BINHRule.KIND.MB_SANHRONG:
                        {
                            User1.arrRealChi[User1.arrRealChi.Count - 1] = (int)(BINHRule.CHI.MB_SANHRONG);
                            break;
                        }
                    case (int)BINHRule.KIND.MB_DONGHOA13:
                        {
                            User1.arrRealChi[User1.arrRealChi.Count - 1] = (int)(BINHRule.CHI.MB_DONGHOA13);
                            break;
                        }
                    case (int)BINHRule.KIND.MB_SAUDOI:
                        {
                            User1.arrRealChi[User1.arrRealChi.Count - 1] = (int)(BINHRule.CHI.MB_SAUDOI);
                            break;
                        }

                    default:
                        {
                            User1.arrRealChi[User1.arrRealChi.Count - 1] = (int)(BINHRule.CHI.MB);
                            break;
                        }

                }//switch. 
                User1.arrChi[User1.arrChi.Count - 1] = (int)(BINHRule.CHI.AN3);

                User1.arrChi1Compare[User1.arrChi1Compare.Count - 1] = 1;
                User1.arrChi2Compare[User1.arrChi2Compare.Count - 1] = 1;
                User1.arrChi3Compare[User1.arrChi3Compare.Count - 1] = 1;
            }
            return;
        }

        // Mirror image of the case above: User2's kind decides the value, written into User1's
        // record with a minus sign, and all three rows read -1.
        if (!User1.IsMauBinh && User2.IsMauBinh)
        {
            if (indexChi == 1)
            {
                switch (User2.KindMauBinh)
                {

                    case (int)BINHRule.KIND.MB_BONXAM:
                        {
                            User1.arrRealChi[User1.arrRealChi.Count - 1] = -(int)(BINHRule.CHI.MB_BONXAM);
                            break;
                        }
                    case (int)BINHRule.KIND.MB_SANHRONG:
                        {
                            User1.arrRealChi[User1.arrRealChi.Count - 1] = -(int)(BINHRule.CHI.MB_SANHRONG);
                            break;
                        }
                    case (int)BINHRule.KIND.MB_DONGHOA13:
                        {
                            User1.arrRealChi[User1.arrRealChi.Count - 1] = -(int)(BINHRule.CHI.MB_DONGHOA13);
                            break;
                        }
                    case (int)BINHRule.KIND.MB_SAUDOI:
                        {
                            User1.arrRealChi[User1.arrRealChi.Count - 1] = -(int)(BINHRule.CHI.MB_SAUDOI);
                            break;
                        }

                    default:
                        {
                            User1.arrRealChi[User1.arrRealChi.Count - 1] = -(int)(BINHRule.CHI.MB);
                            break;
                        }
                }//switch. 
                User1.arrChi[User1.arrChi.Count - 1] = -(int)(BINHRule.CHI.AN3);
                User1.arrChi1Compare[User1.arrChi1Compare.Count - 1] = -1;
                User1.arrChi2Compare[User1.arrChi2Compare.Count - 1] = -1;
                User1.arrChi3Compare[User1.arrChi3Compare.Count - 1] = -1;
            }
            return;
        }
        // Both hands are special: the larger KindMauBinh integer wins, and its winner's CHI value
        // is used.
        if (User1.IsMauBinh && User2.IsMauBinh)
        {
            if (indexChi == 1)
            {
                // The comparison is on the raw KIND enum values, so their numeric order sets which
                // special hand beats which.
                if (User1.KindMauBinh > User2.KindMauBinh)//User 1 win
                {
                    switch (User1.KindMauBinh)
                    {
                        case (int)BINHRule.KIND.MB_BONXAM:
                            {
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = (int)(BINHRule.CHI.MB_BONXAM);
                                break;
                            }
                        case (int)BINHRule.KIND.MB_SANHRONG:
                            {
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = (int)(BINHRule.CHI.MB_SANHRONG);
                                break;
                            }
                        case (int)BINHRule.KIND.MB_DONGHOA13:
                            {
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = (int)(BINHRule.CHI.MB_DONGHOA13);
                                break;
                            }
                        case (int)BINHRule.KIND.MB_SAUDOI:
                            {
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = (int)(BINHRule.CHI.MB_SAUDOI);
                                break;
                            }

                        default:
                            {
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = (int)(BINHRule.CHI.MB);
                                break;
                            }
                    }//switch. 
                    User1.arrChi[User1.arrChi.Count - 1] = (int)(BINHRule.CHI.AN3);
                    User1.arrChi1Compare[User1.arrChi1Compare.Count - 1] = 1;
                    User1.arrChi2Compare[User1.arrChi2Compare.Count - 1] = 1;
                    User1.arrChi3Compare[User1.arrChi3Compare.Count - 1] = 1;
                    return;
                }

                if (User1.KindMauBinh < User2.KindMauBinh)//User 2 wins
                {
                    switch (User2.KindMauBinh)
                    {

                        case (int)BINHRule.KIND.MB_BONXAM:
                            {
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = -(int)(BINHRule.CHI.MB_BONXAM);
                                break;
                            }
                        case (int)BINHRule.KIND.MB_SANHRONG:
                            {
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = -(int)(BINHRule.CHI.MB_SANHRONG);
                                break;
                            }
                        case (int)BINHRule.KIND.MB_DONGHOA13:
                            {
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = -(int)(BINHRule.CHI.MB_DONGHOA13);
                                break;
                            }
                        case (int)BINHRule.KIND.MB_SAUDOI:
                            {
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = -(int)(BINHRule.CHI.MB_SAUDOI);
                                break;
                            }

                        default:
                            {
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = -(int)(BINHRule.CHI.MB);
                                break;
                            }
                    }//switch. 
                    User1.arrChi[User1.arrChi.Count - 1] = -(int)(BINHRule.CHI.AN3);
                    User1.arrChi1Compare[User1.arrChi1Compare.Count - 1] = -1;
                    User1.arrChi2Compare[User1.arrChi2Compare.Count - 1] = -1;
                    User1.arrChi3Compare[User1.arrChi3Compare.Count - 1] = -1;
                    return;
                }

                //Equal
                User1.arrChi1Compare[User1.arrChi1Compare.Count - 1] = 0;
                User1.arrChi2Compare[User1.arrChi2Compare.Count - 1] = 0;
                User1.arrChi3Compare[User1.arrChi3Compare.Count - 1] = 0;

                // On equal kinds the record keeps its appended zeros; these lines reassign the
                // same value as an int.
                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString());
                User1.arrChi[User1.arrChi.Count - 1] = int.Parse(User1.arrChi[User1.arrChi.Count - 1].ToString());
            }
            return;
        }

        // Normal rows: a seat with IsPlay false loses to one that plays, two non-playing seats
        // tie, and two playing seats are ranked by BINHRule.CompareEqualCHI, whose 1, 0 and -1
        // select the cases below.
        int indexUserWin = 0;
        if (!User1.IsPlay && User2.IsPlay)
        {
            indexUserWin = -1;
        }
        else if (User1.IsPlay && !User2.IsPlay)
        {
            indexUserWin = 1;
        }
        else if (!User1.IsPlay && !User2.IsPlay)
        {
            indexUserWin = 0;
        }
        else if (User1.IsPlay && User2.IsPlay)
        {
            indexUserWin = BINHRule.CompareEqualCHI(chi1, chi2);
        }


        // Every row result adds or subtracts 1 to arrChi, so after three rows the tally is the net
        // rows won, from -3 to 3.
        switch (indexChi)
        {
            case 1:
                {
                    switch (indexUserWin)
                    {
                        case 1:
                            {
                                User1.arrChi1Compare[User1.arrChi1Compare.Count - 1] = 1;

                                // A front-row win adds MM_CHIDAU plus CalculateXamChiDau of
                                // User1's row; a loss subtracts the same terms computed from
                                // User2's row.
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + (int)(BINHRule.CHI.MM_CHIDAU);
                                User1.arrChi[User1.arrChi.Count - 1] = int.Parse(User1.arrChi[User1.arrChi.Count - 1].ToString()) + 1;

                                int lXam = BINHRule.CalculateXamChiDau(chi1);
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + lXam;
                                break;
                            }
                        case 0:
                            {
                                User1.arrChi1Compare[User1.arrChi1Compare.Count - 1] = 0;

                                // Ties go to FirstPlayer: that seat is scored as the winner. If
                                // neither seat is FirstPlayer the row stays 0 with no points, and
                                // this also applies when neither seat played.
                                if (User1.PlayerNo == FirstPlayer)
                                {
                                    User1.arrChi1Compare[User1.arrChi1Compare.Count - 1] = 1;

                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + (int)(BINHRule.CHI.MM_CHIDAU);
                                    User1.arrChi[User1.arrChi.Count - 1] = int.Parse(User1.arrChi[User1.arrChi.Count - 1].ToString()) + 1;

                                    int lXam = BINHRule.CalculateXamChiDau(chi1);
                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + lXam;
                                }
                                else if (User2.PlayerNo == FirstPlayer)//user 2 win
                                {
                                    User1.arrChi1Compare[User1.arrChi1Compare.Count - 1] = -1;

                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - (int)(BINHRule.CHI.MM_CHIDAU);
                                    User1.arrChi[User1.arrChi.Count - 1] = int.Parse(User1.arrChi[User1.arrChi.Count - 1].ToString()) - 1;

                                    int lXam = BINHRule.CalculateXamChiDau(chi2);
                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - lXam;
                                }
                                break;
                            }
                        case -1:
                            {
                                User1.arrChi1Compare[User1.arrChi1Compare.Count - 1] = -1;

                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - (int)(BINHRule.CHI.MM_CHIDAU);
                                User1.arrChi[User1.arrChi.Count - 1] = int.Parse(User1.arrChi[User1.arrChi.Count - 1].ToString()) - 1;

                                int lXam = BINHRule.CalculateXamChiDau(chi2);
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - lXam;
                                break;
                            }
                        default: break;
                    }
                    break;
                }
            case 2:
                {
                    switch (indexUserWin)
                    {
                        case 1:
                            {
                                User1.arrChi2Compare[User1.arrChi2Compare.Count - 1] = 1;

                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + (int)(BINHRule.CHI.MM_CHIGIUA);
                                User1.arrChi[User1.arrChi.Count - 1] = int.Parse(User1.arrChi[User1.arrChi.Count - 1].ToString()) + 1;

                                // A middle-row win scores MM_CHIGIUA, adds it a second time when
                                // GetType of the winning row is THU, then adds CalculateTuQuiGiua
                                // and CalculateThungPhaSanhGiua. So a THU middle row with both
                                // extras at 0 is worth 2 * MM_CHIGIUA.
                                if (BINHRule.GetType((ArrayList)chi1.CardList.Clone()) == (int)(BINHRule.KIND.THU))
                                {
                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + (int)(BINHRule.CHI.MM_CHIGIUA);
                                }

                                int lTuQuiGiua = BINHRule.CalculateTuQuiGiua(chi1);
                                int lThungPhaSanhGiua = BINHRule.CalculateThungPhaSanhGiua(chi1);
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + lTuQuiGiua;
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + lThungPhaSanhGiua;


                                break;
                            }
                        case 0:
                            {
                                User1.arrChi2Compare[User1.arrChi2Compare.Count - 1] = 0;
                                if (User1.PlayerNo == FirstPlayer)
                                {
                                    User1.arrChi2Compare[User1.arrChi2Compare.Count - 1] = 1;

                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + (int)(BINHRule.CHI.MM_CHIGIUA);
                                    User1.arrChi[User1.arrChi.Count - 1] = int.Parse(User1.arrChi[User1.arrChi.Count - 1].ToString()) + 1;

                                    if (BINHRule.GetType((ArrayList)chi1.CardList.Clone()) == (int)(BINHRule.KIND.THU))
                                    {
                                        User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + (int)(BINHRule.CHI.MM_CHIGIUA);
                                    }

                                    int lTuQuiGiua = BINHRule.CalculateTuQuiGiua(chi1);
                                    int lThungPhaSanhGiua = BINHRule.CalculateThungPhaSanhGiua(chi1);
                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + lTuQuiGiua;
                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + lThungPhaSanhGiua;

                                }
                                else if (User2.PlayerNo == FirstPlayer)//user 2 win
                                {
                                    User1.arrChi2Compare[User1.arrChi2Compare.Count - 1] = -1;

                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - (int)(BINHRule.CHI.MM_CHIGIUA);
                                    User1.arrChi[User1.arrChi.Count - 1] = int.Parse(User1.arrChi[User1.arrChi.Count - 1].ToString()) - 1;

                                    // The loss side takes the same terms from User2's row, chi2,
                                    // and subtracts them.
                                    if (BINHRule.GetType((ArrayList)chi2.CardList.Clone()) == (int)(BINHRule.KIND.THU))
                                    {
                                        User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - (int)(BINHRule.CHI.MM_CHIGIUA);
                                    }

                                    int lTuQuiGiua = BINHRule.CalculateTuQuiGiua(chi2);
                                    int lThungPhaSanhGiua = BINHRule.CalculateThungPhaSanhGiua(chi2);
                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - lTuQuiGiua;
                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - lThungPhaSanhGiua;
                                }

                                break;
                            }
                        case -1:
                            {
                                User1.arrChi2Compare[User1.arrChi2Compare.Count - 1] = -1;

                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - (int)(BINHRule.CHI.MM_CHIGIUA);
                                User1.arrChi[User1.arrChi.Count - 1] = int.Parse(User1.arrChi[User1.arrChi.Count - 1].ToString()) - 1;

                                if (BINHRule.GetType((ArrayList)chi2.CardList.Clone()) == (int)(BINHRule.KIND.THU))
                                {
                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - (int)(BINHRule.CHI.MM_CHIGIUA);
                                }

                                int lTuQuiGiua = BINHRule.CalculateTuQuiGiua(chi2);
                                int lThungPhaSanhGiua = BINHRule.CalculateThungPhaSanhGiua(chi2);
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - lTuQuiGiua;
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - lThungPhaSanhGiua;
                                break;
                            }
                        default: break;
                    }
                    break;
                }
            case 3:
                {
                    switch (indexUserWin)
                    {
                        case 1:
                            {
                                // Back-row scoring uses MM_CHICUOI plus the TuQuiCuoi and
                                // ThungPhaSanhCuoi extras of the winning row, with no THU
                                // doubling.
                                User1.arrChi3Compare[User1.arrChi3Compare.Count - 1] = 1;

                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + (int)(BINHRule.CHI.MM_CHICUOI);
                                User1.arrChi[User1.arrChi.Count - 1] = int.Parse(User1.arrChi[User1.arrChi.Count - 1].ToString()) + 1;

                                int lTuQuiCuoi = BINHRule.CalculateTuQuiCuoi(chi1);
                                int lThungPhaSanhCuoi = BINHRule.CalculateThungPhaSanhCuoi(chi1);
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + lTuQuiCuoi;
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + lThungPhaSanhCuoi;
                                break;
                            }
                        case 0:
                            {
                                User1.arrChi3Compare[User1.arrChi3Compare.Count - 1] = 0;

                                if (User1.PlayerNo == FirstPlayer)
                                {
                                    User1.arrChi3Compare[User1.arrChi3Compare.Count - 1] = 1;

                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + (int)(BINHRule.CHI.MM_CHICUOI);
                                    User1.arrChi[User1.arrChi.Count - 1] = int.Parse(User1.arrChi[User1.arrChi.Count - 1].ToString()) + 1;

                                    int lTuQuiCuoi = BINHRule.CalculateTuQuiCuoi(chi1);
                                    int lThungPhaSanhCuoi = BINHRule.CalculateThungPhaSanhCuoi(chi1);
                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + lTuQuiCuoi;
                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) + lThungPhaSanhCuoi;

                                }
                                else if (User2.PlayerNo == FirstPlayer)//user 2 win
                                {
                                    User1.arrChi3Compare[User1.arrChi3Compare.Count - 1] = -1;

                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - (int)(BINHRule.CHI.MM_CHICUOI);
                                    User1.arrChi[User1.arrChi.Count - 1] = int.Parse(User1.arrChi[User1.arrChi.Count - 1].ToString()) - 1;

                                    int lTuQuiCuoi = BINHRule.CalculateTuQuiCuoi(chi2);
                                    int lThungPhaSanhCuoi = BINHRule.CalculateThungPhaSanhCuoi(chi2);
                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - lTuQuiCuoi;
                                    User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - lThungPhaSanhCuoi;
                                }

                                break;
                            }
                        case -1:
                            {
                                User1.arrChi3Compare[User1.arrChi3Compare.Count - 1] = -1;

                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - (int)(BINHRule.CHI.MM_CHICUOI);
                                User1.arrChi[User1.arrChi.Count - 1] = int.Parse(User1.arrChi[User1.arrChi.Count - 1].ToString()) - 1;

                                int lTuQuiCuoi = BINHRule.CalculateTuQuiCuoi(chi2);
                                int lThungPhaSanhCuoi = BINHRule.CalculateThungPhaSanhCuoi(chi2);
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - lTuQuiCuoi;
                                User1.arrRealChi[User1.arrRealChi.Count - 1] = int.Parse(User1.arrRealChi[User1.arrRealChi.Count - 1].ToString()) - lThungPhaSanhCuoi;
                                break;
                            }
                        default: break;
                    }
                    break;
                }
            default: break;
        }
    }

    /// <summary>
    /// Settles the round. It scores each pair of occupied seats once in seat order from
    /// FirstPlayer, then applies CalculateAn3Chi to occupied seats without a special hand, then
    /// CalculateTinhXi to every occupied seat. The NumA adjustment runs last, so the doubling does
    /// not multiply it. Rows must already be set by CapNhatBai or CapNhatBai2, and FirstPlayer must
    /// be 1..4.
    /// </summary>
    public void SoSanhBai()
    {
        int noPlay = FirstPlayer;
        int noPlayCompare = 0;

        // Visits all four seats once, starting at FirstPlayer and wrapping 4 back to 1.
        for (int i = 1; i <= (4 - 0); i++)
        {
            if (ListUser[noPlay - 1].UserID > 0)
            {
                noPlayCompare = noPlay + 1;

                // Opponents are also walked with wrap-around, starting just after noPlay; the j
                // loop reaches noPlay itself once and skips it.
                noPlayCompare = noPlayCompare > 4 ? 1 : noPlayCompare;

                for (int j = 1; j <= 4; j++)
                {

                    if ((noPlayCompare != noPlay) && (ListUser[noPlayCompare - 1].UserID > 0))
                    {
                        bool checkfirst = true;

                        // A pair is skipped when the other seat has already recorded this seat as
                        // an opponent. With FirstPlayer 3 and all seats occupied, seat 3 records
                        // 4, 1 and 2, seat 4 records 1 and 2, seat 1 records 2, and seat 2 records
                        // none.
                        for (int k = 0; k < ListUser[noPlayCompare - 1].arrNoPlayCompare.Count; k++)
                        {
                            if (noPlay == int.Parse(ListUser[noPlayCompare - 1].arrNoPlayCompare[k].ToString()))
                            {
                                checkfirst = false;
                                break;
                            }
                        }
                        // The three calls must stay in row order 1, 2, 3, because only the row-1
                        // call appends the record the others update.
                        if (checkfirst)
                        {
                            UpdateScoreCompare(ListUser[noPlay - 1].ChiDau, ListUser[noPlayCompare - 1].ChiDau,
                                                        ListUser[noPlay - 1], ListUser[noPlayCompare - 1], 1);
                            UpdateScoreCompare(ListUser[noPlay - 1].ChiGiua, ListUser[noPlayCompare - 1].ChiGiua,
                                                        ListUser[noPlay - 1], ListUser[noPlayCompare - 1], 2);
                            UpdateScoreCompare(ListUser[noPlay - 1].ChiCuoi, ListUser[noPlayCompare - 1].ChiCuoi,
                                                        ListUser[noPlay - 1], ListUser[noPlayCompare - 1], 3);
                        }
                    }

                    noPlayCompare++;
                    noPlayCompare = noPlayCompare > 4 ? 1 : noPlayCompare;

                }//for j
            }
            noPlay++;
            noPlay = noPlay > 4 ? 1 : noPlay;
        }//for i

        //Tinh toán an trọn vẹn
        for (int i = 1; i <= 4; i++)
        {
            // Seats with a special hand skip the doubling; their totals were fixed in
            // UpdateScoreCompare.
            if (ListUser[i - 1].UserID > 0 && !ListUser[i - 1].IsMauBinh)
            {
                CalculateAn3Chi(ListUser[i - 1]);
            }
        }

        // Runs after every seat's doubling so each NumA difference is added exactly once and
        // undoubled.
        for (int i = 1; i <= 4; i++)
        {
            if (ListUser[i - 1].UserID > 0)
            {
                CalculateTinhXi(ListUser[i - 1]);
            }
        }

    }//SOSANHBAI


    /// <summary>
    /// Doubles the point total of each record whose tally equals AN3 or -AN3. A -AN3 record is
    /// doubled only when the opponent has no special hand. With four dealt seats, a player who
    /// swept all three opponents gets a second doubling on all three of those pairings, found both
    /// in the player's own records and in the records other seats hold against the player.
    /// </summary>
    public void CalculateAn3Chi(BINHUser user)
    {
        for (int i = 0; i < user.arrChi.Count; i++)
        {
            if (int.Parse(user.arrChi[i].ToString()) == (int)(BINHRule.CHI.AN3))// user an 3 chi
            {
                if (!user.IsMauBinh)
                {
                    user.arrRealChi[i] = int.Parse(user.arrRealChi[i].ToString()) * 2;
                }
            }
            else if (int.Parse(user.arrChi[i].ToString()) == -(int)(BINHRule.CHI.AN3))// user bi an 3 chi
            {
                // The opponent's seat comes from the parallel arrNoPlayCompare entry at the same
                // index.
                if (!ListUser[int.Parse(user.arrNoPlayCompare[i].ToString()) - 1].IsMauBinh)
                {
                    user.arrRealChi[i] = int.Parse(user.arrRealChi[i].ToString()) * 2;

                }
            }
        }

        // The sweep bonus applies only when TotalUser is 4, so there are three opponents and a
        // full sweep totals 3 * 3.
        if (TotalUser == 4)
        {
            int cGetAll = 0;
            for (int i = 0; i < user.arrNoPlayCompare.Count; i++)
            {
                if (int.Parse(user.arrChi[i].ToString()) == (int)(BINHRule.CHI.AN3)) //user an 
                {
                    cGetAll = cGetAll + 3;
                }
                else
                {
                    // Any own record that is not AN3 ends the method at once, so no sweep bonus is
                    // possible; a seat with no own records skips this loop with cGetAll at 0.
                    return;
                }
            }

            // Pairings this seat did not record live in other seats' records with -AN3 against it.
            // Example with FirstPlayer 1: seat 2 holds records against 3 and 4 (6 points here),
            // and seat 1's -AN3 record against seat 2 adds the last 3.
            if (cGetAll < 3 * 3)
            {
                int noPlay = user.PlayerNo;

                for (int i = 1; i <= 4; i++)
                {
                    noPlay = noPlay + 1;
                    noPlay = noPlay > 4 ? 1 : noPlay;

                    BINHUser tempUser;
                    tempUser = ListUser[noPlay - 1];


                    if (noPlay != user.PlayerNo && tempUser.UserID > 0)
                    {
                        for (int j = 0; j < tempUser.arrNoPlayCompare.Count; j++)
                        {
                            // Each match adds 3, and the scan stops once 9 is reached.
                            if (int.Parse(tempUser.arrNoPlayCompare[j].ToString()) == user.PlayerNo
                                 &&
                                 int.Parse(tempUser.arrChi[j].ToString()) == -(int)(BINHRule.CHI.AN3)
                             )
                            {
                                cGetAll = cGetAll + 3;

                                if (cGetAll == 3 * 3)
                                {
                                    break;
                                }

                            }
                        }

                        if (cGetAll == 3 * 3)
                        {
                            break;
                        }

                    }//if(noPlay != user.PlayerNo

                }//for
            }//if( cGetAll < 3 * 3 )
            // The first loop of this method already doubled the user's own AN3 entries, so here
            // they are doubled a second time.
            if (cGetAll == 3 * 3)
            {
                int cGetAn3 = 0;

                for (int i = 0; i < user.arrNoPlayCompare.Count; i++)
                {
                    if (int.Parse(user.arrChi[i].ToString()) == (int)(BINHRule.CHI.AN3)) //user an 
                    {
                        user.arrRealChi[i] = int.Parse(user.arrRealChi[i].ToString()) * 2;
                        cGetAn3++;
                    }
                }
                // Fewer than three own doublings means the rest are the -AN3 entries other seats
                // hold against this user, and those are doubled on the other seats' arrays.
                if (cGetAn3 < 3)
                {
                    int noPlay = user.PlayerNo;
                    for (int i = 1; i <= 4; i++)
                    {
                        noPlay = noPlay + 1;
                        noPlay = noPlay > 4 ? 1 : noPlay;

                        BINHUser tempUser;
                        tempUser = ListUser[noPlay - 1];


                        if (noPlay != user.PlayerNo && tempUser.UserID > 0)
                        {
                            for (int j = 0; j < tempUser.arrNoPlayCompare.Count; j++)
                            {
                                if (int.Parse(tempUser.arrNoPlayCompare[j].ToString()) == user.PlayerNo
                                     &&
                                     int.Parse(tempUser.arrChi[j].ToString()) == -(int)(BINHRule.CHI.AN3)
                                 )
                                {
                                    tempUser.arrRealChi[j] = int.Parse(tempUser.arrRealChi[j].ToString()) * 2;
                                    cGetAn3++;
                                    if (cGetAn3 == 3)
                                    {
                                        break;
                                    }

                                }
                            }

                            if (cGetAn3 == 3)
                            {
                                break;
                            }

                        }//if(noPlay != user.PlayerNo

                    }//for
                }
            }

        }

    }//CalculateAn3Chi

    /// <summary>
    /// For each recorded opponent, adds this seat's NumA and subtracts the opponent's; NumA 2
    /// against 0 adds 2 to that record's total.
    /// </summary>
    public void CalculateTinhXi(BINHUser user)
    {
        for (int i = 0; i < user.arrNoPlayCompare.Count; i++)
        {
            BINHUser tmpUser = ListUser[int.Parse(user.arrNoPlayCompare[i].ToString()) - 1];
            user.arrRealChi[i] = int.Parse(user.arrRealChi[i].ToString()) + user.NumA - tmpUser.NumA;
        }
    }

    /// <summary>
    /// Returns false when any seat 1..TotalUser for which Global._manager.CheckLeaver is false has
    /// IsPlay false; with TotalUser 0, or all such seats playing, it returns true.
    /// </summary>
    public bool IsWin()
    {
        for (int i = 1; i <= TotalUser; i++)
        {
            // Seats for which CheckLeaver returns true are skipped whatever their IsPlay is.
            if (!Global._manager.CheckLeaver(i))
            {
                if (!ListUser[i - 1].IsPlay)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Serialises every record of every occupied seat, walking seats from FirstPlayer with
    /// wrap-around. Records are joined by '|' and each reads
    /// "seat,opponent,row1,row2,row3,realChi,chi", for example "3,4,1,-1,1,2,1".
    /// </summary>
    public string MatchResult()
    {
        string rString = "";

        int noPlay = FirstPlayer;
        for (int i = 1; i <= 4; i++)
        {
            BINHUser tempUser;
            tempUser = ListUser[noPlay - 1];

            if (tempUser.UserID > 0)  
            {
                for (int k = 0; k < tempUser.arrNoPlayCompare.Count; k++)
                {
                    // Each record is prefixed with '|', and the Substring(1) below drops the
                    // leading one.
                    rString = rString + "|";
                    rString = rString + tempUser.PlayerNo + ",";
                    rString = rString + tempUser.arrNoPlayCompare[k] + ",";
                    rString = rString + tempUser.arrChi1Compare[k] + ",";
                    rString = rString + tempUser.arrChi2Compare[k] + ",";
                    rString = rString + tempUser.arrChi3Compare[k] + ",";
                    rString = rString + tempUser.arrRealChi[k] + ",";
                    rString = rString + tempUser.arrChi[k];
                }
            }

            noPlay++;
            noPlay = noPlay > 4 ? 1 : noPlay;

        }//for i

        rString = rString.Substring(1);

        return rString;
    }

    public void AutoWinScore(int PlayerID)
    {
    }

    /// <summary>
    /// Only marks the seat as unavailable; its cards, records and UserID are kept.
    /// </summary>
    public void UserExit(int PlayerID)
    {
        this.ListUser[PlayerID - 1].isAvailable = false;
    }

    /// <summary>
    /// Zeroes the counters; ListUser, FirstPlayer and MatchKey keep their values.
    /// </summary>
    public void ResetBoard()
    {
        this.TotalUser = 0;
        this.kindWinWhite = 0;
        this.CardSelect1 = 0;
        this.CardSelect2 = 0;
    }

    /// <summary>
    /// Matches on PlayerNo, not list position, but only within the first TotalUser seats; returns 0
    /// when none matches.
    /// </summary>
    public int getUserID(int noPlayer)
    {
        for (int i = 1; i <= TotalUser; i++)
        {
            if (ListUser[i - 1].PlayerNo == noPlayer)
            {
                return ListUser[i - 1].UserID;
            }
        }
        return 0;
    }

    /// <summary>
    /// Scans all four seats and returns the first matching NickName, or "" when no seat has this
    /// UserID.
    /// </summary>
    public string GetNickNameByUserID(int UserID)
    {
        for (int i = 1; i <= 4; i++)
        {
            if (ListUser[i - 1].UserID == UserID)
            {
                return ListUser[i - 1].NickName;
            }
        }
        return "";
    }

    public string GetNickNameByNoPlayer(int NoPlayer)
    {
        for (int i = 1; i <= 4; i++)
        {
            if (ListUser[i - 1].PlayerNo == NoPlayer)
            {
                return ListUser[i - 1].NickName;
            }
        }
        return "";
    }

    /// <summary>
    /// Scans all four seats, so a UserID present in two seats returns the lower seat; null when
    /// absent.
    /// </summary>
    public BINHUser GetUserByUserID(int UserID)
    {
        for (int i = 1; i <= 4; i++)
        {
            if (ListUser[i - 1].UserID == UserID)
            {
                return ListUser[i - 1];
            }
        }
        return null;
    }

    /// <summary>
    /// Direct index by seat number with no check; values outside 1..4 throw.
    /// </summary>
    public BINHUser GetUserByNoPlayer(int NoPlayer)
    {
        return ListUser[NoPlayer - 1];
    }



}
