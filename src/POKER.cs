/// <summary>
/// What GamePlayManager_POKER.ShowNotice writes under a seat.
/// </summary>
public static class POKER
{
    public enum NOTICE_POKER { ALLIN = 1, FOLLOW = 2, BET = 3, BET_IN_COME = 4, RELEASE = 5, CHANGE_BET = 6 }
}
