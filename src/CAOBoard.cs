using System.Collections.Generic;

/// <summary>
/// Holds the eight seats of one table; ListUser always has eight entries, seat n at index n - 1, and
/// an empty seat has UserID 0.
/// </summary>
public class CAOBoard
{
    public int TotalUser;
    public List<CAOUser> ListUser;
    public string MatchKey;

    public CAOBoard()
    {
        ListUser = new List<CAOUser>();
        for (int i = 1; i <= 8; i++)
        {
            ListUser.Add(new CAOUser());
        }
    }

    /// <summary>
    /// Cap nhat so nguoi choi
    /// </summary>
    public void UpdateTotalUser(int Total)
    {
        TotalUser = Total;
    }

    /// <summary>
    /// Cập nhật người thua: a player whose hand is opened or who stops is no longer in the round.
    /// </summary>
    public void UpdateLoser(CAOUser _User)
    {
        if (_User.IsAvailable == true)
        {
            _User.IsAvailable = false;
        }
    }

    public int GetNoPlayer(int UserID)
    {
        for (int i = 1; i <= 8; i++)
        {
            if (ListUser[i - 1].UserID > 0 && ListUser[i - 1].UserID == UserID)
            {
                return ListUser[i - 1].PlayerNo;
            }
        }
        return 0;
    }

    public string GetNickNameByUserID(int UserID)
    {
        for (int i = 1; i <= 8; i++)
        {
            if (ListUser[i - 1].UserID > 0 && ListUser[i - 1].UserID == UserID)
            {
                return ListUser[i - 1].NickName;
            }
        }
        return "";
    }

    public int GetUserIDByNo(int NoPlayer)
    {
        for (int i = 1; i <= 8; i++)
        {
            if (ListUser[i - 1].UserID > 0 && ListUser[i - 1].PlayerNo == NoPlayer)
            {
                return ListUser[i - 1].UserID;
            }
        }
        return 0;
    }

    /// <summary>
    /// Valid only for seats 1 to 8; the seat is returned even when it is empty.
    /// </summary>
    public CAOUser GetUserByNoPlayer(int NoPlayer)
    {
        return ListUser[NoPlayer - 1];
    }
}
