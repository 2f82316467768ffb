using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sorts card values in ascending order by parsing them as integers, and returns 0 for equal
/// values.
/// </summary>
public class XITOASC : IComparer
{
    public int Compare(object x, object y)
    {
        if (int.Parse(x.ToString()) > int.Parse(y.ToString()))
        {
            return 1;
        }
        else if (int.Parse(x.ToString()) == int.Parse(y.ToString()))
        {
            return 0;
        }
        else
        {
            return -1;
        }

    }
}
