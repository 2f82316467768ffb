using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CardTableTests : IDisposable
{
    public void Dispose() => Session.Stop();


    static Account Me => Session.World.Accounts.Find(a => a.Nick == "tester");
    static CardTable Table() => ((CardServer)GameServerHost.GameServers[Global._manager.GameID]).Tables.Find(t => t.ID.ToString() == Global._manager.boardID);

    static void LogIn()
    {
        Session.Start();
        Session.World.Register("tester", "tester@mail.vn", "abc123");
        Session.Login("tester@mail.vn", "abc123");
    }

    // From ListGame: the game's Lobby, a private table made there with the dialog's first time and bet, sat at seat 1.
    static void CreatePrivateTable(int gameID)
    {
        Session.Do("click ListGame/GameMenuItem" + gameID + " ItemGame.GameClick");
        Session.Until(() => UnityStandIn.SceneName == "Lobby" && Session.Do("show lstBoard").Contains("Chung 1"));
        Session.Do("click CreateBoard Lobby.CreateBoardClick");
        Session.Do("click createboard CreateBoardManager.CreateBoardButtonClick");
        Session.AtTable();
    }

    // Phỏm: the Lobby lists the six public boards with their bets and the jackpot, counts the players in it and
    // shows who sits down at a board; a board needing more Cent than the account has is refused with the client's
    // message; another one is joined, its screen holding one of each part.
    [Fact]
    public void LobbyListsBoardsAndJoinsOne()
    {
        LogIn();
        Session.Do("click ListGame/GameMenuItem1 ItemGame.GameClick");
        Assert.True(Session.Shows("Chung 6"));
        Assert.True(Session.Until(() => Session.Text("NumWinner") == "1"));
        Session.World.Register("khach", "khach@mail.vn", "abc123");
        using var other = new OtherPlayer(1, "khach@mail.vn");
        Assert.True(Session.Until(() => Session.Text("NumWinner") == "2"));
        var board = ((CardServer)GameServerHost.GameServers[1]).Tables.Find(t => t.Name == "Chung 2");
        other.Send("003;" + board.ID + ";1");
        other.Send("012;1");
        Assert.True(Session.Until(() => Session.Text("lstBoard/ItemListBoard" + board.ID + "/Nickname1_txt") == "khach"));
        string boards = Session.Do("show lstBoard");
        foreach (string bet in new[] { "10.000$", "20.000$", "50.000$", "100.000$", "1.000.000$", "10.000.000$" }) Assert.Contains("Bet_txt text=\"" + bet + "\"", boards);
        Assert.Equal("10.000.000", Session.Text("huvang/Coin_txt"));
        Session.JoinBoard("Chung 6");
        Assert.True(Session.Until(() => Lobby.Instance.msgbox.messageText.text == "Tài khoản của bạn phải có Cent lớn hơn <B>100.000.000 cent</B> mới được vào bàn này."));
        Session.JoinBoard("Chung 1");
        Assert.True(Session.Until(() => UnityStandIn.SceneName == "GamePlayPHOM"));
        Assert.True(Session.Shows("nhacai1"));
        var parts = Regex.Matches(Session.Do("show"), @"^  (\w+)", RegexOptions.Multiline).Select(m => m.Groups[1].Value.ToLower()).ToList();
        Assert.Equal(parts.Distinct(), parts);
        var table = Table();
        Assert.Contains(Me, table.Members);
        Session.Do("click Back_btn GamePlayManager.BackButtonClick");
        Assert.True(Session.Until(() => UnityStandIn.SceneName == "Lobby"));
        Assert.True(Session.Until(() => !table.Members.Exists(a => a.Nick == "tester")));
    }

    // Mậu binh Lobby: the item chest lists the account's items; one needing more Cent than the account has is
    // refused by the client, another is used and shown among the items in use.
    [Fact]
    public void ItemChest()
    {
        LogIn();
        Session.Do("click ListGame/GameMenuItem8 ItemGame.GameClick");
        Assert.True(Session.Shows("Chung 1"));
        Session.Do("click Ruong_btn Lobby.Ruongbtn_Click");
        Assert.True(Session.Shows("ItemName_txt text=\"Mậu binh 3 triệu (5 lần)\""));
        Session.Do("click ruong/ItemContain/itemDetail(Clone)[5]");
        Assert.Equal("Để sử dụng Item này bạn phải có tối thiểu 60.000.000 Cent.", Lobby.Instance.ruong.msg.messageText.text);
        Session.Do("click ruong/ItemContain/itemDetail(Clone)[3]");
        Assert.True(Session.Until(() => Global.ListItemUse == "I005"));
        Assert.Contains("sprite=\"ItemFace 2\"", Session.Do("show ruong/ItemUseContain"));
        Assert.Equal(4, Me.Items[2].Uses);
    }

    // Tiến lên: a private table made in the Lobby is joined at once; its owner gets the owner's settings, locks the
    // table and hands it over to the other seated player; the owner's dialog closes.
    [Fact]
    public void PrivateTableLockAndNewOwner()
    {
        LogIn();
        CreatePrivateTable(19);
        var table = Table();
        Assert.Equal("Riêng " + table.ID, Session.Text("BoardName_txt"));
        Assert.Equal(2, Global._manager.CurrentGroupType);
        Session.Do("click Menu GamePlayManager.MenuButtonClick");
        Assert.Contains("SettingDealer_btn", Session.Do("show Menu"));
        Session.Do("click Menu/SettingDealer_btn MenuGamePlay.SettingDealerButton_Click");
        Session.Do("toggle SettingDealer/onoffLock_chk on");
        Session.Do("click SettingDealer/onoffLock_chk SettingDealerManager.OnOffLockChk_Click");
        Assert.True(Session.Until(() => Session.Toast == "Bàn chơi đã khóa"));
        Assert.True(table.Locked);
        Session.Do("click Menu GamePlayManager.MenuButtonClick");
        Session.Do("click Menu/SettingDealer_btn MenuGamePlay.SettingDealerButton_Click");
        Session.Do("click SettingDealer/containUserChangeOwner/itemChangeOwner(Clone) ItemChangeOwner.SendChangeOwner");
        Assert.True(Session.Until(() => Session.Toast == "Quyền chủ bàn thuộc về <B>" + table.House.Nick + "</B>"));
        Assert.False(Global._manager.MyWinner.isDealer);
        Assert.DoesNotContain("StartGame_btn", Session.Do("show"));
        Assert.DoesNotMatch("(?m)^  SettingDealer$", Session.Do("show"));
        Assert.Equal(table.House, table.Owner);
    }

    // Cào: the owner of a private table kicks the other player, and the owner's dialog closes; alone, the client refuses to start.
    [Fact]
    public void KickAndTooFewToStart()
    {
        LogIn();
        CreatePrivateTable(6);
        var table = Table();
        Session.Do("click Menu GamePlayManager.MenuButtonClick");
        Session.Do("click Menu/SettingDealer_btn MenuGamePlay.SettingDealerButton_Click");
        Assert.Contains("NickName_txt text=\"" + table.House.Nick + "\"", Session.Do("show SettingDealer/containKickUser"));
        Session.Do("click SettingDealer/containKickUser/itemKickUser(Clone) ItemKickUser.SendKickUser");
        Assert.True(Session.Until(() => Session.Toast == table.House.Nick + " đã rời khỏi bàn."));
        Assert.DoesNotMatch("(?m)^  SettingDealer$", Session.Do("show"));
        Assert.DoesNotContain(table.House.Nick, Session.Do("show PLAYERINFO"));
        Assert.DoesNotContain(table.House, table.Members);
        Session.Do("click StartGame_btn GamePlayManager.ChiaBai_btn_Click");
        Assert.True(Session.Until(() => Session.Toast == "Không đủ số người chơi cần để bắt đầu."));
        Assert.False(table.Playing);
    }

    // Chắn: the first player at a table sees its free seats (the house holds seat 4); a seat another player took just
    // before the click, while the screen still shows it, is refused; when that player has left, seat 1 seats the
    // client as the owner of a public table, and with the house seated the owner starts a match, which ends
    // when the client stands up.
    [Fact]
    public void SitTakenSeatAndStart()
    {
        LogIn();
        Session.World.Register("khach", "khach@mail.vn", "abc123");
        using var other = new OtherPlayer(9, "khach@mail.vn");
        Session.Do("click ListGame/GameMenuItem9 ItemGame.GameClick");
        Session.JoinBoard("Chung 1");
        Assert.True(Session.Until(() => string.Join(" ", Regex.Matches(Session.Do("show"), @"^  (Sit\d)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value)) == "Sit1 Sit2 Sit3"));
        Session.AtTable(sit: false);
        other.Send("003;" + Global._manager.boardID + ";1");
        other.Send("012;2");
        Assert.True(SpinWait.SpinUntil(() => { lock (Session.World) return Table().Seats[1] != null; }, 5000));
        Session.Do("click Sit2 SitManager.SitClick");
        Assert.True(Session.Until(() => Session.Text("MessageBox/messageText") == "Chỗ ngồi này đã có người chọn."));
        other.Dispose();
        Assert.True(Session.Until(() => Table().Seats[1] == null));
        Session.Do("click Sit1 SitManager.SitClick");
        Assert.True(Session.Shows("NickName text=\"tester\""));
        Assert.True(Global._manager.MyWinner.isDealer);
        Session.Do("click StartGame_btn GamePlayManager.ChiaBai_btn_Click");
        Assert.True(Session.Until(() => Global._manager.isPlaying));
        Assert.Equal("10K", Session.Text("Bet_txt"));
        Assert.NotNull(Me.InMatchSince);
        Session.Do("click View_btn GamePlayManager.ViewButtonClick");
        Assert.True(Session.Until(() => Session.Toast == "Bạn trở thành người ngồi xem."));
        Assert.Null(Me.InMatchSince);
        Assert.False(Table().Playing);
    }

    // Mậu binh: standing up makes the client a watcher; its seat is free again. Sitting again takes the table back
    // from the house: one seat shows the dealer badge, and the start button is the client's.
    [Fact]
    public void StandUp()
    {
        LogIn();
        Session.EnterTable(8);
        Session.Do("click View_btn GamePlayManager.ViewButtonClick");
        Assert.True(Session.Until(() => Session.Toast == "Bạn trở thành người ngồi xem."));
        Assert.False(Global._manager.MyWinner.isPlayer);
        Assert.DoesNotContain("NickName text=\"tester\"", Session.Do("show"));
        Assert.Contains("\n  Sit1\n", Session.Do("show") + "\n");
        Assert.DoesNotContain("StartGame_btn", Session.Do("show"));
        Session.Do("click Sit1 SitManager.SitClick");
        Assert.True(Session.Until(() => Global._manager.MyWinner.isDealer && Session.Do("show").Contains("StartGame_btn")));
        Session.Do("wait 1");
        Assert.Single(Regex.Matches(Session.Do("show"), "^ +Home$", RegexOptions.Multiline));
    }

    // Xì tố: a chat line goes to the table and comes back as a chat line and a bubble at the sender's seat.
    [Fact]
    public void Chat()
    {
        LogIn();
        Session.EnterTable(2);
        Session.Do("click Chat_btn GamePlayManager.ChatBtn_Click");
        Session.Do("type Chat/chatBox xin chào; cả bàn");
        Session.Do("click Chat ChatManager.SendChat_btn_Click");
        Assert.True(Session.Shows("text=\"[<B>tester</B>]: xin chào; cả bàn\""));
        Assert.Contains("message text=\"xin chào; cả bàn\"", Session.Do("show BUBLECHAT/BubleChat1"));
    }

    // Xì tố: a smiley picked from the list shows at the sender's seat.
    [Fact]
    public void Smiley()
    {
        LogIn();
        Session.EnterTable(2);
        Session.Do("click SmileBtn GamePlayManager.SmileBtn_Click");
        Session.Do("click SmileList/ItemContain/ItemSmileList3");
        Assert.True(Session.Shows("Smile sprite=\"ListSmile 2\""));
    }

    // Poker: Gem exchanged for Cent at the table; the result shows in the dialog the menu opened.
    [Fact]
    public void ExchangeGemAtTheTable()
    {
        LogIn();
        Session.EnterTable(10);
        Session.Do("click Menu GamePlayManager.MenuButtonClick");
        Session.Do("click Menu MenuGamePlay.GoldGem_btn_Click");
        Session.Do("toggle GoldGem/GroupCentGoldGem/ToggleGemToCent on");
        Session.Do("type GoldGem/NumGemChange 2");
        Session.Do("click GoldGem/Change_btn GoldGemManager.ChangeButtonClick");
        Assert.True(Session.Until(() => Session.Text("GoldGem/msgTxt") == "Đổi Gem qua Cent thành công."));
        Assert.True(Session.Until(() => Session.Do("show GoldGem").Contains("Cent text=\"50.200.000 Cent\"\n  Gold text=\"0 Gold\"\n  Gem text=\"8 Gem\"")));
        Assert.Equal(8, Me.Gem);
    }

    // Poker: the invitation list holds the players in the Lobby; one ticked is invited, and when that player comes
    // the table says so.
    [Fact]
    public void Invite()
    {
        LogIn();
        var guest = Session.World.Register("khach", "khach@mail.vn", "abc123");
        using var other = new OtherPlayer(10, "khach@mail.vn");
        Session.EnterTable(10);
        Session.Do("click Invite_btn GamePlayManager.InviteButtonClick");
        string row = "PUBInvite/contain/ItemPUB" + guest.UserID;
        Assert.True(Session.Shows("Nickname_txt text=\"khach\""));
        Assert.Contains("Coin_txt text=\"50.000.000 Cent\"", Session.Do("show " + row));
        Session.Do("toggle " + row + "/invite_chk on");
        Session.Do("click PUBInvite/Invite_btn PUBInviteManager.InviteButtonClick");
        Assert.True(other.Received("<031 01=\"tester\" 02=\"" + Global._manager.boardID + "\""));
        other.Send("003;" + Global._manager.boardID + ";1");
        Assert.True(Session.Until(() => Session.Toast == "khach đã tham gia vào bàn"));
    }

    // Xì tố Lobby: another player's locked private table is shut to the client until that player invites it; the
    // invitation, ignored while the settings turn invitations off, is accepted and the client joins the table.
    [Fact]
    public void AcceptAnInvitation()
    {
        LogIn();
        var me = Me;
        Session.World.Register("khach", "khach@mail.vn", "abc123");
        using var other = new OtherPlayer(2, "khach@mail.vn");
        other.Send("037;15;10000;;0");
        Assert.True(other.Received("<037 05="));
        var table = ((CardServer)GameServerHost.GameServers[2]).Tables.Last();
        other.Send("038;" + table.ID + ";1");
        other.Send("043;" + table.ID + ";1");
        Assert.True(other.Received("<043 01=\"1\""));
        Session.Do("click ListGame/GameMenuItem2 ItemGame.GameClick");
        Session.JoinBoard("Riêng " + table.ID);
        Assert.Contains("Lock", Session.Do("show lstBoard/ItemListBoard" + table.ID));
        Assert.True(Session.Shows("text=\"Bàn khóa bạn không thể tham gia.\""));
        // With invitations off in the settings one is ignored; back on, the next one is asked.
        Session.Do("click Setting_btn Lobby.Setting_btn_Click");
        void Invitations(string onOff, string message)
        {
            Session.Do("toggle setting/ReceiveInvite_chk " + onOff);
            Session.Do("click setting/ReceiveInvite_chk SettingManager.ReceiveInvite_chk_Click");
            Assert.True(Session.Shows("text=\"" + message + "\""));
        }
        Invitations("off", "[Tắt] Nhận lời mời chơi.");
        other.Send("031;" + me.UserID);
        UnityStandIn.Wait(1);
        Assert.DoesNotContain("Bạn nhận được lời mời", Session.Do("show"));
        Invitations("on", "[Bật] Nhận lời mời chơi.");
        other.Send("031;" + me.UserID);
        Assert.True(Session.Shows("Message_txt text=\"Bạn nhận được lời mời từ <B>khach</B>.Tiền cược : <B>10000</B>. Bạn có đồng ý chơi không ?\""));
        Session.Do("click confirmDialog/Yes_btn");
        Assert.True(Session.Until(() => UnityStandIn.SceneName == "GamePlayXITO"));
        Assert.Contains(me, table.Members);
    }

    // A second player's game socket, speaking the wire protocol itself.
    sealed class OtherPlayer : IDisposable
    {
        readonly TcpClient client;
        readonly StringBuilder received = new();
        public OtherPlayer(int gameID, string email)
        {
            client = new TcpClient("127.0.0.1", Session.Ports[gameID]);
            Send($"001;{gameID};0;{email};abc123;127.0.0.1;0");
            Assert.True(Received("<004 "));
        }
        public void Send(string command)
        {
            string body = command + ";key";
            client.GetStream().Write(Encoding.ASCII.GetBytes("@%^%@" + body.Length + "@#^#@" + body));
        }
        public bool Received(string text) => Session.Until(() =>
        {
            var bytes = new byte[4096];
            while (client.Available > 0) received.Append(Encoding.ASCII.GetString(bytes, 0, client.GetStream().Read(bytes)));
            return received.ToString().Contains(text);
        });
        public void Dispose() => client.Dispose();
    }
}
