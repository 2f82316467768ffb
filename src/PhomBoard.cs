/*
 * Tracks the state of a four-seat card table: seat n maps to ListUser[n-1], and a seat counts as
 * occupied when its user's UserID is above 0. PlayCard records the last discard in CardBefore and
 * UserBefore. CheckAnPhom tests that card against part of a hand, and DoAnPhom applies the take,
 * advances the star pair UserStarBefore and UserStarAfter, renumbers OrderDownCard and moves a
 * played card. Phoms that are laid down live in ListBoardPhom, which DownListPhomCanDown fills and
 * DownListCardCanAdd extends. The comparers at the end order card values and PhomUser objects for
 * ArrayList.Sort.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PhomBoard
{
    public int TotalUser;
    public List<PhomUser> ListUser;
    /// <summary>
    /// Seat numbers, 1 to 4, of the star pair that MoveStar advances and UpdateLoser repairs.
    /// </summary>
    public int UserStarBefore;
    public int UserStarAfter;
    /// <summary>
    /// LowRank is the next WinRank handed out by UpdateLoser; UpdateTotalUser sets both ranks.
    /// </summary>
    public int HighRank;
    public int LowRank;
    /// <summary>
    /// Holds the Phom objects laid on the table, each tagged with its owner seat in noPlayerBelong.
    /// </summary>
    public ArrayList ListBoardPhom;
    public ArrayList ListCardCanDown;
    public bool IsFirstPlay;
    public int CurrentUser;
    /// <summary>
    /// The last discarded card and its seat, set by PlayCard, read by CheckAnPhom and DoAnPhom, and
    /// reset to -1 after a take.
    /// </summary>
    public int CardBefore;
    public int UserBefore;
    public int KeepChot;
    public string MatchKey;
    public ArrayList ListCardCanAdd;
    public ArrayList ListCardCanAddRemove;
    public ArrayList ListCardCanDownRemove;
    public int PlayerKeepStarLucky;
    public bool UseStarLucky;
	public bool UseUCaK;
    public PhomBoard()
    {
        ListBoardPhom = new ArrayList();
        ListCardCanDown = new ArrayList();
        IsFirstPlay = false;
        UserStarBefore = 0;
        UserStarAfter = 0;
        CurrentUser = 0;
        CardBefore = 1;
        UserBefore = -1;
        UseStarLucky = false;
		UseUCaK = false;
        PlayerKeepStarLucky = -1;
        ListCardCanAddRemove = new ArrayList();
        ListCardCanDownRemove = new ArrayList();
        ListCardCanAdd = new ArrayList();
        ListUser = new List<PhomUser>();
        // Four entries are created up front so lookups for seats 1 to 4 always find an object,
        // whether or not the seat is occupied.
        ListUser.Add(new PhomUser());
        ListUser.Add(new PhomUser());
        ListUser.Add(new PhomUser());
        ListUser.Add(new PhomUser());
    }
    public PhomUser GetUserByNoPlayer(int NoPlayer)
    {
        try
        {
            // A seat outside 1 to 4 throws inside the try, so the error is logged and null is
            // returned.
            return ListUser[NoPlayer - 1];
        }
        catch (System.Exception ex)
        {
            Debug.Log("GetUserByNoPlayer :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
        return null;
    }
    /// <summary>
    /// Steps backward with 1 wrapping to 4 and stops at the first occupied seat. From seat 1 with
    /// seat 4 empty and seat 3 occupied it returns 3; if no other seat is occupied, four steps
    /// return the starting seat itself.
    /// </summary>
    public int GetBeforeUser(int NoUser)
    {
        try
        {
            int NoUser1 = NoUser;
            for (int i = 1; i <= 4; i++)
            {
                NoUser1 = NoUser1 - 1;
                NoUser1 = NoUser1 == 0 ? 4 : NoUser1;
                if (GetUserByNoPlayer(NoUser1).UserID > 0)
                {
                    break;
                }
            }
            return NoUser1;
        }
        catch (System.Exception ex)
        {
            Debug.Log("GetBeforeUser :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
        return -1;
    }
    /// <summary>
    /// Same walk as GetBeforeUser but forward, with 4 wrapping to 1; it checks only UserID, not
    /// IsAvailable.
    /// </summary>
    public int GetNextUserForMoveStar(int NoUser)
    {
        try
        {
            int NoUser1 = NoUser;
            for (int i = 1; i <= 4; i++)
            {
                NoUser1 = NoUser1 + 1;
                NoUser1 = NoUser1 > 4 ? 1 : NoUser1;
                if (GetUserByNoPlayer(NoUser1).UserID > 0)
                {
                    break;
                }
            }
            return NoUser1;
        }
        catch (System.Exception ex)
        {
            Debug.Log("GetNextUserForMoveStar :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
        return -1;
    }
    /// <summary>
    /// Advances CurrentUser to the next occupied seat, wrapping at TotalUser rather than 4; with
    /// TotalUser 3 and CurrentUser 3, the next seat is 1.
    /// </summary>
    public int GetNextUser()
    {
        try
        {
            int NoUser = CurrentUser;
            for (int i = 1; i <= 4; i++)
            {
                NoUser = NoUser + 1;
                NoUser = NoUser > TotalUser ? 1 : NoUser;
				if (GetUserByNoPlayer(NoUser).UserID > 0 )
                {
                    break;
                }
            }
            CurrentUser = NoUser;
			// CurrentUser is already updated here, but the caller gets 0 when that seat has 4
			// played cards.
			if (GetUserByNoPlayer(NoUser).ListCardAlreadyPlay.Count==4) {
				NoUser = 0;
			}
            return NoUser;
        }
        catch (System.Exception ex)
        {
            Debug.Log("GetNextUser :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
        return -1;
    }
    /// <summary>
    /// Returns the cards of ListCardCanDown that appear in no phom of ListBoardPhom, comparing
    /// parsed integers so 12 and "12" match; the parameters hide the fields of the same names.
    /// </summary>
    public ArrayList GetLeftCard(ArrayList ListCardCanDown, ArrayList ListBoardPhom)
    {
        try
        {
            ArrayList lstCardLeft = new ArrayList();
            for (int i = 0; i < ListCardCanDown.Count; i++)
            {
                bool bolDown = false;
                for (int j = 0; j < ListBoardPhom.Count; j++)
                {
                    Phom ocMau = (Phom)ListBoardPhom[j];
                    for (int k = 0; k < ocMau.CardList.Count; k++)
                    {
                        if (int.Parse(ListCardCanDown[i].ToString()) == int.Parse(ocMau.CardList[k].ToString()))
                        {
                            bolDown = true;
                            break;
                        }
                    }
                    if (bolDown)
                    {
                        break;
                    }
                }
                if (!bolDown)
                {
                    lstCardLeft.Add(ListCardCanDown[i]);
                }
            }
            return lstCardLeft;
        }
        catch (System.Exception ex)
        {
            Debug.Log("GetNextUser :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
        return null;
    }
    public int getUserID(int noPlayer)
    {
        try
        {
            // Seat 0 or below gives 0 without a lookup; a seat above 4 throws, is logged and also
            // gives 0.
            if (noPlayer <= 0)
            {
                return 0;
            }
            return ListUser[noPlayer - 1].UserID;
        }
        catch (System.Exception ex)
        {
            Debug.Log("getUserID :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
        return 0;
    }
    /// <summary>
    /// Returns the matching user's PlayerNo, or 0 when no occupied seat has this UserID; a UserID
    /// of 0 or below therefore always gives 0.
    /// </summary>
    public int GetNoPlayer(int UserID)
    {
        try
        {
            int lintIndexOnBoard = 0;
            for (int i = 1; i <= 4; i++)
            {
                PhomUser ocPaylistdata = GetUserByNoPlayer(i);
                if (ocPaylistdata.UserID > 0 && ocPaylistdata.UserID == UserID)
                {
                    return ocPaylistdata.PlayerNo;
                }
            }
            return lintIndexOnBoard;
        }
        catch (System.Exception ex)
        {
            Debug.Log("GetNoPlayer :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
        return -1;
    }
    public string GetNickNameByUserID(int UserID)
    {
        try
        {
          
            for (int i = 1; i <= 4; i++)
            {
                PhomUser ocPaylistdata = GetUserByNoPlayer(i);
                if (ocPaylistdata.UserID > 0 && ocPaylistdata.UserID == UserID)
                {
                    return ocPaylistdata.NickName;
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("GetNickNameByUserID :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
        return "";
    }
    public bool IsCayChot(int PlayerNo)
    {
        // True once the seat has 3 or more played cards, which DoAnPhom uses to decide whether a
        // take also scores.
        if (GetUserByNoPlayer(PlayerNo).ListCardAlreadyPlay.Count >= 3)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Counts occupied seats holding exactly 4 played cards and returns true at 3 or more, whatever
    /// TotalUser is.
    /// </summary>
    public bool IsLastUserDownCard()
    {
        int lintCountUser = 0;
        for (int i = 1; i <= 4; i++)
        {
            PhomUser ocPaylistdata = GetUserByNoPlayer(i);
            if (ocPaylistdata.UserID > 0)
            {
                if (ocPaylistdata.ListCardAlreadyPlay.Count == 4)
                {
                    lintCountUser++;
                }
            }
        }
        if (lintCountUser >= 3)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Empty seats are skipped, so a table with no occupied seat returns true.
    /// </summary>
    public  bool IsAllUserDownCard()
    {
        for (int i = 1; i <= 4; i++)
        {
            PhomUser ocPaylistdata = GetUserByNoPlayer(i);
            if (ocPaylistdata.UserID > 0)
            {
                if (ocPaylistdata.ListCardAlreadyPlay.Count < 4)
                {
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Scans only seats 1 to TotalUser and does not check UserID, unlike HasUserU.
    /// </summary>
    public bool HasUserUDen()
    {
        for (int i = 1; i <= TotalUser; i++)
        {
            if (GetUserByNoPlayer(i).KindResult == 3)
            {
                return true;
            }
        }
        return false;
    }
    public bool HasUserU()
    {
        for (int i = 1; i <= 4; i++)
        {
            PhomUser ocPaylistdata = GetUserByNoPlayer(i);
            if (ocPaylistdata.UserID > 0)
            {
                if (ocPaylistdata.KindResult == 1)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Works on a clone, so the caller's list never gains CardBefore; PhomRule.IsPhom judges the
    /// combined list.
    /// </summary>
    public bool CheckAnPhom(ArrayList CardList)
    {
        ArrayList lstCardCheck = (ArrayList)CardList.Clone();
        lstCardCheck.Add(CardBefore);
        if (PhomRule.IsPhom(lstCardCheck))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// A seat blocks the end only when it is occupied, still available and has fewer than 4 played
    /// cards; losers marked by UpdateLoser no longer count.
    /// </summary>
    public bool isEnd()
    {
        for (int i = 1; i <= 4; i++)
        {
            PhomUser user = GetUserByNoPlayer(i);
            if (user.UserID > 0 && user.IsAvailable && user.ListCardAlreadyPlay.Count < 4)
            {
                return false;
            }
        }
        
        return true;
    }

    /// <summary>
    /// Checks seats in order 1 to 4 and returns the PlayerNo of the first occupied one whose CountK
    /// is 3 or more, else 0.
    /// </summary>
    public int FoundPlayer3K()
    {
        for (int i = 1; i <= 4; i++)
        {
            PhomUser user = GetUserByNoPlayer(i);
            if (user.UserID > 0)
            {
                if (user.CountK() >= 3)
                {
                    return user.PlayerNo;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Resets per-round state only; ListUser, ListCardCanAdd, TotalUser, the ranks, MatchKey,
    /// UseStarLucky and UseUCaK keep their values.
    /// </summary>
    public void ResetBoard()
    {
        ListBoardPhom.Clear();
        ListCardCanDown.Clear();
        IsFirstPlay = false;
        UserStarBefore = 0;
        UserStarAfter = 0;
        CurrentUser = 0;
        CardBefore = -1;
        UserBefore = -1;
        KeepChot = 0;
        PlayerKeepStarLucky = -1;
        ListCardCanAddRemove = new ArrayList();
        ListCardCanDownRemove = new ArrayList();
    }
    /// <summary>
    /// With Total 4, LowRank starts at 3, so successive losers get WinRank 3, then 2, and so on.
    /// </summary>
    public void UpdateTotalUser(int Total)
    {
        TotalUser = Total;
        HighRank = -1;
        LowRank = Total - 1;
    }
    public void UpdateLoser(PhomUser _User)
    {
        // The IsAvailable check makes repeat calls for the same user do nothing, so each loser
        // takes one rank.
        if (_User.IsAvailable)
        {
            _User.WinRank = LowRank;
            LowRank--;
            _User.IsAvailable = false;
            _User.KindResult = 4;
            // If the loser held UserStarAfter, the star passes to the next occupied seat after
            // them, and UserStarBefore becomes the occupied seat before them.
            if (_User.PlayerNo == UserStarAfter)
            {
                UserStarAfter = GetNextUserForMoveStar(_User.PlayerNo);
                UserStarBefore = GetBeforeUser(_User.PlayerNo);
            }
        }
    }
    /// <summary>
    /// Starting at UserStarAfter and wrapping through all four seats, numbers occupied seats 1, 2,
    /// 3 in turn. With the star at 3 and seats 1, 3 and 4 occupied, seat 3 gets 1, seat 4 gets 2
    /// and seat 1 gets 3. UserStarAfter must be 1 to 4, because the direct ListUser index here is
    /// not guarded.
    /// </summary>
    public void UpdateOrderDownCard()
    {
        int userDownCard = UserStarAfter;
        int userIndex = 1;
        int Order = 1;
        while (userIndex <= 4)
        {
            PhomUser ocPaylistdata = GetUserByNoPlayer(userDownCard);
            if (ListUser[userDownCard - 1].UserID > 0)
            {
                ((PhomUser)ListUser[userDownCard - 1]).OrderDownCard = Order;
                Order++;
            }
            userDownCard++;
            userDownCard = userDownCard > 4 ? 1 : userDownCard;
            userIndex++;
        }
    }
    /// <summary>
    /// Shifts the star pair forward by one occupied seat, then renumbers the order in which cards
    /// are laid down.
    /// </summary>
    public void MoveStar()
    {
        int UserAfter = GetNextUserForMoveStar(UserStarAfter);
        UserStarBefore = UserStarAfter;
        UserStarAfter = UserAfter;
        UpdateOrderDownCard();
    }
    public void MoveCard()
    {
        // Nothing moves when the current player holds the new star, or when the UserStarBefore
        // seat has no played card to give.
        if (CurrentUser == UserStarAfter)
        {
            return;
        }
        PhomUser ocStar = GetUserByNoPlayer(UserStarBefore);
        if (ocStar.ListCardAlreadyPlay.Count == 0)
        {
            return;
        }
        // Takes the last played card of UserStarBefore's seat and appends it to UserBefore's
        // played cards; after MoveStar in DoAnPhom, UserStarBefore is the seat that held the star
        // until then.
        PhomUser ocStarnew = GetUserByNoPlayer(UserBefore);
        int MoveCard = int.Parse(ocStar.ListCardAlreadyPlay[ocStar.ListCardAlreadyPlay.Count - 1].ToString());
        ocStarnew.ListCardAlreadyPlayAdd(MoveCard);
        ocStar.ListCardAlreadyPlayDelete(ocStar.ListCardAlreadyPlay.Count - 1);
    }
    /// <summary>
    /// Recording CardBefore and UserBefore here is what lets CheckAnPhom and DoAnPhom see the card
    /// just discarded.
    /// </summary>
    public void PlayCard(int CardID, int PlayerNo)
    {
        GetUserByNoPlayer(PlayerNo).PlayCard(CardID);
        CardBefore = CardID;
        UserBefore = PlayerNo;
    }
    public void UpdateAnCAYCHOT(int NoPlayerAn, int NoPlayerBiAn)
    {
        PhomUser ocAn = GetUserByNoPlayer(NoPlayerAn);
        PhomUser bican = GetUserByNoPlayer(NoPlayerBiAn);
        // The taker gains one point and the seat taken from loses one, and the taker's NumChot
        // count goes up by one.
        ocAn.Score = ocAn.Score + 1;
        bican.Score = bican.Score -1;
        ocAn.NumChot = ocAn.NumChot + 1;
    }
    /// <summary>
    /// Returns "taker,source", such as "2,1", when the taker already has 3 or more played cards,
    /// otherwise an empty string. The order matters: the source's last played card is removed
    /// before MoveStar and MoveCard, and CardBefore and UserBefore are cleared only afterwards,
    /// because MoveCard still reads UserBefore.
    /// </summary>
    public string DoAnPhom(ArrayList CardList, int PlayerNo)
    {
        string ThangChot = "";
        //Them phom vao trong danh sach an
        ArrayList lstCardCheck = (ArrayList)CardList.Clone();
        lstCardCheck.Add(CardBefore);
        PhomUser ocAn = GetUserByNoPlayer(PlayerNo);
        PhomUser ocBiAn = GetUserByNoPlayer(UserBefore);
        ocAn.AddPhomAn(CardBefore, UserBefore, lstCardCheck);
        if (IsCayChot(PlayerNo))
        {
            UpdateAnCAYCHOT(PlayerNo, UserBefore);
            ThangChot = PlayerNo + "," + UserBefore;
        }
        //Xoa nhung la bai phom trong danh sach da dang va thay the list an phom voi 1 la bai bat dau trong danh sach an
        //Xoa 1 la bai trong ds da dang ben nguoi bi an phom
        ocAn.DeleteCardPlay(CardList);
        ocBiAn.ListCardAlreadyPlayDelete(ocBiAn.ListCardAlreadyPlay.Count - 1);
        //Thay singal sao lua
        //Dung khi nguoi an phom la nguoi di sau nguoi bai truoc
        MoveStar();
        MoveCard();
        CardBefore = -1;
        UserBefore = -1;
        lstCardCheck.Clear();
        return ThangChot;
    }

    /// <summary>
    /// Works in two passes over a copy of the cards. First, each group that PhomRule.GetDAY finds
    /// is appended to the first board phom that still passes IsDAY when merged with it, sorted high
    /// to low. Then each card that is left on its own joins the first phom that still passes
    /// IsTUQUI or IsDAY with it. In both passes a card goes to at most one phom, because of the
    /// break.
    /// </summary>
    public void DownListCardCanAdd(int NoPlayer, ArrayList arrCardAdd)
    {
        PhomUser ocdown = GetUserByNoPlayer(NoPlayer);
        ArrayList arr = (ArrayList)arrCardAdd.Clone();
        ArrayList lstRemove = new ArrayList();
        //Xư lý cay day
        ArrayList lstDAY = PhomRule.GetDAY((ArrayList)arr.Clone());
        for (int i = 0; i < lstDAY.Count; i++)
        {
            for (int j = 0; j < ListBoardPhom.Count; j++)
            {
                Phom ocMau = (Phom)ListBoardPhom[j];
                ArrayList temp = (ArrayList)((ArrayList)lstDAY[i]).Clone();
                temp.AddRange(ocMau.CardList);
                temp.Sort(PhomRule._DESC);
                if (PhomRule.IsDAY(temp))
                {
                    ocMau.CardList.AddRange((ArrayList)lstDAY[i]);
                    lstRemove.AddRange((ArrayList)lstDAY[i]);
                    break;
                }
            }
        }
        // Takes the cards already placed as groups out of the working copy, so the single-card
        // pass does not add them a second time.
        PhomRule.DeteleCards(arr, lstRemove);
        for (int i = 0; i < arr.Count; i++)
        {
            for (int j = 0; j < ListBoardPhom.Count; j++)
            {
                Phom ocMau = (Phom)ListBoardPhom[j];
                ArrayList temp = (ArrayList)(ocMau.CardList.Clone());
                temp.Add(arr[i]);
                temp.Sort(PhomRule._DESC);
                if (PhomRule.IsTUQUI(temp) || PhomRule.IsDAY(temp))
                {
                    ocMau.CardList.Add(arr[i]);
                    break;
                }
            }
        }

        // The whole arrCardAdd list is passed to DeleteCardPlay, including cards that no phom
        // accepted.
        ocdown.DeleteCardPlay(arrCardAdd);
    }
    /// <summary>
    /// Adds each Phom object by reference to this.ListBoardPhom, not to the parameter of the same
    /// name, so later additions by DownListCardCanAdd change those same objects. Each phom is
    /// sorted high to low, tagged with the seat, and its cards go to DeleteCardPlay.
    /// </summary>
    public void DownListPhomCanDown(int NoPlayer, ArrayList ListPhom, ArrayList ListBoardPhom)
    {
        PhomUser ocdown = GetUserByNoPlayer(NoPlayer);
        for (int i = 0; i < ListPhom.Count; i++)
        {
            Phom ocPhom = (Phom)ListPhom[i];
            ocPhom.CardList.Sort(PhomRule._DESC);
            ocPhom.noPlayerBelong = NoPlayer;
            this.ListBoardPhom.Add(ocPhom);
            ocdown.DeleteCardPlay(ocPhom.CardList);
        }
    }    
    /// <summary>
    /// Parses text such as "1,2,3;4,5,6" into one Phom for each semicolon group, keeping the values
    /// as strings that later reads parse; an empty input gives one Phom holding one empty string.
    /// </summary>
    public ArrayList ListPhomFromData(string strData)
    {
        ArrayList lstMang = new ArrayList();
        string[] arrPhom = strData.Split(';');
        for (int i = 0; i < arrPhom.Length; i++)
        {
            Phom MauBai = new Phom(new ArrayList(arrPhom[i].Split(',')));
            lstMang.Add(MauBai);
        }
        return lstMang;
    }
}
/// <summary>
/// Returns 0 for equal values; sorts high to low.
/// </summary>
public class PHOMDESC : IComparer
{
	/// <summary>
	/// Values are parsed from ToString, so ints and numeric strings can be mixed; Compare(5, 9)
	/// returns 1, which puts 9 before 5.
	/// </summary>
	public int Compare (object x, object y)
	{
		if (int.Parse (x.ToString ()) < int.Parse (y.ToString ())) {
			return 1;
		} else if (int.Parse (x.ToString ()) == int.Parse (y.ToString ())) {
			return 0;
		} else {
			return -1;
		}
	}
}
public class PHOMDESC2 : IComparer
{
	/// <summary>
	/// Orders users by CardListScore from highest to lowest; on equal scores, the higher
	/// OrderDownCard comes first. Scores 10 and 8 put the 10 first.
	/// </summary>
	public int Compare (object x, object y)
	{
		PhomUser a = (PhomUser)x;
		PhomUser b = (PhomUser)y;
        if (a.CardListScore < b.CardListScore)
        {
            return 1;
        }
        else if (a.CardListScore == b.CardListScore&&a.OrderDownCard<b.OrderDownCard)
        {
            return 1;
        }
        else if (a.CardListScore == b.CardListScore&&a.OrderDownCard==b.OrderDownCard)
        {
            return 0;
        }
        else
        {
            return -1;
        }
	}
}
public class PHOMDESC3 : IComparer
{
	/// <summary>
	/// The arguments are swapped into a and b, and the result sorts users by WinRank from lowest to
	/// highest: Compare with WinRank 3 and 1 returns 1, so 1 comes first.
	/// </summary>
	public int Compare (object x, object y)
	{
		PhomUser a = (PhomUser)y;
		PhomUser b = (PhomUser)x;
		if (b.WinRank > a.WinRank) {
			return 1;
		} else if (b.WinRank == a.WinRank) {
			return 0;
		} else {
			return -1;
		}
	}
}
public class PHOMASC : IComparer
{
	/// <summary>
	/// Sorts card values from lowest to highest, parsed the same way as in PHOMDESC.
	/// </summary>
	public int Compare (object x, object y)
	{
		if (int.Parse (x.ToString ()) > int.Parse (y.ToString ())) {
			return 1;
		} else if (int.Parse (x.ToString ()) == int.Parse (y.ToString ())) {
			return 0;
		} else {
			return -1;
		}
	}
}
