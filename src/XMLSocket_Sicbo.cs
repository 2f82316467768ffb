/*
 * TCP client for the Sicbo game server. Start connects, starts an asynchronous receive into a
 * 512-byte buffer and sends the login message. OnDataReceived decodes each chunk, uses
 * ProcessQueue to split and rejoin pieces into QueueCome entries wrapped in <Data>…</Data>,
 * rewrites each complete entry into parseable XML and hands command nodes 001–010 to
 * Global.QueueUI. Outgoing text goes through ClientSend, which adds a ";", can encrypt, and puts a
 * length header in front. DataBuffer and QueueCome throw until they are assigned, so Start must
 * set them before connecting.
 */
using System;

using System.Collections;

using System.Net.Sockets;

using System.Xml;

using UnityEngine;

using UnityEngine.UI;



public class XMLSocket_Sicbo : MonoBehaviour
{
    [NonSerialized]
    public byte[] _DataBuffer;

    [NonSerialized]
    public ArrayList _QueueCome;

    private Socket socketClient;
    private System.Text.Decoder receiveDecoder = System.Text.Encoding.UTF8.GetDecoder();

    public GamePlaySicboManager SicboManager;

    /// <summary>
    /// These flags stay true until the matching property setter runs; the getters check them.
    /// </summary>
    private bool _DataBufferNotSet = true;

    private bool _QueueComeNotSet = true;

    public bool IsDataBufferNotSet() { return _DataBufferNotSet; }

    public byte[] DataBuffer
    {
        get
        {
            // Reading the buffer before it is assigned throws rather than returning null.
            if (IsDataBufferNotSet()) { throw new Exception("Property DataBuffer not set."); }
            return _DataBuffer;
        }
        set { _DataBufferNotSet = false; _DataBuffer = value; }
    }

    public bool IsQueueComeNotSet() { return _QueueComeNotSet; }

    public ArrayList QueueCome
    {
        get
        {
            if (IsQueueComeNotSet()) { throw new Exception("Property QueueCome not set."); }
            return _QueueCome;
        }
        set { _QueueComeNotSet = false; _QueueCome = value; }
    }





    // Use this for initialization
    void Start()

    {

        socketClient = null;

        // The buffer must exist before SocketConnectToServer, which passes it to BeginReceive.
        this.DataBuffer = new byte[512];

        this.QueueCome  = new ArrayList();

        // int.Parse throws if PORT is not numeric, and that exception is not caught here.
        if (SocketConnectToServer(PubMessage_Sicbo.IPADDRESS, int.Parse(PubMessage_Sicbo.PORT)))

        {

            this.SendCheckLogin();

        }
        else

        {

            // On failure, the connection error text is shown on SicboManager's notice_txt child.
            SicboManager.transform.Find("notice_txt").GetComponent<Text>().text = "Kết nối tới máy chủ game thất bại.";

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

            this.socketClient = new Socket(System.Net.Sockets.AddressFamily.InterNetwork,

                           System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);

            // Connect is synchronous, so Start blocks until the connection succeeds or fails.
            this.socketClient.Connect(host, port);

            // Starts the first read. Each OnDataReceived call starts the next one, so reading
            // continues only while callbacks keep rearming it.
            socketClient.BeginReceive(this.DataBuffer, 0, 512, SocketFlags.None, new AsyncCallback(this.OnDataReceived), this);

            return true;

        }

        catch (Exception e)

        {

            Debug.Log("Socket error " + e.Message);

            return false;

        }

    }



    public void OnDataReceived(IAsyncResult asyn)

    {

        try

        {

            int iRx = 0;

            if (asyn != null)

            {

                try

                {

                    // If EndReceive fails, the method returns without starting another read, so
                    // receiving stops.
                    iRx = this.socketClient.EndReceive(asyn);

                }

                catch

                {

                    Debug.Log("Sicbo Disconnect 2");

                    return;

                }

            }

            else

            {

                return;

            }



            // One extra slot means the string always ends in at least one '\0'. A zero-byte read
            // therefore yields exactly "\0", which the check below treats as the server closing.
            char[] chars = new char[iRx + 1];

            // Extract the characters as a buffer

            receiveDecoder.GetChars(this.DataBuffer, 0, iRx, chars, 0);

            string result = new System.String(chars);

            if (result == "\0")

            {

                this.socketClient.Close();

                Debug.Log("Client Sicbo Disconnect");

                this.QueueCome.Clear();

                return;

            }



            // Every null, including the trailing pad, becomes the marker that ProcessQueue splits
            // on.
            result = result.Replace("\0", "@$$$@");

            this.ProcessQueue(result);

            // Handles complete entries in arrival order, always taking the head of the queue.
            while (this.QueueCome.Count > 0)

            {

                result = this.QueueCome[0].ToString();



                // A message without its end tag waits for later reads when it is the sole entry;
                // otherwise it is dropped.
                if (result.IndexOf("</Data>") == -1)

                {

                    if (this.QueueCome.Count == 1)

                    {

                        break;

                    }

                    this.QueueCome.RemoveAt(0);

                    continue;

                }

                // Key names that start with digits are not valid XML, so they get a "P" prefix
                // before parsing.
                result = result.Replace("001=", "P001=");

                for (int i = 0; i <= 100; i++)

                {
                    if (i >= 10)
                    {
                        result = result.Replace(i + "=", "P" + i + "=");
                    }
                    else
                    {
                        result = result.Replace("0" + i + "=", "P0" + i + "=");
                    }

                }

                // Removes the leading "<Data>" (six characters) and everything from the last "<",
                // which is the closing tag.
                result = result.Substring(6, result.LastIndexOf("<") - 6);

                // A payload with no "=" is treated as encrypted. It is decrypted and then given
                // the same key rewriting.
                if (result.IndexOf("=") == -1)

                {

                    result = Global.Decrypt(result);

                    result = result.Replace("001=", "P001=");

                    for (int i = 0; i <= 100; i++)

                    {
                        if (i >= 10)
                        {
                            result = result.Replace(i + "=", "P" + i + "=");
                        }
                        else
                        {
                            result = result.Replace("0" + i + "=", "P0" + i + "=");
                        }

                    }

                }

                // Element names such as "009" cannot start with a digit, so every tag gets a "G"
                // prefix, and closing tags become "</G".
                result = result.Replace("<", "<G").Replace("<G/", "</G");

                // Removes escaped font markup. The closing markup is turned into the text "_$$".
                result = result.Replace("&lt_FONT COLOR='#FF9900'&gt_&lt_B&gt_", "");

                result = result.Replace("&lt_/B&gt_&lt_/FONT&gt_", "_$$");



                XmlDocument YourXmlDocument = new XmlDocument();

                // Without a resolver, LoadXml does not fetch any external resources named in the
                // message.
                YourXmlDocument.XmlResolver = null;

                YourXmlDocument.LoadXml(result);

                XmlNode xmlCurNode = YourXmlDocument.FirstChild;

                string tagName = xmlCurNode.Name;

                // Removes the "G" prefix to recover the numeric command code.
                tagName = tagName.Replace("G", "");

                switch (tagName)

                {

                    case "001":

                    case "002":

                    case "003":

                    case "004":

                    case "005":

                    case "006":

                    case "007":

                    case "008":

                    case "009":

                    case "010":

                        // Queued nodes are left for other code to handle. Other tag names are
                        // parsed and then discarded.
                        Global.QueueUI.Add(xmlCurNode);

                        break;

                    default:

                        break;

                }

                // Removes the handled entry so the loop moves on to the next message.
                if (QueueCome.Count > 0)
                {
                    QueueCome.RemoveAt(0);
                }

            }

            socketClient.BeginReceive(this.DataBuffer, 0, 512, SocketFlags.None, new AsyncCallback(this.OnDataReceived), this);

        }

        catch (Exception)

        {

            // After any parse failure the receive is started again and only the failed message is
            // dropped, so one bad message does not halt receiving.
            socketClient.BeginReceive(this.DataBuffer, 0, 512, SocketFlags.None, new AsyncCallback(this.OnDataReceived), this);

            // Only a complete head entry is removed; an incomplete one stays to be joined with
            // data from later reads.
            if (QueueCome.Count > 0 && QueueCome[0].ToString().IndexOf("</Data>") > -1) QueueCome.RemoveAt(0);

        }



    }



    public void SocketSend(string data)

    {

        byte[] byData = System.Text.Encoding.UTF8.GetBytes(data);



        // Data is silently dropped when the socket is missing, disconnected or not writable within
        // the 300-microsecond poll.
        if (this.socketClient != null && this.socketClient.Connected && this.socketClient.Poll(300, SelectMode.SelectWrite))

        {

            this.socketClient.Send(byData);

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

        this.SocketSend(strData);

    }



    public bool IsConnertedServer()

    {

        // Returns false before any connection attempt instead of reading a null socket.
        if (socketClient == null)

        {

            return false;

        }

        return socketClient.Connected;

    }



    public void SocketClose()

    {

        this.socketClient.Close();



    }



    /// <summary>
    /// Pieces containing "&lt;Data&gt;" start new entries. A "&lt;009 " piece is wrapped first so
    /// it counts as complete. If Global.OpensCutFrame accepts a piece, the part from its last
    /// "&lt;" becomes a new entry. Any other piece is appended to the last entry while that entry
    /// lacks "&lt;/Data&gt;". With an empty queue that last lookup throws, and the catch in
    /// OnDataReceived handles it.
    /// </summary>
    private void ProcessQueue(string _data)

    {

        ArrayList arrMsg = Global.SplitString(_data, "@$$$@");

        if (arrMsg.Count > 0)

        {

            for (int i = 0; i < arrMsg.Count; i++)

            {

                string result = arrMsg[i].ToString();

                if (result.IndexOf("<009 ") > -1)

                {

                    result = "<Data>" + result + "</Data>";

                }
                if (result != "")

                {

                    if (result.IndexOf("<Data>") > -1)

                    {

                        QueueCome.Add(result);

                    }

                    else if (Global.OpensCutFrame(QueueCome, result))
                    {
                        QueueCome.Add(result.Substring(result.LastIndexOf("<")));
                    }
                    else

                    {

                        if (QueueCome[QueueCome.Count - 1].ToString().IndexOf("</Data>") == -1)

                        {

                            QueueCome[QueueCome.Count - 1] = QueueCome[QueueCome.Count - 1] + result;

                        }

                    }

                }

            }

        }

    }

    #region Login
    /// <summary>
    /// Builds "001;UserID;flag", where the flag is "1" when KindBuilt is "1" or "2". For game IDs
    /// outside 27–30 the string stays empty, so only the framed ";" is sent. The message is always
    /// sent encrypted.
    /// </summary>
    public void SendCheckLogin()

    {

        string strData="";

        string CheckMeforBot = "0";

        if (Global.KindBuilt == "1" || Global.KindBuilt == "2")

        {

            CheckMeforBot = "1";

        }

        switch (Global.GameIDJoin)

        {

            case 27:

            case 28:

            case 29:

            case 30:

                strData ="001;" + Global._manager.MyWinner.UserID+";"+CheckMeforBot;

                break;             

        }

        ClientSend(strData, false);

    }
    #endregion
}
