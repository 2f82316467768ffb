/*
 * Holds one player's seat state: identity, coin counters and dealt cards. Reset restores the
 * per-round values but leaves UserID, PlayerNo, Level, NumDonTay, NickName and ListCardMax alone.
 * CardType uses POKERRule to turn the cards into a string of the form type, comma, rank data,
 * semicolon, card list. The card at position 1 is always left out of that evaluation.
 */
using System.Collections;

public class POKERUser{

	/// <summary>
	/// Card values in deal order. Position 1 is skipped by GetCard.
	/// </summary>
	public ArrayList ListCardPlay;    

	public int UserID;
	public int PlayerNo;
	public int KindResult;
	public double Coin = 0;
	public double CoinBet = 0;
	public double CoinWin = 0;
	public double CoinFollow = 0;
	public bool IsAvailable;
	public int Level = 0;
	public bool IsChangeBet = false;
	public int NumWin = 0;
	public int GroupCoin = 1;
	public int NumDonTay =0;
	public string NickName;

	public ArrayList ListCardMax;

	public POKERUser(){
		UserID = 0;
		PlayerNo = 0;		
		ListCardPlay = new ArrayList();
		ListCardMax = new ArrayList();
		Coin = 0;
		IsAvailable = true;				
		Level = 0;
		CoinFollow = 0;
		IsChangeBet = false;
		NumWin = 0;
		CoinBet = 0;
		GroupCoin = 1;
        CoinWin = 0;
		NumDonTay = 0;
		NickName = "";
			
	}

	/// <summary>
	/// Returns a new list without index 1, so [a,b,c] gives [a,c]. With zero or one card, nothing
	/// is dropped.
	/// </summary>
	public ArrayList GetCard(){		
		ArrayList arr = new ArrayList();
		for(int i = 0; i < this.ListCardPlay.Count; i++){
			if(i != 1){				
				arr.Add(this.ListCardPlay[i]);
			}
		}		
		return arr;
	}



	public void Reset(){
		this.ListCardPlay.Clear();
		// Coin carries over between rounds, except for a player marked unavailable, whose Coin is
		// zeroed. Every player is then made available again.
		if (IsAvailable == false)
		{
			this.Coin = 0;
		}
		this.IsAvailable = true;
		this.CoinFollow = 0;		
		this.IsChangeBet = false;
		this.NumWin = 0;
		this.KindResult = 0;
		this.CoinBet = 0;
		this.GroupCoin = 1;
		this.CoinWin = 0;

	}

	/// <summary>
	/// Works on GetCard's filtered list, so with five dealt cards only four are evaluated.
	/// </summary>
	public string CardType(POKERBoard board) {
		string str = "";
        ArrayList arr = GetCard();
		if (this.ListCardPlay.Count == 5) {
			// The reply is split on commas, and its first two parts must parse as integers. The
			// first is the type; the second is a card that is added back before sorting.
			string[] arrTypeCard =  POKERRule.StyleCardMax(arr, board).Split(',');
			int s = int.Parse (arrTypeCard [0]);
			int cardWin = int.Parse (arrTypeCard [1]);
			arr.Add(cardWin);


			// Sorting in descending order makes arr[0] the highest card for the cases that report
			// it.
			arr.Sort(POKERRule._DESC);
			str = s + ",";
			ArrayList arrDO = new ArrayList ();
			ArrayList arrDiff = new ArrayList ();
			// A type outside 1 to 9 leaves the string as just the type and a comma.
			switch (s) {
			case 1:				
				str = str + POKERRule.GetCard (int.Parse (arr [0].ToString ())) + ";" + Global.ArrToString (arr, ",");
				break;
			case 2:				
				arrDO = POKERRule.GetDOI (arr);
				arrDiff = POKERRule.GetCardDifferent (arr, arrDO);
				arrDO.Sort (POKERRule._DESC);
				arrDiff.Sort (POKERRule._DESC);
				str = str + POKERRule.GetCard (int.Parse (arrDO [0].ToString ())) + ";" + Global.ArrToString (arrDiff, ",");
				break;
			case 3:				
				arrDO = POKERRule.GetDOI (arr);
				arrDiff = POKERRule.GetCardDifferent (arr, arrDO);
				arrDO.Sort (POKERRule._DESC);
				str = str + POKERRule.GetCard (int.Parse (arrDO [0].ToString ())) + "," + POKERRule.GetCard (int.Parse (arrDO [1].ToString ())) + ";" + Global.ArrToString (arrDiff, ",");
				break;
			case 4:   case 7:
				ArrayList arrXam = POKERRule.GetXAM (arr);
				arrDiff = POKERRule.GetCardDifferent (arr, arrXam);
				arrXam.Sort (POKERRule._DESC);
				arrDiff.Sort (POKERRule._DESC);
				str = str + POKERRule.GetCard (int.Parse (arrXam [0].ToString ())) + ";" + Global.ArrToString (arrDiff, ",");
				break;
			case 8:				
				// In this case the rank comes straight from GetCardTUQUI, not from a sorted group.
				int numPresent = POKERRule.GetCardTUQUI (arr);				
				str = str + POKERRule.GetCard (numPresent) + ";" + Global.ArrToString (arr, ",");				
				break;
			case 5: case 6: case 9:
				str = str + POKERRule.GetCard (int.Parse (arr [0].ToString ())) + ";" + Global.ArrToString (arr, ",");
				break;
			}
		} else {
			// For any count other than five, the rank is taken from the last card of the filtered
			// list.
			int type1 = POKERRule.GetType2 (arr);
			str = type1 + "," + POKERRule.GetCard(int.Parse(arr [arr.Count - 1].ToString())) + ";";
			switch (type1) {
			case 1:
                ArrayList cardTienLen = new ArrayList ();               
                // Copies every card except the last, sorts them in descending order, and appends
                // them after the last card.
                for (int i = 0; i < arr.Count - 1; i++)
                {
                    cardTienLen.Add(arr[i]);
                }
                cardTienLen.Sort(POKERRule._DESC);
				str = str + arr[arr.Count-1] + "," + Global.ArrToString (cardTienLen, ",");
				break;
			case 2:
				// Stays 0 if every earlier card has the same GetCard value as the last card.
				// Otherwise it takes the first card, in list order, whose value differs.
				int cardHigh = 0;
                for (int i = 0; i < arr.Count - 1; i++)
                {				
					if (POKERRule.GetCard (int.Parse (arr [arr.Count - 1].ToString ())) != POKERRule.GetCard (int.Parse (arr [i].ToString ()))) {
						cardHigh = int.Parse (arr [i].ToString ());
						break;
					}
				}
				str = str + cardHigh;
				break;
			}
		}
		return str;
	}
        
}
