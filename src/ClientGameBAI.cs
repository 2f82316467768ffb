/*
 * Keeps one TCP connection to a game server, sends semicolon-separated commands inside a
 * length-prefixed frame, and turns received text back into XML command nodes. Received bytes land
 * in a 512-byte buffer through an asynchronous receive loop. OnDataReceived decodes them,
 * ProcessQueue splits and reassembles the fragments into QueueCome, and each complete
 * <Data>…</Data> entry is rewritten into parseable XML and dispatched by its element name. Most
 * commands are handed to Global.QueueUI, while login, board-list and winner replies update
 * Global._manager, Lobby and other Global state directly. Login must succeed first, because its
 * reply supplies the key that ClientSend appends to every later command.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Xml;
using System.Text;

public class ClientGameBAI
{
    #region Constructors

    /// <summary>
    /// Both properties must be assigned here, because their getters throw until a value has been
    /// set.
    /// </summary>
    public ClientGameBAI()
    {
        socketClient = null;
        DataBuffer = new Byte[512];
        QueueCome = new ArrayList();
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Receive buffer shared by every BeginReceive call; its 512-byte length matches the count
    /// passed to those calls.
    /// </summary>
    public byte[] DataBuffer
    {
        get
        {
            if (IsDataBufferNotSet())
            {
                throw new System.Exception("Property DataBuffer not set.");
            }
            return _DataBuffer;
        }
        set
        {
            _DataBufferNotSet = false;
            _DataBuffer = value;
        }
    }
    private bool _DataBufferNotSet = true;
    public byte[] _DataBuffer;
    public Boolean IsDataBufferNotSet()
    {
        return _DataBufferNotSet;
    }
    /// <summary>
    /// Holds received message text in arrival order; the head entry may be an incomplete message
    /// still waiting for more bytes.
    /// </summary>
    public ArrayList QueueCome
    {
        get
        {
            if (IsQueueComeNotSet())
            {
                throw new System.Exception("Property QueueCome not set.");
            }
            return _QueueCome;
        }
        set
        {
            _QueueComeNotSet = false;
            _QueueCome = value;
        }
    }
    private bool _QueueComeNotSet = true;
    public ArrayList _QueueCome;
    public Boolean IsQueueComeNotSet()
    {
        return _QueueComeNotSet;
    }

    #endregion

    #region Private Attributes

    private Socket socketClient;
    /// <summary>
    /// A stateful UTF-8 decoder, so a multi-byte character split across two receives is completed
    /// on the next call instead of being garbled.
    /// </summary>
    private System.Text.Decoder receiveDecoder = System.Text.Encoding.UTF8.GetDecoder();
    #endregion

    #region Public Methods
    
    /// <summary>
    /// Connects synchronously, then starts the asynchronous receive loop. Returns false and logs
    /// when socket creation, the connection or the first receive throws.
    /// </summary>
    public bool SocketConnectToServer(string host, int port)
    {
        try
        {
            socketClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            socketClient.Connect(host, port);
            // Clears any partial character left over from an earlier connection.
            receiveDecoder.Reset();
            socketClient.BeginReceive(DataBuffer,
                       0, 512, SocketFlags.None, new AsyncCallback(this.OnDataReceived), this);
            return true;

        }
        catch (Exception e)
        {
            Debug.Log("Socket error " + e.Message);
            return false;
        }
    }

    /// <summary>
    /// Waits up to 1 ms for readability. A socket that is readable but has zero bytes available
    /// means the peer closed the connection, so false is returned.
    /// </summary>
    public bool SocketConnected(Socket s)
    {
        bool isReadable = s.Poll(1000, SelectMode.SelectRead);
        bool isEmpty = s.Available == 0;
        if (isReadable & isEmpty)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Receive callback: decodes one chunk, queues its pieces, handles every complete message at
    /// the head of QueueCome, then posts the next receive.
    /// </summary>
    public void OnDataReceived(IAsyncResult asyn)
    {
        try
        {
            
            int iRx = 0;
            if (asyn != null)
            {
                try
                {
                    // Gives the byte count of this chunk; a throw here ends the loop without
                    // posting another receive.
                    iRx = socketClient.EndReceive(asyn);
                }
                catch
                {
                    Debug.Log("Game Bai Disconnect 2");
                    return;
                }
            }
            else
            {
                return;
            }
          
            // The array has one slot more than the bytes received, and the decoder may produce
            // fewer chars than bytes, so the string always ends in at least one '\0'. A zero-byte
            // read, meaning the peer closed, yields exactly "\0".
            char[] chars = new char[iRx + 1];
            receiveDecoder.GetChars(DataBuffer, 0, iRx, chars, 0);
            String _DataReceive = new System.String(chars);

            // Treated as a disconnection: closes the socket, sets Global.isQuitGameBai and drops
            // pending fragments without re-arming the receive.
            if (_DataReceive == "\0")
            {
                socketClient.Close();
                Debug.Log("Client Game Bai Disconnect");
                Global.isQuitGameBai = true;
                QueueCome.Clear();
                return;
            }
            // Every '\0', including the padding, becomes the token ProcessQueue splits on, so
            // nulls sent by the server act as message separators.
            _DataReceive = _DataReceive.Replace("\0", "@$$$@");

            this.ProcessQueue(_DataReceive);
            while (QueueCome.Count > 0)
            {
                _DataReceive = QueueCome[0].ToString();
                // An entry without its closing tag is kept when it is the last one, so later bytes
                // can complete it, but it is discarded when newer entries follow it.
                if (_DataReceive.IndexOf("</Data>") == -1)
                {
                    if (QueueCome.Count == 1) break;
                    QueueCome.RemoveAt(0);
                    continue;
                }
                // XML attribute names cannot start with a digit, so numeric names get a "P"
                // prefix. Trace: 17= becomes P17= and 01= becomes P01=. 001= first becomes P001=
                // and then, at i = 1, P0P01=, which is the name the login and board-list handlers
                // read.
                _DataReceive = _DataReceive.Replace("001=", "P001=");
                for (int i = 0; i <= 100; i++)
                {
                    if (i >= 10)
                        _DataReceive = _DataReceive.Replace(i.ToString() + "=", "P" + i.ToString() + "=");
                    else
                        _DataReceive = _DataReceive.Replace("0" + i.ToString() + "=", "P0" + i.ToString() + "=");
                }
                // Cuts the six-character "<Data>" prefix and everything from the last '<', which
                // is the closing "</Data>".
                _DataReceive = _DataReceive.Substring(6, _DataReceive.LastIndexOf("<") - 6);
                // Content with no "=" left is treated as encrypted; after Global.Decrypt, the
                // decrypted text gets the same attribute renaming.
                if (_DataReceive.IndexOf("=") == -1)
                {
                    _DataReceive = Global.Decrypt(_DataReceive);
                    _DataReceive = _DataReceive.Replace("001=", "P001=");
                    for (int i = 0; i <= 100; i++)
                    {
                        if (i >= 10)
                            _DataReceive = _DataReceive.Replace(i.ToString() + "=", "P" + i.ToString() + "=");
                        else
                            _DataReceive = _DataReceive.Replace("0" + i.ToString() + "=", "P0" + i.ToString() + "=");
                    }
                }
                // Element names are numeric too, so every tag gets a "G" prefix: "<013 " becomes
                // "<G013 " and "</013>" becomes "</G013>".
                _DataReceive = _DataReceive.Replace("<", "<G").Replace("<G/", "</G");
                // Strips one escaped font-tag opening sequence from the text and turns the
                // matching closing sequence into the marker "_$$".
                _DataReceive = _DataReceive.Replace("&lt_FONT COLOR='#FF9900'&gt_&lt_B&gt_", "");
                _DataReceive = _DataReceive.Replace("&lt_/B&gt_&lt_/FONT&gt_", "_$$");
                _DataReceive = _DataReceive.Replace("\0", "");

                // Fix cho ban game lenh
                _DataReceive = _DataReceive.Replace("52l=", "fbai=");
                // Must run after the "52l=" replacement, since "52l=" contains "2l=" and would
                // otherwise become "5kup=".
                _DataReceive = _DataReceive.Replace("2l=", "kup=");
                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities.
                doc.XmlResolver = null;
                doc.LoadXml(_DataReceive);
                XmlNode node = doc.FirstChild;
                string strCommandID = node.Name;
                // Removes every "G" to recover the command ID, for example "G013" to "013" or
                // "GI001" to "I001".
                strCommandID = strCommandID.Replace("G", "");
                // IDs that are not listed fall through, and the message is simply dequeued.
                switch (strCommandID)
                {
                    case "001":
                        ReceiveCheckLogion(node);
                        break;
                    case "007":
                        ReceiveGetListBoard(node);
                        break;
                    case "065":
                        Global.QueueUI.Add(node);
                        break;
                    case "008":
                        Global.QueueUI.Add(node);
                        break;
                    case "003":
                        ReceiveJoinBoard(node);
                        break;
                    case "004":
                        ReceiveWinner(node);
                        break;
                    case "011":
                        ReceiveFailSelectPos(node);
                        break;
                    case "010":
                        ReceiveSelectPos(node);
                        break;
                    case "025":
                        ReceiveStandUp(node);
                        break;
                    case "013":
                        ReceivePlayMove(node);
                        break;
                    case "071":
                        PlayMoveNgoaiLe(node);
                        break;
                    case "016":
                        ReveiveStartMatch(node);
                        break;
                    case "026":
                        ReceiveTimeOver(node);
                        break;
                    case "014":
                        ReceiveMatchData(node);
                        break;
                    case "017":
                        Global.QueueUI.Add(node);
                        break;
                    case "005":
                        ReceiveUserLeave(node);
                        break;
                    case "018":
                        ReceiveStopMatch(node);
                        break;
                    case "027":
                        Global.QueueUI.Add(node);
                        break;
                    case "049":
                        Global.QueueUI.Add(node);
                        break;
                    case "037":// Get Infor Bang
                        Global.QueueUI.Add(node);
                        break;
                    case "038":// Get Infor Top 10 cua GO
                        Global.QueueUI.Add(node);
                        break;
                    case "031":// Update Tien nhan qua
                        Global.QueueUI.Add(node);
                        break;
                    case "032":// Update Bang qua
                        Global.QueueUI.Add(node);
                        break;
                    case "128":
                        Global.QueueUI.Add(node);
                        break;
                    case "129":
                        Global.QueueUI.Add(node);
                        break;
                    case "009":
                        Global.QueueUI.Add(node);
                        break;
                    case "034":

                        Global.QueueUI.Add(node);
                        break;
                    case "022":

                        Global.QueueUI.Add(node);
                        break;
                    // These IDs send no node to the UI; instead they request a fresh board list
                    // for group type 1.
                    case "041":
                    case "042":
                        SendGetListBoard(1);
                        break;
                    case "043":
                        Global.QueueUI.Add(node);
                        break;
                    case "046":
                        Global.QueueUI.Add(node);
                        break;
                    case "021":
                        Global.QueueUI.Add(node);
                        break;
                    case "039":
                    case "040":
                        Global.QueueUI.Add(node);
                        break;
                     case "100":
                        Global.QueueUI.Add(node);
                        break;
                    case "10100":
                    case "10108":
                    case "10101":
                    case "10109":
                    case "10102":
                    case "10103":
                    case "10104":
                    case "10105":
                    case "10106":
                    case "10107":
                    case "10110":
                    case "10111":
                        Global.QueueUI.Add(node);
                        break;
                    case "10309":
                        Global.QueueUI.Add(node);
                        break;
                    case "I001":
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
                        Global.QueueUI.Add(node);
                        break;
                       
                }
                // Dequeues the message just handled so the loop moves on to the next one.
                if (QueueCome.Count > 0) QueueCome.RemoveAt(0);
               
            }
            // Re-arms the receive; without it no further data would be read.
            socketClient.BeginReceive(DataBuffer,
                0, 512, SocketFlags.None, new AsyncCallback(this.OnDataReceived), this);
        }

        catch (Exception)
        {
            // A failure such as malformed XML or a missing attribute still re-arms the receive. A
            // complete head message is dropped so the same bad entry is not parsed again on the
            // next chunk.
            socketClient.BeginReceive(DataBuffer,
                0, 512, SocketFlags.None, new AsyncCallback(this.OnDataReceived), this);
            if (QueueCome.Count > 0 && QueueCome[0].ToString().IndexOf("</Data>") > -1) QueueCome.RemoveAt(0);
        }
    }

    /// <summary>
    /// Sends only when the socket exists, is connected and becomes writable within 300
    /// microseconds; otherwise the data is dropped without notice.
    /// </summary>
    public void SocketSend(string data)
    {
        byte[] sdData = System.Text.Encoding.UTF8.GetBytes(data);
        if ((socketClient != null) && socketClient.Connected && socketClient.Poll(300, SelectMode.SelectWrite)) socketClient.Send(sdData);
        
    }

    public void ClientSend(string strData, bool isNotEncrypt = true)
    {
        strData = strData + ";" + Global._manager.PrivateKey;
        if (!isNotEncrypt)
            strData = Global.Encrypt(strData);
        strData = "@%^%@" + strData.Length + "@#^#@" + strData;
        SocketSend(strData);
    }

    /// <summary>
    /// Reports the socket's Connected state as of its last operation; returns false before any
    /// connection attempt.
    /// </summary>
    public Boolean IsConnertedServer()
    {
        if (socketClient == null) return false;
        return socketClient.Connected;
    }

    /// <summary>
    /// Requires SocketConnectToServer to have created the socket first.
    /// </summary>
    public void SocketClose()
    {
        socketClient.Close();
    }

    /// <summary>
    /// Rebuilds whole messages from the separator-split pieces of one chunk. A piece containing
    /// "&lt;Data&gt;" starts a new entry, and Global.OpensCutFrame may start a new entry from the
    /// piece's last '&lt;'. Otherwise the piece is appended to the last entry if that entry is
    /// still open, and pieces matching none of these are dropped.
    /// </summary>
    private void ProcessQueue(string _data)
    {
        ArrayList lstData = Global.SplitString(_data, "@$$$@");
        
        if (lstData.Count > 0)
        {
            
            for (int i = 0; i < lstData.Count; i++)
            {
                string str = lstData[i].ToString();
                // Pieces carrying a "<009 " element arrive without the wrapper, so they are
                // wrapped here to form a complete message on their own.
                if (str.IndexOf("<009 ") > -1)
                    str = "<Data>" + str + "</Data>";
               

                if (str != "")
                {
                    if (str.IndexOf("<Data>") > -1)
                    {
                        QueueCome.Add(str);
                    }
                    else if (Global.OpensCutFrame(QueueCome, str))
                    {
                        QueueCome.Add(str.Substring(str.LastIndexOf("<")));
                    }
                    else if (QueueCome[QueueCome.Count - 1].ToString().IndexOf("</Data>") == -1)
                    {
                        QueueCome[QueueCome.Count - 1] = QueueCome[QueueCome.Count - 1] + str;
                    }
            }
         }
        }
    }

    #endregion
    #region Xu li su kien
    #region Login
    /// <summary>
    /// Builds the login command; IsMobileLogin is "1" only for KindBuilt "1" or "2". Game IDs 27 to
    /// 30 send just the user ID, while every other ID sends game and server IDs, email, password
    /// and IP.
    /// </summary>
    public void SendCheckLogin()
    {
        string strData = "";
        string IsMobileLogin = "0";
        if (Global.KindBuilt == "1" || Global.KindBuilt == "2")
            IsMobileLogin = "1";
        switch (Global.GameIDJoin)
        {
            case 27:
            case 28:
            case 29:
            case 30:
                strData = "001;" + Global._manager.MyWinner.UserID + ";" + IsMobileLogin;
                break;
            default:
                strData = "001;" + Global.GameIDJoin + ";" + Global.ServerGameID + ";" + Global._manager.MyWinner.Email + ";" + Global._manager.MyWinner.Password + ";" + Global._manager.MyWinner.IPAddress + ";" + IsMobileLogin;
                break;
        }
        ClientSend(strData, false);
    }
    #region Hàm xử lý cho sự kiện Check Login đã xong
    /// <summary>
    /// When suc is "1", stores P01 as the key that ClientSend appends from then on, notifies
    /// ListGameManager, then parses the player profile from P0P01. Any other result is ignored.
    /// </summary>
    private void ReceiveCheckLogion(XmlNode node)
    {
        if (((XmlNode)node.Attributes["suc"]).Value == "1")
        {
            Global._manager.PrivateKey = ((XmlNode)node.Attributes["P01"]).Value;
            ListGameManager.Instance.CheckLoginGAMEClientSucess();
            ParseDataCheckLogin(((XmlNode)node.Attributes["P0P01"]).Value);
        }
    }

    #endregion
    #endregion
    #region Get list board
    public void SendGetListBoard(int GroupBoardIDType)
    {
        string strData = "007;" + GroupBoardIDType;
        ClientSend(strData, false);
    }

    /// <summary>
    /// Stores the raw board-list string for the lobby; an empty value leaves the previous list in
    /// place.
    /// </summary>
    private void ReceiveGetListBoard(XmlNode node)
    {
        if (((XmlNode)node.Attributes["P0P01"]).Value != "")
        {
            string pData = ((XmlNode)node.Attributes["P0P01"]).Value;
            Lobby.Instance.strListBoard = pData;
        }
    }
    #endregion
    #region Join Board
    public void SendJoinBoard(string boardID, string groupboardID)
    {
        string strData = "003;" + boardID + ";" + groupboardID??"";
        ClientSend(strData, false);
    }

    private void ReceiveJoinBoard(XmlNode node)
    {
        Global.QueueUI.Add(node);
    }
    #endregion
    #region UserLeave
    public void ReceiveUserLeave(XmlNode node)
    {
        Global.QueueUI.Add(node);
    }
    #endregion
    #region ReceiveWinner
    /// <summary>
    /// Resets the manager and fills board state from numbered attributes. A value that int.Parse or
    /// double.Parse cannot read throws, and OnDataReceived catches it. isPlaying is false only for
    /// the exact value "NotPlaying", and AutoPos ends up equal to P23.
    /// </summary>
    public void ReceiveWinner(XmlNode node)
    {
        Global._manager.ResetMemory();
        Global._manager.boardID = ((XmlNode)node.Attributes["P17"]).Value;
        Global._manager.boardName = ((XmlNode)node.Attributes["P18"]).Value;
        Global._manager.isPlaying = ((XmlNode)node.Attributes["P12"]).Value == "NotPlaying" ? false : true;
        Global._manager.betCoin = int.Parse(((XmlNode)node.Attributes["P13"]).Value);
        Global._manager.betTime = int.Parse(((XmlNode)node.Attributes["P27"]).Value);
        Global._manager.minCoin = double.Parse(((XmlNode)node.Attributes["P14"]).Value);
        Global._manager.maxCoin = double.Parse(((XmlNode)node.Attributes["P15"]).Value);
        
        Global._manager.N = int.Parse(((XmlNode)node.Attributes["P16"]).Value);
        Global._manager.CurrentGroupType = int.Parse(((XmlNode)node.Attributes["P19"]).Value);
        Global._manager.GameID = int.Parse(((XmlNode)node.Attributes["P41"]).Value);
        Global._manager.InitWinner(node);
        if (((XmlNode)node.Attributes["P23"]).Value != "")
        {
            Global.AutoPos = ((XmlNode)node.Attributes["P23"]).Value;
        }
        else
        {
            Global.AutoPos = "";
        }
        // Moves from the lobby to the game detail screen only when a board ID other than "0" was
        // received.
        if (Global._manager.boardID != "0" && Global.Screen == (int)Global.SceneID.Lobby)
        {
            Global.Screen = (int)Global.SceneID.GameDetail;
            Global.isJoinGameDetailScreen = true;
        }
    }
    #endregion
    #region Send and Receive "012" 
    // Ngồi
    public void SendInputBuySit(int pos)
    {
        string strData = "012;" + pos;
        ClientSend(strData, false);
    }

    public void ReceiveFailSelectPos(XmlNode node)
    {
        Global.QueueUI.Add(node);
    }
    #endregion
    #region Send and Receive "010"
    /// <summary>
    /// The flag is sent as "1" or "0"; CoinBet uses default double formatting.
    /// </summary>
    public void SendSelectPos(double CoinBet, int Pos, bool isCheck)
    {
        string strData = "010;" + CoinBet + ";" + Pos + ";" + (isCheck ? "1" : "0");
        ClientSend(strData, false);
    }

    public void ReceiveSelectPos(XmlNode node)
    {
        Global.QueueUI.Add(node);
    }

    #endregion
    #region Get InFor Huvang
    /// <summary>
    /// Because of the trailing ';', the key is appended after an empty field, giving "128;;"
    /// followed by the key.
    /// </summary>
    public void SendGetinfoHUVANG()
    {
        string strData = "128;";
        ClientSend(strData, false);
    }

    #endregion
    #region Đứng lên
    public void SendStandUp()
    {
        string strData = "025;";
        ClientSend(strData, false);
    }

    private void ReceiveStandUp(XmlNode node)
    {
        Global.QueueUI.Add(node);
    }
    #endregion
    #region Dan bai
    /// <summary>
    /// Appends Global.TimeSystemCheck, which is set at login. With isSpecial = 1 the move is sent
    /// even when no match is in progress; otherwise nothing is sent unless
    /// Global._manager.isPlaying is true.
    /// </summary>
    public void SendPlayMove(string strAdd, int isSpecial = 0)
    {
        // isSpecial == 1: dặc biệt
        string strData = "013;" + strAdd + ";" + Global.TimeSystemCheck.ToString();
        if (isSpecial == 1)
        {
            ClientSend(strData, false);
            return;
        }

        if (!Global._manager.isPlaying)
            return;
        ClientSend(strData, false);
    }

    public void ReceivePlayMove(XmlNode node)
    {
        Global.QueueUI.Add(node);
    }
    #endregion
    #region PlayMoveNgoaiLe
    private void PlayMoveNgoaiLe(XmlNode node)
    {
        Global.QueueUI.Add(node);
    }
    #endregion
    #region Star Match
    /// <summary>
    /// Sends the current bet coin, bet time and user ID taken from Global._manager.
    /// </summary>
    public void SendStartMatch()
    {
        string strData = "016;" + Global._manager.betCoin + ";" + Global._manager.betTime + ";" + Global._manager.MyWinner.UserID;
        ClientSend(strData, false);
    }
    public void ReveiveStartMatch(XmlNode node)
    {
        Global.QueueUI.Add(node);
        return;
    }
    #endregion
    #region STOP Match
    public void SendStopMatch(string str)
    {
        string strData = "015;" + str;
        ClientSend(strData, false);
    }

    public void ReceiveStopMatch(XmlNode node)
    {
        Global.QueueUI.Add(node);
    }
    #endregion
    #region TimeOver
    public void ReceiveTimeOver(XmlNode node)
    {
        Global.QueueUI.Add(node);
    }
    #endregion
    #region MatchData
    public void ReceiveMatchData(XmlNode node)
    {
        Global.QueueUI.Add(node);
    }
    #endregion
    #region Chức năng xử lý dữ liệu từ Server
    /// <summary>
    /// Reads a comma-separated profile by fixed position; indexes up to 33 are read, so fewer than
    /// 34 fields throws. Fields 2, 5, 7, 15, 16, 19 to 22 and 31 are not used. Sex and IsActive are
    /// true for any value other than "0".
    /// </summary>
    private void ParseDataCheckLogin(string data)
    {
        string[] dataSplit = data.Split(',');
        Global._manager.MyWinner.UserID = int.Parse(dataSplit[0]);
        Global._manager.MyWinner.NickName = dataSplit[1];
        Global._manager.MyWinner.Level = int.Parse(dataSplit[11]);
        Global._manager.MyWinner.GameAvatar = dataSplit[3];
        Global._manager.MyWinner.Sex = dataSplit[4] == "0" ? false : true;
        Global._manager.MyWinner.WinCoin = double.Parse(dataSplit[6]);
        Global._manager.MyWinner.UserKind = dataSplit[8];
        Global._manager.MyWinner.Exp = int.Parse(dataSplit[9]);
        Global._manager.MyWinner.IPAddress = dataSplit[10];
        Global._manager.MyWinner.CurrentGroupType = int.Parse(dataSplit[12]);
        Global._manager.MyWinner.NumWin = int.Parse(dataSplit[13]);
        Global._manager.MyWinner.NumLose = int.Parse(dataSplit[14]);
        Global._manager.MyWinner.NumGold = int.Parse(dataSplit[17]);
        
        Global._manager.MyWinner.NumGem = int.Parse(dataSplit[23]);
        Global._manager.MyWinner.BangID = int.Parse(dataSplit[24]);
        Global._manager.MyWinner.BangName = dataSplit[26];
        Global._manager.MyWinner.BangAvatar = dataSplit[25];
        Global._manager.MyWinner.LevelBang = int.Parse(dataSplit[27]);
        Global._manager.MyWinner.BangChuID = int.Parse(dataSplit[28]);
        Global._manager.MyWinner.BangPhoID = int.Parse(dataSplit[29]);
        Global._manager.MyWinner.IsActive = dataSplit[30] == "0"? false : true;
        Global._manager.MyWinner.IPAddressLastLogin = dataSplit[32];
        Global._manager.MyWinner.PassLastLogin = dataSplit[33];
        Global.TimeSystemCheck = int.Parse(dataSplit[18]);
    }
    /// <summary>
    /// Returns true when the connection should be treated as gone: there is no socket, it is not
    /// connected, the peer closed it, or an exception occurred while checking. Returns false only
    /// for a live connection.
    /// </summary>
    public bool CheckDelete()
    {
        try
        {
            bool isNull = false;
            if (socketClient == null)
            {
                return true;
            }
            if (!socketClient.Connected)
            {
                return true;
            }
            if (!SocketConnected(socketClient))
            {
                return true;
            }
            return isNull;
        }
        catch
        {
            return true;
        }
    }
    #endregion
    #endregion
}
