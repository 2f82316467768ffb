/*
 * Game client over TCP: it connects in Start, sends an encrypted login, then reads server messages
 * asynchronously and turns them into XML nodes for the UI. Each 512-byte read is decoded and split
 * on null characters, and ProcessQueue groups the pieces into QueueCome entries framed by Data
 * tags. OnDataReceived takes complete entries from the front, rewrites numeric names into valid
 * XML, parses them and appends message types 001 to 010 to Global.QueueUI. Outgoing text goes
 * through ClientSend, which adds a length header, and then SocketSend.
 */
using System.Collections;
using System;
using UnityEngine;
using System.Net.Sockets;
using System.Xml;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class XMLSocKet_Roulette : MonoBehaviour
{
    public byte[] _DataBuffer;
    public ArrayList _QueueCome;
    private Socket socketClient;
    private System.Text.Decoder receiveDecoder = System.Text.Encoding.UTF8.GetDecoder();
    public GamePlayRouletteManager RouletteManager;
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
            this._DataBufferNotSet = false;
            this._DataBuffer = value;
        }
    }
    private bool _DataBufferNotSet = true;
    public bool IsDataBufferNotSet()
    {
        return this._DataBufferNotSet;
    }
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
            this._QueueComeNotSet = false;
            this._QueueCome = value;
        }
    }
    private bool _QueueComeNotSet = true;
    public bool IsQueueComeNotSet()
    {
        return this._QueueComeNotSet;
    }
    // Use this for initialization
    void Start()
    {
        socketClient = null;
        // Both must be set before connecting, since BeginReceive and the callback read them
        // through getters that throw until a value is assigned.
        DataBuffer = new byte[512];
        QueueCome = new ArrayList();
        if (SocketConnectToServer(PubMessage_Roullete.IPADDRESS, int.Parse(PubMessage_Roullete.PORT)))
        {
            SendCheckLogin();
        }
        else
        {
            RouletteManager.transform.Find("notice_txt").GetComponent<Text>().text = "Kết nối tới máy chủ game thất bại.";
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
            this.socketClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            this.socketClient.Connect(host, port);
            // Starts the first asynchronous read into DataBuffer; OnDataReceived re-arms each
            // later read itself.
            this.socketClient.BeginReceive(DataBuffer, 0, 512, SocketFlags.None, new AsyncCallback(this.OnDataReceived), this);            
            return true;
        }
        catch (Exception ex)
        {
            Debug.Log("Socket error " + ex.Message);
            return false;
        }
    }

    /// <summary>
    /// Call back when data received
    /// </summary>
    /// <param name="asyn"></param>
    public void OnDataReceived(IAsyncResult asyn)
    {
        try
        {
            int nByteReceived = 0;
            if (asyn != null)
            {
                try
                {
                    nByteReceived = this.socketClient.EndReceive(asyn);
                }
                catch
                {
                    Debug.Log("Roulette Disconnect 2");
                    return;
                }

            }
            else
            {
                return;
            }
            // One decoder is kept across reads, so a character split between two reads is decoded
            // whole. A zero-byte read is treated as the server closing.
            char[] charTemp = new char[this.receiveDecoder.GetCharCount(DataBuffer, 0, nByteReceived) + 1];
            this.receiveDecoder.GetChars(DataBuffer, 0, nByteReceived, charTemp, 0);
            string strData = new string(charTemp);
            if (nByteReceived == 0)
            {
                this.socketClient.Close();
                Debug.Log("Client Roulette Disconnect");
                QueueCome.Clear();
                return;
            }
            // Null characters mark message boundaries; they become the marker that ProcessQueue
            // splits on.
            strData = strData.Replace("\0", "@$$$@");
            ProcessQueue(strData);
            while(QueueCome.Count > 0)
            {
                strData = QueueCome[0].ToString();
                // An unfinished head entry is dropped if newer entries follow it; if it is the
                // only entry, the loop stops and waits for the next read to complete it.
                if (strData.IndexOf("</Data>") == -1)
                {
                    if(QueueCome.Count >= 2)
                    {
                        QueueCome.RemoveAt(0);
                        continue;
                    }
                    else
                    {
                        break;
                    }                    
                }

                // Attribute names arrive as digits, which XML names cannot start with, so each
                // gets a "P" prefix, e.g. "05=" becomes "P05=".
                strData = strData.Replace("001=", "P001=");
                for (int i = 0; i <= 100; i++)
                {
                    if (i >= 10)
                    {
                        strData = strData.Replace(i + "=", "P" + i + "=");
                    }
                    else
                    {
                        strData = strData.Replace("0" + i + "=", "P0" + i + "=");
                    }
                }
                // Strips the 6-character opening Data tag and everything from the last '<', which
                // is the closing tag; e.g. "<Data><001 P01='x'/></Data>" leaves "<001 P01='x'/>".
                strData = strData.Substring(6, (strData.LastIndexOf("<") - 6));
                // A body with no '=' is taken as encrypted: it is decrypted with Global.Decrypt,
                // and its attribute names then get the same prefixing.
                if (strData.IndexOf("=") == -1)
                {
                    strData = Global.Decrypt(strData);
                    strData = strData.Replace("001=", "P001=");
                    for (int i = 0; i <= 100; i++)
                    {
                        if (i >= 10)
                        {
                            strData = strData.Replace(i + "=", "P" + i + "=");
                        }
                        else
                        {
                            strData = strData.Replace("0" + i + "=", "P0" + i + "=");
                        }
                    }
                }
                // Element names are numeric too, so every tag gets a "G" prefix, e.g. "<005 ...>"
                // becomes "<G005 ...>", and "</005>" becomes "</G005>".
                strData = strData.Replace("<", "<G").Replace("<G/", "</G");
                // The first replace removes an escaped opening font and bold sequence, and the
                // second turns the matching closing sequence into "_$$".
                strData = strData.Replace("&lt_FONT COLOR='#FF9900'&gt_&lt_B&gt_", "");
                strData = strData.Replace("&lt_/B&gt_&lt_/FONT&gt_", "_$$");
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strData);
                XmlNode buyNode = doc.FirstChild;
                string nodeName = buyNode.Name;
                // Removing "G" undoes the tag prefix, e.g. "G005" becomes "005"; names outside 001
                // to 010 are parsed but not queued.
                nodeName = nodeName.Replace("G", "");
                switch (nodeName)
                {
                    case "009":
                    case "001":
                    case "002":
                    case "003":
                    case "004":
                    case "005":
                    case "006":
                    case "007":
                    case "008":
                    case "010":
                        // The node is passed to Global.QueueUI rather than acted on here, since
                        // this method runs as the BeginReceive callback, off Unity's main thread.
                        Global.QueueUI.Add(buyNode);
                        break;
                }
                // A LoadXml failure skips this removal and lands in the catch, which drops this
                // message.
                if (QueueCome.Count > 0)
                {
                    QueueCome.RemoveAt(0);
                }
            }
            // Re-arms the read; without it no further data would arrive.
            this.socketClient.BeginReceive(DataBuffer, 0, 512, SocketFlags.None, new AsyncCallback(this.OnDataReceived), this);
        }
        catch (Exception ex)
        {
            // The read is re-armed even after an error so the connection keeps receiving; the head
            // entry is dropped only if it was complete, since an incomplete one may still be
            // finished by later data.
            this.socketClient.BeginReceive(DataBuffer, 0, 512, SocketFlags.None, new AsyncCallback(this.OnDataReceived), this);
            if (QueueCome.Count > 0 && QueueCome[0].ToString().IndexOf("</Data>") > -1) QueueCome.RemoveAt(0);
        }
    }

    public void SocketSend(string data)
    {
        Byte[] sendBytes = System.Text.Encoding.UTF8.GetBytes(data);
        // Poll waits up to 300 microseconds for the socket to be writable; if it is not, or the
        // socket is not connected, the data is dropped without an error.
        if (this.socketClient != null && this.socketClient.Connected)
            if (this.socketClient.Poll(300, SelectMode.SelectWrite))
            {
                this.socketClient.Send(sendBytes);
            }
    }

    public void ClientSend(string strData, bool isNotEncrypt = true)
    {
        strData += ";";
        if (!isNotEncrypt)
        {
            strData = Global.Encrypt(strData);
        }
        // Frames the payload as marker, payload length in characters, marker, payload; e.g.
        // "001;7;0" sent unencrypted becomes "@%^%@8@#^#@001;7;0;".
        strData = "@%^%@" + strData.Length + "@#^#@" + strData;
        SocketSend(strData);
    }

    public bool IsConnertedServer()
    {
        if (this.socketClient == null)
        {
            return false;
        }
        return this.socketClient.Connected;
    }

    public void SocketClose()
    {
        this.socketClient.Close();
    }

    /// <summary>
    /// A fragment without "&lt;Data&gt;" is appended to the last entry only while that entry is
    /// still open. If the queue is empty it throws, which the caller's catch handles.
    /// </summary>
    private void ProcessQueue(string _data)
    {
        // Splitting on the marker yields one fragment per null-separated piece; empty fragments
        // are skipped below.
        ArrayList arrayTEMP = Global.SplitString(_data, "@$$$@");
        if (arrayTEMP.Count > 0)
        {
            for (int i = 0; i < arrayTEMP.Count; i++)
            {
                string strNEW = arrayTEMP[i].ToString();

                // A fragment containing "<009 " is wrapped in Data tags so it is queued as a
                // complete entry of its own.
                if (strNEW.IndexOf("<009 ") > -1)
                {
                    strNEW = "<Data>" + strNEW + "</Data>";  //<Data>
                }
                if (strNEW != "")
                {
                    if (strNEW.IndexOf("<Data>") > -1) //<Data>
                    {
                        QueueCome.Add(strNEW);
                    }
                    else if (Global.OpensCutFrame(QueueCome, strNEW))
                    {
                        // When Global.OpensCutFrame accepts the fragment, only its text from the
                        // last '<' is queued as a new entry.
                        QueueCome.Add(strNEW.Substring(strNEW.LastIndexOf("<")));
                    }
                    else if (QueueCome[QueueCome.Count - 1].ToString().IndexOf("</Data>") == -1)  //</Data>
                    {
                        QueueCome[QueueCome.Count - 1] = QueueCome[QueueCome.Count - 1] + strNEW;
                    }
                }
            }//for
        }
    }

    public void SendCheckLogin()
    {
        string strSend = "";

        string isMonile = "0";
        // Build kinds "1" and "2" send "1" as the last login field; all other kinds send "0".
        if (Global.KindBuilt == "1" || Global.KindBuilt == "2")
        {
            isMonile = "1";
        }

        switch (Global.GameIDJoin)
        {
            case 27:
            case 28:
            case 29:
            case 30:
                // Only games 27 to 30 build "001;UserID;flag"; for any other GameIDJoin the string
                // stays empty, so the payload is just ";" before encryption.
                strSend = "001" + ";" + Global._manager.MyWinner.UserID + ";" + isMonile;
                break;
        }
        // Login always goes out encrypted, since isNotEncrypt is false here.
        ClientSend(strSend, false);
    }
}
