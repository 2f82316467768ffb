/// <summary>
/// Four consecutive game numbers, 27 to 30, of which 27 also equals GameID.BAU_CUA.
/// </summary>
public enum GameIDBuilt
{
    BauCua = 27,
    BauCua2 = 28,
    BauCua3 = 29,
    BauCua4 = 30
}
