/*
 * Keeps one TCP connection to the game server for this Unity scene. Start connects to the address
 * and port in PubMessage_BauCua, then sends the login command. Received bytes arrive in the async
 * callback OnDataReceived, which decodes them, splits them at null characters and, through
 * ProcessQueue, rebuilds whole <Data>…</Data> messages in QueueCome, since one 512-byte read can
 * hold several messages or part of one. Each complete message is rewritten into parseable XML,
 * decrypted when its body has no '=', and its root node is added to Global.QueueUI when its code
 * is known. Outgoing text goes through ClientSend, which terminates, optionally encrypts and
 * length-frames it before SocketSend writes it.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Collections;
using UnityEngine;




using System.Diagnostics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Runtime.InteropServices;
using System.Xml;
using System.Timers;
using System.Text;

public class XMLSocket_BauCua : MonoBehaviour
{
    /// <summary>
    /// Throws until a value is assigned; Start assigns both buffers before connecting, because
    /// SocketConnectToServer and every receive read DataBuffer.
    /// </summary>
    public byte[] DataBuffer { get { if (IsDataBufferNotSet()) throw new Exception("Property DataBuffer not set.");return _DataBuffer; } set { _DataBufferNotSet = false; _DataBuffer = value; } }
    public bool IsDataBufferNotSet() { return _DataBufferNotSet; }
    public ArrayList QueueCome { get { if (IsQueueComeNotSet()) throw new Exception("Property QueueCome not set.");return _QueueCome; } set { _QueueComeNotSet = false; _QueueCome = value; } }
    public bool IsQueueComeNotSet() { return _QueueComeNotSet; }

    public byte[] _DataBuffer;
    public ArrayList _QueueCome;

    private bool _DataBufferNotSet = true;
    private bool _QueueComeNotSet = true;
    private Socket socketClient;
    /// <summary>
    /// One decoder keeps its state for the whole stream, so a multi-byte UTF-8 character split
    /// across two 512-byte reads is completed on the next read instead of being garbled.
    /// </summary>
    private Decoder receiveDecoder = Encoding.UTF8.GetDecoder();
    public GamePlayBauCuaManager BauCuaManager;
    // Use this for initialization
    void Start()
    {
        socketClient = null;
        DataBuffer = new byte[512];
        QueueCome = new ArrayList();

        //connection to server
        if (SocketConnectToServer(PubMessage_BauCua.IPADDRESS, int.Parse(PubMessage_BauCua.PORT)))
        {
            SendCheckLogin();
        }
        else
        {
            // The failure is only shown on the notice_txt child of BauCuaManager; no retry is made
            // here.
            BauCuaManager.transform.Find("notice_txt").GetComponent<Text>().text = "Kết nối tới máy chủ game thất bại.";
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public bool SocketConnectToServer(string host, int port)
    {
        try
        {
            socketClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socketClient.Connect(host, port);
            //start receiving messages
            socketClient.BeginReceive(DataBuffer, 0, 512, SocketFlags.None,
            new AsyncCallback(OnDataReceived), this);


            return true;
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.Log("Socket error " + ex.Message);
            return false;
        }

    }

    /// <summary>
    /// Runs on a .NET worker thread, not Unity's main thread, so it only builds XML nodes and
    /// queues them; any return before the final BeginReceive stops receiving.
    /// </summary>
    public void OnDataReceived(IAsyncResult asyn)
    {
        try
        {
            int readBytes = 0;
            if (asyn != null)
            {
                try { readBytes = socketClient.EndReceive(asyn); }
                catch
                {
                    UnityEngine.Debug.Log("BauCua Disconnect 2");
                    return;
                }
            }
            else
            {//disconnect
                return;
            }
            // The extra char stays '\0'. A 0-byte read, meaning the server closed the connection,
            // decodes to exactly "\0" and is caught below; in a normal read that trailing '\0'
            // becomes a separator.
            char[] chardata = new char[readBytes + 1];
            receiveDecoder.GetChars(DataBuffer, 0, readBytes, chardata, 0);
            string AllCode = new String(chardata);
            #region receive all data
            if (AllCode == "\0")
            {
                socketClient.Close();
                UnityEngine.Debug.Log("Client Sicbo Disconnect");
                QueueCome.Clear();
                return;
            }
            // Null characters mark message boundaries, and this marker is what ProcessQueue splits
            // on.
            AllCode = AllCode.Replace("\0", "@$$$@");
            ProcessQueue(AllCode);
            // Consumes complete entries from the front; an unfinished last entry stays in
            // QueueCome for the next read to extend.
            while (QueueCome.Count > 0)
            {
                AllCode = QueueCome[0].ToString();
                if (AllCode.IndexOf("</Data>") == -1)
                {
                    if (QueueCome.Count == 1)
                    {
                        break;
                    }
                    // A head without "</Data>" followed by later entries is dropped.
                    QueueCome.RemoveAt(0);
                    continue;
                }
                AllCode = AllCode.Replace("001=", "P001=");
                // Numeric attribute names are invalid in XML, so codes 00 to 100 followed by '='
                // get a P prefix: 05= becomes P05= and 12= becomes P12=.
                for (int i = 0; i <= 100; i++)
                {
                    if (i >= 10)
                    {
                        AllCode = AllCode.Replace(i.ToString() + "=", "P" + i + "=");
                    }
                    else
                    {
                        AllCode = AllCode.Replace("0" + i.ToString() + "=", "P0" + i + "=");
                    }


                }
                // Drops the 6-character <Data> opener and everything from the last '<', which is
                // the closing tag: "<Data><004 P01='x'/></Data>" leaves "<004 P01='x'/>".
                AllCode = AllCode.Substring(6, AllCode.LastIndexOf("<") - 6);
                // A body with no '=' has no plain attributes, so it is treated as encrypted,
                // decrypted and given the same P prefixing.
                if (AllCode.IndexOf("=") == -1)
                {
                    AllCode = Global.Decrypt(AllCode);
                    AllCode = AllCode.Replace("001=", "P001=");
                    for (int i = 0; i <= 100; i++)
                    {
                        if (i >= 10)
                        {
                            AllCode = AllCode.Replace(i.ToString() + "=", "P" + i + "=");
                        }
                        else
                        {
                            AllCode = AllCode.Replace("0" + i.ToString() + "=", "P0" + i + "=");
                        }


                    }
                }




                // Element names cannot start with a digit either: <004 becomes <G004, and a
                // closing </004> first becomes <G/004>, then </G004>.
                AllCode = AllCode.Replace("<", "<G").Replace("<G/", "</G");
                AllCode = AllCode.Replace("&lt_FONT COLOR='#FF9900'&gt_&lt_B&gt_", "");
                AllCode = AllCode.Replace("&lt_/B&gt_&lt_/FONT&gt_", "_$$");

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(AllCode);
                XmlNode CodeNode = xmlDoc.FirstChild;
                string MessageCode = CodeNode.Name;

                // Removing G turns G004 back into 004 to match the PubMessage_BauCua codes;
                // unknown codes fall through the switch and are discarded with their entry.
                MessageCode = MessageCode.Replace("G", "");

                switch (MessageCode)
                {
                    case PubMessage_BauCua.CheckLoginMK:
                    case PubMessage_BauCua.JoinLobbyMK:
                    case PubMessage_BauCua.GDDatCuocMK:
                    case PubMessage_BauCua.GDKetQuaMK:
                    case PubMessage_BauCua.SendBETMK:
                    case PubMessage_BauCua.RefreshTotalBetBauCuaMK:
                    case PubMessage_BauCua.HistoryOwnerBetMK:
                    case PubMessage_BauCua.DetailBetPhienMK:
                    case PubMessage_BauCua.SelectPhienByPageIndexMK:
                    case PubMessage_BauCua.QuitMK:
                        // Only the root node is queued; nothing in this class acts on the message
                        // contents.
                        Global.QueueUI.Add(CodeNode);
                        break;
                }
                // Removal happens only after a successful parse; when LoadXml throws, the catch
                // below drops this entry instead.
                if (QueueCome.Count > 0)
                {
                    QueueCome.RemoveAt(0);
                }
            }
            #endregion
            //reboot receive call back so the client can receive messages
            socketClient.BeginReceive(DataBuffer, 0, 512, SocketFlags.None,
            new AsyncCallback(OnDataReceived), this);
        }
        catch (Exception)
        {
            // A parse failure drops only the message that failed and keeps receiving.
            socketClient.BeginReceive(DataBuffer, 0, 512, SocketFlags.None,
            new AsyncCallback(OnDataReceived), this);
            if (QueueCome.Count > 0 && QueueCome[0].ToString().IndexOf("</Data>") > -1) QueueCome.RemoveAt(0);
        }
    }
    public void SocketSend(string data)
    {
        byte[] byData = System.Text.Encoding.UTF8.GetBytes(data);
        // Poll waits up to 300 microseconds for the socket to become writable; when it does not,
        // or the socket is missing or closed, the data is dropped without notice.
        if (socketClient != null && socketClient.Connected && socketClient.Poll(300, SelectMode.SelectWrite))
        {
            socketClient.Send(byData);
        }
    }
    public void ClientSend(string strData, bool isNotEncrypt = true)
    {
        // The length header counts characters of the final text, not UTF-8 bytes. Unencrypted,
        // "001;5;0" becomes "@%^%@8@#^#@001;5;0;".
        strData = strData + ";";
        if (!isNotEncrypt)
        {
            strData = Global.Encrypt(strData);
        }
        strData = "@%^%@" + strData.Length + "@#^#@" + strData;
        SocketSend(strData);
    }
    public bool IsConnertedServer()
    {
        if (socketClient == null)
        {
            return false;
        }
        // Socket.Connected reflects the last I/O, so a peer that has gone away can still read as
        // connected until a send or receive fails.
        return socketClient.Connected;
    }
    public void SocketClose()
    {
        socketClient.Close();
    }

    void ProcessQueue(string _data)
    {
        ArrayList messlist = Global.SplitString(_data, "@$$$@");
        if (messlist.Count > 0)
        {
            for (int i = 0; i < messlist.Count; i++)
            {
                string x = messlist[i].ToString();

                // A piece with a 009 element is wrapped in <Data> tags so it is queued as a
                // complete message on its own.
                if (x.IndexOf("<009 ") > -1)
                {
                    {
                        x = "<Data>" + x + "</Data>";
                    }
                }
                if (x != "")
                {
                    // A piece holding <Data> starts a new entry; otherwise it starts one at its
                    // last '<' when Global.OpensCutFrame says so, or is appended to the last entry
                    // while that entry lacks </Data>.
                    if (x.IndexOf("<Data>") > -1)
                    {
                        QueueCome.Add(x);
                    }
                    else if (Global.OpensCutFrame(QueueCome, x))
                    {
                        QueueCome.Add(x.Substring(x.LastIndexOf("<")));
                    }
                    else if (QueueCome[QueueCome.Count - 1].ToString().IndexOf("</Data>") == -1)
                    {
                        QueueCome[QueueCome.Count - 1] += x;
                    }
                }
            }
        }
    }
    public void SendCheckLogin()
    {
        string CheckCode = "";
        string IsFree = "0";
        if(Global.KindBuilt == "1" || Global.KindBuilt == "2" ) 
        {
            IsFree = "1";
        }
        switch (Global.GameIDJoin)
        {
            case (int)GameIDBuilt.BauCua:
            case (int)GameIDBuilt.BauCua2:
            case (int)GameIDBuilt.BauCua3:
            case (int)GameIDBuilt.BauCua4:
                // With UserID 42 and KindBuilt "2" this gives "001;42;1"; for other GameIDJoin
                // values CheckCode stays empty and a frame holding only the encrypted ';' is sent.
                CheckCode = PubMessage_BauCua.CheckLoginMK + ";" + Global._manager.MyWinner.UserID+";"+ IsFree;
                break;

            default:
                break;
        }


        // The login is the only message this class sends encrypted.
        ClientSend(CheckCode, false);
    }
}
