using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Texas hold'em hands. Card ids are those of XITORule (ids 0..47 are ranks 2..13, 48..51 the
/// aces, suit id % 4 + 1), so the helpers that POKERUser.CardType shares with its XITOUser twin
/// come from there. Kinds, as the result screen names them: 1 high card, 2 pair, 3 two pairs,
/// 4 three of a kind, 5 straight, 6 flush, 7 full house, 8 four of a kind, 9 straight flush.
/// </summary>
public static class POKERRule
{
    public static POKERDESC _DESC = new POKERDESC();
    public static POKERDESC2 _DESC2 = new POKERDESC2();
    public static POKERASC2 _ASC2 = new POKERASC2();

    public static int GetCard(int CardID) { return XITORule.GetCard(CardID); }
    public static ArrayList GetDOI(ArrayList Cards) { return XITORule.GetDOI(Cards); }
    public static ArrayList GetXAM(ArrayList Cards) { return XITORule.GetXAM(Cards); }
    public static ArrayList GetCardDifferent(ArrayList Card2, ArrayList Card1) { return XITORule.GetCardDifferent(Card2, Card1); }
    public static int GetCardTUQUI(ArrayList arr) { return XITORule.GetCardTUQUI(arr); }
    public static int GetType2(ArrayList Card_arr) { return XITORule.GetType2(Card_arr); }
    public static bool S2B(string val) { return XITORule.S2B(val); }

    public static int GetType(ArrayList Cards)
    {
        return Strength(Cards)[0];
    }

    /// <summary>
    /// 1 when Cards1 is the stronger hand, -1 when Cards2 is, 0 when they split the pot.
    /// </summary>
    public static int Compare2ListCard(ArrayList Cards1, ArrayList Cards2)
    {
        int[] strength1 = Strength(Cards1);
        int[] strength2 = Strength(Cards2);
        for (int i = 0; i < strength1.Length && i < strength2.Length; i++)
        {
            if (strength1[i] != strength2[i]) return strength1[i] > strength2[i] ? 1 : -1;
        }
        return 0;
    }

    /// <summary>
    /// The best five of the hole cards and the board: each way of leaving two of the seven out is
    /// tried, and the first of equal best hands is kept.
    /// </summary>
    public static ArrayList GetListCardMax(ArrayList hand, ArrayList boardCards)
    {
        ArrayList all = new ArrayList(hand);
        all.AddRange(boardCards);
        ArrayList best = new ArrayList();
        for (int i = 0; i < all.Count; i++)
        {
            for (int j = i + 1; j < all.Count; j++)
            {
                ArrayList five = new ArrayList();
                for (int k = 0; k < all.Count; k++)
                {
                    if (k != i && k != j) five.Add(all[k]);
                }
                if (best.Count == 0 || Compare2ListCard(five, best) == 1) best = five;
            }
        }
        return best;
    }

    /// <summary>
    /// The unseen card (not in Card_arr, on the board or among the seated players' shown cards)
    /// that gives Card_arr the best kind, as "kind,cardId".
    /// </summary>
    public static string StyleCardMax(ArrayList Card_arr, POKERBoard board)
    {
        ArrayList seen = new ArrayList(Card_arr);
        seen.AddRange(board.BoardCard);
        foreach (POKERUser user in board.ListUser) seen.AddRange(user.GetCard());
        List<string> seenIds = seen.Cast<object>().Select(c => c.ToString()).ToList();
        string ret = "";
        int kindMax = 0;
        for (int id = 51; id >= 0; id--)
        {
            if (seenIds.Contains(id.ToString())) continue;
            int kind = GetType(new ArrayList(Card_arr) { id });
            if (kind > kindMax)
            {
                kindMax = kind;
                ret = kind + "," + id;
            }
        }
        return ret;
    }

    /// <summary>
    /// The kind, then the ranks that settle a tie: larger groups before smaller, higher ranks
    /// first, ace high except in A-2-3-4-5, the five-high straight.
    /// </summary>
    private static int[] Strength(ArrayList Cards)
    {
        int[] ids = Cards.Cast<object>().Select(c => int.Parse(c.ToString())).ToArray();
        var groups = ids.GroupBy(id => GetCard(id) == 1 ? 14 : GetCard(id)).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).ToList();
        int[] counts = groups.Select(g => g.Count()).Concat(new[] { 0, 0 }).ToArray();
        List<int> ranks = groups.Select(g => g.Key).ToList();
        if (ranks.SequenceEqual(new[] { 14, 5, 4, 3, 2 })) ranks = new List<int> { 5, 4, 3, 2, 1 };
        bool straight = ranks.Count == 5 && ranks[0] - ranks[4] == 4;
        bool flush = ids.Length == 5 && ids.Select(id => id % 4).Distinct().Count() == 1;
        int kind = straight && flush ? 9 : counts[0] == 4 ? 8 : counts[0] == 3 && counts[1] == 2 ? 7 : flush ? 6
            : straight ? 5 : counts[0] == 3 ? 4 : counts[1] == 2 ? 3 : counts[0] == 2 ? 2 : 1;
        return new[] { kind }.Concat(ranks).ToArray();
    }
}
