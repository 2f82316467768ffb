using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Orders users by CoinFollow, lowest first. It returns 0 for equal stakes, so the sort leaves the
/// order of equal stakes open.
/// </summary>
public class XITOASC2 : IComparer
{
    public int Compare(object x, object y)
    {
        XITOUser user1 = (XITOUser)x;
        XITOUser user2 = (XITOUser)y;
        if (user1.CoinFollow > user2.CoinFollow)
        {
            return 1;
        }
        else if (user1.CoinFollow == user2.CoinFollow)
        {
            return 0;
        }
        else
        {
            return -1;
        }

    }
}
