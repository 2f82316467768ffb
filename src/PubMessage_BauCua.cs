/// <summary>
/// Three-digit message codes: the login command begins with CheckLoginMK, and the socket reader
/// queues only incoming nodes whose element name, minus its G prefix, matches one. IPADDRESS and
/// PORT pick the server.
/// </summary>
public static class PubMessage_BauCua
{
    public const string CheckLoginMK = "001";
    public const string JoinLobbyMK = "002";
    public const string GDDatCuocMK = "003";
    public const string GDKetQuaMK = "004";
    public const string SendBETMK = "005";
    public const string RefreshTotalBetBauCuaMK = "006";

    public const string HistoryOwnerBetMK = "007";
    public const string DetailBetPhienMK = "008";
    public const string SelectPhienByPageIndexMK = "010";
    public const string QuitMK = "009";

    public static string IPADDRESS = "";
    public static string PORT = "";
}
