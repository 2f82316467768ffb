using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Seats are numbered 1 to 4 and map to ListUser index seat minus one; a seat with UserID 0 or less
/// counts as empty. UserAfter is the last player who played in the round, UserBefore the one he
/// beat; they are equal when the round has just started.
/// </summary>
public class TLDLBoard
{
    public List<TLDLUser> ListUser = new List<TLDLUser> { new TLDLUser(), new TLDLUser(), new TLDLUser(), new TLDLUser() };
    public string MatchKey = "";
    public int CurrentUser;
    public ArrayList CurrentCards = new ArrayList();     // the play to beat
    public int CardFirstPlay = -1;
    public bool IsFirstPlay;
    public int UserBefore;
    public int UserAfter;

    public TLDLUser GetUserByNoPlayer(int NoPlayer)
    {
        return ListUser[NoPlayer - 1];
    }

    public int getUserID(int noPlayer)
    {
        // Seat 0 or below means no player and maps to UserID 0.
        return noPlayer <= 0 ? 0 : ListUser[noPlayer - 1].UserID;
    }

    /// <summary>
    /// 0 when no occupied seat holds this UserID.
    /// </summary>
    public int GetNoPlayer(int UserID)
    {
        TLDLUser user = ListUser.FirstOrDefault(u => u.UserID > 0 && u.UserID == UserID);
        return user == null ? 0 : user.PlayerNo;
    }

    public string GetNickNameByUserID(int UserID)
    {
        TLDLUser user = ListUser.FirstOrDefault(u => u.UserID > 0 && u.UserID == UserID);
        return user == null ? "" : user.NickName;
    }

    bool IsPlaying(TLDLUser user) => user.UserID > 0 && user.IsAvailable && user.CardList.Count > 0;

    int NextRank() => ListUser.Count(u => u.WinRank > 0) + 1;

    /// <summary>
    /// Takes the cards out of the player's hand and puts them on the table. Returns the finish move
    /// "p06|seat|place|mk" when the hand is now empty, else "".
    /// </summary>
    public string PlayCards(int player, ArrayList cards)
    {
        TLDLUser user = ListUser[player - 1];
        foreach (object card in cards)
        {
            object inHand = user.CardList.Cast<object>().FirstOrDefault(c => c.ToString() == card.ToString());
            if (inHand != null)
                user.CardList.Remove(inHand);
        }
        user.IsInRound = true;
        CurrentCards = cards;
        UserBefore = UserAfter;
        UserAfter = player;
        IsFirstPlay = false;
        if (user.CardList.Count > 0)
            return "";
        user.WinRank = NextRank();
        return "p06|" + player + "|" + user.WinRank + "|" + MatchKey;
    }

    public void UserPass(int player)
    {
        ListUser[player - 1].IsInRound = false;
    }

    /// <summary>
    /// Clears the table for a new round led by UserAfter.
    /// </summary>
    public void NewRound()
    {
        CurrentCards = new ArrayList();
        UserBefore = UserAfter;
        foreach (TLDLUser user in ListUser)
            user.IsInRound = true;
    }

    /// <summary>
    /// After a player finishes: the match is over when nextPlay is the only player left holding
    /// cards. Returns the end move (see EndGame), else "".
    /// </summary>
    public string ProcessLastPlayer(int nextPlay)
    {
        return ListUser.Any(u => u.PlayerNo != nextPlay && IsPlaying(u)) ? "" : EndGame();
    }

    /// <summary>
    /// After a player leaves: the match is over when at most one player is left holding cards.
    /// </summary>
    public string ProcessLastPlayer2()
    {
        return ListUser.Count(IsPlaying) > 1 ? "" : EndGame();
    }

    /// <summary>
    /// The player still holding cards comes last. "p10|r1,r2,r3,r4|mk" gives the place of seats 1
    /// to 4, 0 for an empty seat or a player who quit.
    /// </summary>
    string EndGame()
    {
        foreach (TLDLUser user in ListUser.Where(u => IsPlaying(u) && u.WinRank == 0))
            user.WinRank = NextRank();
        return "p10|" + string.Join(",", ListUser.Select(u => u.WinRank)) + "|" + MatchKey;
    }
}
