/*
 * Drives one betting table screen. Each frame it drains Global.QueueUI and hands each server XML
 * message, by name, to a handler that updates the balance, session label, clock, bet totals or
 * result display. Bet and history requests go out through XMLSocket. The betting-phase handlers
 * set isGDDatCuoc and the result handler clears it, and this flag decides whether a group-button
 * click opens betDialog. A result message stores the three point values and KQData and plays a
 * 3.7-second animation; ParseKQ then shows the result, highlights the winning groups and credits
 * this user's win.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml;
using System.Collections;

public class GamePlaySicboManager : MonoBehaviour
{
	public XMLSocket_Sicbo XMLSocket;
	/// <summary>
	/// Local balance. The server's value replaces it on login and on an accepted bet, and ParseKQ
	/// raises it by this user's win; the last two cases also copy it into MyWinner.WinCoin.
	/// </summary>
	double UserCurrentCoin;
	bool isGDDatCuoc; // Cho bet hay kg ?
	int timeCount;
	/// <summary>
	/// Win list from the latest result message, as "userId|amount" entries joined by ';'. Only
	/// ParseKQ reads it.
	/// </summary>
	string KQData = "";
	/// <summary>
	/// Point values of the latest result, starting at 1. KQXN.ParseKQ and ShowBgGroupWin read them.
	/// </summary>
	int PointXN1 = 0;
	int PointXN2 = 0;
	int PointXN3 = 0;
	public Sprite[] PhinhBetFace;
	public Sprite[] XNDoFace;
	public Sprite[] XNTimFace;
	/// <summary>
	/// The row items index this by point value minus one, so a value of 1 uses element 0.
	/// </summary>
	public Sprite[] XNXanhFace;
	public Sprite[] XNTrangFace;

	ClockDigitalManager MyCL;
	BetDialogSicboManager betDialog;
	HisPhienSicboDialog HisPhienDlg;
	DetailPhienSicbo DetailPhienDlg;
	OwnerBetSicbo OwnerBetDlg;
	KQXNManager KQXN;
	public Animator aniXN1;
	public Animator aniXN2;
	public Animator aniXN3;

	/**
	 * Initialize
	 */
	void Awake()
	{
		// Each child is looked up by its exact name. If a child is renamed or missing, Find
		// returns null and the GetComponent call throws.
		MyCL = transform.Find("Clock").GetComponent<ClockDigitalManager>();
		XMLSocket = transform.Find("XMLSocket").GetComponent<XMLSocket_Sicbo>();
		betDialog = transform.Find("BetDialog").GetComponent<BetDialogSicboManager>();
		KQXN = transform.Find("KQXN").GetComponent<KQXNManager>();
		HisPhienDlg = transform.Find("HisPhien").GetComponent<HisPhienSicboDialog>();
		DetailPhienDlg = transform.Find("DetailPhienDialog").GetComponent<DetailPhienSicbo>();
		OwnerBetDlg = transform.Find("OwnerBetDialog").GetComponent<OwnerBetSicbo>();
		InitDataBETButton();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
		
	// Update is called once per frame
	void Update ()
	{
		OnUIReceive();
	}

	public void OnUIReceive()
	{
		try
		{
            // Every queued message is handled in the same frame. The head is removed only after
            // its handler runs, so messages are processed once each, in arrival order.
            while (Global.QueueUI.Count > 0)
            {
                XmlNode node = (XmlNode)Global.QueueUI[0];
                string subIndex = node.Name;
                // Node names carry a G prefix, e.g. "G004" becomes "004" and goes to the result
                // handler. Replace strips every G, not only the first, and a name that matches no
                // case is simply dropped.
                switch (subIndex.Replace("G", ""))
                {
                    case PubMessage_Sicbo.CheckLoginMK: // 001
						ReceiveCheckLogin(node);
						break;
					case PubMessage_Sicbo.GDDatCuocMK: // 003
						ReceiveGDDatCuoc(node);
						break;
					case PubMessage_Sicbo.GDKetQuaMK: // 004
						ReceiveGDKetQua(node);
						break;
					case PubMessage_Sicbo.SendBETMK: // 005
						ReceiveSentBET(node);
						break;
					case PubMessage_Sicbo.RefreshTotalBetSicboMK: // 006 Sự kiện từ server gửi xuống phát tin nhắn này tổng cược của người khác
						RefreshTotalBetSICBO(node);
						break;
					case PubMessage_Sicbo.HistoryOwnerBetMK: // 007 lịch sử cược của user
						ProcessDataHistoryOwner(node);
						break;
					case PubMessage_Sicbo.DetailBetPhienMK: // 008
						ProcessDataDetailPHIEN(node);
						break;
					case PubMessage_Sicbo.SelectPhienByPageIndexMK: // 010
						ProcessDataDsPHIENByPageIndex(node);
						break;
					case PubMessage_Sicbo.QuitMK: // 009
						break;
				}
				if (Global.QueueUI.Count > 0)
                {
                    Global.QueueUI.RemoveAt(0);
                }
			}
		}
		catch(Exception ex)
		{
            // A handler that throws leaves its message at the head. Removing it here stops the
            // next frame from failing on it again; the remaining messages wait for the next
            // Update.
            if (Global.QueueUI.Count > 0)
            {
                Global.QueueUI.RemoveAt(0);
            }
            Debug.Log("Sicbo OnUIReceive:" + ex.Message + " - StackTrace: " + ex.StackTrace);
		}
	}

	private void ReceiveCheckLogin(XmlNode node)
	{
		UserCurrentCoin = double.Parse(((XmlNode)node.Attributes["P13"]).Value);
		transform.Find("curcoin_txt").GetComponent<Text>().text = "$ " + Global.FormatNum(UserCurrentCoin.ToString());

		// A P01 of 1 means betting is open: reset, start the clock from P11, restore bet totals
		// from P05 and enable the bet buttons. Otherwise a P12 of "0" only resets, and any other
		// P12 rebuilds the finished-round view from P02–P04.
		if (int.Parse(((XmlNode)node.Attributes["P01"]).Value) == 1) // Cho gd dat cuoc
		{
			ResetData();
			isGDDatCuoc = true;
            timeCount = int.Parse(((XmlNode)node.Attributes["P11"]).Value);
			MyCL.TotalSecond = timeCount;
			MyCL.StartTime();
			transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #"+ ((XmlNode)node.Attributes["P12"]).Value;
			ParseListDataGroupBet(((XmlNode)node.Attributes["P05"]).Value);
			transform.Find("notice_txt").GetComponent<Text>().text = "Mời đặt cược...";
			transform.Find("GROUPBETBUTTON").gameObject.SetActive(true);
			KQXN.Hide();
		}
		else
        {
            if (((XmlNode)node.Attributes["P12"]).Value == "0")
            {
                ResetData();
            }
            else
            {
                ResetData();
                PointXN1 = int.Parse(((XmlNode)node.Attributes["P02"]).Value);
                PointXN2 = int.Parse(((XmlNode)node.Attributes["P03"]).Value);
                PointXN3 = int.Parse(((XmlNode)node.Attributes["P04"]).Value);
                timeCount = int.Parse(((XmlNode)node.Attributes["P11"]).Value);
                MyCL.TotalSecond = timeCount;
                MyCL.StartTime();
                transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #" + ((XmlNode)node.Attributes["P12"]).Value;
                ParseListDataGroupBet(((XmlNode)node.Attributes["P05"]).Value);
                transform.Find("notice_txt").GetComponent<Text>().text = "";
                transform.Find("GROUPBETBUTTON").gameObject.SetActive(false);
                // Unlike ReceiveGDKetQua, this path plays no animation and credits nothing from
                // KQData; the result is shown at once.
                KQXN.ParseKQ(PointXN1, PointXN2, PointXN3);
                KQXN.Show();
                ShowBgGroupWin();
            }
		}
	}

	public void ReceiveGDDatCuoc(XmlNode node)
	{
		Notice("Mời đặt cược...");
		int TimeCount = int.Parse(((XmlNode)node.Attributes["P01"]).Value);
		int PhienID = int.Parse(((XmlNode)node.Attributes["P02"]).Value);
		// ResetData runs before the flag is set, so the last round's totals and highlights are
		// cleared before bets open.
		ResetData();
		transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #" + PhienID;
		isGDDatCuoc = true;
		timeCount = TimeCount;
		MyCL.TotalSecond = timeCount;
		MyCL.StartTime();
		transform.Find("notice_txt").GetComponent<Text>().text = "Mời đặt cược...";
		KQXN.Hide();
		transform.Find("GROUPBETBUTTON").gameObject.SetActive(true);
	}

	public void ReceiveGDKetQua(XmlNode node)
	{
		// Closing betDialog and clearing isGDDatCuoc stops further bets once the result arrives.
		betDialog.Hide();
		int TimeCount = int.Parse(((XmlNode)node.Attributes["P01"]).Value);
		PointXN1 = int.Parse(((XmlNode)node.Attributes["P02"]).Value);
		PointXN2 = int.Parse(((XmlNode)node.Attributes["P03"]).Value);
		PointXN3 = int.Parse(((XmlNode)node.Attributes["P04"]).Value);
		transform.Find("Phien_txt").GetComponent<Text>().text = "Phiên #"  + ((XmlNode)node.Attributes["P05"]).Value;
		KQData = ((XmlNode)node.Attributes["P06"]).Value;
		isGDDatCuoc = false;
		MyCL.TotalSecond = TimeCount;
		MyCL.StartTime();
		transform.Find("notice_txt").GetComponent<Text>().text = "";
		transform.Find("GROUPBETBUTTON").gameObject.SetActive(false);

		// The result appears only when the coroutine finishes, so PointXN1–3 and KQData must be
		// set before it starts.
		StartCoroutine(LacXN());

	}

	IEnumerator LacXN()
	{
		if(Global.isSoundable)
		{
			transform.Find("LacXNSound").GetComponent<AudioSource>().Play();
		}

		transform.Find("LacXNContain").gameObject.SetActive(true);
		aniXN1.SetBool("IsLacXN", true);
		aniXN2.SetBool("IsLacXN", true);
		aniXN3.SetBool("IsLacXN", true);
		// After 3.7 seconds the animators are reset and the container is hidden, and only then
		// does ParseKQ reveal the result.
		yield return new WaitForSeconds(3.7f);
		aniXN1.SetBool("IsLacXN", false);
		aniXN2.SetBool("IsLacXN", false);
		aniXN3.SetBool("IsLacXN", false);

		transform.Find("LacXNContain").gameObject.SetActive(false);
		ParseKQ();
	}

	public void ParseKQ()
	{
		KQXN.ParseKQ(PointXN1, PointXN2, PointXN3);
		KQXN.Show();
		ShowBgGroupWin();
		// With an empty win list the result is still shown, but the balance does not change.
		if (KQData == "")
		{
			return;
		}

		// Example: with KQData "12|500;15|300", UserID 15 and a balance of 1000, the notice shows
		// +300 and the balance becomes 1300. Only the first matching entry is credited.
		string[] StrKQList = KQData.Split(';');
		foreach (string KQ in StrKQList)
		{
			string[] arrKQ = KQ.Split('|');

			//Kiểm tra nếu là thằng này thắng
			if (Global._manager.MyWinner.UserID == int.Parse(arrKQ[0]))
			{
				Notice("+" + Global.FormatNum(arrKQ[1]) + " Cent");
				UserCurrentCoin = UserCurrentCoin + double.Parse(arrKQ[1]);
				Global._manager.MyWinner.WinCoin = UserCurrentCoin;
				transform.Find("curcoin_txt").GetComponent<Text>().text = "$ " + Global.FormatNum(UserCurrentCoin.ToString());
				return;
			}
		}
		return;
	}

	/*Gửi tin nhắn ĐẶT CƯỢC*/
	public void SentBET(double CoinCreateBet, int _kind)
	{
		// Builds a ';'-separated message; e.g. SentBET(1000, 3) sends "005;1000;3;" followed by
		// IPADDRESS, ';' and PORT. The reply comes back through ReceiveSentBET.
		string _send = PubMessage_Sicbo.SendBETMK
			+ ";" + CoinCreateBet
			+ ";" + _kind
			+ ";" + PubMessage_Sicbo.IPADDRESS
			+ ";" + PubMessage_Sicbo.PORT;
		XMLSocket.ClientSend(_send);
	}

	public void ReceiveSentBET(XmlNode node)
	{
		int ErrorCode = int.Parse(((XmlNode)node.Attributes["P01"]).Value);
		// Codes 1–3 are rejections shown as notices, and code 3 also closes the dialog. Code 4 is
		// acceptance: the balance is replaced by the server's P02 value, not computed locally. Any
		// other code is ignored.
		switch (ErrorCode)
        {
            case 1:
                Notice("Không thể cược, Ván chơi game bài cũ chưa kết thúc.");
                break;
            case 2:
                Notice("Không đủ CENT để đặc cược.");
                break;
            case 3:
                Notice("Hết giờ đặt cược.");
                betDialog.Hide();
                break;
            case 4:
                betDialog.Hide();
                UserCurrentCoin = double.Parse(((XmlNode)node.Attributes["P02"]).Value);
                Global._manager.MyWinner.WinCoin = UserCurrentCoin;
                transform.Find("curcoin_txt").GetComponent<Text>().text = "$ " + Global.FormatNum(UserCurrentCoin.ToString());
                break;
        }
	}

	public void RefreshTotalBetSICBO(XmlNode node)
	{
		// P02 picks the group, e.g. "5" targets bet5_btn under GROUPSHOWPHINH, and P01 is the
		// total shown there.
		string NameGroupButton = "bet" + ((XmlNode)node.Attributes["P02"]).Value + "_btn";
		transform.Find("GROUPSHOWPHINH").transform.Find(NameGroupButton).GetComponent<BoxPhinhBetSicbo>().ShowMoney(double.Parse(((XmlNode)node.Attributes["P01"]).Value));
		if (Global.isSoundable)
		{
			transform.Find("nemphinhSound").GetComponent<AudioSource>().Play();
		}

	}

	public void ProcessDataHistoryOwner(XmlNode node)
	{
		string _data = ((XmlNode)node.Attributes["P01"]).Value;
		OwnerBetDlg.ParseData(_data);
	}

	public void ProcessDataDetailPHIEN(XmlNode node)
	{
		string _data = ((XmlNode)node.Attributes["P01"]).Value;
		string lcPIN = ((XmlNode)node.Attributes["P02"]).Value;
		HisPhienDlg.Hide();
		// The history list is hidden even when the detail data is empty; in that case no detail is
		// shown.
		if (_data != "")
		{
			DetailPhienDlg.ParseData(_data, lcPIN);
		}
	}

	public void ProcessDataDsPHIENByPageIndex(XmlNode node)
	{
		string _data = ((XmlNode)node.Attributes["P01"]).Value;
		// This reply is what opens the history dialog; HisPhienClick only sends the request.
		HisPhienDlg.Show();
		HisPhienDlg.ParseDataListPhien(_data);
		HisPhienDlg.SetPage();

	}

	public void ResetData()
	{
		KQXN.Hide();
		transform.Find("LacXNContain").gameObject.SetActive(false);
		Transform groupObj = transform.Find("GROUPSHOWPHINH").transform;
		// Only children whose names contain "bet" are reset; other children of the group are left
		// as they are.
		foreach (Transform child in groupObj)
		{
			if(child.name.IndexOf("bet")>-1)
			{
				child.GetComponent<BoxPhinhBetSicbo>().Reset();
			}
		}

		// Hightlight Group
		groupObj = transform.Find("GROUPHIGHTLIGHT").transform;
		groupObj.gameObject.SetActive(true);
        foreach (Transform child in groupObj)
        {
            if (child.name.IndexOf("bet") > -1)
            {
                child.gameObject.SetActive(false);
            }
        }
        groupObj.gameObject.SetActive(false);

	}

	private void InitDataBETButton()
	{
		Transform groupObj = transform.Find("GROUPBETBUTTON").transform;

		foreach (Transform child in groupObj)
		{
			if (child.name.IndexOf("bet") > -1)
			{
				// Each listener captures its own copy of the child's name. Clearing the listeners
				// first keeps a second call from registering duplicates.
				string NameObj = child.name;
				child.GetComponent<Button>().onClick.RemoveAllListeners();
				child.GetComponent<Button>().onClick.AddListener(delegate {GroupBetClick(NameObj); });
			}
		}
	}


	public void Notice(string msg)
	{
		Toast.Instance.Show(msg, 4f);
	}

	private void ParseListDataGroupBet(string DataGroupBet)
	{
		if (DataGroupBet == "")
		{
			return;
		}

		// Entries are "group|amount" joined by ';', e.g. "3|5000;7|1200" shows 5000 on bet3_btn
		// and 1200 on bet7_btn. Empty input changes nothing.
		string[] GroupBet = DataGroupBet.Split(';');
		foreach (string DataList in GroupBet)
		{
			string[] SubDataList = DataList.Split('|');
			string NameGroupButton = "bet" + SubDataList[0] + "_btn";
			transform.Find("GROUPSHOWPHINH").transform.Find(NameGroupButton).GetComponent<BoxPhinhBetSicbo>().ShowMoney(double.Parse(SubDataList[1]));
		}
	}

	public void ShowBgGroupWin()
	{
		// SicboRule.ListKQ yields comma-separated group keys for the three values. Each key must
		// match a bet{key}_btn child of GROUPHIGHTLIGHT.
		string KQ = SicboRule.ListKQ(PointXN1, PointXN2, PointXN3);
		string[] arrKQ = KQ.Split(',');
		Transform HightlightGroup = transform.Find("GROUPHIGHTLIGHT").transform;

		HightlightGroup.gameObject.SetActive(true);
		for (int i = 0; i < arrKQ.Length; i++)
		{
			HightlightGroup.Find("bet" + arrKQ[i] + "_btn").gameObject.SetActive(true);
		}
	}

	public void GroupBetClick(string name)
	{
		
		// Clicks outside the betting phase do nothing. The clicked button's name tells betDialog
		// which group the bet is for.
		if (!isGDDatCuoc)
		{
			return;
		}
		betDialog.strGroupBet = name;
		betDialog.Show();
	}

	public void HisPhienClick()
	{
		// Requests page 1 of the session list; ProcessDataDsPHIENByPageIndex handles the reply.
		string _send = PubMessage_Sicbo.SelectPhienByPageIndexMK + ";" + 1;
		XMLSocket.ClientSend(_send);
		HisPhienDlg.PageIndex = 1;
	}

	public void HelpClick()
	{
		Application.OpenURL(Global.GenaralConfig.GetValueConfig("HelpSicbo"));
	}

	public void QuitButtonClick()
	{
		// The socket is closed before the game list scene is loaded.
		XMLSocket.SocketClose();
		Loader.Load(Loader.Scene.ListGame);
	}

	public void OwnerBetButtonClick()
	{
		// Unlike the session history, this dialog is shown at once, then filled when the 007 reply
		// reaches ProcessDataHistoryOwner.
		string _send = PubMessage_Sicbo.HistoryOwnerBetMK + ";" + 1;
		XMLSocket.ClientSend(_send);
		OwnerBetDlg.PageIndex = 1;
		OwnerBetDlg.Show();
	}

}
