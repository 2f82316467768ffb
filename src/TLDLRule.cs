using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Card id = 4 × rank + suit, in Tiến lên order: rank 0 is the 3 and rank 12 the 2 (heo), suit 0
/// bích, 1 chuồn, 2 rô, 3 cơ. A higher id is a stronger card, so 3♠ is 0 and 2♥ is 51.
/// </summary>
public static class TLDLRule
{
    public const int _RAC = 1;          // lá lẻ
    public const int _HEO = 2;          // một con 2
    public const int _DOI = 3;
    public const int _DOIHEO = 4;
    public const int _SAMCO = 5;
    public const int _SANH = 6;         // 3 lá liền trở lên, không có 2
    public const int _TUQUI = 7;
    public const int _TUQUIHEO = 8;     // tứ quý 2: chặt được mọi thứ, không gì chặt lại
    public const int _DOITHONG = 10;    // 3 đôi liền trở lên, không có 2

    public static IComparer _DESC = Comparer<object>.Create((x, y) => int.Parse(y.ToString()).CompareTo(int.Parse(x.ToString())));

    static int[] Ids(ArrayList cards) => cards.Cast<object>().Select(c => int.Parse(c.ToString())).OrderBy(c => c).ToArray();

    /// <summary>
    /// 0 when the cards make no play. Types 2, 4, 7 and 10 are the plays whose chopping is paid
    /// for; 7, 8 and 10 are the plays that chop.
    /// </summary>
    public static int GetType(ArrayList cards)
    {
        int[] ranks = Ids(cards).Select(c => c / 4).ToArray();
        int n = ranks.Length;
        if (n == 0)
            return 0;
        bool heo = ranks[n - 1] == 12;
        if (ranks.All(r => r == ranks[0]))
            return n == 1 ? (heo ? _HEO : _RAC) : n == 2 ? (heo ? _DOIHEO : _DOI) : n == 3 ? _SAMCO : (heo ? _TUQUIHEO : _TUQUI);
        if (heo)
            return 0;
        if (n >= 3 && Enumerable.Range(0, n).All(i => ranks[i] == ranks[0] + i))
            return _SANH;
        if (n >= 6 && n % 2 == 0 && Enumerable.Range(0, n).All(i => ranks[i] == ranks[0] + i / 2))
            return _DOITHONG;
        return 0;
    }

    static int Family(int type) => type == _HEO || type == _DOIHEO || type == _TUQUIHEO ? type - 1 : type;

    // How strong a chop is: 3 đôi thông < tứ quý < 4 đôi thông < 5 đôi thông < tứ quý 2.
    static int Power(int type, int count) => type == _TUQUIHEO ? 9 : type == _TUQUI ? 2 : type == _DOITHONG ? (count == 6 ? 1 : count / 2 - 1) : 0;

    /// <summary>
    /// Whether the cards may be played on the table's cards (an empty table takes any play): the
    /// same kind and count with a higher top card, or a chop: a 2 falls to any chop, a pair of 2s
    /// to tứ quý or more, a chop to a stronger one.
    /// </summary>
    public static bool CanBeat(ArrayList cards, ArrayList table)
    {
        int type = GetType(cards), tableType = GetType(table);
        if (type == 0 || tableType == 0)
            return type != 0;
        if (Family(type) == Family(tableType) && cards.Count == table.Count)
            return Ids(cards).Max() > Ids(table).Max();
        int tablePower = tableType == _DOIHEO ? 1 : Power(tableType, table.Count);
        return (tableType == _HEO || tablePower > 0) && Power(type, cards.Count) > tablePower;
    }

    /// <summary>
    /// 1 when nothing can beat the play, so every other player must pass: tứ quý 2, three 2s, or a
    /// straight up to A♥.
    /// </summary>
    public static int CheckMustPass(ArrayList cards)
    {
        int type = GetType(cards), top = Ids(cards).Max();
        return type == _TUQUIHEO || (type == _SAMCO && top / 4 == 12) || (type == _SANH && top == 47) ? 1 : 0;
    }

    /// <summary>
    /// Four pairs in sequence chop a 2 even after their holder has passed.
    /// </summary>
    public static bool Has4DOITHONG(ArrayList cards)
    {
        int[] ids = Ids(cards);
        int run = 0;
        for (int rank = 0; rank < 12; rank++)
        {
            run = ids.Count(c => c / 4 == rank) >= 2 ? run + 1 : 0;
            if (run == 4)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Unity's int Range excludes max.
    /// </summary>
    public static int randRange2(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }
}
