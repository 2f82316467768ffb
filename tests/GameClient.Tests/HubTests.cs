/*
 * Drives the lobby features of the client through Session commands against the in-process World,
 * checking both the text on screen and the World's stored state. The features are the daily gift
 * and bonus, phone-card top-up with its paged history, Cent/Gold/Gem exchange, Cent transfers that
 * need confirming, clan rescue and sponsoring, jackpot tickets and lottery predictions. Each test
 * starts a fresh Session, then either uses the seeded accounts or registers one that starts with
 * 50.000.000 Cent. Some tests add World rows before login so that lists have content. Dispose
 * writes the scene dump, the last toast and UnityStandIn.Errors to the test output before
 * stopping, so a failed run leaves its screen state in the log.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class HubTests : IDisposable
{
    readonly ITestOutputHelper output;
    public HubTests(ITestOutputHelper output) => this.output = output;
    public void Dispose() { output.WriteLine(Session.Do("show") + "\nTOAST " + Session.Toast + "\n" + string.Join("\n", UnityStandIn.Errors)); Session.Stop(); }

    [Fact]
    public void GiftAndDailyBonusOnceADay()
    {
        Session.Start();
        Session.Login("bangvien@bang.vn", "123456");
        Assert.True(Session.Shows("Hôm nay bạn chưa nhận CENT THƯỞNG"));
        Session.Do("click GiftBox ListGameManager.OpenGiftBoxClick");
        Assert.True(Session.Shows("Chúc mừng bạn nhận được 1.000.000 Cent"));
        Session.Do("click BonusDayBox/Bonus_btn ListGameManager.BonusDayClick");
        Assert.True(Session.Shows("CENT THƯỞNG bạn đã nhận hôm nay là 1.200.000 Cent"));
        // 50.000.000 at start plus the 1.000.000 gift and the 1.200.000 bonus gives 52.200.000.
        Assert.Equal("52.200.000 Cent", Session.Text("Cent"));
        // Going back to Login and logging in again reloads the lobby, which shows whether the
        // claims persist for the day.
        Session.Do("click BackButton ListGameManager.BackButtonClick");
        Assert.True(Session.Until(() => UnityStandIn.SceneName == "Login"));
        Session.Login("bangvien@bang.vn", "123456");
        // The box itself is clicked this time, because the bonus button is expected to be gone.
        Session.Do("click BonusDayBox ListGameManager.BonusDayClick");
        Session.Do("wait 0.5");
        Assert.True(Session.Shows("CENT THƯỞNG bạn đã nhận hôm nay là 1.200.000 Cent"));
        Assert.DoesNotContain("GiftBox", Session.Do("show"));
        Assert.DoesNotContain("Bonus_btn", Session.Do("show"));
        // The screen and the stored account must agree, proving the second visit credited nothing.
        Assert.Equal(("52.200.000 Cent", 52_200_000L), (Session.Text("Cent"), Session.World.Accounts.Find(a => a.Nick == "bangvien").Cent));
    }

    [Fact]
    public void TopUpWithAPhoneCardStaysPending()
    {
        Session.Start();
        var tester = Session.World.Register("tester", "tester@mail.vn", "abc123");
        // This completed top-up of the first seeded account is what the weekly top list checked at
        // the end relies on.
        Session.World.TopUps.Add(new TopUp { Account = Session.World.Accounts[0], Time = DateTime.Now, Network = 1, Serial = "s", Pin = "p", Value = 200000, Status = 2 });
        Session.Login("tester@mail.vn", "abc123");
        Assert.True(Session.Shows("Nạp Cent qua thẻ điện thoại được khuyến mãi 10 % giá trị thẻ nạp"));
        Session.Do("click NapThe ListGameManager.NapTheClick");
        Assert.True(Session.Until(() => UnityStandIn.SceneName == "NapTheDT"));
        UnityStandIn.RunFrames(2);
        // Dropdown index 4 is the card value that the stored rows expect as 100000.
        Session.Do("click MenhGia_cbo UnityEngine.UI.Dropdown.set_value 4");
        Session.Do("click NapThe_btn NaptheManager.NapTheClick");
        // With the serial empty, submitting is refused before any length check.
        Assert.True(Session.Shows("Vui lòng nhập SERI."));
        Session.Do("type Seri_txt 12345678901234");
        Session.Do("type Mathe_txt 123456789012");
        Session.Do("click NapThe_btn NaptheManager.NapTheClick");
        // The default network is stored as Network 1 and needs 15 serial digits, so 14 are
        // refused.
        Assert.True(Session.Shows("Độ dài chuỗi seri thẻ Mobifone phải có 15 ký tự"));
        Session.Do("type Seri_txt 123456789012345");
        Session.Do("click NapThe_btn NaptheManager.NapTheClick");
        Assert.True(Session.Shows("Yêu cầu nạp thẻ của bạn đã được gửi. Vui lòng chờ xử lý...."));
        Session.Do("click msg MessageBox.Hide");
        // Kind_cbo index 2 is stored as Network 3, which needs 14 serial digits, so the 15-digit
        // serial typed earlier is refused first.
        Session.Do("click Kind_cbo UnityEngine.UI.Dropdown.set_value 2");
        Session.Do("type Mathe_txt 123456789012345");
        Session.Do("click NapThe_btn NaptheManager.NapTheClick");
        Assert.True(Session.Shows("Độ dài chuỗi seri thẻ Viettel phải có 14 ký tự"));
        Session.Do("type Seri_txt 12345678901234");
        Session.Do("click NapThe_btn NaptheManager.NapTheClick");
        // Three rows: the seeded one plus the two accepted requests.
        Assert.True(Session.Until(() => Session.World.TopUps.Count == 3));
        // Both requests are stored with Status 0. The balance checked below stays at 50.000.000,
        // because a pending card credits nothing.
        Assert.Equal(new[] { "1 123456789012345 123456789012 100000 0", "3 12345678901234 123456789012345 100000 0" },
            Session.World.TopUps.Skip(1).Select(t => $"{t.Network} {t.Serial} {t.Pin} {t.Value} {t.Status}"));
        Session.Do("click TopNap_btn NaptheManager.TopNapButtonClick");
        // The new account's own points are 0, since its requests are still pending.
        Assert.True(Session.Shows("Điểm nạp Cent qua điện thoại của bạn: 0"));
        Assert.Contains("Nickname_txt text=\"bangchu\"", Session.Do("show TopNapDlg/ContainTOPTUAN"));
        Assert.Contains("Point_txt text=\"200\"", Session.Do("show TopNapDlg/ContainTOPTUAN"));
        Assert.Equal(50_000_000, tester.Cent);
    }

    [Fact]
    public void TopUpHistoryInPages()
    {
        Session.Start();
        var tester = Session.World.Register("tester", "tester@mail.vn", "abc123");
        for (int i = 1; i <= 9; i++)
            Session.World.TopUps.Add(new TopUp { Account = tester, Time = DateTime.Now, Network = i % 3 + 1, Serial = "seri" + i, Pin = "pin" + i, Value = 10000 * i, Status = i % 3 });
        // A row of another account must never appear in this history.
        Session.World.TopUps.Add(new TopUp { Account = Session.World.Accounts[0], Time = DateTime.Now, Network = 1, Serial = "other", Pin = "other", Value = 10000 });
        Session.Login("tester@mail.vn", "abc123");
        Session.Do("click NapThe ListGameManager.NapTheClick");
        Assert.True(Session.Until(() => UnityStandIn.SceneName == "NapTheDT"));
        Session.Do("click History_btn NaptheManager.HistoryClick");
        Assert.True(Session.Until(() => UnityStandIn.SceneName == "HistoryNaptheDT"));
        Assert.True(Session.Shows("seri9"));
        string page1 = Session.Do("show ItemGrid");
        Assert.Contains("Seri_txt text=\"seri2\"", page1);
        // Page 1 lists rows in reverse order of insertion, seri9 down to seri2, so eight rows fit
        // and seri1 moves to page 2.
        Assert.DoesNotContain("seri1\"", page1);
        Assert.DoesNotContain("other", page1);
        // ItemHisNapCard1..3 hold seri9, seri8 and seri7, whose Networks 1, 3, 2 and Statuses 0,
        // 2, 1 give these labels.
        Assert.Equal(new[] { "Mobi", "VTel", "Vina" }, new[] { 1, 2, 3 }.Select(i => Session.Text($"ItemGrid/ItemHisNapCard{i}/Network_txt")));
        Assert.Equal(new[] { "Đang xử lý", "Thành công", "Thất bại" }, new[] { 1, 2, 3 }.Select(i => Session.Text($"ItemGrid/ItemHisNapCard{i}/Status_txt")));
        Session.Do("click ContentPage/Page2 Paging.PageClick");
        Assert.True(Session.Until(() => Session.Text("ItemGrid/ItemHisNapCard1/Seri_txt") == "seri1"));
        // The pager labels ten page slots 1 to 10 even though there are only two pages of data.
        Assert.Equal(Enumerable.Range(1, 10).Select(i => i.ToString()), Enumerable.Range(1, 10).Select(i => Session.Text($"ContentPage/Page{i}/Text")));
        Assert.Equal("10.000", Session.Text("ItemGrid/ItemHisNapCard1/MenhGia_txt"));
        // Slots past the last row on a page are left with empty text.
        Assert.Equal("", Session.Text("ItemGrid/ItemHisNapCard2/Seri_txt"));
    }

    [Fact]
    public void ExchangeCentGoldGem()
    {
        Session.Start();
        Session.Login("daigia@giau.vn", "123456");
        Session.Do("click ChangeCentGold ListGameManager.ChangeCentGoldGemClick");
        Assert.True(Session.Until(() => UnityStandIn.SceneName == "ChangeCentGold"));
        // The account used here starts with exactly 300.000.000 Cent, the amount one Gold costs.
        Assert.True(Session.Shows("300.000.000 Cent"));
        void Change(string toggle, string message)
        {
            Session.Do($"toggle GroupCentGoldGem/{toggle} on");
            Session.Do("click Change_btn CentGoldGemManager.ChangeButtonClick");
            // The actual message is passed as the failure text, so a mismatch shows what appeared.
            Assert.True(Session.Until(() => Session.Text("messageBox") == message), Session.Text("messageBox"));
        }
        Change("ToggleCentToGold", "Đổi Cent qua Gold thành công.");
        // All 300.000.000 Cent became one Gold, which brings the count shown to 2.
        Assert.Equal(("0 Cent", "2 Gold"), (Session.Text("Cent"), Session.Text("Gold")));
        // With 0 Cent left, a second exchange is refused.
        Change("ToggleCentToGold", "Bạn phải có 300tr Cent mới được đổi Gold.");
        Session.Do("type NumGemChange 0");
        Change("ToggleGemToCent", "Số Gem đổi phải > 0");
        Session.Do("type NumGemChange 5");
        Change("ToggleGemToCent", "Đổi Gem qua Cent thành công.");
        // 5 Gem gave 500.000 Cent, i.e. 100.000 per Gem, and 5 Gem remain.
        Assert.Equal(("500.000 Cent", "5 Gem"), (Session.Text("Cent"), Session.Text("Gem")));
        Change("ToggleGoldToCent", "Đổi Gold qua Cent thành công.");
        // One Gold returns 300.000.000: 500.000 + 300.000.000 = 300.500.000, while Gold drops to 1
        // and the stored Gem stays 5.
        Assert.Equal(("300.500.000 Cent", "1 Gold", 5), (Session.Text("Cent"), Session.Text("Gold"), Session.World.Accounts[2].Gem));
    }

    [Fact]
    public void TransferCentMovesWhenConfirmedNotWhenCancelled()
    {
        Session.Start();
        var tester = Session.World.Register("tester", "tester@mail.vn", "abc123");
        var receiver = Session.World.Accounts.Find(a => a.Nick == "bangvien");
        void Open(string email, string password, string list)
        {
            // The scene is checked before each step, so a session already at Login skips both, and
            // one in ChuyenCent backs out through ListGame to Login.
            foreach (var (back, scene) in new[] { ("ChuyenCENTManager", "ListGame"), ("ListGameManager", "Login") })
                if (UnityStandIn.SceneName != "Login") Assert.True(Session.Do($"click BackButton {back}.BackButtonClick") == "" && Session.Until(() => UnityStandIn.SceneName == scene));
            Session.Login(email, password);
            Session.Do("click ChuyenCent ListGameManager.TransferCentClick");
            Assert.True(Session.Until(() => UnityStandIn.SceneName == "ChuyenCent"));
            // When given, list names both the button and the ChuyenCENTManager method it calls,
            // opening the sent or received history.
            if (list != null) Session.Do($"click {list} ChuyenCENTManager.{list}");
        }
        void Create(string cent)
        {
            Session.Do("click Create_btn ChuyenCENTManager.CreateButtonClick");
            Session.Do("type CreateTransferDlg/UserID " + receiver.UserID);
            Session.Do("click CreateTransferDlg/Check_btn CreateChuyenCentManager.CheckUserButtonClick");
            Assert.True(Session.Shows("Tên Bang: Rồng Vàng"));
            // The maximum shown is 30% of the sender's balance, e.g. 50.000.000 * 3 / 10 =
            // 15.000.000.
            Assert.Equal("Max = " + Global.FormatNum((tester.Cent * 3 / 10).ToString()), Session.Text("CreateTransferDlg/Info/Max_txt"));
            // An id typed after the check does not change the receiver that was shown.
            Session.Do("type CreateTransferDlg/UserID 9999");
            Session.Do("type CreateTransferDlg/Info/CentChuyen_input " + cent);
            Session.Do("type CreateTransferDlg/Info/Message_input quà tặng");
            Session.Do("click CreateTransferDlg/Info/Chuyen_btn CreateChuyenCentManager.ChuyenButtonClick");
        }
        void Answer(string button)
        {
            // This status text is expected while a transfer still awaits its confirmations.
            Assert.True(Session.Shows("Status_txt text=\"chờ 2 xác nhận\""));
            Session.Do("click HisSendDlg/ListItemHisCENT/itemHisCent(Clone) ItemHisCENT.ItemClick");
            // The confirm dialog's title depends on who opens the transfer and at what stage:
            // cancel, receive or send.
            Assert.True(Session.Until(() => Session.Text("ConfirmDlg/TitleButton") == button));
            Assert.Equal("quà tặng", Session.Text("ConfirmDlg/Message_txt"));
            Session.Do("click ConfirmDlg/Chuyen_btn");
        }
        Open("tester@mail.vn", "abc123", null);
        Session.Do("click Create_btn ChuyenCENTManager.CreateButtonClick");
        Session.Do("type CreateTransferDlg/UserID 9999");
        Session.Do("click CreateTransferDlg/Check_btn CreateChuyenCentManager.CheckUserButtonClick");
        // An unknown id is reported by toast, and no receiver is shown.
        Assert.True(Session.Until(() => Session.Toast == "User có mã tài khoản này không tồn tại"));
        Create("400000");
        Session.Do("wait 0.5");
        // An amount of 400.000 creates no transfer and leaves the dialog open.
        Assert.Empty(Session.World.Transfers);
        Assert.Contains("CreateTransferDlg", Session.Do("show"));
        Create("2000000");
        Answer("Hủy giao dịch");
        // After the cancel toast, the list reloads and shows its own toast, which is awaited in
        // turn.
        foreach (string toast in new[] { "Hủy giao dịch chuyển CENT thành công. Cent đã được trả về cho người chuyển.", "Đang lấy dữ liệu chuyển CENT..." })
            Assert.True(Session.Until(() => Session.Toast == toast), Session.Toast);
        Assert.True(Session.Shows("Status_txt text=\"Hủy\""));
        // The cancelled 2.000.000 is back, so the balance is again 50.000.000.
        Assert.Equal(50_000_000, tester.Cent);
        Create("1000000");
        // Creating a transfer takes the Cent from the sender at once, before anyone confirms.
        Assert.True(Session.Until(() => tester.Cent == 49_000_000));
        Open("bangvien@bang.vn", "123456", "HisReceiveButtonClick");
        Answer("Đồng ý Nhận CENT");
        Assert.True(Session.Until(() => Session.World.Transfers[1].ReceiverConfirmed));
        // The receiver's confirmation alone credits nothing; receiver.Cent stays at 50.000.000.
        Assert.Equal(50_000_000, receiver.Cent);
        Open("tester@mail.vn", "abc123", "HisTransferButtonClick");
        Assert.True(Session.Shows("CentChuyen_txt text=\"2.000.000\""));
        Answer("Đồng ý chuyển CENT");
        // Only after the sender also confirms do both sides settle: 49.000.000 and 51.000.000.
        Assert.True(Session.Shows("Status_txt text=\"Thành công\""));
        Assert.Equal((49_000_000, 51_000_000), (tester.Cent, receiver.Cent));
    }

    [Fact]
    public void Clan()
    {
        Session.Start();
        // Level 2 with 2 members: two equal fields side by side in the clan's info.
        Session.World.Accounts[0].Clan.Exp = 1000;
        Session.Login("bangchu@bang.vn", "123456");
        Session.Do("click BangHoi ListGameManager.BangHoiButtonClick");
        Assert.True(Session.Until(() => UnityStandIn.SceneName == "BangHoi"));
        // The seeded clan's treasury starts at 200.000.000.
        Assert.True(Session.Shows("Ngân khố: 200.000.000"));
        Assert.True(Session.Shows("Thành viên: 2"));
        Session.Do("click Menu/ListBangVien_btn BangHoiManager.ListBangVienButtonClick");
        Assert.True(Session.Shows("NickName_txt text=\"bangvien\""));
        Session.Do("type MaTk_input 1002");
        Session.Do("click Tracuu_btn BangHoiManager.TracuuButtonClick");
        Assert.True(Session.Shows("Cent hiện có: 50.000.000 Cent"));
        void Pay(string opener, string toggle, string dialog, string toast, string reason = null)
        {
            // The coin toggles sit under the dialog whose name is the first word of dialog, e.g.
            // "CuuCentDlg/GroupCoin/Toggle10Tr".
            string coins = dialog.Split(' ')[0] + "/GroupCoin/" + toggle;
            Session.Do("click " + opener);
            if (reason != null) Session.Do("type CuuCentDlg/reason_txt " + reason);
            Session.Do($"toggle {coins} on");
            Session.Do($"click {dialog}.ChuyenCentButtonClick");
            Assert.True(Session.Until(() => Session.Toast == toast), Session.Toast);
        }
        Pay("DetailMemberDlg/CuubyBang_btn DetailBangMember.CuuByBangButtonClick", "Toggle10Tr", "CuuCentDlg CuuCentManager", "Bạn cứu thành công 10.000.000 Cent bằng tài khoản Bang.", "het tien choi");
        // A 10.000.000 clan rescue lowers the treasury by 10.200.000, from 200.000.000 to
        // 189.800.000.
        Assert.True(Session.Shows("Ngân khố: 189.800.000"));
        Assert.Equal("het tien choi", Session.World.Accounts[1].RescueReasons[0]);
        // The leader holds less than the required minimum here, so the personal 50.000.000 rescue
        // is refused and nothing moves.
        Pay("DetailMemberDlg/CuuCaNhan_btn DetailBangMember.CuuCaNhanButtonClick", "Toggle50Tr", "CuuCentDlg CuuCentManager", "Để cứu 50.000.000 Cent. Bạn phải có tối thiểu 100.000.000 Cent.");
        Pay("DetailMemberDlg/CuuCaNhan_btn DetailBangMember.CuuCaNhanButtonClick", "Toggle5Tr", "CuuCentDlg CuuCentManager", "Bạn cứu thành công 5.000.000 Cent bằng tài khoản cá nhân.");
        Pay("TaiTro_btn BangHoiManager.TaitroNganKhoButtonClick", "Toggle10Tr", "TaiTroDlg TaiTroManager", "Bạn đã tài trợ cho BANG thành công 10.000.000 Cent.");
        // Sponsoring adds the full 10.000.000: 189.800.000 + 10.000.000 = 199.800.000.
        Assert.True(Session.Shows("Ngân khố: 199.800.000"));
        var (leader, member) = (Session.World.Accounts[0], Session.World.Accounts[1]);
        // The member's 65.000.000 is 50.000.000 plus the 10.000.000 and 5.000.000 rescues.
        Assert.Equal((34_450_000, 65_000_000), (leader.Cent, member.Cent));
        Session.Do("click Menu/RoiBang_btn BangHoiManager.RoiBangButtonClick");
        Assert.True(Session.Until(() => UnityStandIn.SceneName == "ListGame"));
        Assert.True(Session.Until(() => Session.Text("Cent") == "34.450.000 Cent"));
        Session.Do("click BangHoi ListGameManager.BangHoiButtonClick");
        Assert.True(Session.Shows("Bạn chưa gia nhập Bang."));
        // When the leader leaves, the leader's Clan becomes null and the remaining member becomes
        // the clan's Leader.
        Assert.Equal((null, member), (leader.Clan, member.Clan.Leader));
    }

    [Fact]
    public void JackpotTickets()
    {
        Session.Start();
        var tester = Session.World.Register("tester", "tester@mail.vn", "abc123");
        // A ticket of another account in round 2 must show in the round's bet list but not in the
        // new account's own list.
        Session.World.JackpotTickets.Add(new JackpotTicket { Account = Session.World.Accounts[0], Number = "13579", Time = DateTime.Now, Round = 2 });
        Session.Login("tester@mail.vn", "abc123");
        Session.Do("click Jackpot ListGameManager.JackpotButtonClick");
        Assert.True(Session.Until(() => UnityStandIn.SceneName == "GamePlayJackpot"));
        // A newly registered account starts with three unused jackpot codes.
        Assert.True(Session.Shows("Số mã code Jackpot chưa sử dụng: 3"));
        var jackpot = UnityEngine.Object.FindObjectOfType<JackpotManager>();
        var numbers = new System.Collections.Generic.List<string>();
        foreach (string pick in new[] { "Code1/Up_btn ItemCodeJacpot.UpButtonClick", "Random_btn JackpotManager.RandomButtonClick", "Code3/Down_btn ItemCodeJacpot.DownButtonClick" })
        {
            Session.Do("click " + pick);
            // The five digit wheels are read straight from the JackpotManager, so the number
            // expected in the toast is whatever the pick produced.
            numbers.Add(string.Concat(new[] { jackpot.Code1, jackpot.Code2, jackpot.Code3, jackpot.Code4, jackpot.Code5 }.Select(code => code.Num)));
            Session.Do("click Select_btn JackpotManager.SelectButtonClick");
            Assert.True(Session.Until(() => Session.Toast == "Bạn đã chọn thành công dãy số may mắn " + numbers[^1]), Session.Toast);
            Assert.True(Session.Shows("Số mã code Jackpot chưa sử dụng: " + (3 - numbers.Count)));
        }
        // The third pick steps digit 3 of the random number down by one, wrapping 0 to 9, e.g.
        // "40013" becomes "40913".
        Assert.Equal(numbers[1].Remove(2, 1).Insert(2, ((numbers[1][2] - '0' + 9) % 10).ToString()), numbers[2]);
        Session.Do("click Select_btn JackpotManager.SelectButtonClick");
        // With no codes left, a fourth select is refused.
        Assert.True(Session.Until(() => Session.Toast == "Bạn không thể tạo dãy số may mắn do số mã CODE Jackpot = 0."));
        // The stored tickets of the account keep the order in which they were picked.
        Assert.Equal(numbers, Session.World.JackpotTickets.Where(t => t.Account == tester).Select(t => t.Number));
        Session.Do("click HistoryOwner_btn JackpotManager.HistoryOwnerButtonClick");
        Session.Do("click UserBet_btn JackpotManager.UserBetButtonClick");
        Session.Do("click Winner_btn JackpotManager.WinnerButtonClick");
        Assert.True(Session.Shows("Nickname_txt text=\"bangvien\""));
        Assert.Contains("Coin_txt text=\"100.000.000\"", Session.Do("show WinnerDialog"));
        string own = Session.Do("show OwnerBetDialog"), round = Session.Do("show UserBetDialog");
        Assert.All(numbers, number => Assert.True(own.Contains($"BetKind_txt text=\"{number}\"") && round.Contains($"BetKind_txt text=\"{number}\"")));
        Assert.DoesNotContain("13579", own);
        Assert.Contains("Nickname_txt text=\"bangchu\"", round);
    }

    [Fact]
    public void LotteryPrediction()
    {
        Session.Start();
        var tester = Session.World.Register("tester", "tester@mail.vn", "abc123");
        Session.Login("tester@mail.vn", "abc123");
        Session.Do("click ListGame/GameMenuItem23 ItemGame.GameClick");
        Assert.True(Session.Until(() => UnityStandIn.SceneName == "GamePlayTIENDOAN"));
        Assert.True(Session.Until(() => Session.Text("BetXSDlg/listNum/ListContent/NumXS07/Text") == "07"));
        var day = DateTime.ParseExact(Session.Text("date_txt"), "dd/MM/yyyy", null);
        void Bet(string cent, string toast)
        {
            Session.Do("click BetXSDlg/listNum/ListContent/NumXS07 NumXS.ItemClick");
            Session.Do("type SeleclBetXSDlg/Cent_txt " + cent);
            Session.Do("click SeleclBetXSDlg BetNumXSManager.BetButtonClick");
            Assert.True(Session.Until(() => Session.Toast == toast), Session.Toast);
        }
        // The stake must be a multiple of 1.000.000, so 1.500.000 is refused.
        Bet("1500000", "Cent tiên đoán phải chia hết cho 1.000.000");
        // 100.000.000 exceeds the 50.000.000 balance and is refused.
        Bet("100000000", "Bạn không đủ Cent để tiên đoán.");
        Bet("2000000", "Tiên đoán thành công. Loại: x80 . Số : 07 . Cent : 2.000.000 Cent");
        Session.Do("toggle BetXSDlg/GroupBet/Togglex3.5 on");
        Session.Do("click BetXSDlg BetXSManager.OnToggleGroupClick");
        // The number is clicked again until the bet dialog shows the new x3.5 kind, since the
        // toggle change reaches it asynchronously.
        Assert.True(Session.Until(() => Session.Do("click BetXSDlg/listNum/ListContent/NumXS07 NumXS.ItemClick") == "" && Session.Text("SeleclBetXSDlg/kindbet_txt") == "x3.5"));
        Bet("1000000", "Tiên đoán thành công. Loại: x3.5 . Số : 07 . Cent : 1.000.000 Cent");
        // 50.000.000 minus the 2.000.000 and 1.000.000 stakes leaves 47.000.000.
        Assert.Equal(47_000_000, tester.Cent);
        // Each Back_btn click moves the shown date one day earlier, and the loop stops once
        // yesterday is shown. For example, a date of today takes one click.
        for (var shown = day.AddDays(-1); shown >= DateTime.Today.AddDays(-1); shown = shown.AddDays(-1))
        {
            Session.Do("click Back_btn GamePlayTIENDOAN.BackButtonClick");
            Assert.True(Session.Until(() => Session.Text("date_txt") == shown.ToString("dd/MM/yyyy")));
        }
        // The first prize of the day shown is a five-digit number.
        Assert.Matches(@"^\d{5}$", Session.Text("KQXSDlg/TextKQ/kq1_txt"));
        Session.Do("click KQXSDlg KQSXMBManager.HistoryOwnerButtonClick");
        Assert.True(Session.Shows("KindBet_txt text=\"x80\""));
        Assert.Contains("NumChoice_txt text=\"07\"", Session.Do("show HisOwnerDlg"));
        // The x80 prediction on 07 has no payout recorded yet.
        Assert.Contains("CoinReceive_txt text=\"chưa có\"", Session.Do("show HisOwnerDlg"));
        Session.Do("click KQXSDlg KQSXMBManager.WinnerButtonClick");
        Assert.True(Session.Shows("Nickname_txt text=\"bangvien\""));
        // The seeded winner's payout is shown in the short form 80M.
        Assert.Contains("CoinReceive_txt text=\"80M\"", Session.Do("show WinnerDlg"));
    }
}
