/*
 * Phom holds a private copy of a list of card values, which may be ints or numeric strings, since
 * reads go through int.Parse of ToString. PhomAn adds the card that was taken and a seat number.
 */
using UnityEngine;
using System.Collections;

public class Phom
{
	public ArrayList CardList;
	public int noPlayerBelong;
	public Phom (ArrayList arr)
	{
		// Cloning keeps later edits to the caller's list from reaching this Phom, and the reverse.
		CardList = (ArrayList)arr.Clone ();
		noPlayerBelong = 0;
	}
	public int GetCardItem (int lintItemIndex)
	{
		return int.Parse (CardList [lintItemIndex].ToString ());
	}
	public void SetCardItem (int lintItemIndex, object lintValue)
	{
		CardList [lintItemIndex] = lintValue;
	}
	
	public void CardAdd (int lintCardValue)
	{
		CardList.Add (lintCardValue);
	}
	public void CardDelete (int lintItemIndex)
	{
		CardList.RemoveRange (lintItemIndex, 1);
	}
	public void Sort ()
	{
		PHOMDESC ocP = new PHOMDESC ();
		// PHOMDESC puts the highest value first.
		CardList.Sort (ocP);
	}
}

public class PhomAn : Phom
{
	public int CardAn;
	public int PlayerNo;
	public PhomAn (int CardID, int PlayerNo,ArrayList arr):base(arr)
	{
		CardList = (ArrayList)arr.Clone ();
		noPlayerBelong = 0;
		CardAn = CardID;
		this.PlayerNo = PlayerNo;
	}
	
	/// <summary>
	/// Swaps the first element equal to CardAn with the last one, so [5,9,7] with CardAn 9 becomes
	/// [5,7,9]. If CardAn is absent, the list is unchanged; parse errors are only logged.
	/// </summary>
	public void MoveCardToLast ()
	{
		try {
			for (int i=0; i<CardList.Count; i++) {
				if (int.Parse (CardList [i].ToString ()) == CardAn) {
					CardList [i] = CardList [CardList.Count - 1];
					CardList [CardList.Count - 1] = CardAn;
					return;
				}
			}
		} catch (System.Exception ex) {
			Debug.Log ("MoveCardToLast :" + ex.Message + " - StackTrace: " + ex.StackTrace);
		}
	}
}
