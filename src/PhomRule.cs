using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Rules of Phỏm. A card id is 4 × rank + suit: ids 0-3 are the Aces (low), 48-51 the Kings;
/// suit = id % 4 (0 ♠, 1 ♣, 2 ♦, 3 ♥). A phỏm is three or four cards of one rank, or three or more
/// cards of one suit in sequence.
/// </summary>
public static class PhomRule
{
    public const string PlayerUBeginKey = "PlayerUBegin";
    public const string CardUBeginKey = "CardUBegin";
    public const string RoundChotHaKey = "RoundChotHa";
    public const string KeepChotKey = "KeepChot";
    public const string PhomsKey = "Phoms";
    public const string CardAnKey = "CardAn";
    public const string BeforePlayerKey = "BeforePlayer";
    public const string StarAfterKey = "StarAfter";
    public const string AngaKey = "Anga";
    public const string PlayerDownKey = "PlayerDown";

    public static PHOMDESC _DESC = new PHOMDESC();

    static int Id(object card)
    {
        return int.Parse(card.ToString());
    }

    /// <summary>
    /// Points of a card: A 1 … K 13.
    /// </summary>
    public static int GetCard(int CardID)
    {
        return CardID / 4 + 1;
    }

    /// <summary>
    /// 1 black (♠ ♣), 2 red (♦ ♥).
    /// </summary>
    public static byte GetColor(int CardID)
    {
        return (byte)(CardID % 4 < 2 ? 1 : 2);
    }

    public static bool IsBA(ArrayList Cards)
    {
        return Cards.Count >= 3 && Cards.Cast<object>().All(c => Id(c) / 4 == Id(Cards[0]) / 4);
    }

    public static bool IsTUQUI(ArrayList Cards)
    {
        return Cards.Count == 4 && IsBA(Cards);
    }

    public static bool IsDAY(ArrayList Cards)
    {
        List<int> ids = Cards.Cast<object>().Select(Id).OrderBy(i => i).ToList();
        return ids.Count >= 3 && ids.All(i => i % 4 == ids[0] % 4) && ids[ids.Count - 1] - ids[0] == 4 * (ids.Count - 1);
    }

    public static bool IsPhom(ArrayList Cards)
    {
        return IsBA(Cards) || IsDAY(Cards);
    }

    /// <summary>
    /// 1 a phỏm of one rank, 2 a run, 0 no phỏm.
    /// </summary>
    public static int GetType(ArrayList Cards)
    {
        return IsBA(Cards) ? 1 : IsDAY(Cards) ? 2 : 0;
    }

    /// <summary>
    /// A new list ordered by suit, then from high to low.
    /// </summary>
    public static ArrayList SortStyle(ArrayList Cards)
    {
        return new ArrayList(Cards.Cast<object>().OrderBy(c => Id(c) % 4).ThenByDescending(Id).ToArray());
    }

    /// <summary>
    /// Phỏms of cards lying next to each other in the list's order (sets when sorted by _DESC, runs
    /// when sorted by SortStyle); their cards are removed from the list.
    /// </summary>
    static List<ArrayList> Scan(ArrayList Cards)
    {
        List<ArrayList> found = new List<ArrayList>();
        for (int i = 0; i + 2 < Cards.Count;)
        {
            int length = 2;
            while (i + length < Cards.Count && IsPhom(Cards.GetRange(i, length + 1)))
                length++;
            if (length < 3)
            {
                i++;
                continue;
            }
            found.Add(new ArrayList(Cards.GetRange(i, length)));
            Cards.RemoveRange(i, length);
        }
        return found;
    }

    public static int GetQuantityPhom(ArrayList Cards)
    {
        return Scan(Cards).Count;
    }

    public static ArrayList GetListPhom(ArrayList Cards)
    {
        return new ArrayList(Scan(Cards).Select(p => new Phom(p)).ToArray());
    }

    /// <summary>
    /// Groups of two or more cards of one suit in sequence, which can go onto a run together.
    /// </summary>
    public static ArrayList GetDAY(ArrayList Cards)
    {
        ArrayList runs = new ArrayList();
        ArrayList run = null;
        foreach (object card in SortStyle(Cards))
        {
            if (run == null || Id(card) != Id(run[run.Count - 1]) - 4)
                runs.Add(run = new ArrayList());
            run.Add(card);
        }
        return new ArrayList(runs.Cast<ArrayList>().Where(r => r.Count >= 2).ToArray());
    }

    /// <summary>
    /// The disjoint phỏms that hold the most cards (then the most points), each taken card
    /// (PhomAn.CardAn) in one of them and no two in the same one; null when that cannot be.
    /// </summary>
    static List<ArrayList> Arrange(ArrayList Cards, ArrayList ListPhomAn)
    {
        List<int> ids = Cards.Cast<object>().Select(Id).ToList();
        List<int> taken = ListPhomAn == null ? new List<int>() : ListPhomAn.Cast<PhomAn>().Select(p => p.CardAn).ToList();
        HashSet<int> used = new HashSet<int>();
        List<List<int>> groups = new List<List<int>>();
        List<List<int>> best = null;
        int bestScore = -1;
        void Search(int score)
        {
            if (used.Count == ids.Count)
            {
                if (score > bestScore)
                {
                    bestScore = score;
                    best = groups.Select(g => g.ToList()).ToList();
                }
                return;
            }
            int first = ids.First(i => !used.Contains(i));
            used.Add(first);
            if (!taken.Contains(first))
                Search(score);
            List<int> free = ids.Where(i => !used.Contains(i)).ToList();
            List<int> sameRank = free.Where(i => i / 4 == first / 4).ToList();
            List<List<int>> candidates = new List<List<int>>();
            for (int mask = 1; mask < 1 << sameRank.Count; mask++)
                candidates.Add(sameRank.Where((i, bit) => (mask >> bit & 1) == 1).ToList());
            int down = 0, up = 0;
            while (free.Contains(first - 4 * (down + 1))) down++;
            while (free.Contains(first + 4 * (up + 1))) up++;
            for (int a = 0; a <= down; a++)
                for (int b = 0; b <= up; b++)
                    candidates.Add(Enumerable.Range(-a, a + b + 1).Where(k => k != 0).Select(k => first + 4 * k).ToList());
            foreach (List<int> others in candidates)
            {
                List<int> group = others.Append(first).ToList();
                if (group.Count < 3 || group.Count(taken.Contains) > 1)
                    continue;
                others.ForEach(i => used.Add(i));
                groups.Add(group);
                Search(score + group.Sum(i => 1000 + GetCard(i)));
                groups.RemoveAt(groups.Count - 1);
                others.ForEach(i => used.Remove(i));
            }
            used.Remove(first);
        }
        Search(0);
        return best?.Select(g => new ArrayList(g.OrderByDescending(i => i).Select(i => Cards[ids.IndexOf(i)]).ToArray())).ToList();
    }

    public static bool HasPhom(ArrayList Cards)
    {
        return Arrange(Cards, null).Count > 0;
    }

    /// <summary>
    /// The phỏms to lay down from these cards; their cards are removed from the list.
    /// </summary>
    public static ArrayList GetListPhom2(ArrayList Cards)
    {
        List<ArrayList> phoms = Arrange(Cards, null);
        phoms.ForEach(p => DeteleCards(Cards, p));
        return new ArrayList(phoms.Select(p => new Phom(p)).ToArray());
    }

    /// <summary>
    /// Phỏm lồng: a card in both a phỏm of one rank and a run, where neither stays a phỏm without it.
    /// </summary>
    public static bool HasPhomLong(ArrayList Cards)
    {
        List<int> ids = Cards.Cast<object>().Select(Id).ToList();
        foreach (int card in ids)
        {
            if (ids.Count(i => i / 4 == card / 4) != 3)
                continue;
            int low = card, high = card;
            while (ids.Contains(low - 4)) low -= 4;
            while (ids.Contains(high + 4)) high += 4;
            if (high - low >= 8 && card - low < 12 && high - card < 12)
                return true;
        }
        return false;
    }

    public static bool Is2PhomSimilar(Phom Phom1, Phom Phom2)
    {
        return Phom1.CardList.Cast<object>().Select(Id).OrderBy(i => i).SequenceEqual(Phom2.CardList.Cast<object>().Select(Id).OrderBy(i => i));
    }

    public static bool HasCardEqualIn2Phom(Phom Phom1, Phom Phom2)
    {
        return Phom1.CardList.Cast<object>().Select(Id).Intersect(Phom2.CardList.Cast<object>().Select(Id)).Any();
    }

    /// <summary>
    /// Cards that can be laid off on the given phỏms, one after another (a card may extend a run
    /// that another of these cards has already extended).
    /// </summary>
    static ArrayList CardsCanAdd(ArrayList Cards, params ArrayList[] ListsPhom)
    {
        List<ArrayList> phoms = ListsPhom.Where(l => l != null).SelectMany(l => l.Cast<Phom>()).Select(p => (ArrayList)p.CardList.Clone()).ToList();
        ArrayList result = new ArrayList();
        for (bool added = true; added;)
        {
            added = false;
            foreach (object card in Cards)
                foreach (ArrayList phom in phoms)
                {
                    if (result.Contains(card))
                        break;
                    phom.Add(card);
                    if (IsPhom(phom))
                    {
                        result.Add(card);
                        added = true;
                    }
                    else
                        phom.RemoveAt(phom.Count - 1);
                }
        }
        return result;
    }

    public static bool HasCardAdd(ArrayList Cards, ArrayList ListBoardPhom, ArrayList ListPhomAn)
    {
        return CardsCanAdd(Cards, ListBoardPhom, ListPhomAn).Count > 0;
    }

    public static ArrayList FindCardsCanAdd(ArrayList Cards, ArrayList ListBoardPhom)
    {
        return CardsCanAdd(Cards, ListBoardPhom);
    }

    /// <summary>
    /// Removes one card of the same id from Cards for each card of CardsDelete.
    /// </summary>
    public static void DeteleCards(ArrayList Cards, ArrayList CardsDelete)
    {
        foreach (object card in CardsDelete)
            for (int i = 0; i < Cards.Count; i++)
                if (Id(Cards[i]) == Id(card))
                {
                    Cards.RemoveAt(i);
                    break;
                }
    }

    /// <summary>
    /// Ù: the hand plus its taken phỏms all lie in phỏms but at most one card. Returns those phỏms
    /// as "a,b,c_d,e,f", or "" when the hand does not win.
    /// </summary>
    public static string GetListU(ArrayList Cards, ArrayList ListPhomAn)
    {
        ArrayList all = (ArrayList)Cards.Clone();
        if (ListPhomAn != null)
            foreach (Phom phom in ListPhomAn)
                all.AddRange(phom.CardList);
        List<ArrayList> phoms = Arrange(all, ListPhomAn);
        if (phoms == null || phoms.Sum(p => p.Count) < all.Count - 1)
            return "";
        return string.Join("_", phoms.Select(p => string.Join(",", p.Cast<object>())));
    }
}
