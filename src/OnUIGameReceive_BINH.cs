/*
 * Each frame, drains the shared Global.QueueUI list of server XML nodes and hands each one to a
 * handler chosen by the node name, with the "G" letters stripped out. Node "013" is split again by
 * its CMD attribute into the card-phase handlers (dealing, XepXong, XepLai, ViewAll, MauBinh). The
 * handlers update the seat list in GamePlayBINH.Main, the card boxes and Global._manager, and some
 * of them answer through Global.clientGAMEBAI. Start must run before the first Update that handles
 * a message, because every handler uses the references Start caches.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections;

/// <summary>
/// Fills the inherited msgBox, chatBox, settingDealer, ruong, GoldGem, huvang and MyCL fields in
/// Start, then dispatches queued messages from Update.
/// </summary>
public class OnUIGameReceive_BINH : OnUIGameReceive
{

	/// <summary>
	/// Cached once in Start; every handler reads seats, card boxes and buttons through it.
	/// </summary>
	private GamePlayManager_BINH GamePlayBINH;
	
	// Use this for initialization
	void Start ()
	{
		// Each later lookup is found by child name under this manager's transform. If a named
		// child is missing, Find returns null and GetComponent throws, so Start stops at that
		// line.
		GamePlayBINH = (GamePlayManager_BINH)UnityEngine.Object.FindObjectOfType(typeof(GamePlayManager_BINH));
		msgBox = GamePlayBINH.transform.Find("MessageBox").GetComponent<MessageBox>();
		chatBox = GamePlayBINH.transform.Find("Chat").GetComponent<ChatManager>();
		settingDealer = GamePlayBINH.transform.Find("SettingDealer").GetComponent<SettingDealerManager>();
		ruong = GamePlayBINH.transform.Find("Ruong").GetComponent<RuongManager>();
		GoldGem = GamePlayBINH.transform.Find("GoldGem").GetComponent<GoldGemManager>();
		huvang = GamePlayBINH.transform.Find("HuVang").GetComponent<HuVangManager>();
		// The child name must match "TimerCoundown" exactly as spelled.
		MyCL = GamePlayBINH.transform.Find ("TimerCoundown").GetComponent<RadialTimeCount> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Handles everything queued by this frame, so UI changes happen inside Unity's Update.
		OnUIReceive();
	}
	
	//---------------------------------------------------------------------------------------------
	public void OnUIReceive()
	{
		try {
			// The head node stays at index 0 while its handler runs and is removed only
			// afterwards. The Count check covers a handler that has already emptied the queue.
			while( Global.QueueUI.Count > 0)
			{
				XmlNode node = (XmlNode)Global.QueueUI[0];
				string cmd = node.Name;
				// Replace removes every "G", so "G011" becomes "011" and "GI001" becomes "I001".
				// Names that match no case are still removed below without any action.
				switch(cmd.Replace("G", ""))
				{
				case "011":
					ReceiveFailSelectPos(node) ;
					break ;
				case "010":
					ReceiveSelectPos(node, GamePlayBINH);
					break ;
				case "025":
					ReceiveStandUp(node, GamePlayBINH);
					break ;
				case "017":
					msgBox.Show("Không thể bắt đầu chơi !") ;
					break ;
				case "003":
					ReceiveJoinBoard(node, GamePlayBINH) ;
					break ;
				case "049":
					ReceiveChangeOwner(node, GamePlayBINH) ;
					break ;
				case "032":
					ReceiveListWinnerFreeInvite(node, GamePlayBINH);
					break ;
				case "129":
					GoldChestInfoBonus(node);
					break ;
				case "009":
					ReceiveCHAT(node, GamePlayBINH);
					break;
				case "043":
					ReceiveLockBoard(node, GamePlayBINH) ;
					break ;
				case "046":
					ReceiveKickOut(node, GamePlayBINH) ;
					break ;
				case "034":
					ReceiveDataRuong(node);
					break ;
				case "I001":
					ReceiveChangeWinGold(node);
					break ;
				case "021":
					ReceivePlaySmile(node, GamePlayBINH);
					break ;
				case "016":
					ReceiveStartMatch(node, GamePlayBINH);
					break ;
				case "100":
					ReceiveTichGem(node, GamePlayBINH);
					break ;
				case "013":
					ReceivePlayMove(node) ;
					break ;
				case "014":
					ReceiveMatchData(node) ;
					break ;
				case "005":
					ReceiveUserLeave(node);
					break ;
				case "018":
					ReceiveStopMatch(node);
					break ;
				}
				if (Global.QueueUI.Count > 0) {
					Global.QueueUI.RemoveAt(0) ;
				}
			}
		} catch (Exception ex) {
			// Drops the node that threw so it is not retried on every later frame. The loop ends
			// here, and the remaining nodes wait for the next Update.
			if (Global.QueueUI.Count > 0) {
				Global.QueueUI.RemoveAt(0) ;
			}
			Debug.Log ("OnUIGameReceive_BINH OnUIReceive:" + ex.Message + " - StackTrace: " + ex.StackTrace);
		}
	}
	
	//---------------------------------------------------------------------------------------------
	private void ReceivePlayMove(XmlNode node)
	{
		// An unknown CMD value does nothing; the caller still removes the node.
		string CMD = node.Attributes["CMD"].Value ;
		switch(CMD) {
		case "p01":
			ReceiveRandCard(node) ;
			break ;
		case "p02":
			ReceiveXepXong(node) ;
			break ;
		case "p03":
			ReceiveXepLai(node) ;
			break ;
		case "p04":
			ReceiveViewAll(node) ;
			break ;
		case "p05":
			ReceiveListMauBinh(node) ;
			break ;
		}
	}
	
	//---------------------------------------------------------------------------------------------
	public void SendRandomize()
	{
		try {
			string UserIDList = "" ;
			string PlayerNoList = "" ;
			string CoinList = "" ;
			// Walks seats 1 to 4 and keeps only occupied ones (UserID > 0). Each value gets a
			// trailing comma, which is trimmed below.
			for(int i = 1 ; i <= 4 ; i ++) {
				BINHUser user = GamePlayBINH.Main.GetUserByNoPlayer(i) ;
				if (user.UserID > 0) {
					UserIDList = UserIDList + user.UserID + "," ;
					PlayerNoList = PlayerNoList + user.PlayerNo + "," ;
					CoinList = CoinList + user.Coin + "," ;
				}
			}
			
			// With no occupied seat, the length is -1, Substring throws, the empty catch swallows
			// it and nothing is sent.
			UserIDList = UserIDList.Substring(0, UserIDList.Length - 1) ;
			PlayerNoList = PlayerNoList.Substring(0, PlayerNoList.Length - 1) ;
			CoinList = CoinList.Substring(0, CoinList.Length - 1) ;
			
			int dealerID = 0;
			
			// Uses currentPlayerID as the dealer ID unless it is 0, in which case the local user's
			// own ID is used.
			if(Global._manager.currentPlayerID == 0)
			{
				dealerID = Global._manager.MyWinner.UserID;
			}
			else
			{
				dealerID = Global._manager.currentPlayerID;
			}
			
			// Example: users 12 and 34 in seats 1 and 3 with coins 500 and 800, dealer 12 and bet
			// 100 give "p01|12,34|1,3|500,800|12|100".
			string myStr = "p01|" + UserIDList + "|" + PlayerNoList + "|" + CoinList + "|" + dealerID + "|" + Global._manager.betCoin;
			
			Global.clientGAMEBAI.SendPlayMove(myStr, 0);
		}
		catch {}
	}
	
	//---------------------------------------------------------------------------------------------
	public void ReceiveRandCard(XmlNode node)
	{
		// One ';'-separated entry per dealt player, so the entry count becomes TotalPlayer.
		// ReceiveListMauBinh later compares its count against this value.
		ArrayList UserCardList = new ArrayList(node.Attributes["Cards"].Value.Split(';')) ;
		int PlayerNo = int.Parse(node.Attributes["OMB"].Value );
		int FirstPlayer = int.Parse(node.Attributes["fP"].Value) ;
		string mk = node.Attributes["mk"].Value;
		// Each card-phase message stores its mk as MatchKey, and later messages sent to the server
		// carry that key.
		GamePlayBINH.Main.MatchKey = mk ;

		GamePlayBINH.TotalPlayer = UserCardList.Count ;
		GamePlayBINH.Main.TotalUser = GamePlayBINH.TotalPlayer;
		GamePlayBINH.Main.GiveCard(UserCardList) ;
		// Brings the timer back into view; ReceiveStopMatch moves it far off-screen to (2000,
		// 2000).
		MyCL.transform.localPosition = new Vector3(-430f,119);

		int iFirstPos = 0 ;
		// fP is a UserID, so the seat whose user matches it supplies the PlayerNo kept as
		// FirstPlayer. GetPosition turns each seat number into a 1-based screen slot for
		// BoxCardsShow.
		for(int i = 1; i <= 4; i++)
		{
			if (GamePlayBINH.Main.ListUser[i - 1].PlayerNo > 0 && GamePlayBINH.Main.ListUser[i - 1].UserID > 0 ) 
			{
				if (GamePlayBINH.Main.ListUser[i - 1].UserID == FirstPlayer)
				{
					iFirstPos = GamePlayBINH.Main.ListUser[i - 1].PlayerNo ;
					GamePlayBINH.Main.FirstPlayer = iFirstPos;
				}
				int pos = GamePlayBINH.GetPosition(GamePlayBINH.Main.ListUser[i - 1].PlayerNo);
				GamePlayBINH.BoxCardsShow[pos - 1].Show();
				GamePlayBINH.BoxCardsShow[pos - 1].Reset();
				GamePlayBINH.BoxCardsShow[pos - 1].Show3Cards();
			}
		}

		//set current player
		Global._manager.currentPlayer = GamePlayBINH.Main.FirstPlayer;
		
		// Only a seated local player has their own hand refreshed; onlookers skip this step.
		if (Global._manager.MyWinner.isPlayer && Global._manager.MyWinner.noPlayer > 0 && Global._manager.MyWinner.UserID > 0) {
			GamePlayBINH.Main.CapNhatBai(Global._manager.MyWinner.noPlayer) ;
		}
		// Xử lý sau khi chia bài
		ProcessAfterDealCard() ;
	}
	
	//---------------------------------------------------------------------------------------------
	public void ReceiveXepXong(XmlNode node)
	{
		// P is a 1-based seat number that indexes ListUser directly.
		int PlayerNo = int.Parse(node.Attributes["P"].Value) ;
		ArrayList CardList = new ArrayList(node.Attributes["Cards"].Value.Split(',')) ;
		string mk = node.Attributes["mk"].Value;
		GamePlayBINH.Main.MatchKey = mk ;
		string UserName = GamePlayBINH.Main.ListUser[PlayerNo - 1].NickName;
		
		// Only other players' boxes and stored cards are updated here; the local player's own seat
		// is left unchanged.
		if (Global._manager.MyWinner.noPlayer != PlayerNo)
		{
			int Position = GamePlayBINH.GetPosition(PlayerNo) ;
			GamePlayBINH.BoxCardsShow[Position - 1].Show() ;
			GamePlayBINH.BoxCardsShow[Position - 1].ParseCard(CardList);
			GamePlayBINH.BoxCardsShow[Position - 1].ShowCard() ;
			GamePlayBINH.BoxCardsShow[Position - 1].Hide3Cards() ;
			GamePlayBINH.Main.ListUser[PlayerNo - 1].CardList = CardList;
		}
	}
	
	//---------------------------------------------------------------------------------------------
	public void ReceiveXepLai(XmlNode node)
	{
		// Puts another player's box back into the same Show, Reset and Show3Cards state that
		// ReceiveRandCard sets up.
		int PlayerNo = int.Parse(node.Attributes["P"].Value) ;
		string UserName = GamePlayBINH.Main.ListUser[PlayerNo - 1].NickName;
		string mk = node.Attributes["mk"].Value;
		GamePlayBINH.Main.MatchKey = mk;
		
		if (Global._manager.MyWinner.noPlayer != PlayerNo) {
			int Position = GamePlayBINH.GetPosition(PlayerNo) ;
			GamePlayBINH.BoxCardsShow[Position - 1].Show() ;
			GamePlayBINH.BoxCardsShow[Position - 1].Reset() ;
			GamePlayBINH.BoxCardsShow[Position - 1].Show3Cards() ;
		}
	}
	
	//---------------------------------------------------------------------------------------------
	public void ReceiveViewAll(XmlNode node) 
	{
		// Entries are separated by '|', and each one holds "seat:isPlay:isMauBinh:kind:cards" with
		// comma-separated cards. For example, an entry with fields 3, 1, 0 and 0 sets seat 3's
		// IsPlay true, IsMauBinh false and KindMauBinh 0.
		ArrayList ListUser = new ArrayList(node.Attributes["Cards"].Value.Split('|')) ;
		string mk = node.Attributes["mk"].Value;
		GamePlayBINH.Main.MatchKey = mk;
		
		for (int i = 0 ; i < ListUser.Count ; i ++) {
			ArrayList UserInfo = new ArrayList(ListUser[i].ToString().Split(':')) ;
			int UPlayerNo = int.Parse(UserInfo[0].ToString()) ;
			int IsPlay = int.Parse(UserInfo[1].ToString()) ;
			int IsMauBinh = int.Parse(UserInfo[2].ToString()) ;
			int KindMauBinh = int.Parse(UserInfo[3].ToString()) ;
			ArrayList UserCardList = new ArrayList(UserInfo[4].ToString().Split(',')) ;
			GamePlayBINH.Main.ListUser[UPlayerNo - 1].CardList = UserCardList;
			GamePlayBINH.Main.ListUser[UPlayerNo - 1].IsPlay = (IsPlay == 1 ? true : false) ;
			GamePlayBINH.Main.ListUser[UPlayerNo - 1].IsMauBinh = (IsMauBinh == 1 ? true : false) ;
			GamePlayBINH.Main.ListUser[UPlayerNo - 1].KindMauBinh = KindMauBinh ;
		}
		// Every occupied seat is passed to CapNhatBai2 only after all seats have received their
		// cards.
		for(int i = 1 ; i <= 4 ; i ++) {
			if (GamePlayBINH.Main.ListUser[i - 1].UserID > 0) {
				GamePlayBINH.Main.CapNhatBai2(i) ;
			}
		}
		GamePlayBINH.ShowAllCard();
		GamePlayBINH.EnableButton("XepLai_btn", false) ;
		GamePlayBINH.boxKeoBai.Hide() ;
		
		// The comparison and GameEndMatch(0) run only when the local user is a player and sits in
		// seat MPlayerNo.
		if (Global._manager.MyWinner.isPlayer) {
			if (GamePlayBINH.Main.ListUser[GamePlayBINH.MPlayerNo - 1].UserID > 0) {
				if(GamePlayBINH.Main.ListUser[GamePlayBINH.MPlayerNo - 1].UserID == Global._manager.MyWinner.UserID) {
					GamePlayBINH.Main.SoSanhBai() ;
					
					GamePlayBINH.GameEndMatch(0);
				}
			}
		}
	}
	
	//---------------------------------------------------------------------------------------------
	public void ReceiveListMauBinh(XmlNode node)
	{
		// The '*' split gives three fields: the seat number, the MauBinh kind and a
		// comma-separated card list.
		ArrayList ListUser = new ArrayList(node.Attributes["datamaubinh"].Value.Split('*')) ;
		string mk = node.Attributes["mk"].Value;
		GamePlayBINH.Main.MatchKey = mk;
		
		// Update info Maubinh
		BINHUser user = GamePlayBINH.Main.ListUser[int.Parse(ListUser[0].ToString()) - 1] ;
		// A repeated report for a user already flagged returns before any notice, server message
		// or box update.
		if (user.IsMauBinh)
		{
			return ;
		}
		// Cap nhat vao cac thong tin
		user.IsMauBinh = true ;
		user.KindMauBinh = int.Parse(ListUser[1].ToString()) ;
		user.CardList = new ArrayList(ListUser[2].ToString().Split(','));
		user.IsPlay = true;
		
		user.NumA = user.GetNumA();
		
		string UserName = GamePlayBINH.Main.GetNickNameByNoPlayer(user.PlayerNo) ;
		// Each kind from 1 to 8 shows its own config text with [Nick] replaced. When the local
		// user is dealer, it also sends that kind's numeric code with the user ID and MatchKey.
		// Any other kind gets no notice, but the box is still updated below.
		switch(user.KindMauBinh)
		{
		case 1:
			GamePlayBINH.Notice(Global.GameConfig.GetValueConfig("WinWhite_6DOI").Replace("[Nick]", UserName));
			if (Global._manager.MyWinner.isDealer == true) {
				string myString = "10804;" + user.UserID + ";" + GamePlayBINH.Main.MatchKey;
				Global.clientGAMEBAI.ClientSend (myString, false);
			}
			break ;
		case 5:
			GamePlayBINH.Notice(Global.GameConfig.GetValueConfig("WinWhite_6PHEBON").Replace("[Nick]", UserName));
			if (Global._manager.MyWinner.isDealer == true) {
				string myString = "10812;" + user.UserID + ";" + GamePlayBINH.Main.MatchKey;
				Global.clientGAMEBAI.ClientSend (myString, false);
			}
			break ;
		case 6:
			GamePlayBINH.Notice(Global.GameConfig.GetValueConfig("WinWhite_SANHRONG").Replace("[Nick]", UserName));
			if (Global._manager.MyWinner.isDealer == true) {
				string myString = "10801;" + user.UserID + ";" + GamePlayBINH.Main.MatchKey;
				Global.clientGAMEBAI.ClientSend (myString, false);
			}
			break ;
		case 2:
			GamePlayBINH.Notice(Global.GameConfig.GetValueConfig("WinWhite_BACHISANH").Replace("[Nick]", UserName));
			if (Global._manager.MyWinner.isDealer == true) {
				string myString = "10803;" + user.UserID + ";" + GamePlayBINH.Main.MatchKey;
				Global.clientGAMEBAI.ClientSend (myString, false);
			}
			break ;
		case 3:
			GamePlayBINH.Notice(Global.GameConfig.GetValueConfig("WinWhite_BACHITHUNG").Replace("[Nick]", UserName));
			if (Global._manager.MyWinner.isDealer == true) {
				string myString = "10802;" + user.UserID + ";" + GamePlayBINH.Main.MatchKey;
				Global.clientGAMEBAI.ClientSend (myString, false);
			}
			break ;
		case 7:
			GamePlayBINH.Notice(Global.GameConfig.GetValueConfig("WinWhite_BONXAM").Replace("[Nick]", UserName)); 
			if (Global._manager.MyWinner.isDealer == true) {
				string myString = "10811;" + user.UserID + ";" + GamePlayBINH.Main.MatchKey;
				Global.clientGAMEBAI.ClientSend (myString, false);
			}
			break ;
		case 4:
			GamePlayBINH.Notice(Global.GameConfig.GetValueConfig("WinWhite_DONGHOA12").Replace("[Nick]", UserName)); 
			if (Global._manager.MyWinner.isDealer == true) {
				string myString = "10813;" + user.UserID + ";" + GamePlayBINH.Main.MatchKey;
				Global.clientGAMEBAI.ClientSend (myString, false);
			}
			break ;
		case 8:
			GamePlayBINH.Notice(Global.GameConfig.GetValueConfig("WinWhite_DONGHOA13").Replace("[Nick]", UserName)); 
			if (Global._manager.MyWinner.isDealer == true) {
				string myString = "10810;" + user.UserID + ";" + GamePlayBINH.Main.MatchKey;
				Global.clientGAMEBAI.ClientSend (myString, false);
			}
			break ;
		}
		
		// Update Maubinh
		int Position = GamePlayBINH.GetPosition(user.PlayerNo) ;
		GamePlayBINH.BoxCardsShow[Position - 1].Show() ;
		GamePlayBINH.BoxCardsShow[Position - 1].Hide3Cards() ;
		GamePlayBINH.BoxCardsShow[Position - 1].SetMAUBINH() ;
		GamePlayBINH.BoxCardsShow[Position - 1].ParseCard(user.CardList);
		GamePlayBINH.BoxCardsShow[Position - 1].ShowCard() ;
		
		// When the flagged seat is the local player's, the XepLai_btn button is disabled and the
		// boxKeoBai panel is hidden.
		if (Global._manager.MyWinner.noPlayer == user.PlayerNo) {
			GamePlayBINH.EnableButton("XepLai_btn", false) ;
			GamePlayBINH.boxKeoBai.Hide() ;
			GamePlayBINH.ShowCardMauBinh(user.PlayerNo, true) ;
		}
		
		// Kiểm tra có phải người cuối cùng mậu binh
		int CheckMauBinh = 0 ;
		// Counts occupied seats already flagged IsMauBinh, including the user marked above.
		for(int i = 1 ; i <= 4 ; i ++) {
			if (GamePlayBINH.Main.ListUser[i - 1].PlayerNo > 0 && GamePlayBINH.Main.ListUser[i - 1].UserID > 0) {
				if (GamePlayBINH.Main.ListUser[i - 1].IsMauBinh) {
					// Kiểm tra có phải mậu binh
					CheckMauBinh ++ ;
				}
			}
		}
		// Example: TotalPlayer 4 with 3 flagged gives 4 - 3 = 1, so the dealer sends p04 with
		// MPlayerNo and MatchKey. With 2 flagged, nothing is sent yet.
		if (GamePlayBINH.TotalPlayer - CheckMauBinh == 1) {
			// Neu chi con 1 người chưa mäü binh thì tính kết quả
			if (Global._manager.MyWinner.isDealer) {
				string myStr = "p04|" + GamePlayBINH.MPlayerNo + "|" + GamePlayBINH.Main.MatchKey ;
				Global.clientGAMEBAI.SendPlayMove (myStr, 0) ;
			}
		}
	}
	
	//---------------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------------
	
	public void ProcessAfterDealCard()
	{
		// Moves the Star marker to the PosStar/Pos{n} child, where n is the first player's screen
		// slot.
		int Pos = GamePlayBINH.GetPosition(GamePlayBINH.Main.FirstPlayer) ;
		GamePlayBINH.transform.Find("Star").transform.localPosition = GamePlayBINH.transform.Find("PosStar/Pos" + Pos).transform.localPosition ;
		
		// Seats 1 and up index ListUser from 0; a local noPlayer of 0 skips the hand display.
		if (Global._manager.MyWinner.noPlayer > 0)
		{
			BINHUser user = GamePlayBINH.Main.ListUser[Global._manager.MyWinner.noPlayer - 1];
			if (user.UserID > 0)
			{
				string temp = GamePlayBINH.Main.CheckMauBinh(user.PlayerNo) ;
				// CheckMauBinh returns an empty string when there is nothing to show; any other
				// text goes to ProcessTextMauBinh.
				if (temp != "")
				{
					// Xử lý Mậu Binh
					GamePlayBINH.ProcessTextMauBinh(temp) ;
				}
				// Hiển thị kéo bài
				GamePlayBINH.boxKeoBai.Show() ;
				GamePlayBINH.boxKeoBai.ParseCard(user.CardList) ;
			}
		}
		// The timeout starts whether or not the local user holds a seat.
		GamePlayBINH.StartTimeOut(-100, 0) ;
	}
	
	//---------------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------------
	public void ReceiveStopMatch(XmlNode node)
	{
		// Stops the timer and moves it off-screen until ReceiveRandCard brings it back.
		MyCL.StopTime();
		MyCL.transform.localPosition = new Vector3(2000, 2000);
		Global._manager.isPlaying = false ;
		// P01 "1" means P02 and P03 hold a result to display and apply. Any other value shows the
		// cancel message and re-enables StartGame_btn.
		if (node.Attributes["P01"].Value == "1")
		{
			string result = GamePlayBINH.DisplayResult(node.Attributes["P02"].Value, node.Attributes["P03"].Value);
			string _temp = result.Substring(result.LastIndexOf(';') + 1);
			
			Global._manager.UpdateResult(node.Attributes["P02"].Value, GamePlayBINH) ;
			GamePlayBINH.UpdateWinnerOut() ;
		}
		else
		{
			msgBox.Show("Dữ liệu sai lệch. Ván chơi bị hủy !") ;
			GamePlayBINH.EnableButton("StartGame_btn", true) ;
		}
		
		GamePlayBINH.transform.Find("View_btn").gameObject.SetActive(true);
		
		// A player sends "060;" after every stop, on both branches above.
		if (Global._manager.MyWinner.isPlayer)
		{
			string strSend = "060;" ;
			Global.clientGAMEBAI.ClientSend(strSend, false) ;
		}
	}
	
	//---------------------------------------------------------------------------------------------
	//---------------------------------------------------------------------------------------------
	public void ReceiveMatchData(XmlNode node)
	{
		// Passes the raw P01 text to GamePlayBINH without parsing it here.
		GamePlayBINH.ReceiveMatchData(node.Attributes["P01"].Value);
	}
	//---------------------------------------------------------------------------------------------
	public void ReceiveUserLeave(XmlNode node)
	{
		int userID = int.Parse(node.Attributes["P01"].Value);
		int noPlayer = int.Parse(node.Attributes["P02"].Value);
		string Status = node.Attributes["P03"].Value;
		int DealerID = int.Parse (node.Attributes["P05"].Value);
		// A positive P05 marks that user's Winner entry as dealer, and also the local MyWinner
		// when the IDs match.
		if(DealerID > 0)
		{
			Winner w1 = (Winner)Global._manager.ListWinner[DealerID];
			if(w1 != null)
			{
				w1.isDealer = true;
				if(Global._manager.MyWinner.UserID == DealerID)
				{
					Global._manager.MyWinner.isDealer = true;
				}
			}
		}
		// Removal happens before the local-user check below, so the leaving user is removed in
		// every case.
		Winner wLeave = Global._manager.RemoveWinnerLeave(userID);
		
		// Only Status "1" refreshes NumWinner from P07.
		if (Status == "1") {
			// update lai so nguoi doi
			Global.NumWinner = int.Parse (node.Attributes["P07"].Value);;
		}
		
		
		
		// When the local user is the one leaving, no leave notice is shown.
		if (userID == Global._manager.MyWinner.UserID) return;
		
		
		// WinnerStop gets the removed Winner, a "[Nick]" message template, the seat number and
		// P06.
		Global._manager.WinnerStop(wLeave, "[Nick] đã rời khỏi bàn.", noPlayer, node.Attributes["P06"].Value, GamePlayBINH);
	}
}
