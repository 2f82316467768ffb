/*
 * Drives the lobby scene: it loads the per-game config, hands the board list to ListBoard, and on
 * each frame drains Global.QueueUI. Server XML nodes are routed by name to handlers that update
 * dialogs, the chest, the jackpot panel and board rows. Awake registers the singleton and starts
 * config loading before Start asks the server for the board list and jackpot info. Update also
 * polls global flags set elsewhere, loading a game scene when a join is flagged and showing a
 * disconnect message when the quit flag is set. Buttons send semicolon-separated commands through
 * Global.clientGAMEBAI.
 */
using System;
using System.Collections;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Lobby : MonoBehaviour {
    public RawImage imgGame;
    public ListBoard lstBoard;
    public Text NumWinner;
    public MessageBox msgbox;

    #region Singleton
    /// <summary>
    /// Set in Awake, so Instance is null until a lobby has woken. If more than one lobby is
    /// created, it points to the newest.
    /// </summary>
    private static Lobby _Lobby;

    public static Lobby Instance => _Lobby;
    #endregion

    public CreateBoardManager createboard;
    public ConfirmDialogManager confirmDialog;
    public HuVangManager huvang;
    public RuongManager ruong;
    public SettingManager setting;
    public PUBManager PUBDlg;
    public InfoUserDetail UserDetailDlg;
    public string strListBoard = "";

    public Texture[] IconGameFace;
    // Use this for initialization
    void Start () {
        if (!Global.clientGAMEBAI.IsConnertedServer())
        {
            Loader.Load(Loader.Scene.ListGame);
        }
        Global.clientGAMEBAI.SendGetListBoard(1);
        Global.clientGAMEBAI.SendGetinfoHUVANG();
        // Global.GetIDIConGameFace maps GameID to an index into IconGameFace, so the array must
        // cover every index it can return.
        imgGame.texture = IconGameFace[Global.GetIDIConGameFace(Global._manager.GameID)];
        // Clears any stale list so ListBoard does not rebuild rows until Update copies fresh data
        // from strListBoard.
        lstBoard._dataListBoard = "";
        Global._manager.minPlayer = 2;
        Global._manager.maxPlayer = 4;
    }

    private void Awake()
    {
        _Lobby = this;
        // Picks the config key by GameID. IDs 3, 4, 5, 7 and any unlisted ID leave URLConfig as it
        // was.
        switch (Global._manager.GameID)
        {
            case 1:
                Global.GameConfig.URLConfig = Global.GenaralConfig.GetValueConfig("Game1Config");
                break;
            case 19:
                Global.GameConfig.URLConfig = Global.GenaralConfig.GetValueConfig("Game19Config");
                break;
            case 6:
                Global.GameConfig.URLConfig = Global.GenaralConfig.GetValueConfig("Game6Config");
                break;
            case 8:
                Global.GameConfig.URLConfig = Global.GenaralConfig.GetValueConfig("Game8Config");
                break;
            case 2:
                Global.GameConfig.URLConfig = Global.GenaralConfig.GetValueConfig("Game2Config");
                break;
            case 10:
                Global.GameConfig.URLConfig = Global.GenaralConfig.GetValueConfig("Game10Config");
                break;
            case 9:
                Global.GameConfig.URLConfig = Global.GenaralConfig.GetValueConfig("Game9Config");
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 7:
                break;
        }
        // A KindBuilt value of "5" loads through LoadConfigResource; every other value uses
        // LoadConfig.
        if (Global.KindBuilt == "5")
        {
            Global.GameConfig.LoadConfigResource();
        }
        else
        {
            Global.GameConfig.LoadConfig();
        }
    }

    // Update is called once per frame
    void Update ()
    {
        // Until GameConfig reports isLoaded, the same key selection and load from Awake run again
        // on every frame.
        if (!Global.GameConfig.isLoaded)
        {
            switch (Global._manager.GameID)
            {
                case 1:
                    Global.GameConfig.URLConfig = Global.GenaralConfig.GetValueConfig("Game1Config");
                    break;
                case 19:
                    Global.GameConfig.URLConfig = Global.GenaralConfig.GetValueConfig("Game19Config");
                    break;
                case 6:
                    Global.GameConfig.URLConfig = Global.GenaralConfig.GetValueConfig("Game6Config");
                    break;
                case 8:
                    Global.GameConfig.URLConfig = Global.GenaralConfig.GetValueConfig("Game8Config");
                    break;
                case 2:
                    Global.GameConfig.URLConfig = Global.GenaralConfig.GetValueConfig("Game2Config");
                    break;
                case 10:
                    Global.GameConfig.URLConfig = Global.GenaralConfig.GetValueConfig("Game10Config");
                    break;
                case 9:
                    Global.GameConfig.URLConfig = Global.GenaralConfig.GetValueConfig("Game9Config");
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    break;
                case 7:
                    break;
            }
            if (Global.KindBuilt == "5")
            {
                Global.GameConfig.LoadConfigResource();
            }
            else
            {
                Global.GameConfig.LoadConfig();
            }
        }
        // strListBoard is a handoff. The lobby passes it to ListBoard once and empties it, and
        // ListBoard rebuilds its rows on its own Update and then empties its copy.
        if (strListBoard != "")
        {
            lstBoard._dataListBoard = strListBoard;
            strListBoard = "";
        }
        // Refreshed every frame from Global.NumWinner, which ReceiveJoinBoard sets.
        NumWinner.text = Global.NumWinner.ToString();
        // The flag is cleared after one pass, so a scene load is requested once. GameIDJoin 3, 4,
        // 5, 7 or unlisted values clear the flag without loading anything.
        if (Global.isJoinGameDetailScreen)
        {
            switch(Global.GameIDJoin)
            {
                case 1:
                    Loader.Load(Loader.Scene.GamePlayPHOM);
                    break;
                case 6:
                    Loader.Load(Loader.Scene.GamePlayCAO);
                    break;
                case 8:
                    Loader.Load(Loader.Scene.GamePlayBINH);
                    break;
                case 19:
                    Loader.Load(Loader.Scene.GamePlayTLDL);
                    break;
                case 2:
                    Loader.Load(Loader.Scene.GamePlayXITO);
                    break;
                case 10:
                    Loader.Load(Loader.Scene.GamePlayPOKER);
                    break;
                case 9:
                    Loader.Load(Loader.Scene.GamePlayCHAN);
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    break;
                case 7:
                    break;
            }
            Global.isJoinGameDetailScreen = false;
        }
        // Shows the message once, closes the socket only if it is still connected, then clears the
        // flag.
        if (Global.isQuitGameBai)
        {
            msgbox.Show("Bạn đã mất kết nối với máy chủ.");
            if (Global.clientGAMEBAI.IsConnertedServer())
            {
                Global.clientGAMEBAI.SocketClose();
            }
            
            Global.isQuitGameBai = false;
        }
        // Queued server messages are handled last, after the flag checks above.
        OnUIReceive();
    }


    public void BackButtonClick()
    {
        // Closes the socket before leaving for the game list.
        Global.clientGAMEBAI.SocketClose();
        Loader.Load(Loader.Scene.ListGame);
    }

    public void CreateBoardClick()
    {
        createboard.Show();
    }

    public void Ruongbtn_Click()
    {
        // A queued node named 034 is routed to ReceiveDataRuong, which fills and shows the chest.
        string msg = "034;";
        Global.clientGAMEBAI.ClientSend(msg, false);
    }
    public void Setting_btn_Click()
    {
        setting.Show();
    }


    public void PUBButtonClick()
    {
        string pub = Global._manager.GetPUB();
        // The dialog is shown first and then filled with the string from Global._manager.GetPUB.
        PUBDlg.Show();
        PUBDlg.ParseDataPUB(pub);
    }

    /// <summary>
    /// Handles the node at the head of the queue and then removes it, looping until the queue is
    /// empty. All messages queued so far are therefore processed in one frame, and handlers run
    /// while their node is still at index 0.
    /// </summary>
    public void OnUIReceive()
    {
        try
        {
            while (Global.QueueUI.Count > 0)
            {
                XmlNode node = (XmlNode)Global.QueueUI[0];
                string nodeName = node.Name;
                // Every "G" is removed, so "G037" becomes "037" while "I003" passes unchanged. Any
                // name not listed falls to default and is dropped.
                nodeName = nodeName.Replace("G", "");
                switch (nodeName)
                {
                    case "037":
                        ReiceivePrivateInvite(node);
                        break;
                    case "038":
                        ReceiveConfirmPrivateInviteMK(node);
                        break;
                    case "031":
                        ReceiveInvitePub(node);
                        break;
                    case "128":
                        ReceiveInfoHUVANG(node);
                        break;
                    case "003":
                        ReceiveJoinBoard(node);
                        break;
                    case "008":
                        ReceiveFailJoinBoard(node);
                        break;
                    case "065":
                        ReceiveFailJoinBoard2(node);
                        break;
                    case "034": //Nhan du lieu ruong vat pham
                        ReceiveDataRuong(node);
                        break;
                    // All of these item codes go to ProcessItem with the stripped name, which
                    // picks what to do per code.
                    case "I003":
                    case "I004":
                    case "I005":
                    case "I006":
                    case "I007":
                    case "I008":
                    case "I011":
                    case "I012":
                    case "I013":
                    case "I014":
                    case "I015":
                    case "I016":
                    case "I027":
                    case "I028":
                    case "I017":
                    case "I018":
                    case "I019":
                    case "I020":
                    case "I021":
                    case "I022":
                    case "I023":
                    case "I024":
                    case "I025":
                    case "I026":
                    case "I029":
                    case "I030":
                    case "I031":
                    case "I032":
                    case "I033":
                    case "I034":
                    case "I035":
                    case "I036":
                    case "I037":
                    case "I038":
                    case "I039":
                    case "I040":
                        ProcessItem(nodeName, node);
                        break;
                    case "022":
                        ReceiveUpdatePub(node);
                        break;
                    default:
                        break;
                    
                }
                // The count check covers a handler that has emptied the queue itself.
                if (Global.QueueUI.Count > 0) Global.QueueUI.RemoveAt(0);
            }
        }
        catch (Exception ex)
        {
            // On an exception the failing node is removed so it cannot throw on every frame. The
            // loop also ends, so the remaining nodes wait for the next Update.
            if (Global.QueueUI.Count > 0) Global.QueueUI.RemoveAt(0);
            Debug.Log("Lobby OnUIReceive:" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }

    }

    public void ReiceivePrivateInvite(XmlNode node)
    {
        // int.Parse throws on a non-numeric P05; OnUIReceive catches it and drops the node.
        int boardID = int.Parse(node.Attributes["P05"].Value);
        // For example, boardID 25 gives "038;25;1".
        string msg = "038;" + boardID + ";" + 1;

        Global.clientGAMEBAI.ClientSend(msg, false);
    }

    public void ReceiveConfirmPrivateInviteMK(XmlNode node)
    {
        msgbox.Show("Bạn không thể tạo bàn Riêng khi ván chơi trước của bạn chưa kết thúc");
    }

    public void ReceiveInvitePub(XmlNode node)
    {
        try
        {
            // When AllowInvite is false, the invite is dropped without any message.
            if (Global.AllowInvite)
            {
                string Inviter = node.Attributes["P01"].Value;
                string boardID = node.Attributes["P02"].Value;
                string groupboardType = node.Attributes["P03"].Value;
                string BetCoin = node.Attributes["P04"].Value;

                string sTemp = "Bạn nhận được lời mời từ <B>[Inviter]</B>.Tiền cược : <B>[BetCoin]</B>. Bạn có đồng ý chơi không ?";
                sTemp = sTemp.Replace("[Inviter]", Inviter);
                sTemp = sTemp.Replace("[BetCoin]", BetCoin);

                confirmDialog.SetMessage(sTemp);

                // Old listeners are cleared first so handlers from earlier invites do not stack on
                // the buttons.
                confirmDialog.Yes_btn.onClick.RemoveAllListeners();
                confirmDialog.No_btn.onClick.RemoveAllListeners();
                // Board id and type are packed into one comma string, and YesInvitePub splits them
                // apart again.
                confirmDialog.Yes_btn.onClick.AddListener(() => YesInvitePub(boardID+","+groupboardType));
                confirmDialog.No_btn.onClick.AddListener(() => confirmDialog.Hide());

                confirmDialog.Show();
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ReceiveInvitePub = " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    public void YesInvitePub(string _data)
    {

        // For example, "12,3" gives "003;12;3;" with an empty last field.
        ArrayList DataBoard = new ArrayList(_data.Split(','));
        string msg = "003;" + DataBoard[0].ToString() + ";" + DataBoard[1].ToString() + ";" + "";
        Global.clientGAMEBAI.ClientSend(msg, true);
    }


    public void ReceiveInfoHUVANG(XmlNode node)
    {
        string info = node.Attributes["P01"].Value;
        // An empty P01 hides the jackpot panel instead of showing it.
        if (info != "")
        {
            
            huvang.Show(info);
        }
        else
        {
            huvang.Hide();
        }
    }

    public void ReceiveJoinBoard(XmlNode node)
    {
        Global._manager.AddWinner(node);
        // P31 becomes the winner count that Update writes into NumWinner.
        Global.NumWinner = int.Parse(node.Attributes["P31"].Value);
    }

    public void ReceiveFailJoinBoard(XmlNode node)
    {
        msgbox.Show("Bạn không thể tham gia bàn chơi này.");
    }

    public void ReceiveFailJoinBoard2(XmlNode node) // Tham gia bàn chơi không thỏa điều kiện (cent)
    {
        string t = node.Attributes["P01"].Value;
        // P01 is formatted by Global.FormatNum before it is inserted into the message.
        msgbox.Show("Tài khoản của bạn phải có Cent lớn hơn <B>" + Global.FormatNum(t) + " cent</B> mới được vào bàn này.");
    }

    public void ReceiveDataRuong(XmlNode node)
    {
        string str_money = node.Attributes["P01"].Value;
        string list_item = node.Attributes["P02"].Value;
        string str_numDauBep = node.Attributes["P03"].Value;
        string str_typePub = node.Attributes["P04"].Value;
                // Only the item list from P02 is passed on, and the chest is filled before it is
                // shown.
                ruong.ParseDataItem(list_item);
                ruong.Show();
    }

    public void ProcessItem(string NodeName, XmlNode node)
    {
        // P02 is the state and P01 the item index. A non-numeric P02 throws, and OnUIReceive drops
        // the node.
        int _state = int.Parse(node.Attributes["P02"].Value);
        string indexItem = node.Attributes["P01"].Value;
        // State 1 records the item; any other state hides the chest and shows the expiry message.
        if (_state == 1)
        {
            switch (NodeName)
            {
                //Sử dụng ITEM
                case "I003":
                case "I004":
                case "I005":
                case "I006":
                case "I007":
                case "I008":
                case "I014":
                case "I015":
                case "I016":
                case "I027":
                case "I028":
                case "I017":
                case "I018":
                case "I019":
                case "I020":
                case "I021":
                case "I022":
                case "I023":
                case "I024":
                case "I025":
                case "I026":
                case "I029":
                case "I030":
                case "I031":
                case "I032":
                case "I033":
                case "I034":
                case "I035":
                case "I036":
                case "I037":
                case "I038":
                case "I039":
                case "I040":
                    // ListItemUse and ListItemUseID are parallel comma lists kept in step. For
                    // example, "I003" with id "7" and then "I005" with id "9" gives "I003,I005"
                    // and "7,9".
                    if (Global.ListItemUse == "")
                    {
                        Global.ListItemUse = NodeName;
                        Global.ListItemUseID = indexItem;
                    }
                    else
                    {
                        Global.ListItemUse = Global.ListItemUse + "," + NodeName;
                        Global.ListItemUseID = Global.ListItemUseID + "," + indexItem;
                    }
                    // The chest is re-parsed with the full id list, not just the new id.
                    ruong.ParseDataItemUse(Global.ListItemUseID);
                    break;
                // I013 is recorded the same way but closes the chest instead of refreshing it.
                case "I013":
                    if (Global.ListItemUse == "")
                    {
                        Global.ListItemUse = NodeName;
                        Global.ListItemUseID = indexItem;
                    }
                    else
                    {
                        Global.ListItemUse = Global.ListItemUse + "," + NodeName;
                        Global.ListItemUseID = Global.ListItemUseID + "," + indexItem;
                    }
                    ruong.Hide();
                    break;
                // I011 and I012 are routed here by OnUIReceive but land in default, so state 1
                // does nothing for them.
                default:
                    break;
            }
        }
        else
        {
            ruong.Hide();
            msgbox.Show("Item của bạn đã hết hạn sử dụng");
        }
    }

    public void ReceiveUpdatePub(XmlNode node)
    {
        string boardID = node.Attributes["P01"].Value;
        string ListPlayer = node.Attributes["P02"].Value;
        string AvatarOwnner = node.Attributes["P03"].Value;
        int _state = int.Parse(node.Attributes["P04"].Value);
        string PassBoard = node.Attributes["P05"].Value;
        // ListBoard.UpdatePlayer ignores board "0" and any id with no matching row.
        lstBoard.UpdatePlayer(boardID, ListPlayer, AvatarOwnner, _state, PassBoard);
    }

}
