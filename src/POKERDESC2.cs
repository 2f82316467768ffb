using System.Collections;

public class POKERDESC2 : IComparer
{
	/// <summary>
	/// Sorts users by NumWin, highest first. Ties return 0, so their order is arbitrary.
	/// </summary>
	public int Compare(object x, object y)
	{
		POKERUser user = (POKERUser)x;
		POKERUser other = (POKERUser)y;
		if (user.NumWin < other.NumWin)
		{
			return 1;
		}
		return (user.NumWin > other.NumWin) ? -1 : 0;
	}
}
