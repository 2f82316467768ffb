using System.Collections;

/// <summary>
/// Ba cây hands. Card ids follow the face sprites: ids 0..47 are ranks 2..13 (four suits each), ids
/// 48..51 the aces (rank 1). Cards may be ints or numeric strings.
/// </summary>
public static class CAORule
{
    public static string FormatStringNumber(double number)
    {
        return Global.FormatNum(number.ToString());
    }

    private static int GetCard(object CardID)
    {
        int id = int.Parse(CardID.ToString());
        return id < 48 ? id / 4 + 2 : 1;
    }

    /// <summary>
    /// 3: SAM CÔ, three of one rank; 2: 3 TÂY, three face cards (J, Q, K); 1: any other hand.
    /// </summary>
    public static int GetType(ArrayList Cards)
    {
        int same = 0, tay = 0;
        for (int i = 0; i < Cards.Count; i++)
        {
            int rank = GetCard(Cards[i]);
            if (rank == GetCard(Cards[0])) same++;
            if (rank > 10) tay++;
        }
        if (same == 3) return 3;
        if (tay == 3) return 2;
        return 1;
    }

    /// <summary>
    /// Nút: ace counts 1, 2..9 their value, 10 and face cards 0; the last digit of the sum, 0 = "BÙ".
    /// </summary>
    public static int GetNut(ArrayList Cards)
    {
        int sum = 0;
        for (int i = 0; i < Cards.Count; i++)
        {
            int rank = GetCard(Cards[i]);
            sum += rank >= 10 ? 0 : rank;
        }
        return sum % 10;
    }

    public static bool S2B(string val)
    {
        // Only the exact string "1" maps to true.
        return val == "1";
    }
}
