using System.Collections;

public class POKERASC2 : IComparer
{
	/// <summary>
	/// Sorts users by CoinFollow, smallest first. Equal amounts return 0, so their order is
	/// arbitrary.
	/// </summary>
	public int Compare(object x, object y)
	{
		POKERUser user = (POKERUser)x;
		POKERUser other = (POKERUser)y;
		if (user.CoinFollow > other.CoinFollow)
		{
			return 1;
		}
		return (user.CoinFollow < other.CoinFollow) ? -1 : 0;
	}
}
