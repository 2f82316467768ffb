namespace BaseballBasic.Network
{
    /// <summary>
    /// Game numbers as this client uses them (Global.GetMaxPlayer, Lobby); the games this client
    /// does not have get numbers that none of its games uses.
    /// </summary>
    public enum GameID
    {
        PHOM = 1,
        XITO = 2,
        MAUBINH = 8,
        TLMN_DEMLA = 19,
        BAU_CUA = 27,
        XOC_DIA_LIVE = 30,
        TLMN = 101,
        LOB_TLMN = 102,
        SAM = 103,
        XAM = 104,
        LIENG = 105,
        LIENG_DIA_LIVE = 106
    }
}
