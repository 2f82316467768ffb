/*
 * Turns parsed game-table messages into state changes on Global._manager and into on-screen
 * feedback. Each public method reads its values from the node's P-numbered attributes. It writes
 * seat, dealer, coin and match state to the manager's MyWinner and to the matching entry in the
 * winner list. It then refreshes the table through the given GamePlayManager or a component
 * referenced on this object. Nothing here catches, so a missing attribute or non-numeric value
 * throws out of the method.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Xml;
using UnityEngine.UI;

public class OnUIGameReceive : MonoBehaviour
{
    /// <summary>
    /// Targets for dialogs and panels. None of them is looked up in code, so each must be assigned
    /// before the handlers that use it run.
    /// </summary>
    public MessageBox msgBox;
    public RadialTimeCount MyCL;

    public HuVangManager huvang;
    public ChatManager chatBox;
    public SettingDealerManager settingDealer;
    public RuongManager ruong;
    public GoldGemManager GoldGem;
	/// <summary>
	/// Reads P01, P03 and P04 only to discard them, but those reads still throw if an attribute is
	/// absent, so the node must carry all four. P02 is the item data given to the chest panel
	/// before it is shown.
	/// </summary>
	public void ReceiveDataRuong(XmlNode node)
	{            
		_ = node.Attributes["P01"].Value;
		string Info = node.Attributes["P02"].Value;
		_ = node.Attributes["P03"].Value;
		_ = node.Attributes["P04"].Value;

		this.ruong.ParseDataItem(Info);

		this.ruong.Show();
	}

    /// <summary>
    /// All three attributes are parsed before the result code is checked, so even a code-5 reply
    /// must carry numeric P02 and P03. Code 5 only shows a dialog. Any other code writes P02 to
    /// coin, and writes P03 to gold for codes 1 and 2 or to gem for every other code. It does this
    /// on both MyWinner and the player's list entry, then sets the exchange panel's text.
    /// </summary>
    public void ReceiveChangeWinGold(XmlNode node)
    {
        int NoResult = int.Parse(node.Attributes["P01"].Value);
        double WinCoin = double.Parse(node.Attributes["P02"].Value);
        int NumGemGold = int.Parse(node.Attributes["P03"].Value);

        if(NoResult == 5)
        {
            this.msgBox.Show("Không thể đổi Cent-Gold-Gem khi ván chơi cũ chưa kết thúc.");
        }
        else
        {
            // The local user's entry in the winner list is updated alongside MyWinner, so both
            // hold the same totals.
            Winner port = (Winner)Global._manager.GetWinner(Global._manager.MyWinner.UserID);
            if(NoResult == 1 || NoResult == 2)
            {
                Global._manager.MyWinner.WinCoin = WinCoin;
                Global._manager.MyWinner.NumGold = NumGemGold;

                port.WinCoin = WinCoin;
                port.NumGold = NumGemGold;
            } 
            else
            {
                Global._manager.MyWinner.WinCoin = WinCoin;
                Global._manager.MyWinner.NumGem = NumGemGold;

                port.WinCoin = WinCoin;
                port.NumGem = NumGemGold;
            }
            switch (NoResult)
            {
                case 1:
                    GoldGem.msgTxt.text = "Đổi Cent qua Gold thành công.";
                    break;
                case 2:
                    GoldGem.msgTxt.text = "Đổi Gold qua Cent thành công.";
                    break;
                case 3:
                    GoldGem.msgTxt.text = "Đổi Gem qua Cent thành công.";
                    break;
                case 4:
                    GoldGem.msgTxt.text = "Bạn phải có 300tr Cent mới được đổi Gold.";
                    break;
                case 5:
                    GoldGem.msgTxt.text = "Bạn không được đổi Gold khi ván chơi cũ chưa kết thúc.";
                    break;

            }
        }
       
    }


    /// <summary>
    /// The sender is looked up before the ban checks, because BanViewChat reads its isPlayer. With
    /// BanAllChat set, every message is dropped. With BanViewChat set, only messages from seated
    /// players get through. A seated sender also gets a speech bubble, with the GetPosition slot
    /// treated as 1-based; for example, slot 3 uses bubbleChat[2].
    /// </summary>
    public void ReceiveCHAT(XmlNode node, GamePlayManager gameplay)
    {
        string mes		= node.Attributes["P03"].Value;
		int userID		= int.Parse(node.Attributes["P04"].Value);
        Winner player = (Winner)Global._manager.GetWinner(userID);
        if(Global.BanAllChat) 	return;
        if(Global.BanViewChat && !player.isPlayer)    return;

        this.chatBox.AppendMessageToChat(int.Parse(node.Attributes["P04"].Value), mes, Message.MessageType.fromUser);
        
        
        if(player.isPlayer)
        {
            int vtime = gameplay.GetPosition(player.noPlayer);
            ((BubbleChatManager)gameplay.bubbleChat[vtime - 1]).message.text = mes;
            ((BubbleChatManager)gameplay.bubbleChat[vtime - 1]).Show();
        }
        
        
    }
    /// <summary>
    /// Passes the sender seat, smile kind and target seat straight to the gameplay view.
    /// </summary>
    public void ReceivePlaySmile(XmlNode node, GamePlayManager gameplay)
    {
        int noFrom		= int.Parse(node.Attributes["P01"].Value);
		string noCard	= node.Attributes["P02"].Value;//Loại smile
		int noTo		= int.Parse(node.Attributes["P03"].Value);

        gameplay.PlaySmile(noFrom, noCard, noTo);
    }

    /// <summary>
    /// P01 chooses the reason. Code 1 reports P02 current Cent against the P03 minimum. Code 2
    /// means the seat is taken. Code 3 reuses P02 as seconds already spent in the unfinished
    /// earlier match. Other codes show nothing.
    /// </summary>
    public void ReceiveFailSelectPos(XmlNode node)
    {
        string mes = "";
        int noResult = int.Parse(node.Attributes["P01"].Value);
        int Cent = 0;
        switch (noResult)
        {
            case 1:
                Cent = int.Parse(node.Attributes["P02"].Value);
                int centMin = int.Parse(node.Attributes["P03"].Value);
                mes = "Không chọn được chỗ ngồi. Hiện tại bạn có " + Global.FormatNum(Cent.ToString()) + " Cent. Bạn phải có >= " + Global.FormatNum(centMin.ToString()) + " Cent";
                this.msgBox.Show(mes);
                break;
            case 2:
                mes = "Chỗ ngồi này đã có người chọn.";
                this.msgBox.Show(mes);
                break;
            case 3:
                int totalTime = 0;
                Cent = int.Parse(node.Attributes["P02"].Value);
                // Games 6, 20, 21 and 11 allow 600 seconds and the rest allow 200. For example,
                // GameID 6 with P02 = 450 reports 150 seconds remaining.
                if(Global._manager.GameID == 6 || Global._manager.GameID == 20 || Global._manager.GameID == 21 || Global._manager.GameID == 11)
				{
                    totalTime = 600 - Cent;
				}
				else
				{
                    totalTime = 200 - Cent;
				}
                mes = "Bạn không thể chọn chỗ ngồi chơi do ván chơi bạn tham gia trước chưa kết thúc.Ván chơi trước sẽ kết thúc trong " + (totalTime) + " giây nữa";
                this.msgBox.Show(mes);
                break;
        }
    }
    /// <summary>
    /// P01 is the user, P02 the seat, P04 the coin, P06 whether a match is already running and P08
    /// the dealer flag. The list entry is indexed by user id and updated before MyWinner. For the
    /// local user, isDealer is only set here, never cleared. InitPlayers runs after both updates so
    /// the redraw includes the new seat.
    /// </summary>
    public void ReceiveSelectPos(XmlNode node, GamePlayManager gameplay)
    {
        int userId      = int.Parse(node.Attributes["P01"].Value);
		int noPlayer    = int.Parse(node.Attributes["P02"].Value);
		double pot      = double.Parse(node.Attributes["P03"].Value);
		double coin     = double.Parse(node.Attributes["P04"].Value);
		int isGameStart = int.Parse(node.Attributes["P06"].Value);
		int isBuoi      = int.Parse(node.Attributes["P07"].Value);
		bool isDealer   = node.Attributes["P08"].Value == "1";
        Winner player = (Winner)Global._manager.ListWinner[userId];
        player.noPlayer = noPlayer;
        player.isPlayer = true;
        player.WinCoin = coin;
        player.isDealer = isDealer;

        if(Global._manager.MyWinner.UserID == userId)
        {
            Global._manager.MyWinner.isPlayer = true;
            Global._manager.MyWinner.noPlayer = noPlayer;
            Global._manager.MyWinner.WinCoin = coin;
            if(isDealer)
            {
                Global._manager.MyWinner.isDealer = true;
            }
        }

        gameplay.InitPlayers();

        // If a match is already running, the turn moves to the newly seated player. If that player
        // is the local user, the "032;" request is sent at once through Global.clientGAMEBAI.
        if(isGameStart == 1)
        {
            Global._manager.currentPlayer = player.noPlayer;
            if(Global._manager.MyWinner.UserID == userId)
            {
                string data = "032;";//Dat cuoc
                Global.clientGAMEBAI.ClientSend(data, false);
            }
        }

        // During a match, the local user gets only a wait notice, but the seating above has
        // already taken effect.
        if(Global._manager.isPlaying && Global._manager.MyWinner.UserID == userId)
        {
            gameplay.Notice("Vui lòng chờ để chơi ván sau");
        }
    }

    /// <summary>
    /// P01 is the user standing up and P03 the dealer afterwards. The handler clears seat and
    /// dealer flags on the leaving user's entry. If that user is local, it also clears MyWinner,
    /// disables the start button and posts a notice and a chat line. It then marks the P03 user as
    /// dealer. A null lookup skips its block, and the dealer update runs either way.
    /// </summary>
    public void ReceiveStandUp(XmlNode node, GamePlayManager gameplay)
    {
        int userId      = int.Parse(node.Attributes["P01"].Value);
        int noPlayer    = int.Parse(node.Attributes["P02"].Value);
        int dealerId    = int.Parse(node.Attributes["P03"].Value);
        Winner port = (Winner)Global._manager.ListWinner[userId];
        if(port != null)
        {
            port.isPlayer = false;
            port.isDealer = false;
            port.noPlayer = 0;
            if(Global._manager.MyWinner.UserID == userId)
            {
                Global._manager.MyWinner.isPlayer = false;
                Global._manager.MyWinner.noPlayer = 0;
                Global._manager.MyWinner.isDealer = false;
                gameplay.EnableButton("StartGame_btn", false);

                gameplay.Notice("Bạn trở thành người ngồi xem.");
                chatBox.AppendMessageToChat(0, "Bạn trở thành người ngồi xem.", Message.MessageType.fromSystem);
            }
        }

        if(Global._manager.MyWinner.UserID == dealerId){
            Global._manager.MyWinner.isDealer = true;

            gameplay.EnableButton("StartGame_btn", true);
        }
        Winner port2 = (Winner)Global._manager.ListWinner[dealerId];
        if(port2 != null)
        {
            port2.isDealer = true;
        }
        gameplay.InitPlayers();
    }

    /// <summary>
    /// An empty P01 means there is nothing to show. Otherwise the PUBInvite child of the gameplay
    /// object parses and shows it, so that child and its component must exist.
    /// </summary>
    public void ReceiveListWinnerFreeInvite(XmlNode node, GamePlayManager gamePlay)
    {
        String dataInvite = node.Attributes["P01"].Value;
		if (dataInvite != "")
		{
			gamePlay.transform.Find("PUBInvite").GetComponent<PUBInviteManager>().ParseData(dataInvite);
			gamePlay.transform.Find("PUBInvite").GetComponent<PUBInviteManager>().Show();
		}
    }

    /// <summary>
    /// The local user's dealer flag and start button follow whichever side of the transfer it is
    /// on. port ends up holding the new owner's entry, which supplies the nickname for the notice;
    /// the &lt;B&gt; tags make it bold.
    /// </summary>
    public void ReceiveChangeOwner(XmlNode node, GamePlayManager gamePlay)
    {
        int olduid = int.Parse(node.Attributes["P01"].Value);
        int newuid = int.Parse(node.Attributes["P02"].Value);

        if(Global._manager.MyWinner.UserID == olduid)
        {
            Global._manager.MyWinner.isDealer = false;
            this.settingDealer.Hide();
            gamePlay.EnableButton("StartGame_btn", false);
        }
        if(Global._manager.MyWinner.UserID == newuid)
        {
            Global._manager.MyWinner.isDealer = true;
            gamePlay.EnableButton("StartGame_btn", true);
        }

        Winner port = Global._manager.GetWinner(olduid);
        port.isDealer = false;
        port = Global._manager.GetWinner(newuid);
        port.isDealer = true;
        gamePlay.InitPlayers();
        gamePlay.Notice("Quyền chủ bàn thuộc về <B>"+port.NickName+"</B>");
    }

    /// <summary>
    /// If the local user is the one kicked, it returns to the lobby only when no match is playing;
    /// during a match nothing happens here. If someone else is kicked, the dealer settings panel is
    /// hidden.
    /// </summary>
    public void ReceiveKickOut(XmlNode node, GamePlayManager gamePlay)
    {
        int userId = int.Parse(node.Attributes["P01"].Value);
        if(Global._manager.MyWinner.UserID == userId)
        {
            if(!Global._manager.isPlaying)
            {
                gamePlay.BackLobby2();
            }
        }
        else{
            this.settingDealer.Hide();
        }
    }
    /// <summary>
    /// Any P01 value other than "1" is reported as unlocked.
    /// </summary>
    public void ReceiveLockBoard(XmlNode node, GamePlayManager gamePlay)
    {
        string isLock = node.Attributes["P01"].Value;
        if(isLock == "1")
        {
            gamePlay.Notice("Bàn chơi đã khóa");
        }
        else
        {
            gamePlay.Notice("Bàn chơi đã mở khóa");
        }
    }

    /// <summary>
    /// The join is recorded and the count is updated from P31 in every case. The notice appears
    /// only when Global.Screen is 2 and P37 is 1.
    /// </summary>
    public void ReceiveJoinBoard(XmlNode node, GamePlayManager gamePlay)
    {
        Global._manager.AddWinner(node);

        Global.NumWinner = int.Parse(node.Attributes["P31"].Value);

        if(Global.Screen == 2 && int.Parse(node.Attributes["P37"].Value) == 1)
        {
            string mes = node.Attributes["P02"].Value + " đã tham gia vào bàn";
            gamePlay.Notice(mes);
        }
    }
    /// <summary>
    /// The reward is MatchPot times the P04 percentage, divided by 100. For example, P02 = 2000000
    /// and P04 = 25 give 500000 before formatting. P01 is not read.
    /// </summary>
    public void GoldChestInfoBonus(XmlNode node)
    {
        double MatchPot         = double.Parse(node.Attributes["P02"].Value);
        string UserNickname        = node.Attributes["P03"].Value;
        int PercentPotReceivable   = int.Parse(node.Attributes["P04"].Value);

        string mes = "Chúc mừng " + UserNickname + " đã hốt " + PercentPotReceivable + "% Mỏ vàng. Cent thưởng: " + Global.FormatNum((MatchPot * PercentPotReceivable / 100).ToString()) + " cent"; 
        msgBox.Show(mes);
    }
    /// <summary>
    /// Resets per-match state first: the end-time counter, the countdown timer (stopped and moved
    /// to 1000, 1000), TimeSystemCheck from P08, the manager memory and the move count. InitPlayers
    /// then redraws. The first turn comes from P01, a user id that GetNoPlayer maps to a seat.
    /// </summary>
    public void ReceiveStartMatch(XmlNode node, GamePlayManager gamePlay)
    {
        Global._manager.MyWinner.NumEndTime = 0;
        this.MyCL.StopTime();
        this.MyCL.transform.position = new Vector3(1000, 1000);
        Global.TimeSystemCheck = int.Parse(node.Attributes["P08"].Value);
        Global._manager.ResetMemory();
        Global._manager.totalPlayMove =0;

        gamePlay.InitPlayers();


        Global._manager.currentPlayer = Global._manager.GetNoPlayer(int.Parse(node.Attributes["P01"].Value));
        Global._manager.currentPlayerID = int.Parse(node.Attributes["P01"].Value);
        
        Global._manager.isPlaying = true;     
        
        
        // Bet limits are read only for group type 2 on screen 2. Otherwise the earlier betCoin
        // stays, and the label below shows it; for example, betCoin 50000 passes "50" to
        // FormatNum, followed by K.
        if(Global._manager.CurrentGroupType == 2 && Global.Screen == 2)
        {
            Global._manager.betCoin = double.Parse(node.Attributes["P03"].Value);
            Global._manager.betTime = int.Parse(node.Attributes["P04"].Value);
            Global._manager.minCoin = double.Parse(node.Attributes["P05"].Value);
            Global._manager.maxCoin = double.Parse(node.Attributes["P06"].Value);
            Global._manager.N = int.Parse(node.Attributes["P07"].Value);
        }
        gamePlay.transform.Find("Bet_txt").GetComponent<Text>().text = Global.FormatNum((Global._manager.betCoin / 1000).ToString()) + "K";
        // gamePlay must be the matching subclass, PHOM, TLDL, CAO, BINH, XITO or POKER for ids 1,
        // 19, 6, 8, 2 and 10, or the cast throws. Other ids clear nothing here. For ids 1 and 19,
        // the previous result panel is hidden only when its IsCloseBegin is set.
        switch (Global._manager.GameID)
        {
            case 1:
                ((GamePlayManager_PHOM)gamePlay).ClearUI();
                                
                
                if(gamePlay.transform.Find("MatchResult").GetComponent<MatchResultPhom>().IsCloseBegin)
                {
                    gamePlay.transform.Find("MatchResult").GetComponent<MatchResultPhom>().Hide();
                }
                break;
            case 19:
                ((GamePlayManager_TLDL)gamePlay).ClearUI();
                if(gamePlay.transform.Find("MatchResult").GetComponent<MatchResultPhom>().IsCloseBegin)
                {
                    gamePlay.transform.Find("MatchResult").GetComponent<MatchResultPhom>().Hide();
                    ((GamePlayManager_TLDL)gamePlay).DetailLa.Hide();
                    ((GamePlayManager_TLDL)gamePlay).TopThangTrang.Hide();
                }
                break;
            case 6:
                 ((GamePlayManager_CAO)gamePlay).ClearUI();
                break;
            case 8:
                 ((GamePlayManager_BINH)gamePlay).ClearUI();
                break;
            case 2:
                 ((GamePlayManager_XITO)gamePlay).ClearUI();
                break;
            case 10:
                ((GamePlayManager_POKER)gamePlay).ClearUI();
                break; 
        }
        // The empty-string test comes first, so double.Parse never sees an empty P09. The jackpot
        // panel shows only for values above 1,000,000; for example, "1000001" shows it and
        // "1000000" hides it.
        if(node.Attributes["P09"].Value != "" && double.Parse(node.Attributes["P09"].Value) > 1000000)
		{
            huvang.Show(node.Attributes["P09"].Value);
		}
		else
		{
            huvang.Hide();
		}
    }

    

    /// <summary>
    /// P01 "1" gives the CHỌN notice, and any other value gives the BỎ notice.
    /// </summary>
    public void ReceiveTichGem(XmlNode node, GamePlayManager gamePlay)
    {
        string noResult = node.Attributes["P01"].Value;
        if(noResult == "1")
        {
            gamePlay.Notice("Bạn đã CHỌN Tích Gem");
        }
        else{
            gamePlay.Notice("Bạn đã BỎ Tích Gem");
        }
        
    }
}
