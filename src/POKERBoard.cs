/*
 * Holds the state of a seven-seat poker table (seats, dealer and blind positions, shared board
 * cards, current bet) and ranks its players at the end of a hand. A seat counts as occupied only
 * when its UserID is positive, and most lookups scan all seven seats matching that and the
 * PlayerNo field. CalculateResult first refreshes each active player's best hand from BoardCard,
 * then scores every pair of occupied seats and sorts them by wins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class POKERBoard
{
	public int TotalUser;

	public List<POKERUser> ListUser;

	public int PosD;

	public int PosSB;

	public int PosBB;

	public ArrayList BoardCard;

	public int CurrentUser;

	public int CountCard;

	public bool IsThrowCoinBet;

	public double BetMax;

	public string MatchKey;

	public POKERBoard()
	{
		this.CurrentUser = 0;
		this.IsThrowCoinBet = false;
		this.BetMax = 0.0;
		// -1 is the starting value before any position is set.
		this.PosD = -1;
		this.PosSB = -1;
		this.PosBB = -1;
		this.BoardCard = new ArrayList();
		this.ListUser = new List<POKERUser>();
		// Exactly seven seats are created here, and every loop below assumes indexes 0 to 6 exist.
		this.ListUser.Add(new POKERUser());
		this.ListUser.Add(new POKERUser());
		this.ListUser.Add(new POKERUser());
		this.ListUser.Add(new POKERUser());
		this.ListUser.Add(new POKERUser());
		this.ListUser.Add(new POKERUser());
		this.ListUser.Add(new POKERUser());
	}

	public int getUserID(int noPlayer)
	{
		for (int i = 1; i <= 7; i++)
		{
			if (this.ListUser[i - 1].PlayerNo == noPlayer && this.ListUser[i - 1].UserID > 0)
			{
				return this.ListUser[i - 1].UserID;
			}
		}
		return 0;
	}

	public void UpdateTotalUser(int Total)
	{
		this.TotalUser = Total;
	}

	public void ResetFollowCoin()
	{
		for (int i = 1; i <= 7; i++)
		{
			this.ListUser[i - 1].CoinFollow = 0.0;
			this.ListUser[i - 1].IsChangeBet = false;
		}
		this.IsThrowCoinBet = false;
		this.BetMax = 0.0;
	}

	public void UpdateListCardMax()
	{
		for (int i = 1; i <= 7; i++)
		{
			POKERUser user = this.ListUser[i - 1];
			// The best hand is recomputed only once BoardCard holds five cards; otherwise
			// ListCardMax keeps its previous value.
			if (user.UserID > 0 && user.IsAvailable && this.BoardCard.Count == 5)
			{
				user.ListCardMax = POKERRule.GetListCardMax(user.ListCardPlay, this.BoardCard);
			}
		}
	}

	public ArrayList CalculateResult()
	{
		this.UpdateListCardMax();
		for (int i = 1; i <= 7; i++)
		{
			this.ListUser[i - 1].NumWin = 0;
		}
		// Each unordered pair is visited once (j from 1 to 6, k above j), giving 21 pairs; a tied
		// comparison gives nobody a win. Example: if A beats B and C, and B beats C, NumWin ends
		// as 2, 1, 0.
		for (int j = 1; j < 7; j++)
		{
			for (int k = j + 1; k <= 7; k++)
			{
				POKERUser user = this.ListUser[j - 1];
				POKERUser other = this.ListUser[k - 1];
				if (user.UserID > 0 && other.UserID > 0)
				{
					if (user.IsAvailable && other.IsAvailable)
					{
						int compareResult = POKERRule.Compare2ListCard(user.ListCardMax, other.ListCardMax);
						if (compareResult == 1)
						{
							user.NumWin++;
						}
						else if (compareResult == -1)
						{
							other.NumWin++;
						}
					}
					else if (user.IsAvailable && !other.IsAvailable)
					{
						user.NumWin++;
					}
					else if (!user.IsAvailable && other.IsAvailable)
					{
						other.NumWin++;
					}
				}
			}
		}
		// All occupied seats are returned, unavailable ones included, ordered by POKERRule._DESC2.
		ArrayList result = new ArrayList();
		for (int l = 1; l <= 7; l++)
		{
			POKERUser seated = this.ListUser[l - 1];
			if (seated.UserID > 0)
			{
				result.Add(seated);
			}
		}
		result.Sort(POKERRule._DESC2);
		return result;
	}

	public int GetAmountUserAvailable()
	{
		int count = 0;
		for (int i = 1; i <= 7; i++)
		{
			POKERUser user = this.ListUser[i - 1];
			if (user.UserID > 0 && user.IsAvailable)
			{
				count++;
			}
		}
		return count;
	}

	public void UpdateLoser(POKERUser _User)
	{
		// The check means KindResult is set only the first time a player is marked as out.
		if (_User.IsAvailable)
		{
			_User.IsAvailable = false;
			_User.KindResult = 11;
		}
	}

	public bool EndMatch()
	{
		int count = 0;
		for (int i = 1; i <= 7; i++)
		{
			POKERUser user = this.ListUser[i - 1];
			if (user.UserID > 0 && user.IsAvailable)
			{
				count++;
			}
		}
		// Zero remaining players also returns false.
		return count == 1;
	}

	public int CountUserHasCoin()
	{
		int count = 0;
		for (int i = 1; i <= 7; i++)
		{
			POKERUser user = this.ListUser[i - 1];
			if (user.UserID > 0 && user.IsAvailable && user.Coin > 0.0)
			{
				count++;
			}
		}
		return count;
	}

	public int GetNoPlayer(int UserID)
	{
		int result = 0;
		for (int i = 1; i <= 7; i++)
		{
			POKERUser user = this.ListUser[i - 1];
			if (user.UserID > 0 && user.UserID == UserID)
			{
				return user.PlayerNo;
			}
		}
		return result;
	}

	public string GetNickNameByUserID(int UserID)
	{
		for (int i = 1; i <= 7; i++)
		{
			if (this.ListUser[i - 1].UserID > 0 && this.ListUser[i - 1].UserID == UserID)
			{
				return this.ListUser[i - 1].NickName;
			}
		}
		return "";
	}

	public int GetUserIDByNo(int NoPlayer)
	{
		int result = 0;
		for (int i = 1; i <= 7; i++)
		{
			POKERUser user = this.ListUser[i - 1];
			if (user.UserID > 0 && user.PlayerNo == NoPlayer)
			{
				return user.UserID;
			}
		}
		return result;
	}

	public POKERUser GetUserByNoPlayer(int NoPlayer)
	{
		// This indexes by position, not by PlayerNo, so a NoPlayer outside 1 to 7 throws
		// ArgumentOutOfRangeException.
		return this.ListUser[NoPlayer - 1];
	}
}
