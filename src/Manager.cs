/*
 * Keeps the client's session and table state: the local player in MyWinner, every player at the
 * table in ListWinner keyed by UserID, and the players who left mid-match in Leavers. InitWinner
 * rebuilds the table from ';'-separated column attributes, AddWinner adds one player, and
 * UpdateResult writes end-of-match results into the table entries and MyWinner. WinnerStop handles
 * a departure by calling the game manager for the current GameID, using AddLeaver and CheckPlaying
 * to decide whether the match goes on or a broken result is sent. GetPUB serialises the table.
 * Most methods log exceptions with Debug.Log and swallow them, so state can be left partly
 * updated.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System.Collections.Generic;

public class Manager
{
	public string PrivateKey;
	public int GameID = 0;
	public string ServerAddress;
	public int ServerID = 0;
	public string ServerName;
	public string Email;
	public string Password;
	public string IPClient;
	public Winner MyWinner;
	/// <summary>
	/// Maps an int UserID to a Winner; AddWinner and InitWinner copy its Count into totalWinner.
	/// </summary>
	public Hashtable ListWinner;
	public string boardID = "";
	public string boardName = "";
	public bool isPlaying = false;
	/// <summary>
	/// UpdateResult sends the local player back to the lobby when their WinCoin falls below this
	/// value.
	/// </summary>
	public double betCoin = 0;
	public int betTime = 20;
	public double minCoin = 0;
	public double maxCoin = 0;
	public int N = 0;
	public int CurrentGroupType = 1;
	public int totalPlayer = 0;
	public int totalWinner = 0;
	/// <summary>
	/// Lowest number of remaining players for which CheckPlaying lets a match continue.
	/// </summary>
	public int minPlayer = 2;
	public int maxPlayer = 0;
	public int currentPlayer = 0;
	public int currentPlayerID = 0;
	public string currentBoardIDChose = "0";
	public bool isLock = false;
	public bool isSetPass = false;
	public string PassBoard = "";
	public bool CanSendChat = true;
	public int StepRun = 0;

	public int totalPlayMove;
	/// <summary>
	/// Maps UserID to a Winner that carries only UserID and noPlayer, recording who left during the
	/// current match.
	/// </summary>
	public Hashtable Leavers;

	public Manager()
	{
		MyWinner = new Winner();
		ListWinner = new Hashtable();
		Leavers = new Hashtable();
	}

	/// <summary>
	/// Reads one player from fixed attribute names. A missing attribute or a non-numeric value
	/// throws, which is logged, and the player is not added.
	/// </summary>
	public void AddWinner(XmlNode node)
	{
		try
		{
			Winner tWinner = new Winner();
			tWinner.UserID = int.Parse(node.Attributes["P01"].Value);//userid
			tWinner.NickName = node.Attributes["P02"].Value;//username
			tWinner.Level = int.Parse(node.Attributes["P22"].Value);//level
			tWinner.GameAvatar = node.Attributes["P04"].Value;//avatar
			tWinner.Sex = node.Attributes["P05"].Value == "0" ? false : true;//gender
			tWinner.WinCoin = double.Parse(node.Attributes["P07"].Value);
			tWinner.WinCoinInDay = double.Parse(node.Attributes["P08"].Value);
			tWinner.UserKind = node.Attributes["P09"].Value;
			tWinner.Exp = int.Parse(node.Attributes["P10"].Value);
			tWinner.IPAddress = node.Attributes["P11"].Value;
			tWinner.NumWin = int.Parse(node.Attributes["P24"].Value);
			tWinner.NumLose = int.Parse(node.Attributes["P25"].Value);
			tWinner.BangID = int.Parse(node.Attributes["P32"].Value);
			tWinner.BangAvatar = node.Attributes["P33"].Value;
			tWinner.BangName = node.Attributes["P34"].Value;
			tWinner.LevelBang = int.Parse(node.Attributes["P35"].Value);
			tWinner.BangChuID = int.Parse(node.Attributes["P36"].Value);
			tWinner.IsVisible = int.Parse(node.Attributes["P37"].Value);
			tWinner.GiftPath = node.Attributes["P38"].Value;
            tWinner.BangPhoID = int.Parse(node.Attributes["P39"].Value);
			tWinner.noPlayer = 0;
			tWinner.isPlayer = false;
			// A UserID already in the table keeps its old entry unchanged; Hashtable.Add would
			// throw on the duplicate key.
			if (GetWinner(tWinner.UserID) == null)
            {
				ListWinner.Add(tWinner.UserID, tWinner);
			}

			totalWinner = ListWinner.Count;

		}
		catch (System.Exception exx)
		{
			UnityEngine.Debug.Log("AddWinner:" + exx.Message + " - StackTrace: " + exx.StackTrace);

		}
	}

	public void InitWinner(XmlNode node)
	{
		try
		{
			totalPlayer = 0;
            ListWinner.Clear();
            // The table always starts empty, so players from an earlier board never survive a
            // rebuild.
            ListWinner = new Hashtable();
            string logListUser = "";
			// Each attribute is a column with one ';'-separated value per player, and index i
			// refers to the same player in every column.
			string[] arrPID = node.Attributes["P01"].Value.Split(new[] { ';' });
			string[] arrPName = node.Attributes["P02"].Value.Split(new[] { ';' });
			string[] arrLevel = node.Attributes["P22"].Value.Split(new[] { ';' });
			string[] arrAvartar = node.Attributes["P04"].Value.Split(new[] { ';' });
			string[] arrGender = node.Attributes["P05"].Value.Split(new[] { ';' });
			string[] arrWin = node.Attributes["P07"].Value.Split(new[] { ';' });
			string[] arrWinInDay = node.Attributes["P08"].Value.Split(new[] { ';' });
			string[] arrUserKind = node.Attributes["P09"].Value.Split(new[] { ';' });
			string[] arrEXP = node.Attributes["P10"].Value.Split(new[] { ';' });
			string[] arrIPAddress = node.Attributes["P11"].Value.Split(new[] { ';' });
			string[] arrPlayerState = node.Attributes["P20"].Value.Split(new[] { ';' });
			string[] arrWinNum = node.Attributes["P24"].Value.Split(new[] { ';' });
			string[] arrLoseNum = node.Attributes["P25"].Value.Split(new[] { ';' });
			string[] arrIsDealer = node.Attributes["P26"].Value.Split(new[] { ';' });
			string[] arrBangID = node.Attributes["P32"].Value.Split(new[] { ';' });
			string[] arrBangAvatar = node.Attributes["P33"].Value.Split(new[] { ';' });
			string[] arrBangName = node.Attributes["P34"].Value.Split(new[] { ';' });
			string[] arrLevelBang = node.Attributes["P35"].Value.Split(new[] { ';' });
			string[] arrBangChuID = node.Attributes["P36"].Value.Split(new[] { ';' });
			string[] arrIsVisible = node.Attributes["P37"].Value.Split(new[] { ';' });
			string[] arrGiftPath = node.Attributes["P38"].Value.Split(new[] { ';' });
			string[] arrBangPhoID = node.Attributes["P39"].Value.Split(new[] { ';' });
			string[] arrNumGem = node.Attributes["P40"].Value.Split(new[] { ';' });

			// The list is expected to end with ';'. For example, "5;9;" splits into ["5","9",""],
			// which gives two players.
			int Num = arrPID.Length - 1;

			for (int i = 0; i < Num; i++)
			{
				Winner tmpWinner = new Winner();

				tmpWinner.UserID = int.Parse(arrPID[i]);
				tmpWinner.NickName = arrPName[i]; ;
				tmpWinner.Level = int.Parse(arrLevel[i]);
				tmpWinner.GameAvatar = arrAvartar[i];
				tmpWinner.Sex = arrGender[i] == "0" ? false : true;
				tmpWinner.WinCoin = double.Parse(arrWin[i]);
				tmpWinner.WinCoinInDay = double.Parse(arrWinInDay[i]);
				tmpWinner.UserKind = arrUserKind[i];
				tmpWinner.Exp = int.Parse(arrEXP[i]);
				tmpWinner.IPAddress = arrIPAddress[i];
				tmpWinner.noPlayer = int.Parse(arrPlayerState[i]);
				tmpWinner.NumWin = int.Parse(arrWinNum[i]);
				tmpWinner.NumLose = int.Parse(arrLoseNum[i]);
				tmpWinner.isDealer = arrIsDealer[i] == "0" ? false : true;
				tmpWinner.BangID = int.Parse(arrBangID[i]);
				tmpWinner.BangAvatar = arrBangAvatar[i];
				tmpWinner.BangName = arrBangName[i];
				tmpWinner.LevelBang = int.Parse(arrLevelBang[i]);
				tmpWinner.BangChuID = int.Parse(arrBangChuID[i]);
				tmpWinner.IsVisible = int.Parse(arrIsVisible[i]);
				tmpWinner.GiftPath = arrGiftPath[i];
                tmpWinner.BangPhoID = int.Parse(arrBangPhoID[i]);
				tmpWinner.NumGem = int.Parse(arrNumGem[i]);
				// A positive noPlayer marks a seated player; only those are counted in
				// totalPlayer.
				if (tmpWinner.noPlayer > 0)
				{
					tmpWinner.isPlayer = true;
					totalPlayer++;
				}
				else
				{
					tmpWinner.isPlayer = false;
				}
				logListUser += "-" + tmpWinner.UserID;
				// A duplicate UserID throws here, which ends the loop; entries added before it
				// stay in the table and totalWinner is not updated.
				ListWinner.Add(tmpWinner.UserID, tmpWinner);

				// Copies the seat, player and dealer flags into the global manager's MyWinner; its
				// other fields are left unchanged.
				if (tmpWinner.UserID == Global._manager.MyWinner.UserID)
				{
					Global._manager.MyWinner.isPlayer = tmpWinner.isPlayer;
					Global._manager.MyWinner.noPlayer = tmpWinner.noPlayer;
					Global._manager.MyWinner.isDealer = tmpWinner.isDealer;
				}
			}

			totalWinner = ListWinner.Count;

		}
		catch (System.Exception exx)
		{
			UnityEngine.Debug.Log("InitWinner:" + exx.Message + " - StackTrace: " + exx.StackTrace);

		}
	}

	/// <summary>
	/// Clears counters and Leavers only; ListWinner contents and isPlaying are kept.
	/// </summary>
	public void ResetMemory()
	{
		currentPlayer = 0;
		totalPlayer = 0;
		totalWinner = 0;
		Leavers.Clear();
		Leavers = new Hashtable();
	}

	public Winner GetWinner(int Userid)
	{
		// Returns null for an unknown UserID, because the Hashtable indexer yields null for a
		// missing key.
		return (Winner)ListWinner[Userid];
	}

	public int GetNoPlayer(int Userid)
	{
		// Returns 0 when the UserID is not in the table.
		int nP = 0;
		Winner tmpWinner = null;
		tmpWinner =	(Winner) ListWinner[Userid];
		if(tmpWinner != null)
		{
			nP = tmpWinner.noPlayer;
		}

		return nP;
	}



	public Winner RemoveWinnerLeave(int Userid)
	{
		// Returns null, and removes nothing, when the UserID is absent.
		Winner p = (Winner)ListWinner[Userid];
		ListWinner.Remove(Userid);
		return p;
	}

	/// <summary>
	/// gameobj must be the manager type that matches GameID; otherwise a cast throws and the
	/// exception is only logged. GameIDs outside the six handled values change nothing apart from
	/// the leaver bookkeeping.
	/// </summary>
	public void WinnerStop(Winner player, string msg, int nextPlayer, string clientstate, MonoBehaviour gameobj)
    {
		try
		{
			// A board id of "0" means no board, so nothing is shown or updated.
			if (boardID == "0")
			{
				return;
			}
			if (msg != "")
			{
			    // Every "[Nick]" placeholder in the message is replaced with the leaving player's
			    // nickname.
			    msg = msg.Replace("[Nick]", player.NickName);

				if (Global.Screen == 2 && player.IsVisible == 1) //Chat ở ván chơi player đang trong một bang=> Hiện thông báo că bàn 
				{
					int gameID = GameID;
					switch (gameID)
					{
					case 1:
					case 2:
					case 6:
					case 8:
					case 10:
					case 19:
						((GamePlayManager)gameobj).Notice(msg);//Hiện thông báo POPUP
						break;
					}

				}
            }

			// A leaving non-player only changes the table when they are the dealer.
			if(!player.isPlayer)
            {
				if (player.isDealer)
                {
					//Thoát nhà cái khi đang diễn ra ván chơi
					int gameID = GameID;
					switch (gameID)
					{
						case 1:
							((GamePlayManager_PHOM)gameobj).UpdateWinnerOut();
							break;
						case 19:
							((GamePlayManager_TLDL)gameobj).UpdateWinnerOut();
							break;
						case 6:
							((GamePlayManager_CAO)gameobj).UpdateWinnerOut();
							break;
						case 8:
							((GamePlayManager_BINH)gameobj).UpdateWinnerOut();
							break;
						case 2:
							((GamePlayManager_XITO)gameobj).UpdateWinnerOut();
							break;
						case 10:
							((GamePlayManager_POKER)gameobj).UpdateWinnerOut();
							break;
					}
				}
            }
            else
            {
				int gameID = GameID;
				switch (gameID)
				{
					case 1:
						((GamePlayManager_PHOM)gameobj).UpdateWinnerOut();//Xóa con bài của player ra khỏi bàn chơi.
						break;
					case 19:
						((GamePlayManager_TLDL)gameobj).UpdateWinnerOut();
						break;
					case 6:
						((GamePlayManager_CAO)gameobj).UpdateWinnerOut();
						break;
					case 8:
						((GamePlayManager_BINH)gameobj).UpdateWinnerOut();
						break;
					case 2:
						((GamePlayManager_XITO)gameobj).UpdateWinnerOut();
						break;
					case 10:
						((GamePlayManager_POKER)gameobj).UpdateWinnerOut();
						break;
				}
				if (isPlaying && clientstate == "1")//Người vào bàn lại(CLient mới vào game lại)
				{
					// AddLeaver ignores repeat leavers, so the same user is counted only once
					// toward ending the match.
					AddLeaver(player.noPlayer, player.UserID );
					// For example, with totalPlayer 3 and minPlayer 2, the first leaver leaves 2
					// and play goes on. A second leaver leaves 1, which is below 2, so isPlaying
					// becomes false and the next branch sends a broken result.
					CheckPlaying();

					//=> Không có lý do để quit nếu player không trong bàn chơi trước khi ván chơi kết thúc => update KẾT QUẢ.
					if (isPlaying)
					{
						switch (gameID)
						{
							case 1:
								((GamePlayManager_PHOM)gameobj).PlayerStop(player.noPlayer);
								break;
							case 19:
								((GamePlayManager_TLDL)gameobj).PlayerStop(player.noPlayer);
								break;

							case 6:
								((GamePlayManager_CAO)gameobj).PlayerStop(player.noPlayer);
								break;

							case 8:
								((GamePlayManager_BINH)gameobj).PlayerStop(player.noPlayer);
								break;
							case 2:
								((GamePlayManager_XITO)gameobj).PlayerStop(player.noPlayer);
								break;
							case 10:
								((GamePlayManager_POKER)gameobj).PlayerStop(player.noPlayer);
								break;
						}
					}
					else//Thông báo kết quả
					{
						switch (gameID)
						{
							case 1:
								string sresult2 = ((GamePlayManager_PHOM)gameobj).BrokenResult(player.noPlayer);
								Global.clientGAMEBAI.SendStopMatch(sresult2);
								break;
							case 19:
								string sresult9 = ((GamePlayManager_TLDL)gameobj).BrokenResult(player.noPlayer);
								Global.clientGAMEBAI.SendStopMatch(sresult9);
								break;
							case 6:
								string sresult3 = ((GamePlayManager_CAO)gameobj).BrokenResult(player.noPlayer);
								Global.clientGAMEBAI.SendStopMatch(sresult3);
								break;
							case 8:
								string sresult4 = ((GamePlayManager_BINH)gameobj).BrokenResult(player.noPlayer);
								Global.clientGAMEBAI.SendStopMatch(sresult4);
								break;
							case 2:
								string sresult5 = ((GamePlayManager_XITO)gameobj).BrokenResult(player.noPlayer);
								Global.clientGAMEBAI.SendStopMatch(sresult5);
								break;
							case 10:
								string sresult6 = ((GamePlayManager_POKER)gameobj).BrokenResult(player.noPlayer);
								Global.clientGAMEBAI.SendStopMatch(sresult6);
								break;
						}
					}
				}
			}
		}
		catch (System.Exception exx)
		{
			UnityEngine.Debug.Log("WinnerStop:" + exx.Message + " - StackTrace: " + exx.StackTrace);

		}
    }

	//Check Th bị stop vì playing fail
	public bool CheckPlaying()
	{
		// Returns true without setting isPlaying back to true; only the false case changes state.
		if (totalPlayer - Leavers.Count < minPlayer)
		{
			isPlaying = false;
			return false;
		}
		return true;
	}

	public void AddLeaver(int noP, int uID)
	{
		if (CheckLeaver(uID)) //Đã vào đây rồi thì k cho vào nữa
			return;

		Winner t = new Winner();
		t.noPlayer = noP;
		t.UserID = uID;
		// Stores a minimal Winner keyed by UserID; CheckLeaver only tests whether the entry
		// exists.
		Leavers.Add(uID, t);
	}

	public bool CheckLeaver(int UserID)
	{
		Winner tw = (Winner)Leavers[UserID];
		if (tw != null)
		{
			return true;//Đã có trong ds rồi
		}
		return false;

	}

	public void UpdateResult(string sresult, MonoBehaviour gameobj)
	{
		try
		{
			//P9098=11,0,100000,0,10,2,0,0,0;P9097=11,1,200000,3,150000,10,2,0,0,0;P9099=11,0,100000,0,10,2,0,0,0;P9100=11,0,100000,0,10,2,0,0,0
			sresult = sresult.Replace("P", "");
			ArrayList members1 = new ArrayList(sresult.Split(new[] { ';' }));
			int L1 = members1.Count;
			for (int i = 0; i < L1; i++)
			{
				//9098=11,0,100000,0,10,2,0,0.0
				ArrayList arrCardInfo = new ArrayList(members1[i].ToString().Split(new[] { '=' }));
				// Players not in the table are skipped. A part without "=" or with a non-numeric
				// id throws, which ends the whole update.
				Winner tmpWinner = GetWinner(int.Parse(arrCardInfo[0].ToString()));
				// For "9098=11,0,100000,0,10,2,0,0,0": Level becomes 11 and WinCoin 0. Index 4 is
				// "10", which is neither 1 (win) nor 2 (lose), so Exp rises by 2 and gems by 0.
				ArrayList member2 = new ArrayList(arrCardInfo[1].ToString().Split(new[] { ',' }));
				if (tmpWinner != null)
				{
					tmpWinner.Level = int.Parse(member2[0].ToString());
					tmpWinner.WinCoin = double.Parse(member2[3].ToString());
					// A negative coin value from the result is clamped to 0.
					tmpWinner.WinCoin = tmpWinner.WinCoin >= 0 ? tmpWinner.WinCoin : 0;
					tmpWinner.Exp = tmpWinner.Exp + int.Parse(member2[5].ToString());
					tmpWinner.NumGem = tmpWinner.NumGem + int.Parse(member2[8].ToString());

					if (member2[4].ToString() == "1")
					{
						tmpWinner.NumWin = tmpWinner.NumWin + 1;
					}
					if (member2[4].ToString() == "2")
					{
						tmpWinner.NumLose = tmpWinner.NumLose + 1;
					}
					// Mirrors the updated entry into MyWinner, because the table and MyWinner are
					// separate objects.
					if (MyWinner.UserID == tmpWinner.UserID)//Player
					{
						MyWinner.Level = tmpWinner.Level;
						MyWinner.WinCoin = tmpWinner.WinCoin;
						MyWinner.NumWin = tmpWinner.NumWin;
						MyWinner.NumLose = tmpWinner.NumLose;
						MyWinner.NumGem = tmpWinner.NumGem;
						// Only the local player's result adds index 7 to Global.TimePLay.
						Global.TimePLay = Global.TimePLay + int.Parse(member2[7].ToString());
						if(int.Parse(member2[8].ToString()) > 0)
                        {
							int gameID = GameID;
							switch (gameID)
							{
								case 1:
								case 2:
								case 6:
								case 8:
								case 10:
								case 19:
									((GamePlayManager)gameobj).Notice("Bạn được cộng thêm " + member2[8].ToString() + " gem");
									break;
							}
						}
						// Compared after the clamp, so a balance at or above betCoin stays at the
						// table.
						if (tmpWinner.WinCoin < betCoin)//Ket thuc va ko du tien de choi tiep thi ve mang hinh danh sach game
						{
							int gameID = GameID;
							switch (gameID)
							{
								case 1:
									((GamePlayManager_PHOM)gameobj).BackLobby();
									break;
								case 19:
									((GamePlayManager_TLDL)gameobj).BackLobby();
									break;
								case 6:
									((GamePlayManager_CAO)gameobj).BackLobby();
									break;
								case 2:
									((GamePlayManager_XITO)gameobj).BackLobby();
									break;
								case 8:
									((GamePlayManager_BINH)gameobj).BackLobby();
									break;
								case 10:
									((GamePlayManager_POKER)gameobj).BackLobby();
									break;
							}
						}
					}
					member2.Clear();
					arrCardInfo.Clear();
				}

			}
			members1.Clear();
		}
		catch (System.Exception exx)
		{
			UnityEngine.Debug.Log("UpdateResult:" + exx.Message + " - StackTrace: " + exx.StackTrace);

		}

	}

	public string GetUserInBoard()
	{
		string sr = "";
		return sr;
	}

	public string OwnerGetUserInBoard()
	{
		string sr = "";
		return sr;
	}

	public int GetMaxBet()
	{
		// Reads the comma list configured under "Bet" plus GameID and picks the entry at Level -
		// 1. For example, "5,10,20" with Level 2 gives 10 * 10000 = 100000. A Level of 0 or one
		// past the list throws, and nothing here catches it.
		ArrayList members1 = new ArrayList(Global.GenaralConfig.GetValueConfig("Bet" + Global._manager.GameID).Split(new[] { ',' }));
		int tValue = int.Parse((members1[Global._manager.MyWinner.Level - 1]).ToString()) * 10000;
		return tValue;
	}

	//================Get danh sach public them thong tin ve bang================================
	public string GetPUB()
	{

		// WRITE TO PUB & AVATAR
		ArrayList arrAccountID = new ArrayList();
		ArrayList arrNickName = new ArrayList();
		ArrayList arrWinCoin = new ArrayList();
		ArrayList arrGameAvatar = new ArrayList();
		ArrayList arrLevel = new ArrayList();
		ArrayList arrEXP = new ArrayList();
		ArrayList arrGender = new ArrayList();

		ArrayList arrBangID = new ArrayList();
		ArrayList arrBangAvatar = new ArrayList();
		ArrayList arrBangName = new ArrayList();
		ArrayList arrLevelBang = new ArrayList();
		ArrayList arrBangChuID = new ArrayList();
		ArrayList arrIsVisible = new ArrayList();
		ArrayList arrBangPhoID = new ArrayList();
		ArrayList arrNumGem = new ArrayList();

		// Iterates a copy of the global manager's table, so the output order follows Hashtable
		// enumeration, not join order.
		foreach (Winner tmpWinner in new Hashtable(Global._manager.ListWinner).Values)
		{
			arrAccountID.Add(tmpWinner.UserID);
			arrNickName.Add(tmpWinner.NickName);
			arrWinCoin.Add(tmpWinner.WinCoin);
			arrGameAvatar.Add(tmpWinner.GameAvatar);
			arrLevel.Add(tmpWinner.Level);
			arrEXP.Add(tmpWinner.Exp);
			arrGender.Add(tmpWinner.Sex);

			arrBangID.Add(tmpWinner.BangID);
			arrBangAvatar.Add(tmpWinner.BangAvatar);
			arrBangName.Add(tmpWinner.BangName);
			arrLevelBang.Add(tmpWinner.LevelBang);
			arrBangChuID.Add(tmpWinner.BangChuID);
			arrIsVisible.Add(tmpWinner.IsVisible);
			arrBangPhoID.Add(tmpWinner.BangPhoID);

			arrNumGem.Add(tmpWinner.NumGem);
		}
		// END STATE 1 ( PUB, AVATAR )
		if (Global.Screen == 1)
		{
			string arrPUB = "";
			for (int i = 0; i < arrAccountID.Count; i++)
			{
				// Each player becomes 15 comma-separated fields, and players are joined with ';'.
				// Booleans become "True" or "False" through Convert.ToString.
				arrPUB += ";" + Convert.ToString(arrAccountID[i]) +
							"," + Convert.ToString(arrNickName[i]) +
							"," + Convert.ToString(arrWinCoin[i]) +
							"," + Convert.ToString(arrGameAvatar[i]) +
							"," + Convert.ToString(arrLevel[i]) +
							"," + Convert.ToString(arrEXP[i]) +
							"," + Convert.ToString(arrGender[i]) +
							"," + Convert.ToString(arrBangID[i]) +
							"," + Convert.ToString(arrBangAvatar[i]) +
							"," + Convert.ToString(arrBangName[i]) +
							"," + Convert.ToString(arrLevelBang[i]) +
							"," + Convert.ToString(arrBangChuID[i]) +
							"," + Convert.ToString(arrIsVisible[i]) +
							"," + Convert.ToString(arrBangPhoID[i]) +
							"," + Convert.ToString(arrNumGem[i]);
			}
			if (arrPUB != "")
			{
				// Strips the leading ';' added before the first record; an empty table stays "".
				arrPUB = arrPUB.Substring(1); //loai dau ;
			}
			return arrPUB;
		}
		return "";
	}


}
