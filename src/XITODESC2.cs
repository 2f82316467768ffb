using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Orders users by NumWin, highest first. It returns 0 for equal scores, so the sort leaves the
/// order of equal scores open.
/// </summary>
public class XITODESC2 : IComparer
{
    public int Compare(object x, object y)
    {
        XITOUser user1 = (XITOUser)x;
        XITOUser user2 = (XITOUser)y;
        if (user1.NumWin < user2.NumWin)
        {
            return 1;
        }
        else if (user1.NumWin > user2.NumWin)
        {
            return -1;
        }
        return 0;
    }
}
