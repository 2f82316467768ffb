using System.Collections;

public class POKERDESC : IComparer
{
	/// <summary>
	/// Sorts numbers in descending order by their string form. Equal values return 0.
	/// </summary>
	public int Compare(object x, object y)
	{
		if (int.Parse(x.ToString()) < int.Parse(y.ToString()))
		{
			return 1;
		}
		if (int.Parse(x.ToString()) == int.Parse(y.ToString()))
		{
			return 0;
		}
		return -1;
	}
}
