/*
 * Sets up a four-seat table. Start builds the seat-rotation rows and finds the message receiver
 * and shared dialogs under fixed child names. It then collects one bubble chat and one player
 * panel per seat up to maxPlayer before calling InitPlayers; Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GamePlayManager_CHAN : GamePlayManager
{
	#region "Variables"
	private OnUIGameReceive_CHAN UIMessage;

	#endregion

	#region "UnityFunction"
	void Start()
	{
		//Khoi tao list thu tu avatar
		int[] List0 = { 1, 2, 3, 4 };
		int[] List1 = { 1, 2, 3, 4 };
		// For a seat k from 1 to 4, row k rotates 1..4 so that 1 sits at index k-1; row 0 copies
		// row 1.
		int[] List2 = { 4, 1, 2, 3 };
		int[] List3 = { 3, 4, 1, 2 };
		int[] List4 = { 2, 3, 4, 1 };
		ListPos.Add (List0);
		ListPos.Add (List1);
		ListPos.Add (List2);
		ListPos.Add (List3);
		ListPos.Add (List4);
		UIMessage = transform.Find ("OnUIGameReceive").GetComponent<OnUIGameReceive_CHAN> ();
		msgBox = transform.Find ("MessageBox").GetComponent<MessageBox> ();
		menu = transform.Find ("Menu").GetComponent<MenuGamePlay> ();
		chatBox = transform.Find ("Chat").GetComponent<ChatManager> ();
		InfoUserDetailDlg = transform.Find("InfoUserDetailDlg").GetComponent<InfoUserDetail>();
		SmileList = transform.Find("SmileList").GetComponent<SmileListManager>();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		//Lay so nguoi max
		Global._manager.maxPlayer = Global.GetMaxPlayer (Global._manager.GameID);
		for (int i = 0; i < Global._manager.maxPlayer; i++) {
			bubbleChat.Add (transform.Find ("BubleChat" + (i + 1)).GetComponent<BubbleChatManager> ());
			Players.Add (transform.Find ("PlayerInfo" + (i + 1)).GetComponent<PlayerInfoManager> ());
		}
		InitPlayers ();
	}

	void Update()
	{
	}
	#endregion

	#region "Finding Card Function"
	#endregion
}
