using System.Collections;

/// <summary>
/// One seat of the eight-seat table; ListCardPlay holds the three card ids as they arrive (strings).
/// </summary>
public class CAOUser
{
    public ArrayList ListCardPlay;
    public int UserID;
    public int PlayerNo;
    public double Coin;
    public bool IsAvailable;
    public int NumWinLienTiep;
    public string NickName;

    public CAOUser()
    {
        UserID = 0;
        PlayerNo = 0;
        ListCardPlay = new ArrayList();
        Coin = 0;
        IsAvailable = true;
        NumWinLienTiep = 0;
        NickName = "";
    }

    // reset lai gia tri
    public void Reset()
    {
        ListCardPlay.Clear();
        IsAvailable = true;
    }
}
