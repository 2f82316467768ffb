using UnityEngine;
using System;
using System.Net.Sockets;

/*
 Tin nhắn giao tiếp giữa Server và Client
 */
public static class PubMessage_Sicbo
{
	//Token
	public const string CheckLoginMK = "001"; //Tin nhắn kiểm tra trạng thái phiên
	/// <summary>
	/// Defined, but not handled by GamePlaySicboManager.OnUIReceive.
	/// </summary>
	public const string JoinLobbyMK = "002"; //Tin nhắn gửi danh sách béo
	public const string GDDatCuocMK = "003"; //Tin nhắn gd đặt cược
	public const string GDKetQuaMK = "004";
	public const string SendBETMK = "005"; //Tin nhắn đặt đặt cược
	public const string RefreshTotalBetSicboMK = "006"; //Sự kiện từ server gửi xuống phát tin nhắn này tổng cược của người khác
	public const string HistoryOwnerBetMK = "007"; //lịch sử cược của user
	public const string DetailBetPhienMK = "008";
	public const string SelectPhienByPageIndexMK = "010";
	public const string QuitMK = "009";

	/// <summary>
	/// Appended to every bet request, so both must be set before SentBET is used.
	/// </summary>
	public static String IPADDRESS = ""; //Set IP
	public static String PORT = ""; //Set port

}
