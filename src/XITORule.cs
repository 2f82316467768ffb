/*
 * Holds the card table and hand rules for a five-card poker-style game. Card IDs 0–51 index
 * "rank,suit" strings, with rank 1 for the ace. GetType sorts a clone with _DESC and runs a chain
 * of Is* predicates from strongest to weakest, returning 9 (_THUNGPHASANH) down to 1 (_RAC), or 0
 * if a check throws; GetType2 scores 1 to 3 shown cards. Most predicates, GetDOI and GetXAM only
 * compare neighbouring entries, so they depend on the order the list is in. StyleCardMax uses
 * these predicates and a comma-bounded string of every player's cards to name the best hand that
 * one more free card could make. The Compare2* methods break ties within one kind, returning 1, -1
 * or 0.
 */
using System;
using System.Collections;

/// <summary>
/// Summary description for XITORule.
/// </summary>
public static class XITORule
{
	
	/// <summary>
	/// Suit values, matching the second number of each CARDS entry, which GetStyle returns.
	/// </summary>
	public const int _BICH = 1;
	public const int _CHUON = 2;
	public const int _RO = 3;
	public const int _CO = 4;

	/// <summary>
	/// Hand strengths returned by GetType and used as the first field of StyleCardMax's result; a
	/// higher value is a stronger kind. This scale is separate from the MauThau..Sanh8910JQ scale
	/// below: _XAM is 4 here but Xam is 3.
	/// </summary>
	public const int _THUNGPHASANH = 9;
	public const int _TUQUI = 8;
	public const int _CU = 7;
	public const int _THUNG = 6;
	public const int _SANH = 5;
	public const int _XAM = 4;
	public const int _THU = 3;
	public const int _ZACH = 2;
	public const int _RAC = 1;

	public const int _DOI = 9;

	// Kinds as XITOUser.CardType names them (the literals of its POKERUser twin): 5-card kinds, then
	// the kinds of 1 to 3 shown cards (GetType2).
	public const int MauThau = 1;
	public const int Zach = 2;
	public const int Xam = 3;
	public const int Thu = 4;
	public const int CuThung = 5;
	public const int Sanh = 6;
	public const int ThungPha = 7;
	public const int Tu = 8;
	public const int Sanh8910JQ = 9;
	public const int Chot = 1;
	public const int AnChot = 2;

	public const string RandCardMK = "p01";
	public const string UserStartBETMK = "p02";
	public const string FollowMK = "p03";
	public const string ReleaseMK = "p04";
	public const string ChangeBetMK = "p05";
	public const string BetMK = "p06";
	public const string QuitMK = "p07";
	public const string NextCardMK = "p08";
	public const string EndMatchMK = "p09";
	public const string UserLeaveMK = "p10";
	public const string ReturnCoinMK = "p11";
	public const string DonTayMK = "p12";
	public const string InfoBeginMK = "p13";
	public const string UseKoUp2LaMK = "p14";
	public const string UseTo52LaMK = "p15";
	public const string UserIDKEY = "id";
	public const string NoPlayerKEY = "no";
	public const int HesoMaxBet1 = 10000;
	public const int HesoMaxBet2 = 100000;
	public const int PhanTramDonTay = 25;

	/// <summary>
	/// The card ID is the index: ID = (rank - 2) * 4 + (suit - 1) for ranks 2–13, and the aces sit
	/// last at 48–51. For example, 42 is "12,3" and 49 is "1,2". Because of this order, comparing
	/// raw IDs puts the ace above the king.
	/// </summary>
	private static string[] CARDS = {"2,1","2,2","2,3","2,4","3,1","3,2","3,3","3,4","4,1","4,2","4,3","4,4","5,1","5,2","5,3","5,4","6,1","6,2","6,3","6,4","7,1","7,2","7,3","7,4","8,1","8,2","8,3","8,4","9,1","9,2","9,3","9,4","10,1","10,2","10,3","10,4","11,1","11,2","11,3","11,4","12,1","12,2","12,3","12,4","13,1","13,2","13,3","13,4","1,1","1,2","1,3","1,4"};

	/// <summary>
	/// Comparers passed to ArrayList.Sort; the adjacent-entry checks in GetType, IsXaBai and
	/// StyleCardMax depend on the order _DESC leaves.
	/// </summary>
	public static XITODESC _DESC = new XITODESC();
	public static XITOASC _ASC = new XITOASC();
	public static XITODESC2 _DESC2 = new XITODESC2();
	public static XITOASC2 _ASC2 = new XITOASC2();

	/// <summary>
	/// Returns the rank (1 for the ace, 2–13) of a card ID; an ID outside 0–51 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static int GetCard(int CardID)
	{
		return int.Parse(CARDS[CardID].Split(new char[]{','})[0].ToString());
	}

	/// <summary>
	/// Returns the suit 1–4 of a card ID, on the _BICH.._CO scale.
	/// </summary>
	public static int GetStyle(int CardID)
	{
		return int.Parse(CARDS[CardID].Split(new char[]{','})[1].ToString());
	}

	/// <summary>
	/// Counts windows of three adjacent cards of one rank and removes each one from Cards, so the
	/// caller's list changes; IsXAM passes a clone and then reads what is left. After each removal
	/// the scan restarts from index 0, and when a full pass finds nothing, i drops to 2 and the
	/// loop ends. Example: ranks 9,9,9,5,4 give 1 and leave 5,4.
	/// </summary>
	public static int GetAmountBA(ArrayList Cards)
	{
		int ret = 0;
		if(Cards.Count >= 3)
		{
			for(int i=3;i>=3;)
			{
				int FromIndex = 0;
				int len = 0;
				for(int j=0;j<=(Cards.Count - i);j++)
				{
					FromIndex = j;
					ArrayList arr = new ArrayList(i);
					int k = 0;
					for(;k<i;k++)
					{
						arr.Add(((ArrayList)Cards)[j+k]);
					}
					if(IsBA(arr))
					{
						ret++;
						len = k;
						break;
					}
						
				}
				// len stays 0 only when no window matched; otherwise the matched window is cut out
				// before the next pass.
				if(len > 0)
				{
					Cards.RemoveRange(FromIndex, len);
				}
				else
				{
					i--;
				}
			}
		}	

		return ret;
	}	

	/// <summary>
	/// Runs the same removal scan with windows of two. Three adjacent equal ranks count once,
	/// because the leftover third card has no partner, and four count twice. Example: 9,9,5,5,3
	/// returns 2 and leaves 3.
	/// </summary>
	public static int GetAmountDOI(ArrayList Cards)
	{
		int ret = 0;
		if(Cards.Count >= 2)
		{
			for(int i=2; i >= 2;)
			{
				int FromIndex = 0;
				int len = 0;
				for(int j = 0; j <= (Cards.Count - i); j++)
				{
					FromIndex = j;
					ArrayList arr = new ArrayList(i);
					int k = 0;
					for(;k<i;k++)
					{
						arr.Add(((ArrayList)Cards)[j+k]);
					}
					if(IsDOI(arr))
					{
						ret++;
						len = k;
						break;
					}
						
				}
				if(len > 0)
				{
					Cards.RemoveRange(FromIndex, len);
				}
				else
				{
					i--;
				}
			}
		}	

		return ret;
	}	

	public static int GetType(ArrayList Card_arr)
	{
		try
		{

			ArrayList CardTemp = new ArrayList();
			// Works on a clone so the caller's order is kept.
			CardTemp = (ArrayList) Card_arr.Clone();
			CardTemp.Sort(_DESC);

			// The order of the tests sets the priority; a straight flush also passes IsSANH and
			// IsTHUNG alone, so it is tested first. Since IsTHUNG needs more than three cards and
			// _SANH does too, three cards can only score _XAM, _ZACH or _RAC.
			if(IsSANH(CardTemp) && IsTHUNG(CardTemp))
			{
				return _THUNGPHASANH;
			}
			else if(HasTUQUI(CardTemp))
			{
				return _TUQUI;
			}
			else if(IsCU(CardTemp))
			{
				return _CU;
			}
			else if(IsTHUNG(CardTemp))
			{
				return _THUNG;
			}
			else if(IsSANH(CardTemp) && Card_arr.Count>3)
			{
				return _SANH;
			}
			else if(IsXAM(CardTemp))
			{
				return _XAM;
			}
			else if(IsTHU(CardTemp))
			{
				return _THU;
			}
			else if(IsZACH(CardTemp))
			{
				return _ZACH;
			}
			else
			{
				return _RAC;
			}
		}
		catch(Exception)
		{
			// Any exception from a predicate, such as int.Parse on a non-numeric entry, gives 0,
			// which is below every real kind.
			return 0;
		}
	}


	public static int GetType2(ArrayList Card_arr)
	{
		// Scores the cards as they stand, without sorting. Three equal ranks give _XAM, and a pair
		// gives _ZACH only when the last card matches one of the first two. Counts of 0 or more
		// than 3 keep _RAC.
		int ret = _RAC;
		ArrayList CardTemp = new ArrayList();

		if(Card_arr.Count == 3)
		{
			if(IsXAM(Card_arr))
			{
				ret = _XAM;
			}
			else if(IsDOI(new ArrayList() {Card_arr[1], Card_arr[2]}))
			{
				ret = _ZACH;
			}
			else if(IsDOI(new ArrayList() {Card_arr[0], Card_arr[2]}))
			{
				ret = _ZACH;
			}
			else
			{
				ret = _RAC;
			}
		}
		if(Card_arr.Count == 2)
		{
			if(IsDOI(Card_arr))
			{
				ret = _ZACH;
			}
			else
			{
				ret = _RAC;
			}
		}
		if(Card_arr.Count == 1)
		{
			ret = _RAC;
		}
		return ret;
	}
	public static bool HasTUQUI(ArrayList Cards)
	{
		try
		{
			// Slides a four-card window over the list (the outer loop runs once, with i = 4), so
			// four of a kind is found only when the four are adjacent. Fewer than four cards, or a
			// parse that throws, give false.
			if(Cards.Count >= 4)
			{
				

				for(int i = 4;i >= 4;i--)
				{
					for(int j=0;j<=(Cards.Count - i);j++)
					{
						ArrayList arr = new ArrayList(i);
						for(int k = 0;k<i;k++)
						{
							arr.Add(((ArrayList)Cards)[j+k]);
						}
						if(IsTUQUI(arr))
						{
							return true;
						}
					}
				}
			}

			return false;
		}
		catch(Exception)
		{
			return false;
		}
	}


	public static ArrayList GetDOI(ArrayList Cards)
	{
		// Adds both cards of each adjacent equal-rank pair, in order. Two pairs give four entries,
		// with the first pair at 0–1 and the second at 2–3, which Compare2THU reads. Three
		// adjacent equal ranks match twice, so the middle card appears twice.
		ArrayList ret = new ArrayList();
		for(int i=0;i<(Cards.Count - 1);i++)
		{
			if(IsDOI(new ArrayList() {Cards[i], Cards[i+1]}))
			{
				ret.Add(Cards[i]);
				ret.Add(Cards[i+1]);
			}
		}

		return ret;
	}

	public static ArrayList GroupCardTUQUI(int card)
	{
		// Returns the IDs of all four suits of a rank, suit 1 first. Rank 5 gives 12,13,14,15 and
		// rank 1 gives 48–51; a rank with no entry, such as 14, gives four -1 values.
		return new ArrayList(){GetPosCard(card, 1), GetPosCard(card,2), GetPosCard(card,3), GetPosCard(card,4)};
	}

	public static int GetPosCard(int idCard,int kindCard)
	{
		// Linear search of the table for a rank and suit; returns -1 when nothing matches.
		for( int i =0 ; i<CARDS.Length;i++)
		{
			if(GetCard(i) == idCard && GetStyle(i) == kindCard )
			{
				return i;
			}
		}
		return -1;
	}


	public static string StyleCardMax(ArrayList Card_arr,XITOBoard board)
	{
		// Every player's IDs are wrapped in commas so that IndexOf(",id,") matches whole IDs only;
		// for example, ",4," is not found inside ",44,".
		string board_card = ",";
		// The fallback result "1," is returned when no branch below finds a free card. The
		// three-of-a-kind and two-pair branches may overwrite it.
		string ret = _RAC+",";
		for(int i = 1;i<=board.TotalUser;i++)
		{
			XITOUser user = board.ListUser[i-1];
			board_card += Global.ArrToString(user.GetCard(),",")+",";
		}

		// Looks for the hand one more card could give Card_arr, using a sorted clone and only
		// cards no player holds. Branches run in a fixed order, and the first free card found is
		// returned as "kind,cardID".
		ArrayList arrTemp = (ArrayList)Card_arr.Clone();

		arrTemp.Sort(_DESC);

		// Four of a kind returns a fixed result without looking at the board.
		if(IsTUQUI(arrTemp))
			return _TUQUI+","+10;


		// For three equal ranks at the top, it first tries a free fourth card of that rank for
		// four of a kind, then a free card of arrTemp[3]'s rank for a full house.
		if(IsXAM(new ArrayList(){arrTemp[0], arrTemp[1], arrTemp[2]}))
		{
			ret = _XAM+","+arrTemp[3];
			int temp = GetCard(int.Parse(arrTemp[0].ToString()));
			ArrayList temprac = GroupCardTUQUI(temp);
			for(int i=0;i<4;i++)
			{
				if(int.Parse(temprac[i].ToString()) != int.Parse(arrTemp[0].ToString()) && int.Parse(temprac[i].ToString()) != int.Parse(arrTemp[1].ToString()) && 
					int.Parse(temprac[i].ToString()) != int.Parse(arrTemp[2].ToString()) && board_card.IndexOf(","+temprac[i]+",")==-1)
				{
					return _TUQUI+","+temprac[i];
				}

				

			}
			temp = GetCard(int.Parse(arrTemp[3].ToString()));
			temprac = GroupCardTUQUI(temp);
			for(int i=0;i<4;i++)
			{
				if(int.Parse(temprac[i].ToString()) != int.Parse(arrTemp[3].ToString()) && board_card.IndexOf(","+temprac[i]+",")==-1)
				{
					return _CU+","+temprac[i];
				}
			}
		}

		// Same as above for three equal ranks at positions 1–3, with arrTemp[0] as the single
		// card.
		if(IsXAM(new ArrayList(){arrTemp[1], arrTemp[2], arrTemp[3]}))
		{
			ret = _XAM+",";
			int temp = GetCard(int.Parse(arrTemp[1].ToString()));
			ArrayList temprac = GroupCardTUQUI(temp);
			for(int i=0;i<4;i++)
			{
				if(int.Parse(temprac[i].ToString()) != int.Parse(arrTemp[1].ToString()) && int.Parse(temprac[i].ToString()) != int.Parse(arrTemp[2].ToString())
					&& int.Parse(temprac[i].ToString()) != int.Parse(arrTemp[3].ToString()) && board_card.IndexOf(","+temprac[i]+",")==-1)
				{
					return _TUQUI+","+temprac[i];
				}
			}
			temp = GetCard(int.Parse(arrTemp[0].ToString()));
			temprac = GroupCardTUQUI(temp);
			for(int i=0;i<4;i++)
			{
				if(int.Parse(temprac[i].ToString()) != int.Parse(arrTemp[0].ToString()) && board_card.IndexOf(","+temprac[i]+",")==-1)
				{
					return _CU+","+temprac[i];
				}
			}
		}

		if(IsSANH(arrTemp))
		{
			if(IsTHUNG(arrTemp))
			{
				int styleThung = GetStyle(int.Parse(arrTemp[0].ToString()));
				// sanh1 is the rank just above the top card: a 13 becomes the ace (1), an ace on
				// top leaves nothing above (0), and otherwise it is top + 1.
				int sanh1 = 0;
				int temp = GetCard(int.Parse(arrTemp[0].ToString()));
				if(temp==13)
				{
					sanh1 = 1;
				}
				else if(temp == 1)
				{
					sanh1 = 0;
				}
				else
				{
					sanh1 = temp + 1;
				}
				// sanh2 is the rank just below the bottom card, so a bottom of 2 gives the ace
				// (1). A bottom of 8 gives 7, which is turned into 0, so nothing is offered below
				// an 8. Example: J,10,9,8 of suit 3 gives sanh1 = 12 and sanh2 = 0, so only
				// GetPosCard(12,3) = 42 is tried.
				int sanh2 = 0;
				sanh2 = GetCard(int.Parse(arrTemp[3].ToString())) - 1;
				sanh2 = sanh2 == 7 ? 0 : sanh2;
				int idCard;

				// The low end of the straight is tried before the high end.
				if(sanh2 > 0)
				{
					idCard = GetPosCard(sanh2, styleThung);
					if(board_card.IndexOf(","+idCard+",")==-1)
					{
						return _THUNGPHASANH+","+idCard;
					}
				}
				if(sanh1 > 0)
				{
					idCard = GetPosCard(sanh1, styleThung);
					if(board_card.IndexOf(","+idCard+",")==-1)
					{
						return _THUNGPHASANH+","+idCard;
					}
				}


				ArrayList arrTemp2 = new ArrayList();


				// Walks the IDs of the flush suit from its ace (47 + suit) downward in steps of 4
				// while the ID is at least 23; suit 2 gives 49, 45, …, 25.
				for(int i=47+styleThung;i>=23;i=i-4)
				{
					if(i!=int.Parse(arrTemp[0].ToString()) && i!=int.Parse(arrTemp[1].ToString()) &&
						i!=int.Parse(arrTemp[2].ToString()) && i!=int.Parse(arrTemp[3].ToString()) && 
						i!=sanh1 && i!=sanh2)
					{
						arrTemp2.Add(i);
					}
				}

				for(int i=0;i<arrTemp2.Count;i++)
				{
					if(board_card.IndexOf(","+arrTemp2[i]+",")==-1)
					{
						return _THUNG+","+arrTemp2[i];
					}
				}

				// When no flush card is free, it falls back to any suit of the end ranks for a
				// plain straight.
				if(sanh2 > 0)
				{
					ArrayList Temprac = GroupCardTUQUI(sanh2);
					for(int i=0;i<4;i++)
					{
						if(board_card.IndexOf(","+Temprac[i]+",")==-1)
						{
							return _SANH+","+Temprac[i];
						}
					}
				}
				if(sanh1 > 0)
				{
					ArrayList Temprac = GroupCardTUQUI(sanh1);
					for(int i=0;i<4;i++)
					{
						if(board_card.IndexOf(","+Temprac[i]+",")==-1)
						{
							return _SANH+","+Temprac[i];
						}
					}
				}
			}
			else
			{
				// Uses the same end-rank computation as the straight-flush branch, but any suit is
				// accepted.
				int sanh1 = 0;
				int temp = GetCard(int.Parse(arrTemp[0].ToString()));
				if(temp == 13)
				{
					sanh1 = 1;
				}
				else if(temp == 1)
				{
					sanh1 = 0;
				}
				else
				{
					sanh1 = temp + 1;
				}
				int sanh2 = 0;
				sanh2 = GetCard(int.Parse(arrTemp[3].ToString())) - 1;
				sanh2 = sanh2 == 7 ? 0 : sanh2;

				if(sanh2 > 0)
				{
					ArrayList Temprac = GroupCardTUQUI(sanh2);
					for(int i=0;i<4;i++)
					{
						if(board_card.IndexOf(","+Temprac[i]+",")==-1)
						{
							return _SANH+","+Temprac[i];
						}
					}
				}
				if(sanh1 > 0)
				{
					ArrayList Temprac = GroupCardTUQUI(sanh1);
					for(int i=0;i<4;i++)
					{
						if(board_card.IndexOf(","+Temprac[i]+",")==-1)
						{
							return _SANH+","+Temprac[i];
						}
					}
				}
			}
		}

		if(IsTHUNG(arrTemp))
		{
			int styleThung = GetStyle(int.Parse(arrTemp[0].ToString()));
			ArrayList arrTemp2 = new ArrayList();

			// With four cards of one suit, each free card of that suit (from ID 23 + suit upward
			// in steps of 4, minus the held ones) is added to a clone and scored by GetType.
			for(int i=23+styleThung;i<52;i=i+4)
			{
				if(i != int.Parse(arrTemp[0].ToString()) && i != int.Parse(arrTemp[1].ToString()) &&
					i != int.Parse(arrTemp[2].ToString()) && i != int.Parse(arrTemp[3].ToString()))
				{
					arrTemp2.Add(i);
				}
			}

			int temp = 0;
			int tempType = -1;

			for(int i=0;i<arrTemp2.Count;i++)
			{
				if(board_card.IndexOf(","+arrTemp2[i]+",")==-1)
				{
					ArrayList arrTemp3 = (ArrayList)arrTemp.Clone();
					arrTemp3.Add(arrTemp2[i]);
					arrTemp3.Sort(_DESC);
					tempType = GetType( arrTemp3);
					temp = int.Parse(arrTemp2[i].ToString());

					// A straight flush is returned at once.
					if(tempType == _THUNGPHASANH)
					{
						return _THUNGPHASANH+","+arrTemp2[i];
					}
				}
			}

			// tempType and temp hold the last free card tried, which is the highest free ID of the
			// suit. When every candidate is on the board, tempType stays -1 and nothing is
			// returned here.
			if(tempType == _THUNG)
			{
				return _THUNG+","+temp;
			}
		}

		if(IsTHU(arrTemp))
		{
			// IsTHU needs at least five cards. The candidates are the other cards of the first
			// pair's rank and of arrTemp[2]'s rank, and the first free one is offered for a full
			// house.
			ret = _THU+","+(int)51;
			ArrayList arrTemp2 = new ArrayList();
			ArrayList arrTemp3 = GroupCardTUQUI(GetCard(int.Parse(arrTemp[0].ToString())));
			for(int i = 0;i<arrTemp3.Count;i++)
			{
				if(int.Parse(arrTemp3[i].ToString()) != int.Parse(arrTemp[0].ToString())
					&& int.Parse(arrTemp3[i].ToString()) != int.Parse(arrTemp[1].ToString()))
				{
					arrTemp2.Add(arrTemp3[i]);
				}
			}
			arrTemp3 = GroupCardTUQUI(GetCard(int.Parse(arrTemp[2].ToString())));
			for(int i = 0;i<arrTemp3.Count;i++)
			{
				if(int.Parse(arrTemp3[i].ToString()) != int.Parse(arrTemp[2].ToString())
					&& int.Parse(arrTemp3[i].ToString()) != int.Parse(arrTemp[3].ToString()))
				{
					arrTemp2.Add(arrTemp3[i]);
				}
			}

			for(int i=0;i<arrTemp2.Count;i++)
			{
				if(board_card.IndexOf(","+arrTemp2[i]+",")==-1)
				{
					return _CU+","+arrTemp2[i];
				}
			}

		}

		if(IsZACH(arrTemp))
		{
			// IsZACH needs at least five cards, or exactly three. arrTemp2 holds the pair from
			// GetDOI and arrTemp3 the rest. A free card of the pair's rank gives three of a kind;
			// otherwise a free card matching arrTemp3[0], then arrTemp3[1], gives two pair.
			ArrayList arrTemp2 = GetDOI(arrTemp);
			ArrayList arrTemp3 = new ArrayList();
			for(int i = 0;i<arrTemp.Count;i++)
			{
				if(int.Parse(arrTemp[i].ToString()) != int.Parse(arrTemp2[0].ToString())
					&& int.Parse(arrTemp[i].ToString()) != int.Parse(arrTemp2[1].ToString()))
				{
					arrTemp3.Add(arrTemp[i]);
				}
			}
			ArrayList arrGroup = GroupCardTUQUI(GetCard(int.Parse(arrTemp2[0].ToString())));
			ArrayList arrXam = new ArrayList();
			for(int i = 0;i<arrGroup.Count;i++)
			{
				if(int.Parse(arrGroup[i].ToString()) != int.Parse(arrTemp2[0].ToString())
					&& int.Parse(arrGroup[i].ToString()) != int.Parse(arrTemp2[1].ToString()))
				{
					arrXam.Add(arrGroup[i]);
				}
			}
			

			for(int i=0;i<arrXam.Count;i++)
			{
				if(board_card.IndexOf(","+arrXam[i]+",")==-1)
				{
					return _XAM+","+arrXam[i];
				}
			}

			ArrayList arrTemp4 = new ArrayList();

			arrGroup = GroupCardTUQUI(GetCard(int.Parse(arrTemp3[0].ToString())));

			for(int i = 0;i<arrGroup.Count;i++)
			{
				if(int.Parse(arrGroup[i].ToString())!= int.Parse(arrTemp3[0].ToString()))
				{
					arrTemp4.Add(arrGroup[i]);
				}
			}
			for( int i = 0 ;i<arrTemp4.Count;i++)
			{
				if(board_card.IndexOf(","+arrTemp4[i]+",")==-1)
				{
					return _THU+","+arrTemp4[i];
				}
			}

			arrTemp4 = new ArrayList();

			arrGroup = GroupCardTUQUI(GetCard(int.Parse(arrTemp3[1].ToString())));

			for(int i = 0;i<arrGroup.Count;i++)
			{
				if(int.Parse(arrGroup[i].ToString())!= int.Parse(arrTemp3[1].ToString()))
				{
					arrTemp4.Add(arrGroup[i]);
				}
			}
			for( int i = 0 ;i<arrTemp4.Count;i++)
			{
				if(board_card.IndexOf(","+arrTemp4[i]+",")==-1)
				{
					return _THU+","+arrTemp4[i];
				}
			}
		}

		ArrayList tempRac  = new ArrayList();
		

		// Converts ranks so the ace counts as 14. For k from 9 to 13, the first k that makes
		// IsSANH2 true is offered in its first free suit, and the loop stops at that k even if all
		// four suits are taken.
		for(int i=0;i<arrTemp.Count;i++)
		{
			int k = GetCard(int.Parse(arrTemp[i].ToString()));
			k = k == 1 ? 14 : k;
			tempRac.Add(k);
		}
		for(int k=9;k<=13;k++)
		{
			ArrayList arrTemp3 = (ArrayList)tempRac.Clone();
			arrTemp3.Add(k);
			arrTemp3.Sort(_DESC);
			if(IsSANH2(arrTemp3))
			{
				ArrayList Temprac = GroupCardTUQUI(k);
				for(int j = 0;j<Temprac.Count;j++)
				{
					if(board_card.IndexOf(","+Temprac[j]+",")==-1)
					{
						return _SANH+","+Temprac[j];
					}
				}
				break;
			}
		}
		// arrOther is not cleared between held cards, so each pass rechecks the candidates
		// gathered for earlier ranks before reaching new ones. The first free card found is
		// offered as a pair.
		ArrayList arrOther  = new ArrayList();

		for(int i=0;i<arrTemp.Count;i++)
		{
			ArrayList arrTemp2 = GroupCardTUQUI(GetCard(int.Parse(arrTemp[i].ToString())));
			for(int j = 0;j < arrTemp2.Count;j++)
			{
				if(arrTemp2[j] != arrTemp[i])
					arrOther.Add(arrTemp2[j]);
			}
			for(int j = 0; j < arrOther.Count;j++)
			{
				if(board_card.IndexOf(","+arrOther[j]+",")==-1)
				{
					return _ZACH+","+arrOther[j];
				}
			}
		}

		return ret;
	}


	public static ArrayList GetXAM(ArrayList Cards)
	{
		ArrayList Arr= new ArrayList();

		// Starts at the first adjacent equal-rank pair and takes it plus the next card, without
		// checking the third card's rank. Callers must pass a list whose first such pair opens a
		// three of a kind; a list with no pair gives an empty result.
		for(int i=0;i<Cards.Count-2;i++)
		{
			if(XITORule.GetCard(int.Parse(Cards[i].ToString())) == XITORule.GetCard(int.Parse(Cards[i+1].ToString())))
			{
				Arr.Add(Cards[i]);
				Arr.Add(Cards[i+1]);
				Arr.Add(Cards[i+2]);
				break;
			}
		}

		return Arr;
	}

	public static ArrayList GetCardDifferent(ArrayList Card2 ,ArrayList Card1)
	{
		// Returns the entries of Card2 whose numeric value is absent from Card1, in Card2's order;
		// exist turns false as soon as a match is found.
		ArrayList ret = new ArrayList();

		for(int i=0;i<Card2.Count;i++)
		{
			bool exist = true;
			for(int j=0;j<Card1.Count;j++)
			{
				if(int.Parse(Card2[i].ToString()) == int.Parse(Card1[j].ToString()))
				{
					exist = false;
					break;
				}
			}
			if(exist)
			{
				ret.Add(Card2[i]);
			}
		}

		return ret;
	}

	public static int GetCardTUQUI(ArrayList arr)
	{
		// Compares the entries as strings. Both branches return the value of arr[1], since equal
		// strings parse to the same number. In a sorted five-entry list where four entries share a
		// value, index 1 is always one of the four.
		if(arr[0].ToString()==arr[1].ToString())
		{
			return int.Parse(arr[0].ToString());
		}
		else
		{
			return int.Parse(arr[1].ToString());
		}

	}
	public static bool IsXaBai(ArrayList arrCard)
	{
		// Sorts the caller's list in place, so the caller sees the new order.
		arrCard.Sort(_DESC);
		int typeCard = GetType(arrCard);

		// Returns true for _SANH and above (straight, flush, full house, four of a kind, straight
		// flush); the error result 0 gives false.
		if(typeCard >= _SANH) 
			return true;
		else 
			return false;

		
	}

	//Bat dau so sanh
	public static int Compare2THU(ArrayList arr1, ArrayList arr2)
	{
		// For two pairs, compares the first pair's rank from GetDOI, then the second pair's, with
		// the ace raised to 14, then the leftover card by raw ID. The first pair is taken as the
		// higher one, which depends on the order of the caller's list.
		ArrayList arrD1 = GetDOI(arr1);
		ArrayList arrD2 = GetDOI(arr2);

		ArrayList arrR1 = GetCardDifferent(arr1, arrD1);
		ArrayList arrR2 =  GetCardDifferent(arr2, arrD2);

		int dInt1;
		int dInt2;

		dInt1 = GetCard(int.Parse(arrD1[0].ToString()));
		dInt2 = GetCard(int.Parse(arrD2[0].ToString()));

		if(dInt1 == 1) dInt1 = 14;
		if(dInt2 == 1) dInt2 = 14;

		if(dInt1 > dInt2)
			return 1;
		if(dInt1 < dInt2)
			return -1;
		

		dInt1 = GetCard(int.Parse(arrD1[2].ToString()));
		dInt2 = GetCard(int.Parse(arrD2[2].ToString()));

		if(dInt1 == 1) dInt1 = 14;
		if(dInt2 == 1) dInt2 = 14;

		if(dInt1 > dInt2)
			return 1;
		if(dInt1 < dInt2)
			return -1;

		return CompareEqualRAC(arrR1, arrR2);
	}

	public static int Compare2ZACH(ArrayList arr1, ArrayList arr2)
	{
		// For one pair, the higher pair rank wins, with the ace as 14: A,A against K,K gives 14 >
		// 13 and returns 1. Equal pairs fall through to CompareEqualRAC on the other cards.
		ArrayList arrD1 = GetDOI(arr1);
		ArrayList arrD2 = GetDOI(arr2);

		ArrayList arrR1 = GetCardDifferent(arr1, arrD1);
		ArrayList arrR2 = GetCardDifferent(arr2, arrD2);

		int dInt1;
		int dInt2;

		dInt1 = GetCard(int.Parse(arrD1[0].ToString()));
		dInt2 = GetCard(int.Parse(arrD2[0].ToString()));

		if(dInt1 == 1) dInt1 = 14;
		if(dInt2 == 1) dInt2 = 14;

		if(dInt1 > dInt2)
			return 1;
		if(dInt1 < dInt2)
			return -1;

		return CompareEqualRAC(arrR1, arrR2);
	}

	public static int CompareEqualRAC(ArrayList Cards1, ArrayList Cards2)
	{
		// Compares raw card IDs pairwise, not ranks, so an ace (48–51) beats a king (44–47), and
		// for equal ranks the higher suit wins. Example: ID 15 (5, suit 4) against 12 (5, suit 1)
		// returns 1. It walks the length of Cards1, so Cards2 needs at least as many entries.
		for(int i = 0;i<Cards1.Count; i++)
		{
			int dInt2 = int.Parse(Cards2[i].ToString());
			int dInt1 = int.Parse(Cards1[i].ToString());

			if(dInt1 > dInt2)
				return 1;
			if(dInt1 < dInt2)
				return -1;
		}
		return 0;
	}

	public static int Compare2SANH(ArrayList Cards1, ArrayList Cards2)
	{
		// The ace-to-five straight is the lowest: two of them tie, and one loses to any other
		// straight. Otherwise the top cards' ranks decide, with the ace as 14, so A,K,Q,J,10 beats
		// K,Q,J,10,9.
		if(IsSANH12345(Cards1) && IsSANH12345(Cards2))
			return 0;
		if(IsSANH12345(Cards1) && !IsSANH12345(Cards2))
			return -1;
		if(!IsSANH12345(Cards1) && IsSANH12345(Cards2))
			return 1;

		int dInt1;
		int dInt2;

		dInt1 = GetCard(int.Parse(Cards1[0].ToString()));
		dInt2 = GetCard(int.Parse(Cards2[0].ToString()));

		if(dInt1 == 1) dInt1 = 14;
		if(dInt2 == 1) dInt2 = 14;

		if(dInt1 > dInt2)
		{
			return 1;
		}
		if(dInt1 < dInt2)
		{
			return -1;
		}

		return 0;
	}
	//ket thuc

	//Kiem tra bo
	public static bool IsBA(ArrayList Cards)
	{
		// Reads only the first three entries; extra entries are ignored and fewer throw.
		return (GetCard(int.Parse(Cards[0].ToString())) == GetCard(int.Parse(Cards[1].ToString())) 
			&& GetCard(int.Parse(Cards[1].ToString())) == GetCard(int.Parse(Cards[2].ToString())));
	}

	public static bool IsDOI(ArrayList Cards)
	{
		// Reads only the first two entries.
		return (GetCard(int.Parse(Cards[0].ToString())) == GetCard(int.Parse(Cards[1].ToString())));
	}

	public static bool IsTUQUI(ArrayList Cards)
	{
		// Reads only the first four entries.
		return (GetCard(int.Parse(Cards[0].ToString())) == GetCard(int.Parse(Cards[1].ToString())) 
			&& GetCard(int.Parse(Cards[1].ToString())) == GetCard(int.Parse(Cards[2].ToString()))
			&& GetCard(int.Parse(Cards[2].ToString())) == GetCard(int.Parse(Cards[3].ToString())));
	}

	public static bool IsSANH(ArrayList CardList)
	{
		int len = CardList.Count - 1;
		int smallCard_1;
		int smallCard_2;
		int bigCard;

		// Each neighbour must be one rank lower, except that an ace may be followed by a 5 or a
		// king. So 1,5,4,3,2 and 1,13,12,11,10 both pass, and 5,4,3,2,1 passes too because 2 − 1 =
		// 1. Fewer than three cards give false.
		if(CardList.Count >= 3)
		{
			for(int i=0;i<len;i++)
			{
				smallCard_1 = GetCard(int.Parse(CardList[i].ToString()));
				smallCard_2 = GetCard(int.Parse(CardList[i+1].ToString()));
					bigCard = smallCard_1 - 1;
					if(smallCard_1 == 1 && smallCard_2 == 5)
					{
						continue;
					}
					else if(smallCard_1 == 1 && smallCard_2 == 13)
					{
						continue;
					}
					else if(bigCard != smallCard_2)
					{
						return false;
					}
			}
			return true;
		}
		return false;
	}
	public static bool IsSANH2(ArrayList CardList)
	{
		int len = CardList.Count - 1;
		int smallCard_1;
		int smallCard_2;

		// Takes plain numbers, not card IDs, and needs strict descent by one; StyleCardMax feeds
		// it ranks with the ace as 14.
		if(CardList.Count >= 3)
		{
			for(int i=0;i<len;i++)
			{
				smallCard_1 = int.Parse(CardList[i].ToString());
				smallCard_2 = int.Parse(CardList[i+1].ToString());
				if(smallCard_1 - 1 != smallCard_2)
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	public static bool IsTHUNG(ArrayList Cards)
	{
		// Needs more than three cards, each of the same suit as its neighbour; three or fewer give
		// false.
		if(Cards.Count>3)
		{
			for(int i=0;i<Cards.Count-1;i++)
			{
				if(GetStyle(int.Parse(Cards[i].ToString())) 
					!= GetStyle(int.Parse(Cards[i+1].ToString())))
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	public static bool IsCU(ArrayList Cards)
	{
		ArrayList Card1 = new ArrayList(3);
		ArrayList Card2 = new ArrayList(2);
		// Both lists are filled with zeros first because an ArrayList built with a capacity still
		// has Count 0, and its indexer would throw. Only the first five entries are read, as a
		// triple plus a pair or a pair plus a triple.
		Card1.Add(0);
		Card1.Add(0);
		Card1.Add(0);
		Card2.Add(0);
		Card2.Add(0);

		if(Cards.Count >= 5)
		{
			Card1[0] = Cards[0];
			Card1[1] = Cards[1];
			Card1[2] = Cards[2];
			Card2[0] = Cards[3];
			Card2[1] = Cards[4];

			if(IsBA(Card1) && IsDOI(Card2))
				return true;

			Card2[0] = Cards[0];
			Card2[1] = Cards[1];

			Card1[0] = Cards[2];
			Card1[1] = Cards[3];
			Card1[2] = Cards[4];
			if(IsBA(Card1) && IsDOI(Card2))
				return true;					
		}

		return false;
	}

	public static bool IsXAM(ArrayList Cards)
	{
		ArrayList arrXam = (ArrayList) Cards.Clone();

		// With five or more cards, GetAmountBA removes the triple from the clone, and the next
		// test reads the two cards left. If they share a rank, the hand is a full house rather
		// than _XAM: 9,9,9,5,5 leaves 5,5 and gives false. Exactly three cards must all match.
		if(arrXam.Count >= 5 && GetAmountBA(arrXam) > 0 && GetCard(int.Parse(arrXam[0].ToString())) 
			!= GetCard(int.Parse(arrXam[1].ToString())))
		{
			return true;
		}

		if(arrXam.Count == 3 && IsBA(Cards))
		{
			return true;
		}

		return false;
	}

	public static bool IsTHU(ArrayList Cards)
	{
		ArrayList arrThu = (ArrayList) Cards.Clone();

		// IsCU runs before GetAmountDOI because && evaluates left to right and GetAmountDOI strips
		// pairs from the same clone.
		if(arrThu.Count >= 5 && !IsCU(arrThu) && GetAmountDOI(arrThu) == 2)
		{
			return true;
		}

		return false;
	}

	public static bool IsZACH(ArrayList Cards)
	{
		ArrayList arrZach = (ArrayList) Cards.Clone();

		// GetAmountDOI removes the pair from the clone, so in the five-card case indexes 0–2 are
		// the three cards left, and they must all differ. In the three-card case, the final Count
		// == 1 reads the clone after the pair has been removed.
		if(arrZach.Count >= 5 && !IsXAM(arrZach) && GetAmountDOI(arrZach) == 1 
			&& GetCard(int.Parse(arrZach[0].ToString())) != GetCard(int.Parse(arrZach[1].ToString()))
			&& GetCard(int.Parse(arrZach[0].ToString())) != GetCard(int.Parse(arrZach[2].ToString()))
			&& GetCard(int.Parse(arrZach[1].ToString())) != GetCard(int.Parse(arrZach[2].ToString())))
		{
			return true;
		}
		else if(arrZach.Count == 3 && !IsXAM(arrZach) && GetAmountDOI(arrZach) == 1 
			&& arrZach.Count == 1)
		{
			return true;
		}

		return false;
	}

	public static bool IsSANH12345(ArrayList CardList)
	{
		int len = CardList.Count - 1;
		// Needs an ace at index 0 and a five at index 1 in a list that passes IsSANH.
		if(IsSANH(CardList) && GetCard(int.Parse(CardList[0].ToString())) == 1 && GetCard(int.Parse(CardList[1].ToString())) == 5)
		{
			return true;
		}

		return false;
	}

	public static bool S2B(string val)
	{
		// Returns true only for the exact string "1"; null or any other text gives false.
		if(val == "1")
		{
			return true;
		}
		return false;
	}
	//ket thuc
}
