using System.Collections;

public class POKERDESC : IComparer
{
	/// <summary>
	/// Sorts numbers in descending order by their string form. It never returns 0, so equal values
	/// get no stable order.
	/// </summary>
	public int Compare(object x, object y)
	{
		if (int.Parse(x.ToString()) < int.Parse(y.ToString()))
		{
			return 1;
		}
		return -1;
	}
}
