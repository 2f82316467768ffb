/*
 * A Unity component that drives a player's Bang screen. On start it asks for the Bang info with
 * "m1003;" if the player has a BangID. On every frame it drains the shared Global.QueueUI of XML
 * replies and dispatches each one by node name, either to fill the screen's text fields, to open
 * the member dialogs, or to change the local WinCoin and show a toast. The button handlers send
 * more commands through Global.clientGENERAL and close the Menu. Replies to those commands come
 * back through the same queue.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class BangHoiManager : MonoBehaviour
{
	private void Start()
	{
		// Only a positive BangID requests info; the m1033 reply resets BangID to 0, so a player
		// who has left sends nothing.
		if (Global._manager.MyWinner.BangID > 0)
		{
			string str = "m1003;";
			Global.clientGENERAL.ClientSend(str, true);
		}
	}

	private void Update()
	{
		OnUIReceive();
	}

	public DetailBangMember DetailMemberDlg;
	public CuuCentManager CuuCentDlg;
	public TaiTroManager TaiTroDlg;
	public DSBangVien DsBangVienDlg;
	public GameObject Menu;
	/// <summary>
	/// Holds the last treasury value parsed from index 6 of an m1003 reply.
	/// </summary>
	public double CentBang = 0;

	public void OnUIReceive()
	{
		try
		{
			// Each pass handles the head of the queue and then removes it, so names matching no
			// case are dropped as well. Anything left after an exception waits for the next
			// Update.
			while (Global.QueueUI.Count > 0)
			{
				XmlNode tXml = (XmlNode)Global.QueueUI[0];
				string tReceive = tXml.Name;
				// Every "G" is removed, so a prefixed and an unprefixed name both reach the same
				// case, e.g. "Gm1003" becomes "m1003".
				switch (tReceive.Replace("G", ""))
				{
					case "m1003":
						ReceiveBangInfo(tXml);
						break;
					case "m1009":
						ReceiveInfoMemberBang(tXml);
						break;
					case "m1012":
						string Cent = ((XmlNode)tXml.Attributes["P01"]).Value;
						Notice("Bạn cứu thành công " + Global.FormatNum(Cent) + " Cent bằng tài khoản Bang.");
						if (Global._manager.MyWinner.BangID > 0)
						{
							string str = "m1003;";
							// Sends a fresh m1003 so the screen shows the updated treasury after
							// the rescue.
							Global.clientGENERAL.ClientSend(str, false);
						}
						break;
					case "m1013":
						string Cent2 = ((XmlNode)tXml.Attributes["P01"]).Value;
						Notice("Bạn cứu thành công " + Global.FormatNum(Cent2) + " Cent bằng tài khoản cá nhân.");
						// The local balance is charged the amount plus 5 percent. For example, P01
						// "1000" gives 1000 + 5000/100 = 1050 taken from WinCoin.
						Global._manager.MyWinner.WinCoin -= (double.Parse(Cent2) + (double.Parse(Cent2) * 5) / 100);
						if (Global._manager.MyWinner.BangID > 0)
						{
							string str = "m1003;";
							Global.clientGENERAL.ClientSend(str, false);
						}
						break;
					case "m1033":
						Notice("Bạn đã rời Bang thành công");
						Global._manager.MyWinner.BangID = 0;
						Global._manager.MyWinner.BangName = "";
						Loader.Load(Loader.Scene.ListGame);
						break;
					case "m1010":
						string data = ((XmlNode)tXml.Attributes["P01"]).Value;
						DsBangVienDlg.Show();
						DsBangVienDlg.ParseData(data);
						break;
					case "m1011":
						string Cent3 = ((XmlNode)tXml.Attributes["P01"]).Value;
						// P04 selects the branch; any value other than "0" or "1" shows nothing.
						string loai = ((XmlNode)tXml.Attributes["P04"]).Value;
						switch (loai)
						{
							case "0"://Chuyển Vào
								Notice("Bạn đã tài trợ cho BANG thành công " + Global.FormatNum(Cent3) + " Cent.");
								// A donation costs the amount plus 3 percent, so "1000" takes 1030
								// from WinCoin before the info is requested again.
								Global._manager.MyWinner.WinCoin -= (double.Parse(Cent3) + (double.Parse(Cent3) * 3) / 100);
								if (Global._manager.MyWinner.BangID > 0)
								{
									string str = "m1003;";
									Global.clientGENERAL.ClientSend(str, false);
								}
								break;
							case "1"://Chuyển Ra
								Notice("Bạn không thể chuyển Cent khi ván chơi bạn tham gia trước chưa kết thúc.");
								break;
						}
						break;
				}
				// Removes the head only if one is still there, because the queue is global state.
				if (Global.QueueUI.Count > 0)
				{
					Global.QueueUI.RemoveAt(0);
				}
			}
		}
		catch (Exception exx)
		{
			// Drops the item that threw, so a malformed head cannot fail again on every frame.
			if (Global.QueueUI.Count > 0)
			{
				Global.QueueUI.RemoveAt(0);
			}
			UnityEngine.Debug.Log("BangHoiManager OnUIReceive:" + exx.Message + " - StackTrace: " + exx.StackTrace);
		}
	}

	public void ReceiveBangInfo(XmlNode node)
	{
		string data = ((XmlNode)node.Attributes["P01"]).Value;
		string Message = ((XmlNode)node.Attributes["P02"]).Value;

		// The reply is one string split on "@@##@@". Indexes up to 15 are read, so fewer than 16
		// parts throws and the item is dropped by the catch.
		ArrayList members1 = Global.SplitString(data, "@@##@@");

		gameObject.transform.Find("BangName_txt").GetComponent<Text>().text = "Bang " + members1[0].ToString();
		gameObject.transform.Find("Slogan_txt").GetComponent<Text>().text = "''" + members1[1].ToString() + "''";
		gameObject.transform.Find("BangChu_txt").GetComponent<Text>().text = "Bang chủ: " + members1[9].ToString();
		gameObject.transform.Find("Exp_txt").GetComponent<Text>().text = "Điểm kinh nghiệm: " + Global.FormatNum(members1[3].ToString());
		gameObject.transform.Find("NganKho_txt").GetComponent<Text>().text = "Ngân khố: " + Global.FormatNum(members1[6].ToString());
		CentBang = double.Parse(members1[6].ToString());
		gameObject.transform.Find("Level_txt").GetComponent<Text>().text = "Level: " + members1[4].ToString();
		gameObject.transform.Find("Member_txt").GetComponent<Text>().text = "Thành viên: " + members1[5].ToString();
		gameObject.transform.Find("Giaoluu_txt").GetComponent<Text>().text = "Điểm giao lưu: " + Global.FormatNum(members1[15].ToString());
	}

	public void ReceiveInfoMemberBang(XmlNode node)
	{
		string data = ((XmlNode)node.Attributes["P01"]).Value;
		DetailMemberDlg.Show();
		DetailMemberDlg.ParseData(data);
	}

	public void TracuuButtonClick()
	{
		// The input text is sent as it is after "m1009;"; the reply opens DetailMemberDlg.
		string accountid = gameObject.transform.Find("MaTk_input").GetComponent<InputField>().text;
		string str = "m1009;" + accountid;
		Global.clientGENERAL.ClientSend(str, false);
	}

	public void BackButtonClick()
	{
		Loader.Load(Loader.Scene.ListGame);
	}

	public void ListBangVienButtonClick()
	{
		string str = "m1010;";
		Global.clientGENERAL.ClientSend(str, false);
		HideMenu();
	}

	public void HisNganKhoButtonClick()
	{
		Notice("Chức năng đang xây dựng");
		HideMenu();
	}

	public void TaitroNganKhoButtonClick()
	{
		TaiTroDlg.Show();
		TaiTroDlg.ParseData();
		HideMenu();
	}

	public void ThongKeButtonClick()
	{
		Notice("Chức năng đang xây dựng");
		HideMenu();
	}

	public void RoiBangButtonClick()
	{
		// Local Bang fields are cleared and the scene changes only when the m1033 reply arrives.
		string str = "m1033;";
		Global.clientGENERAL.ClientSend(str, false);
		HideMenu();
	}

	public void CaiDatBangChuButtonClick()
	{
		Notice("Chức năng đang xây dựng");
		HideMenu();
	}

	public void Notice(string msg)
	{
		Toast.Instance.Show(msg, 2.0f);
	}

	public void ShowMenu()
	{
		Menu.gameObject.SetActive(true);
	}

	public void HideMenu()
	{
		Menu.gameObject.SetActive(false);
	}
}
