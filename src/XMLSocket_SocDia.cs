/*
 * Keeps a TCP connection to the game server, turns incoming bytes into XML nodes for
 * Global.QueueUI, and frames outgoing commands. Start connects to the address in PubMessage_SocDia
 * and sends the login message. The connect also starts an asynchronous read whose callback,
 * OnDataReceived, decodes each chunk and passes it to ProcessQueue. ProcessQueue rebuilds whole
 * <Data> frames in QueueCome; the callback then parses each complete frame and re-arms the read.
 * Outgoing text goes through ClientSend, which adds a terminator, optional encryption and a length
 * header before SocketSend.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class XMLSocket_SocDia : MonoBehaviour
{
    /// <summary>
    /// Stays true until the DataBuffer setter runs. Start sets the buffer before calling
    /// SocketConnectToServer, which reads it.
    /// </summary>
    private bool _DataBufferNotSet = true;
    public bool IsDataBufferNotSet()
    {
        return this._DataBufferNotSet;
    }
    public byte[] _DataBuffer = null;
    public byte[] DataBuffer
    {
        get
        {
            if (IsDataBufferNotSet())
            {

                throw new Exception("Property DataBuffer not set.");
            }
            return this._DataBuffer;
        }
        set
        {
            _DataBufferNotSet = false;
            this._DataBuffer = value;
        }
    }

    /// <summary>
    /// Follows the same pattern as DataBuffer: QueueCome throws until Start assigns a list.
    /// </summary>
    private bool _QueueComeNotSet = true;
    public bool IsQueueComeNotSet()
    {
        return this._QueueComeNotSet;
    }
    public ArrayList _QueueCome = null;
    public ArrayList QueueCome
    {
        get
        {
            if (IsQueueComeNotSet())
            {

                throw new Exception("Property QueueCome not set.");
            }
            return this._QueueCome;
        }
        set
        {
            _QueueComeNotSet = false;
            this._QueueCome = value;
        }
    }

    private Socket socketClient;
    /// <summary>
    /// A single Decoder is kept for the whole connection, so a UTF-8 character split across two
    /// reads is completed on the next call rather than garbled.
    /// </summary>
    private Decoder receiveDecoder = Encoding.UTF8.GetDecoder();
    public GamePlaySocDiaManager SocDiaManager;

    // Use this for initialization
    void Start()
    {
        socketClient = null;
        // The size 512 matches the count passed to every BeginReceive.
        this.DataBuffer = new byte[512];
        this.QueueCome = new ArrayList();
        // The login message is sent only after Connect succeeds; on failure the error text goes to
        // the manager's notice_txt child.
        if (this.SocketConnectToServer(PubMessage_SocDia.IPADDRESS, int.Parse(PubMessage_SocDia.PORT)))
        {
            SendCheckLogin();
        }
        else
        {
            SocDiaManager.transform.Find("notice_txt").GetComponent<Text>().text = "Kết nối tới máy chủ game thất bại.";
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
    public bool SocketConnectToServer(string host, int port)
    {
        bool isConnerted;
        try
        {
            // Connect blocks, so Start waits for it. BeginReceive then starts the read loop, and
            // each OnDataReceived call keeps it going by calling BeginReceive again.
            socketClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socketClient.Connect(host, port);
            socketClient.BeginReceive(DataBuffer, 0, 512, SocketFlags.None, new AsyncCallback(OnDataReceived), this);
            isConnerted = true;
        }
        catch (Exception ex)
        {
            Debug.Log("Socket error " + ex.Message);
            isConnerted = false;
        }
        return isConnerted;
    }
    /// <summary>
    /// Runs as the socket's completion callback, outside Unity's main thread, and hands parsed
    /// nodes to Global.QueueUI. An EndReceive failure returns without re-arming the read, which
    /// ends the loop.
    /// </summary>
    public void OnDataReceived(IAsyncResult asyn)
    {

        try
        {
            int data_count = 0;
            if (asyn != null)
            {
                try
                {
                    data_count = socketClient.EndReceive(asyn);
                }
                catch
                {
                    UnityEngine.Debug.Log("SocDia Disconnect 2");
                    return;
                }
            }
            else
            {
                return;
            }

            // The array is one char longer than the byte count, so the string always ends in '\0'.
            // When zero bytes are read because the server closed the connection, the string is
            // exactly "\0", which the next check treats as a disconnect.
            char[] chars = new char[data_count + 1];
            int charLen = receiveDecoder.GetChars(DataBuffer, 0, data_count, chars, 0);
            string data = new string(chars);
            if (data == "\0")
            {
                socketClient.Close();
                UnityEngine.Debug.Log("Client SocDia Disconnect");
                QueueCome.Clear();
                return;
            }
            // Every null, including the trailing one added above, becomes the separator that
            // ProcessQueue splits on.
            data = data.Replace("\0", "@$$$@");
            this.ProcessQueue(data);
            while (QueueCome.Count > 0)
            {
                data = QueueCome[0].ToString();
                // An incomplete message at the front waits for more bytes only when it is the last
                // entry. Otherwise it is dropped.
                if (data.IndexOf("</Data>") == -1)
                {
                    if (QueueCome.Count != 1)
                    {
                        QueueCome.RemoveAt(0);
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
                // Attribute names arrive as bare digits, which XML does not allow, so each "NN="
                // or "0N=" gets a leading P. For example, "12=" becomes "P12=" and "05=" becomes
                // "P05=".
                data = data.Replace("001=", "P001=");
                for (int i = 0; i <= 100; i++)
                {
                    if (i >= 10)
                    {
                        data = data.Replace(i + "=", "P" + i + "=");
                    }
                    else
                    {
                        data = data.Replace("0" + i + "=", "P0" + i + "=");
                    }
                }
                // Drops the six characters of "<Data>" and everything from the last '<', which is
                // the closing tag. For example, "<Data><004 P01='x'/></Data>" becomes "<004
                // P01='x'/>".
                data = data.Substring(6, data.LastIndexOf("<") - 6);
                // A payload with no '=' has no plain attributes and is treated as encrypted. It is
                // decrypted and then given the same P prefixing.
                if (data.IndexOf("=") == -1)
                {
                    data = Global.Decrypt(data);
                    data = data.Replace("001=", "P001=");
                    for (int i = 0; i <= 100; i++)
                    {
                        if (i >= 10)
                        {
                            data = data.Replace(i + "=", "P" + i + "=");
                        }
                        else
                        {
                            data = data.Replace("0" + i + "=", "P0" + i + "=");
                        }
                    }
                }
                // Element names are digits too, so "<004" becomes "<G004", and "</004" becomes
                // "<G/004" and then "</G004". The root name "G004" loses its G below, giving the
                // code "004".
                data = data.Replace("<", "<G").Replace("<G/", "</G");
                // Removes an escaped opening markup sequence and turns its closing sequence into
                // "_$$" before parsing.
                data = data.Replace("&lt_FONT COLOR='#FF9900'&gt_&lt_B&gt_", "");
                data = data.Replace("&lt_/B&gt_&lt_/FONT&gt_", "_$$");
                XmlDocument doc = new XmlDocument();
                // With no resolver set, LoadXml fetches no external entities or DTDs.
                doc.XmlResolver = null;
                doc.LoadXml(data);
                XmlNode _mainNode = doc.FirstChild;
                string _mK = _mainNode.Name;
                _mK = _mK.Replace("G", "");
                // Only the listed codes reach Global.QueueUI; any other root name is parsed and
                // then dropped along with its queue entry.
                switch (_mK)
                {
                    case PubMessage_SocDia.CheckLoginMK:
                    case PubMessage_SocDia.JoinLobbyMK:
                    case PubMessage_SocDia.GDDatCuocMK:
                    case PubMessage_SocDia.GDKetQuaMK:
                    case PubMessage_SocDia.SendBETMK:
                    case PubMessage_SocDia.RefreshTotalBetSocDiaMK:
                    case PubMessage_SocDia.HistoryOwnerBetMK:
                    case PubMessage_SocDia.DetailBetPhienMK:
                    case PubMessage_SocDia.SelectPhienByPageIndexMK:
                    case PubMessage_SocDia.QuitMK:
                        {
                            Global.QueueUI.Add(_mainNode);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                if (QueueCome.Count > 0)
                {
                    QueueCome.RemoveAt(0);
                }
            }
            // Re-arms the read so the next chunk reaches this method again.
            socketClient.BeginReceive(DataBuffer, 0, 512, SocketFlags.None, new AsyncCallback(OnDataReceived), this);
        }
        catch (Exception)
        {
            // After any parse error the failed message is dropped and reading starts again, so a
            // bad message does not stop the connection.
            socketClient.BeginReceive(DataBuffer, 0, 512, SocketFlags.None, new AsyncCallback(OnDataReceived), this);
            // An incomplete entry at the front is kept, so the next chunk can complete it.
            if (QueueCome.Count > 0 && QueueCome[0].ToString().IndexOf("</Data>") > -1) QueueCome.RemoveAt(0);
        }
    }
    public void SocketSend(string data)
    {
        byte[] byData = System.Text.Encoding.UTF8.GetBytes(data);
        // Poll waits up to 300 microseconds for the socket to become writable. If the socket is
        // null, unconnected or not writable in time, the data is dropped without any error.
        if (socketClient != null && socketClient.Connected == true && socketClient.Poll(300, SelectMode.SelectWrite))
        {
            socketClient.Send(byData);
        }
    }
    public void ClientSend(string strData, bool isNotEncrypt = true)
    {
        strData += ";";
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
        // Socket.Connected reflects the state as of the last send or receive, not a live check.
        return socketClient.Connected;
    }
    /// <summary>
    /// Requires a socket created by SocketConnectToServer, and the field is not cleared afterwards.
    /// </summary>
    public void SocketClose()
    {
        socketClient.Close();
    }
    /// <summary>
    /// Rebuilds whole messages across reads. A piece containing "&lt;Data&gt;" opens a new entry,
    /// and a bare "&lt;009 " message is wrapped so it counts as complete. Other pieces either start
    /// an entry from their last '&lt;' when Global.OpensCutFrame returns true, or continue the last
    /// open entry.
    /// </summary>
    private void ProcessQueue(string _data)
    {
        ArrayList arrPart = Global.SplitString(_data, "@$$$@");
        if (arrPart.Count > 0)
        {
            for (int e = 0; e < arrPart.Count; e++)
            {
                string tmp = arrPart[e].ToString();
                if (tmp.IndexOf("<009 ") > -1)
                {
                    tmp = "<Data>" + tmp + "</Data>";
                }
                if (tmp != "")
                {
                    if (tmp.IndexOf("<Data>") > -1)
                    {
                        QueueCome.Add(tmp);
                    }
                    else if (Global.OpensCutFrame(QueueCome, tmp))
                    {
                        QueueCome.Add(tmp.Substring(tmp.LastIndexOf("<")));
                    }
                    else
                    {
                        // Text without <Data> is added to the last entry only if that entry is
                        // still open. If the queue is empty, this indexing throws and the receive
                        // handler's catch handles it.
                        if (QueueCome[QueueCome.Count - 1].ToString().IndexOf("</Data>") == -1)
                        {
                            QueueCome[QueueCome.Count - 1] = QueueCome[QueueCome.Count - 1] + tmp;
                        }
                    }
                }
            }
        }
    }
    public void SendCheckLogin()
    {
        string str = "";
        string isOffline = "0";
        // A KindBuilt of "1" or "2" sends the flag as "1"; any other value sends "0".
        if (Global.KindBuilt == "1" || Global.KindBuilt == "2")
        {
            isOffline = "1";
        }
        // Only game ids 27 to 30 build the login text "001;<UserID>;<flag>". For other ids, str
        // stays empty and only the ";" terminator is encrypted and sent.
        switch (Global.GameIDJoin)
        {
            case 27:
            case 28:
            case 29:
            case 30:
                {
                    str = PubMessage_SocDia.CheckLoginMK + ";" + Global._manager.MyWinner.UserID + ";" + isOffline;
                    break;
                }
        }
        ClientSend(str, false);
    }
}
