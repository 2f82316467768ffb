using System.Collections;

public class TLDLUser
{
    public int UserID;
    public int PlayerNo;
    public double Coin;
    public string NickName = "";
    public ArrayList CardList = new ArrayList();
    public bool IsAvailable = true;     // false once the player has quit or been stopped
    public bool IsInRound = true;       // false once the player has passed in this round
    public int WinRank;                 // finishing place, 0 while still playing
}
