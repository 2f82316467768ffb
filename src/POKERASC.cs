using System.Collections;

public class POKERASC : IComparer
{
	/// <summary>
	/// Sorts numbers in ascending order after parsing each item's string. Equal values return 0.
	/// </summary>
	public int Compare(object x, object y)
	{
		if (int.Parse(x.ToString()) == int.Parse(y.ToString()))
		{
			return 0;
		}
		if (int.Parse(x.ToString()) > int.Parse(y.ToString()))
		{
			return 1;
		}
		return -1;
	}
}
