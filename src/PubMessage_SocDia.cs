/*
 * Holds the three-digit message codes that XMLSocket_SocDia matches against incoming root element
 * names, plus the server address and port it connects to.
 */
using System;

public static class PubMessage_SocDia
{
    public const string CheckLoginMK = "001";
    public const string JoinLobbyMK = "002";
    public const string GDDatCuocMK = "003";
    public const string GDKetQuaMK = "004";
    public const string SendBETMK = "005";
    public const string RefreshTotalBetSocDiaMK = "006";
    public const string HistoryOwnerBetMK = "007";
    public const string DetailBetPhienMK = "008";
    public const string SelectPhienByPageIndexMK = "010";
    public const string QuitMK = "009";
    /// <summary>
    /// Read by XMLSocket_SocDia.Start; PORT goes through int.Parse, so it must hold a number before
    /// that component starts.
    /// </summary>
    public static String IPADDRESS = "";
    public static String PORT = "";
}
