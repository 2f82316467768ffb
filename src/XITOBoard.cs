/*
 * Holds a five-seat card table and ranks the seated players against each other. Each seat is a
 * XITOUser in ListUser. A seat counts as occupied only when its UserID is positive, and as still
 * in the hand while IsAvailable is true. GetUserBet and CalculateResult compare every pair of
 * occupied seats through CompareCard1 and add the wins to NumWin, then sort the players with
 * XITORule._DESC2. CompareCard1 either reads each player's CardType string or, at the end of a
 * match, sorts copies of the played cards and passes them to Compare5Card; the other methods reset
 * stake state, count active players, mark losers and map between user IDs, seat numbers and
 * nicknames.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class XITOBoard
{
    // Khai bao bien
    public int TotalUser;
    /// <summary>
    /// Always holds five entries, created by the constructor and never removed, so every loop runs
    /// i over 1..5 and reads index i - 1; an empty seat is one whose UserID is not positive.
    /// </summary>
    public List<XITOUser> ListUser;
    public int CurrentUser;
    public int CountCard;
    /// <summary>
    /// Cleared together with BetMax and every seat's CoinFollow by ResetFollowCoin.
    /// </summary>
    public bool IsThrowCoinBet;
    public double BetMax; // Tiền lớn nhất khi chơi
    public String MatchKey;
    /// <summary>
    /// When true, Compare5Card lets XITORule.Compare2SANH decide between hands of types 9 and 5
    /// instead of its plain top-card rules.
    /// </summary>
    public bool IsUseTo52La;

    /// <summary>
    /// Constructor
    /// </summary>
    public XITOBoard()
    {
        CurrentUser = 0;
        IsThrowCoinBet = false;
        BetMax = 0;
        IsUseTo52La = false;
        ListUser = new List<XITOUser>();
        // Creating all five seats up front keeps the fixed index range 0..4 valid even before any
        // player joins.
        ListUser.Add(new XITOUser());
        ListUser.Add(new XITOUser());
        ListUser.Add(new XITOUser());
        ListUser.Add(new XITOUser());
        ListUser.Add(new XITOUser());
    }



    /// <summary>
    /// Returns the UserID of the first occupied seat whose PlayerNo matches, or 0 when none does;
    /// empty seats are skipped, so 0 also covers a seat with no user.
    /// </summary>
    public int getUserID(int noPlayer)
    {
        for (int i = 1; i <= 5; i++)
        {
            if (ListUser[i - 1].PlayerNo == noPlayer && ListUser[i - 1].UserID > 0)
            {
                return ListUser[i - 1].UserID;
            }
        }

        return 0;
    }

    /// <summary>
    /// Cap nhat so nguoi choi
    /// </summary>
    public void UpdateTotalUser(int Total)
    {
        TotalUser = Total;
    }

   

    /// <summary>
    /// Tính người so Bài Xito
    /// </summary>
    public int GetUserBet()
    {
        // NumWin is cleared first because the loop below only adds to it; without this a second
        // call would stack on the previous counts.
        for (int i = 1; i <= 5; i++)
        {
            this.ListUser[i - 1].NumWin = 0;
        }

        // Visits each unordered pair once, with i from 1 to 4 and j from i + 1 to 5, which gives
        // 10 pairs for five seats. Example: three occupied, available seats where seat 1 beats
        // seats 2 and 3 and seat 2 beats seat 3 end with NumWin 2, 1 and 0.
        for (int i = 1; i < 5; i++)
        {
            for (int j = i + 1; j <= 5; j++)
            {
                XITOUser user1 = this.ListUser[i - 1];
                XITOUser user2 = this.ListUser[j - 1];
                if (user1.UserID > 0 && user2.UserID > 0)
                {

                    if (user1.IsAvailable == true && user2.IsAvailable == true)
                    {
                        // With isEnd false the comparison uses each player's CardType summary. A
                        // false result, which includes a tie, credits user2.
                        if (this.CompareCard1(user1, user2, false))
                        {
                            user1.NumWin++;
                        }
                        else
                        {
                            user2.NumWin++;
                        }
                    }
                    else if (user1.IsAvailable == true && user2.IsAvailable == false)
                    {
                        user1.NumWin++;
                    }
                    else if (user1.IsAvailable == false && user2.IsAvailable == true)
                    {
                        user2.NumWin++;
                    }
                }

            }


        }

        // Only occupied seats are ranked; at least one must exist, or reading index 0 below
        // throws.
        ArrayList arrayList = new ArrayList();
        for (int i = 1; i <= 5; i++)
        {
            XITOUser user = this.ListUser[i - 1];
            if (user.UserID > 0)
            {
                arrayList.Add(user);
            }
        }

        // The user at index 0 after sorting with XITORule._DESC2 is the one whose PlayerNo is
        // returned.
        arrayList.Sort(XITORule._DESC2);
        // On equal NumWin the order is left to the sort.
        return ((XITOUser)arrayList[0]).PlayerNo;




    }

    /// <summary>
    /// Compare1
    /// </summary>
    private bool CompareCard1(XITOUser user1, XITOUser user2, bool isEnd)
    {
        // result starts false, so any branch that leaves it unset gives the win to user2. This
        // covers equal ranks in cases 8, 4 and 7, and any CompareEqualRAC value other than 1.
        bool result = false;

        if (isEnd)
        {
            // Clones keep each player's own ListCardPlay order intact, because the sort here and
            // the one inside Compare5Card both work in place.
            ArrayList list1 = (ArrayList)user1.ListCardPlay.Clone();
            ArrayList list2 = (ArrayList)user2.ListCardPlay.Clone();

            list1.Sort(XITORule._DESC);
            list2.Sort(XITORule._DESC);
            result = Compare5Card(list1, list2);
            return result;
        }

        // Kiem tra dai diem
        string cardType1 = user1.CardType(this);
        string cardType2 = user2.CardType(this);
        string[] _type1 = cardType1.Split(';')[0].Split(',');
        string[] _card1 = cardType1.Split(';')[1].Split(',');
        string[] _type2 = cardType2.Split(';')[0].Split(',');
        string[] _card2 = cardType2.Split(';')[1].Split(',');
        int _cardType1 = int.Parse(_type1[0]);
        int _cardType2 = int.Parse(_type2[0]);
        int _MaxCard1 = -1;
        int _MaxCard2 = -1;

        // A higher type number wins outright; the switch only settles ties between equal types.
        if (_cardType1 > _cardType2)
        {
            result = true;
        }
        else if (_cardType1 < _cardType2)
        {
            result = false;
        }
        else
        {
            switch (_cardType1)
            {
                case 9:
                    // A GetCard value of 1 is raised to 14 so it ranks above 13. The higher top
                    // value wins, and on equal values the smaller GetStyle of the first card wins.
                    _MaxCard1 = XITORule.GetCard(int.Parse(_card1[0]));
                    _MaxCard2 = XITORule.GetCard(int.Parse(_card2[0]));
                    _MaxCard1 = _MaxCard1 == 1 ? 14 : _MaxCard1;
                    _MaxCard2 = _MaxCard2 == 1 ? 14 : _MaxCard2;
                    if (_MaxCard1 > _MaxCard2)
                    {
                        result = true;
                    }
                    else if (_MaxCard1 < _MaxCard2)
                    {
                        result = false;
                    }
                    else if (XITORule.GetStyle(int.Parse(_card1[0])) < XITORule.GetStyle(int.Parse(_card2[0])))
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                    break;
                case 6:
                    // Walks both card lists position by position, raising 1 to 14, and returns at
                    // the first difference. It needs _card2 to have at least as many entries as
                    // _card1. Only when every position matches does the GetStyle of the first card
                    // decide.
                    for (int i = 0; i < _card1.Length; i++)
                    {
                        int checkCard1 = XITORule.GetCard(int.Parse(_card1[i]));
                        int checkCard2 = XITORule.GetCard(int.Parse(_card2[i]));
                        checkCard1 = checkCard1 == 1 ? 14 : checkCard1;
                        checkCard2 = checkCard2 == 1 ? 14 : checkCard2;
                        if (checkCard1 > checkCard2)
                        {
                            return true;
                        }
                        else if (checkCard1 < checkCard2)
                        {
                            return false;
                        }
                    }
                    if (XITORule.GetStyle(int.Parse(_card1[0])) < XITORule.GetStyle(int.Parse(_card2[0])))
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                    break;
                case 5:

                    // Unlike case 9, the lower top value wins here: 5 against 9 returns true.
                    // Equal values fall through to the GetStyle check.
                    _MaxCard1 = XITORule.GetCard(int.Parse(_card1[0]));
                    _MaxCard2 = XITORule.GetCard(int.Parse(_card2[0]));
                    _MaxCard1 = _MaxCard1 == 1 ? 14 : _MaxCard1;
                    _MaxCard2 = _MaxCard2 == 1 ? 14 : _MaxCard2;
                    if (_MaxCard1 < _MaxCard2)
                    {
                        result = true;
                    }
                    else if (_MaxCard1 > _MaxCard2)
                    {
                        result = false;
                    }
                    else if (XITORule.GetStyle(int.Parse(_card1[0])) < XITORule.GetStyle(int.Parse(_card2[0])))
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                    break;
                case 8:
                case 4:
                case 7:
                    // The value is read from the type list rather than the cards, and only a
                    // strictly higher one returns true.
                    _MaxCard1 = int.Parse(_type1[1]);
                    _MaxCard2 = int.Parse(_type2[1]);
                    _MaxCard1 = _MaxCard1 == 1 ? 14 : _MaxCard1;
                    _MaxCard2 = _MaxCard2 == 1 ? 14 : _MaxCard2;
                    if (_MaxCard1 > _MaxCard2)
                    {
                        result = true;
                    }
                    break;
                case 3:
                    _MaxCard1 = int.Parse(_type1[1]);
                    _MaxCard2 = int.Parse(_type2[1]);
                    _MaxCard1 = _MaxCard1 == 1 ? 14 : _MaxCard1;
                    _MaxCard2 = _MaxCard2 == 1 ? 14 : _MaxCard2;

                    if (_MaxCard1 > _MaxCard2)
                    {
                        //Kiem tra bo 2 dau
                        result = true;
                    }
                    else if (_MaxCard1 < _MaxCard2)
                    {
                        result = false;
                    }
                    else
                    {
                        // The third value of the type list is compared as parsed, without the
                        // 1-to-14 raise. If it also ties, the larger first raw card code wins.
                        int cardDoi1 = int.Parse(_type1[2]);
                        int cardDoi2 = int.Parse(_type2[2]);

                        if (cardDoi1 > cardDoi2)
                        {
                            result = true;
                        }
                        else if (cardDoi1 < cardDoi2)
                        {
                            result = false;
                        }
                        else
                        {
                            int card1 = int.Parse(_card1[0]);
                            int card2 = int.Parse(_card2[0]);
                            if (card1 > card2)
                            {
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                    break;
                case 2:                    
                    _MaxCard1 = int.Parse(_type1[1]);
                    _MaxCard2 = int.Parse(_type2[1]);
                    _MaxCard1 = _MaxCard1 == 1 ? 14 : _MaxCard1;
                    _MaxCard2 = _MaxCard2 == 1 ? 14 : _MaxCard2;
                    if (_MaxCard1 > _MaxCard2)
                    {
                        result = true;
                    }
                    else if (_MaxCard1 < _MaxCard2)
                    {
                        result = false;
                    }
                    else
                    {
                        // With three card codes, both lists go to XITORule.CompareEqualRAC, which
                        // must return 1 for user1 to win. Any other count compares the first raw
                        // card codes, and the larger one wins.
                        if (_card1.Length == 3)
                        {

                            ArrayList listCard1 = new ArrayList(_card1);
                            ArrayList listCard2 = new ArrayList(_card2);
                            if (XITORule.CompareEqualRAC(listCard1, listCard2) == 1)
                            {
                                result = true;
                            }
                        }
                        else
                        {
                            if (int.Parse(_card1[0]) > int.Parse(_card2[0]))
                            {
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                    break;
                case 1:
                    // Four or more card codes go through CompareEqualRAC. Fewer fall back to the
                    // first raw card code, where the larger one wins and a tie goes to user2.
                    if (_card1.Length >= 4)
                    {

                        ArrayList listCard1 = new ArrayList(_card1);
                        ArrayList listCard2 = new ArrayList(_card2);
                        if (XITORule.CompareEqualRAC(listCard1, listCard2) == 1)
                        {
                            result = true;
                        }
                    }
                    else
                    {
                        if (int.Parse(_card1[0]) > int.Parse(_card2[0]))
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    break;
            }
        }

        return result;
    }

    /// <summary>
    /// Compare5
    /// </summary>
    public bool Compare5Card(ArrayList arr1, ArrayList arr2)
    {
        bool result = false;
        // Both lists are sorted in place, so the caller sees the new order; CompareCard1 passes
        // clones for this reason.
        arr1.Sort(XITORule._DESC);
        arr2.Sort(XITORule._DESC);
        // As in CompareCard1, a higher type number wins outright and the switch only breaks ties.
        int type1 = XITORule.GetType(arr1);
        int type2 = XITORule.GetType(arr2);

        if (type1 > type2)
        {
            result = true;
        }
        else if (type1 < type2)
        {
            result = false;
        }
        else
        {
            // card1 and card2 are the top GetCard values after the descending sort, with 1 raised
            // to 14; only the case 9 branch without IsUseTo52La reads them.
            int card1 = XITORule.GetCard(int.Parse(arr1[0].ToString()));
            int card2 = XITORule.GetCard(int.Parse(arr2[0].ToString()));
            card1 = card1 == 1 ? 14 : card1;
            card2 = card2 == 1 ? 14 : card2;

            switch (type1)
            {
                case 9:
                    // Compare2SANH returning 1 means arr1 wins and -1 means arr2 wins. Any other
                    // value falls to the smaller GetStyle of the first cards.
                    if (IsUseTo52La == true)
                    {
                        // Xét trường hợp đặc biệt 5-2
                        int comResult = XITORule.Compare2SANH(arr1, arr2);
                        if (comResult == 1)
                        {
                            result = true;
                        }
                        else if (comResult == -1)
                        {
                            result = false;
                        }
                        else
                        {
                            if (XITORule.GetStyle(int.Parse(arr1[0].ToString())) < XITORule.GetStyle(int.Parse(arr2[0].ToString())))
                            {
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                    else
                    {
                        if (card1 > card2)
                        {
                            result = true;
                        }
                        else if (card1 < card2)
                        {
                            result = false;
                        }
                        else
                        {
                            if (XITORule.GetStyle(int.Parse(arr1[0].ToString())) < XITORule.GetStyle(int.Parse(arr2[0].ToString())))
                            {
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                    break;
                case 8:

                    // The higher GetCardTUQUI value wins; equal values leave result false.
                    if (XITORule.GetCardTUQUI(arr1) > XITORule.GetCardTUQUI(arr2))
                    {
                        result = true;
                    }
                    break;
                case 6:
                    // Uses the same position-by-position scan as CompareCard1, over arr1.Count
                    // entries, so arr2 must be at least as long.
                    for (int i = 0; i < arr1.Count; i++)
                    {
                        int checkCard1 = XITORule.GetCard(int.Parse(arr1[i].ToString()));
                        int checkCard2 = XITORule.GetCard(int.Parse(arr2[i].ToString()));
                        checkCard1 = checkCard1 == 1 ? 14 : checkCard1;
                        checkCard2 = checkCard2 == 1 ? 14 : checkCard2;
                        if (checkCard1 > checkCard2)
                        {
                            return true;
                        }
                        else if (checkCard1 < checkCard2)
                        {
                            return false;
                        }
                    }
                    if (XITORule.GetStyle(int.Parse(arr1[0].ToString())) < XITORule.GetStyle(int.Parse(arr2[0].ToString())))
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                    break;
                case 5:
                    // In this branch a Compare2SANH tie goes to the larger first raw card code.
                    if (IsUseTo52La == true)
                    {
                        // Xét trường hợp đặc biệt 5-2
                        int comResult = XITORule.Compare2SANH(arr1, arr2);
                        if (comResult == 1)
                        {
                            result = true;
                        }
                        else if (comResult == -1)
                        {
                            result = false;
                        }
                        else
                        {
                            if (int.Parse(arr1[0].ToString()) > int.Parse(arr2[0].ToString()))
                            {
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                    else
                    {
                        // Without IsUseTo52La, the smaller first raw code wins and equal codes
                        // leave result false.
                        if (int.Parse(arr1[0].ToString()) < int.Parse(arr2[0].ToString()))
                        {
                            result = true;
                        }
                        else if (int.Parse(arr1[0].ToString()) > int.Parse(arr2[0].ToString()))
                        {
                            result = false;
                        }
                    }
                    break;


                case 4:
                case 7:
                    // Compares the raw codes at index 2 of each descending list; equal codes count
                    // as a loss for arr1.
                    if (int.Parse(arr1[2].ToString()) > int.Parse(arr2[2].ToString()))
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                    break;
                case 3:
                    // Compare2THU, Compare2ZACH and CompareEqualRAC must each return exactly 1 for
                    // arr1 to win; any other value leaves result false.
                    if (XITORule.Compare2THU(arr1, arr2) == 1)
                    {
                        result = true;
                    }
                    break;
                case 2:
                    if (XITORule.Compare2ZACH(arr1, arr2) == 1)
                    {
                        result = true;
                    }
                    break;
                case 1:
                    if (XITORule.CompareEqualRAC(arr1, arr2) == 1)
                    {
                        result = true;
                    }
                    break;
            }
        }



        return result;
    }

    /// <summary>
    /// Mạt cược đã thấy
    /// </summary>
    public void ResetFollowCoin()
    {
        // Clears the stake of every seat, empty ones included, along with the table-wide bet
        // state, so the next betting round starts from zero.
        for (int i = 1; i <= 5; i++)
        {
            ListUser[i - 1].CoinFollow = 0;
            ListUser[i - 1].IsChangeBet = false;
        }
        IsThrowCoinBet = false;
        BetMax = 0;
    }

    /// <summary>
    /// Tinh ket qua
    /// </summary>
    public ArrayList CalculateResult()
    {
        // Scores the pairs the same way as GetUserBet, but isEnd true makes CompareCard1 compare
        // full card lists through Compare5Card.
        for (int i = 1; i <= 5; i++)
        {
            this.ListUser[i - 1].NumWin = 0;
        }

        for (int i = 1; i < 5; i++)
        {
            for (int j = i + 1; j <= 5; j++)
            {
                XITOUser user1 = this.ListUser[i - 1];
                XITOUser user2 = this.ListUser[j - 1];
                if (user1.UserID > 0 && user2.UserID > 0)
                {

                    if (user1.IsAvailable == true && user2.IsAvailable == true)
                    {
                        if (this.CompareCard1(user1, user2, true))
                        {
                            user1.NumWin++;
                        }
                        else
                        {
                            user2.NumWin++;
                        }
                    }
                    else if (user1.IsAvailable == true && user2.IsAvailable == false)
                    {
                        user1.NumWin++;
                    }
                    else if (user1.IsAvailable == false && user2.IsAvailable == true)
                    {
                        user2.NumWin++;
                    }
                }

            }


        }

        // Unlike GetUserBet, this returns the whole sorted list of occupied seats, so a table with
        // no occupied seat gives an empty list rather than throwing.
        ArrayList arrayList = new ArrayList();
        for (int i = 1; i <= 5; i++)
        {
            XITOUser user = this.ListUser[i - 1];
            if (user.UserID > 0)
            {
                arrayList.Add(user);
            }
        }


        arrayList.Sort(XITORule._DESC2);
        return arrayList;

    }

    /// <summary>
    /// Tìm số người chơi
    /// </summary>
    public int GetAmountUserAvailable()
    {
        // Counts occupied seats still in the hand; EndMatch applies the same test.
        int count = 0;
        for (int i = 1; i <= 5; i++)
        {
            XITOUser user = ListUser[i - 1];
            if (user.UserID > 0 && user.IsAvailable == true)
            {
                count++;
            }
        }

        return count;

    }

    /// <summary>
    /// Cập nhật người thua
    /// </summary>
    public void UpdateLoser(XITOUser _User)
    {
        // The guard makes repeat calls harmless: KindResult is set to 11 only the first time a
        // player still in the hand is marked.
        if (_User.IsAvailable == true)
        {
            _User.IsAvailable = false;
            _User.KindResult = 11;
        }
    }

    /// <summary>
    /// Khi nào kết thúc game XITO 
    /// </summary>
    /// <returns>True : Tức là chỉ còn một người chơi, kết thúc game</returns>
    public bool EndMatch()
    {
        int numUserAvailable = 0;

        for (int i = 1; i <= 5; i++)
        {
            XITOUser user = ListUser[i - 1];
            if (user.UserID > 0 && user.IsAvailable == true)
            {
                numUserAvailable++;
            }
        }

        // The match ends only when exactly one player remains. Zero remaining players returns
        // false, and so do two or more.
        if (numUserAvailable == 1)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// Kiem tra so nguoi choi con Coin de choi
    /// </summary>
    public int CountUserHasCoin()
    {

        int countUser = 0;
        for (int i = 1; i <= 5; i++)
        {
            XITOUser user = ListUser[i - 1];
            // A seat is counted only if it is occupied, still in the hand and has Coin above zero.
            if (user.UserID > 0 && user.IsAvailable == true && user.Coin > 0)
            {
                countUser++;
            }
        }

        return countUser;
    }

    /// <summary>
    /// Returns 0 when no occupied seat has this UserID; a UserID of 0 or less never matches because
    /// of the first test.
    /// </summary>
    public int GetNoPlayer(int UserID)
    {
        int _noPlayer = 0;
        for (int i = 1; i <= 5; i++)
        {
            XITOUser XITOUser = ListUser[i - 1];
            if (XITOUser.UserID > 0 && XITOUser.UserID == UserID)
            {
                return XITOUser.PlayerNo;

            }
        }

        return _noPlayer;
    }


    /// <summary>
    /// Get Nickname
    /// </summary>
    public String GetNickNameByUserID(int UserID)
    {
        // Returns an empty string when no occupied seat has this UserID.
        for (int i = 1; i <= 5; i++)
        {
            if (ListUser[i - 1].UserID > 0 && ListUser[i - 1].UserID == UserID)
            {
                return ListUser[i - 1].NickName;
            }
        }
        return "";
    }

    /// <summary>
    /// Runs the same search as getUserID; 0 means no occupied seat has that PlayerNo.
    /// </summary>
    public int GetUserIDByNo(int NoPlayer)
    {
        int _UserID = 0;
        for (int i = 1; i <= 5; i++)
        {
            XITOUser XITOUser = ListUser[i - 1];
            if (XITOUser.UserID > 0 && XITOUser.PlayerNo == NoPlayer)
            {
                return XITOUser.UserID;

            }
        }

        return _UserID;
    }

    public XITOUser GetUserByNoPlayer(int NoPlayer)
    {
        // Indexes by seat position NoPlayer - 1 instead of matching the PlayerNo field. NoPlayer
        // must be 1 to 5, or the list throws ArgumentOutOfRangeException. An empty seat is
        // returned as it is.
        return ListUser[NoPlayer - 1
            ];
    }


}
