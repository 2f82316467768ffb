/// <summary>
/// A plain data record for one player. Manager fills it field by field from server attributes, and
/// it serves both as the local player and as table entries; AddLeaver also uses it with only UserID
/// and noPlayer set. The constructor calls ResetInfo, so every field starts from a known default.
/// </summary>
public class Winner 
{
	public int UserID;
	public string NickName;
	public string Email;
	public int Level;
	public int Exp;
	public string Password;
	public string GameAvatar;
	public bool Sex;
	public double WinCoin;
	public double WinCoinInDay;
	public string UserKind;
	public int noPlayer;
	public bool isPlayer;
	public bool isDealer;
	public bool IsActive;
	public bool isReceiveChat;
	public string IPAddress;
	public int NumGold;
	public int NumGem;
	public string dataGiftBox;
	public string CentHopQua;
	public string dataBonusNapThe;
	public string dataBonusDay;
	public int CurrentGroupType;
	public int NumWin;
	public int NumLose;
	public bool IsChat;
	public bool State;
	public int NumWinLienTiep;
	public int NumEndTime;
	public int BangID;
	public string BangAvatar;
	public string BangName;
	public int LevelBang;
	public int BangChuID;
	public int BangPhoID;
	public int IsVisible;
	public string GiftPath;

	public string IPAddressLastLogin;
	public string PassLastLogin;

	public Winner()
	{
		ResetInfo();
	}

	/// <summary>
	/// Can also return an existing instance to its defaults. Sex, IsActive, isReceiveChat and
	/// IsChat default to true, and UserKind defaults to "0".
	/// </summary>
	public void ResetInfo()
	{
		UserID = 0;

		NickName = "";
		Email = "";
		Password = "";
		GameAvatar = "";
		Sex = true;
		WinCoin = 0;
		WinCoinInDay = 0;
		UserKind = "0";
		noPlayer = 0;
		isPlayer = false;
		isDealer = false;
		IsActive = true;
		IPAddress = "";
		isReceiveChat = true;
		NumGold = 0;
		NumGem = 0;
		dataGiftBox = "";
		CentHopQua = "";
		dataBonusNapThe = "";
		dataBonusDay = "";
		Level = 0;
		Exp = 0;

		CurrentGroupType = 0;
		NumWin = 0;
		NumLose = 0;
		IsChat = true;
		State = false;
		NumWinLienTiep = 0;
		NumEndTime = 0;
		BangID = 0;
		BangAvatar = "";
		BangName = "";
		LevelBang = 0;
		BangChuID = 0;
		BangPhoID = 0;
		IsVisible = 0;
		GiftPath = "";
        IPAddressLastLogin = "";
		PassLastLogin = "";

    }
}
