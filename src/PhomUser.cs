/*
 * Holds one player's state in a Phom card game: the hand, the cards already played, the eaten phom
 * and any overlapping pair of phom found in the hand. PlayCard, ReceiveCard and DeleteCardPlay
 * move card values between the lists. The win checks and HasPhomLongNhau count or list phom
 * through PhomRule, trying the hand in PHOMDESC order and in SortStyle order. Card entries are
 * compared through int.Parse of their text, so boxed ints and numeric strings both match.
 */
using UnityEngine;
using System.Collections;
public class PhomUser {
	public int UserID;
	public int PlayerNo;
    public ArrayList ListCardPlay; 
	public ArrayList ListCardAlreadyPlay;
	public ArrayList ListPhomAn;
	public ArrayList ListPhomLongNhau;
	public int Score;
	public int WinRank;
	public bool IsAvailable;
	public int CardListScore;
	public int OrderDownCard;
	public int KindResult;
	public double Coin;
	public string NickName;
	public int NumGa;
	public int NumChot;
	
	public PhomUser()
	{
		UserID = 0;
		PlayerNo = 0;
		
		ListCardPlay = new ArrayList();
		ListCardAlreadyPlay = new ArrayList();
		ListPhomAn = new ArrayList() ;
		ListPhomLongNhau = new ArrayList() ;
		Score = 0;
		WinRank = -1;
		IsAvailable = true;
		KindResult = 6; 

		OrderDownCard = 0;
		Coin = 0;
		NickName = "";
		NumGa = 0;
		NumChot = 0;
	}

	public bool IsUBegin()
	{
	   if(GetQuantityPhom(ListCardPlay) >= 3)
	      return (true);
	   else return(false);
	}

	public bool IsU()
	{
		// An empty hand counts as U at once. Otherwise the hand and the played cards are merged in
		// a clone, which leaves ListCardPlay unchanged, and together they must make exactly 3
		// phom.
		if(ListCardPlay.Count == 0)
		   return (true);
		else
		{
		   ArrayList arrTmp = (ArrayList)ListCardPlay.Clone();
		   arrTmp.AddRange(ListCardAlreadyPlay);	
		   if(GetQuantityPhom(arrTmp) == 3)
		      return (true);
		   else return(false);
		}
	}
	
	public bool IsUDEN()
	{
		// True only when there are exactly three eaten phom and all three have the same PlayerNo.
		if(ListPhomAn.Count == 3 && ((PhomAn)ListPhomAn[0]).PlayerNo == ((PhomAn)ListPhomAn[1]).PlayerNo && ((PhomAn)ListPhomAn[0]).PlayerNo == ((PhomAn)ListPhomAn[2]).PlayerNo) 
		   return (true);
		else return(false);
	}

	public bool IsMOM()
	{
		if(ListCardPlay.Count >= 9)
		   return (true);
		else return(false);
	}

	public void CalculatePointListCardPlay()
	{
		int totalPoint = 0;
        for(int i = 0; i<ListCardPlay.Count;i++)
		{
		  totalPoint = totalPoint + PhomRule.GetCard(int.Parse(ListCardPlay[i].ToString()));
		}
		CardListScore = totalPoint;
	}
		
	public void ListPhomAnAdd(PhomAn lintCardValue) 
	{
		ListPhomAn.Add(lintCardValue); 
	}
	public void AddPhomAn(int CardAn, int PlayerNo, ArrayList CardList)
	{
		PhomAn phom = new PhomAn(CardAn, PlayerNo, CardList);
		phom.MoveCardToLast();
		ListPhomAnAdd(phom);
	}	
	public int GetQuantityPhom(ArrayList CardList)
	{
		// Counts phom on a copy sorted with PHOMDESC and on a copy passed through SortStyle. Each
		// time it adds GetQuantityPhom2 when the copy holds 3 or more cards, and it returns the
		// larger count. CardList itself is only cloned here, never sorted.
		PHOMDESC  p = new PHOMDESC();
		ArrayList arrTmp = (ArrayList)CardList.Clone();
		arrTmp.Sort(p);
		int rs1 = PhomRule.GetQuantityPhom(arrTmp);
		if(arrTmp.Count >= 3)
		   rs1 = rs1 + GetQuantityPhom2(arrTmp);
		
		//Order by type (diamond,..)
		arrTmp = (ArrayList)CardList.Clone();
		arrTmp = PhomRule.SortStyle(arrTmp);
		int rs2 = PhomRule.GetQuantityPhom(arrTmp);
		if(arrTmp.Count >= 3)
		   rs2 = rs2 + GetQuantityPhom2(arrTmp);
		
		if(rs1<=rs2) return rs2;
		else return rs1;
	}
	public int GetQuantityPhom2(ArrayList CardList)
	{
		// Uses the same two orderings as GetQuantityPhom with a single pass each and returns the
		// larger count.
		PHOMDESC  p = new PHOMDESC();
		ArrayList rs1 = (ArrayList)CardList.Clone();
		rs1.Sort(p);
		int r1 = PhomRule.GetQuantityPhom(rs1);
		int r2 = PhomRule.GetQuantityPhom(PhomRule.SortStyle((ArrayList)CardList.Clone()));
		if(r1<=r2) return r2;
		else return r1;
	}	
	/// <summary>
	/// AllowHaPhom needs at least 3 played cards, while MustbeHaBai is true only at exactly 4.
	/// </summary>
	public bool AllowHaPhom()
	{
		if(ListCardAlreadyPlay.Count>=3)
		  return true;
		else return false;		
	}
	public bool MustbeHaBai()
	{
		if(ListCardAlreadyPlay.Count==4)
		  return true;
		else return false;		
	}	
	
	public bool HasPhomLongNhau()
	{
		// Looks for a phom from the PHOMDESC ordering and one from the SortStyle ordering that are
		// not similar, differ in PhomRule type and share a card. The first such pair is appended
		// to ListPhomLongNhau with the IsBA phom first, and the method returns true.
		PHOMDESC  p = new PHOMDESC();
		//--List of phom
		ArrayList csort1 = (ArrayList)ListCardPlay.Clone();
		csort1.Sort(p);
		int rs1 = PhomRule.GetQuantityPhom(csort1);
		ArrayList arrphom1 = new ArrayList();
		if(rs1 > 0)
		{
		  ArrayList csort2 = (ArrayList)ListCardPlay.Clone();
		  csort2.Sort(p);
		  arrphom1 = PhomRule.GetListPhom(csort2);
		}
		int rs2 = PhomRule.GetQuantityPhom(PhomRule.SortStyle((ArrayList)ListCardPlay.Clone()));
		ArrayList arrphom2 = new ArrayList();
		if(rs2 > 0)
		{
			arrphom2 = PhomRule.GetListPhom(PhomRule.SortStyle((ArrayList)ListCardPlay.Clone()));	
		}
		
		for(int  i =0; i<arrphom1.Count; i++)
		{
            for(int  j =0; j<arrphom2.Count; j++)
		    {
			  Phom phom = (Phom)arrphom1[i];
			  Phom phom2 = (Phom)arrphom2[j];
			  
			  if(!PhomRule.Is2PhomSimilar(phom,phom2))
			  {
				  // These calls sort the CardList of the phom objects in place, not copies.
				  ArrayList s1 = phom.CardList;
				  s1.Sort(p);
				  ArrayList s2 = phom2.CardList;
				  s2.Sort(p);
				if(PhomRule.GetType(s1)!=PhomRule.GetType(s2) && PhomRule.HasCardEqualIn2Phom(phom,phom2))
				{
				  //Set PhomLongnhau
				  if(PhomRule.IsBA(phom.CardList))
				  {
				     ListPhomLongNhau.Add(phom);
				     ListPhomLongNhau.Add(phom2);
				  }
				  else
				  {
				     ListPhomLongNhau.Add(phom2);
				     ListPhomLongNhau.Add(phom);
				  }
				  
			      return(true);
				}
			  }
		    }
		}
		
		return(false);
	}
	//[end]-----common
	
	//VN----------------
	
	public void ListCardAlreadyPlayAdd(int lintCardValue) { ListCardAlreadyPlay.Add(lintCardValue);}
	public void ListCardAlreadyPlayDelete(int lintItemIndex){ ListCardAlreadyPlay.RemoveRange(lintItemIndex, 1); }
	public void ListCardPlayDelete(int lintItemIndex){ ListCardPlay.RemoveRange(lintItemIndex, 1);    }
	public void PlayCard(int CardID)
	{
		ListCardAlreadyPlayAdd(CardID); 
		// Only the first matching hand entry is removed. The card goes into ListCardAlreadyPlay
		// even when the hand did not hold it.
		for(int i=0;i<ListCardPlay.Count;i++)
		{
		    if(int.Parse(ListCardPlay[i].ToString()) == CardID)
			{
				ListCardPlayDelete(i);
				break;
			}
		}
	}
	public void ListCardPlayAdd(int lintCardValue){ ListCardPlay.Add(lintCardValue);}
	public void ReceiveCard(int CardID)
	{
		ListCardPlayAdd(CardID);
	}
	public void DeleteCardPlay(ArrayList arrCard)
	{
		// Removes one matching hand entry for each value in arrCard, so a value listed twice
		// removes two entries if the hand holds two.
		for(int i=0;i<arrCard.Count;i++)
		{
			for(int j=0;j<ListCardPlay.Count;j++)
			{
				if(int.Parse(arrCard[i].ToString()) == int.Parse(ListCardPlay[j].ToString()))
				{
				  ListCardPlayDelete(j);
				  break;
				}
					
			}
		}
	}
	public int CountK()
	{
		int count=0;
		for(int i=0;i<ListCardPlay.Count;i++)
		{
			// Counts the hand cards whose value is 48 or more.
			if(int.Parse(ListCardPlay[i].ToString()) >= 48)
				count++;
		}
		return count;
	}
}
