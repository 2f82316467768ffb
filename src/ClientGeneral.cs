/*
 * Keeps one TCP connection to a server, splits the incoming byte stream into XML frames, and
 * routes each frame by its root element name. SocketConnectToServer starts an asynchronous receive
 * loop. In that loop OnDataReceived decodes each 512-byte read, turns NUL characters into the
 * @$$$@ separator, and lets ProcessQueue gather the pieces in QueueCome. It then consumes complete
 * <Data>...</Data> entries from the front and re-arms the receive. Routed frames either update
 * shared Global state directly or are queued on Global.QueueUI. Request methods join a code and
 * its arguments with ';' and pass them to ClientSend, which appends the key, encrypts and adds a
 * length prefix.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClientGeneral 
{
    /// <summary>
    /// Receive buffer shared by every BeginReceive call. Its 512-byte size matches the count passed
    /// to BeginReceive, so a smaller array would make those calls throw.
    /// </summary>
    public byte[] _DataBuffer;
    /// <summary>
    /// Pending frames as strings, oldest first. The last entry may be an unterminated frame that
    /// later reads extend.
    /// </summary>
    public ArrayList _QueueCome;
    /// <summary>
    /// Flags behind the throwing getters below. The constructor assigns both properties through
    /// their setters, which clears these flags, so on a constructed instance the getters do not
    /// throw.
    /// </summary>
    private bool _DataBufferNotSet = true;
    private bool _QueueComeNotSet = true;
    Socket socketClient;
    /// <summary>
    /// Stateful decoder kept across reads. It is reset on each new connection so bytes left from a
    /// previous socket are not prepended.
    /// </summary>
    private Decoder receiveDecoder = Encoding.UTF8.GetDecoder();
    public ClientGeneral()
    {
        socketClient = null;
        DataBuffer = new byte[512];
        QueueCome = new ArrayList();
    }

    public bool IsDataBufferNotSet(){return this._DataBufferNotSet;} 
    public byte[] DataBuffer{set { this._DataBufferNotSet = false; this._DataBuffer =value;} get { if(IsDataBufferNotSet()) throw new Exception("Property DataBuffer not set."); return this._DataBuffer;}}
    public bool IsQueueComeNotSet(){return this._QueueComeNotSet;} 
    public ArrayList QueueCome{set { this._QueueComeNotSet = false; this._QueueCome =value;} get { if(IsQueueComeNotSet()) throw new Exception("Property QueueCome not set."); return this._QueueCome;}}

    /// <summary>
    /// Connects synchronously, then starts the receive loop. On any exception from socket creation,
    /// name resolution or connecting, it logs and returns false, and socketClient keeps the
    /// unconnected socket.
    /// </summary>
    public bool SocketConnectToServer(string host, int port)
    {
        try
        {
            this.socketClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            this.socketClient.Connect(host, port);
            // Reset before the first read so the new stream is not decoded together with bytes
            // left over from an earlier connection.
            this.receiveDecoder.Reset();
            // OnDataReceived issues this same call again after each read, which forms the loop.
            // The callback runs on whichever thread completes the asynchronous receive, not
            // necessarily Unity's main thread.
            this.socketClient.BeginReceive(this.DataBuffer, 0, 512, SocketFlags.None, OnDataReceived, this);
            return true;
        }
        catch (Exception error)
        {
            Debug.Log("Socket error " + error.Message);            
            return false;
        }
    }

    /// <summary>
    /// Completes one read and processes it. Every path that reaches the end or the catch issues a
    /// new BeginReceive. A null result or a failing EndReceive returns without one, and reading on
    /// this socket then stops.
    /// </summary>
    public void OnDataReceived(IAsyncResult asyn)
    {
        try
        {
            int byteActual = 0;
            if(asyn != null)
            {
                try
                {
                    byteActual = this.socketClient.EndReceive(asyn);
                }
                catch
                {
                    return;
                }                
            }
            else
            {
                return;
            }

            ///byteActual lay gia tri bao nhieu byte thi bao nhieu bien
            ///Khởi tạo 1 mảng lưu trữ dữ liệu nhận được
            char[] arrData = new char[byteActual + 1];
            // One decoder is kept across reads so a multi-byte UTF-8 character split across two
            // 512-byte reads is decoded whole.
            this.receiveDecoder.GetChars(this.DataBuffer, 0, byteActual, arrData, 0);

            // Slots the decoder does not fill stay NUL. For example, the three bytes C3 A9 61
            // decode to 'é' and 'a', which leaves the last two of four slots as NUL.
            string dataStock = new string(arrData);
            
            // A zero-byte read means the peer closed the connection. The array then holds a single
            // NUL, so the string is exactly "\0". The socket is closed, pending frames are
            // discarded and no new receive is issued.
            if(dataStock == "\0" )
            {
                this.socketClient.Close();
                Debug.Log("Quit");
                this.QueueCome.Clear();
                return;
            }
                
                
            // Every NUL, whether sent by the server or left as padding above, becomes the
            // separator that ProcessQueue splits on. Padding therefore only produces empty pieces,
            // which ProcessQueue skips.
            dataStock = dataStock.Replace("\0", "@$$$@");

            this.ProcessQueue(dataStock);
            // Consumes complete frames from the front. The loop stops only when the queue is
            // empty, or when the sole remaining entry still lacks </Data> and must wait for the
            // next read.
            while (this.QueueCome.Count > 0)
            {
                string packageDone = this.QueueCome[0].ToString();
                if (packageDone.IndexOf("</Data>") == -1)
                {
                    if (this.QueueCome.Count == 1)
                    {
                        break;
                    }
                    else
                    {
                        // An unterminated head with later frames behind it is dropped.
                        this.QueueCome.RemoveAt(0);
                        continue;
                    }
                }

                // Attribute names arrive as bare numbers, which XML does not allow, so each name
                // N= becomes PN=. For example, 01="5" becomes P01="5" and 12="x" becomes P12="x".
                // The replacement is plain text over the whole frame, so matching text inside
                // attribute values changes too.
                for (int i = 1; i <= 100; i++)
                {
                    if(i >= 10)
                        packageDone = packageDone.Replace(i + "=", "P" + i + "=");
                    else
                        packageDone = packageDone.Replace("0" + i + "=", "P0" + i + "=");
                        
                }

                // Removes the six characters of <Data> at the start and everything from the last
                // '<' onward. For example, <Data><m001 P01="1"/></Data> becomes <m001 P01="1"/>.
                packageDone = packageDone.Substring(6, packageDone.LastIndexOf("<") - 6);
                
                // A body with no '=' left after renaming is treated as an encrypted payload. It is
                // decrypted, and the attribute renaming is repeated on the plain text.
                if(packageDone.IndexOf("=") == -1)
                {
                    packageDone = Global.Decrypt(packageDone);

                    for (int i = 1; i <= 100; i++)
                    {
                        if(i >= 10)
                            packageDone = packageDone.Replace(i + "=", "P" + i + "=");
                        else
                            packageDone = packageDone.Replace("0" + i + "=", "P0" + i + "=");
                            
                    }
                }

                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities that the text
                // refers to.
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(packageDone);
                					
                // Only the first child of the parsed body chooses the handler. Names not listed in
                // the switch are parsed and then dropped.
                XmlNode newChild = xmlDocument.FirstChild;
                switch (newChild.Name)
                {
                    // Some codes are handled inside this callback and update Global state or
                    // manager instances directly. The rest go unchanged onto Global.QueueUI for
                    // whatever reads that queue.
                    case "m001":
                        this.ReceiveCheckLogin(newChild);
                        break;

                    case "m009":
                        this.ReceiveRegister(newChild);
                        break;

                    case "m002":
                        this.ReceiveGetInfoGameServer(newChild);
                        break;

                    case "m133":
                        this.ReceiveNapThe(newChild);
                        break;

                    case "m134":
                        this.ReceiveHistoryNapThe(newChild);
                        break;
                        
                    case "m008":
                        this.ReceiveInfoUser(newChild);
                        break;

                    case "m007":
                        this.ReceiveChangeCentGoldGem(newChild);
                        break;

                    case "m106":
                        this.ReceiveGiftBonus(newChild);
                        break;

                     case "m104":
                        this.ReceiveInfoBonusDay(newChild);
                        break;

                     case "m105":
                        this.ReceiveBonusDay(newChild);
                        break;

                    case "m153":
                        Global.QueueUI.Add(newChild);
                        break;

                    case "m083":
                        Global.QueueUI.Add(newChild);
                        break;
                
					// MINI Game-----------------
                    case "m11001":
                    case "m11002":
                    case "m11003":
                    case "m11004":
                    case "m11005":
                        Global.QueueUI.Add(newChild);
                        break;
					//---------------------------

                    case "m135":
                    case "m136":
                    case "m137":
                    case "m138":    
                    case "m139":
                        Global.QueueUI.Add(newChild);
                        break;

                    // m1001 through m1033 have no body of their own and fall through to the
                    // m087–m090 group, so they are queued as well.
                    case "m1001":
                    case "m1002":
                    case "m1003":
                    case "m1004":
                    case "m1005":
                    case "m1006":
                    case "m1007":
                    case "m1008":
                    case "m1009":
                    case "m1010":
                    case "m1011":
                    case "m1012":
                    case "m1013":
                    case "m1014":
                    case "m1015":
                    case "m1016":
                    case "m1017":
                    case "m1018":
                    case "m1019":
                    case "m1020":      
                    case "m1021":
                    case "m1022":
                    case "m1023":
                    case "m1024":
                    case "m1025":
                    case "m1026":
                    case "m1027":
                    case "m1028":
                    case "m1029":
                    case "m1030":      
                    case "m1031":
                    case "m1032":
                    case "m1033":
                        
                    case "m087":
                    case "m088":
                    case "m089":
                    case "m090":    
                        Global.QueueUI.Add(newChild);
                        break;
                    
                }

                // The head is removed only after dispatch. If a handler throws, the frame is still
                // at the head for the catch below to drop.
                if (this.QueueCome.Count > 0)
                {
                    this.QueueCome.RemoveAt(0);
                }
            }
            this.socketClient.BeginReceive(this.DataBuffer, 0, 512, SocketFlags.None, OnDataReceived, this);
        }
        catch (Exception error)
        {
            Debug.Log("Receive error " + error.Message);
            // Drops the head only when it is a complete frame, since that is the one that failed.
            // An incomplete head stays for the next read to extend. Receiving resumes after the
            // error.
            if (this.QueueCome.Count > 0 && this.QueueCome[0].ToString().IndexOf("</Data>") > -1)
            {
                this.QueueCome.RemoveAt(0);
            }
            this.socketClient.BeginReceive(this.DataBuffer, 0, 512, SocketFlags.None, OnDataReceived, this);
        }       
    }

    /// <summary>
    /// Sends only when a socket exists, reports connected, and becomes writable within a
    /// 300-microsecond poll. Otherwise the bytes are discarded without any error. Send runs
    /// synchronously on the calling thread.
    /// </summary>
    public void SocketSend(string data)
    {
        Byte[] outByte = Encoding.UTF8.GetBytes(data);
        if ((this.socketClient != null) && this.socketClient.Connected)
        {
            if (this.socketClient.Poll(300, SelectMode.SelectWrite))
            {
                this.socketClient.Send(outByte);
            }
        }
    }
    
    /// <summary>
    /// isNotEncrypt defaults to plain text, but every request method in this class passes false, so
    /// their payloads are encrypted. The ;key suffix is added before encryption, so it ends up
    /// inside the encrypted text.
    /// </summary>
    public void ClientSend(string strData, bool isNotEncrypt = true)
    {
        strData = strData + ";" + Global.PrivateKey;
        if(!isNotEncrypt)
        {
            strData = Global.Encrypt(strData);
        }
        
        
        // The length is the char count of the final C# string, not its UTF-8 byte count. For
        // example, a 24-character payload is sent as @%^%@24@#^#@ followed by those 24 characters.
        strData = "@%^%@" + strData.Length + "@#^#@" + strData;

        this.SocketSend(strData);
    }

    /// <summary>
    /// Connected reflects the socket state as of the last operation, so a dropped link can still
    /// report true until a send or receive fails.
    /// </summary>
    public bool IsConnertedServer()
    {
        if (this.socketClient == null)
        {
            return false;
        }
        else
        {
            return socketClient.Connected;
        }
    }
    
    /// <summary>
    /// Expects an earlier SocketConnectToServer call. While socketClient is still null, this throws
    /// NullReferenceException.
    /// </summary>
    public void SocketClose()
    {
        this.socketClient.Close();
    }
    /// <summary>
    /// Splits a decoded chunk on the separator and files each non-empty piece. A piece containing
    /// &lt;Data&gt; starts a new entry. Otherwise, if Global.OpensCutFrame returns true, the text
    /// from the piece's last '&lt;' starts a new entry. Otherwise the piece is appended to the last
    /// entry if that entry lacks &lt;/Data&gt;, and dropped if it is complete. For example, a frame
    /// cut after &lt;Data&gt;&lt;m0 continues when the next read's first piece, 01
    /// 01="1"/&gt;&lt;/Data&gt;, is appended.
    /// </summary>
    private void ProcessQueue(string _data)
    {
        ArrayList Data = Global.SplitString(_data, "@$$$@");
        if (Data.Count > 0)
        {
            for (int i = 0; i < Data.Count; i++)
            {
                string node = Data[i].ToString();
                
                if (node != "")
                {
                    if (node.IndexOf("<Data>") > -1)
                    {
                        this.QueueCome.Add(node);
                    }
                    else if (Global.OpensCutFrame(this.QueueCome, node))
                    {
                        this.QueueCome.Add(node.Substring(node.LastIndexOf("<")));
                    }
                    else if (this.QueueCome[this.QueueCome.Count - 1].ToString().IndexOf("</Data>") == -1)
                    {
                        this.QueueCome[this.QueueCome.Count - 1] = this.QueueCome[this.QueueCome.Count - 1] + node;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each request string puts the message code first and the arguments after it, separated by
    /// ';'. Arguments are inserted verbatim, with no escaping.
    /// </summary>
    public void SendCheckLogin(string email, string password)
    {
        string data = "m001;" + email + ";" + password;
        this.ClientSend(data, false);
    }
    private void ReceiveCheckLogin(XmlNode node)
    {
        Global.QueueUI.Add(node);
    }

    public void SendRegister(string nickname, string email, string password)
    {
        string data = "m009;" + nickname + ";" + email + ";" + password;
        this.ClientSend(data, false);
    }

    private void ReceiveRegister(XmlNode node)
    {
        Global.QueueUI.Add(node);
    }

    /// <summary>
    /// Stores the requested game id in Global.GameIDJoin before sending, so
    /// ReceiveGetInfoGameServer can reset it when the reply is empty.
    /// </summary>
    public void SendGetInfoGameServer(int gameID)
    {
        string data = "m002;" + gameID;
        //Luu lai id game muon vao
        Global.GameIDJoin = gameID;

        this.ClientSend(data, false);
    }
    /// <summary>
    /// P01 holds ';'-separated records of ','-separated fields, and only the first record is used.
    /// Fields 1 and 2 form host:port and field 3 is the server game id. For example, "a,host,9000
    /// ,7;..." gives IPAddressGameServer "host:9000" and ServerGameID 7. An empty P01 resets both
    /// ids to 0 and skips the success callback.
    /// </summary>
    private void ReceiveGetInfoGameServer(XmlNode node)
    {
        string atribute = node.Attributes["P01"].Value;
        if(atribute != "")
        {
            string[] arrDataServer = atribute.Split(';')[0].Split(',');

            Global.IPAddressGameServer = arrDataServer[1] + ":" + arrDataServer[2].Trim(); 

            Global.ServerGameID = int.Parse(arrDataServer[3]);

            ListGameManager.Instance.GetInfoGameServerSuccess();
        }
        else
        {
            Global.GameIDJoin = 0;
            Global.ServerGameID = 0;
        }
    }

    public void SendRequestNapThe(int CardName, string Seri, string Mathe, int MenhGia)
    {
        string data = "m133;" + CardName + ";" + Seri + ";" + Mathe + ";" + MenhGia;
        this.ClientSend(data, false);
    }
    /// <summary>
    /// Only P01 == "1" triggers the success call. Any other value is ignored here.
    /// </summary>
    private void ReceiveNapThe(XmlNode node)
    {
        string atribute = node.Attributes["P01"].Value;
        if(atribute == "1")//Nap thanh cong
        {
            NaptheManager.Instance.SendInfoCardSucess();
        }
    }

    public void SendRequestHistoryNapThe(int indexPage)
    {
        string data = "m134;" + indexPage;
        this.ClientSend(data, false);
    }
    /// <summary>
    /// P01 is handed unparsed to the history manager.
    /// </summary>
    private void ReceiveHistoryNapThe(XmlNode node)
    {
        string atribute = node.Attributes["P01"].Value;
        HistoryNaptheManager.Instance.UpdateDataHistoryNapthe(atribute);
    }

    public void SendRequestChangeCentGoldGem(int UserID, int kind, int Quantity)
    {
        string data = "m007;" + UserID + ";" + kind + ";" + Quantity;
        this.ClientSend(data, false);
    }
    /// <summary>
    /// Kinds 1 and 2 refresh coin from P02 and gold from P04. Kind 3 refreshes coin from P02 and
    /// gem from P03. UpdateKindResult runs for any kind that parses. A missing attribute or a bad
    /// number is logged and skips the UI update, and the exception does not reach OnDataReceived.
    /// </summary>
    private void ReceiveChangeCentGoldGem(XmlNode node)
    {
        try 
		{
			int kind = int.Parse(node.Attributes["P01"].Value);
			if (kind == 1 || kind == 2)
			{
				Global._manager.MyWinner.WinCoin = double.Parse(node.Attributes["P02"].Value);
				Global._manager.MyWinner.NumGold = int.Parse(node.Attributes["P04"].Value);
			}
			if (kind == 3)
			{
				Global._manager.MyWinner.WinCoin = double.Parse(node.Attributes["P02"].Value);
				Global._manager.MyWinner.NumGem = int.Parse(node.Attributes["P03"].Value);
			}
			CentGoldGemManager.Instance.UpdateKindResult(kind);
		}
		catch(Exception e)
		{
			Debug.Log("ReceiveChangeCentGoldGem " + e.Message + " - StackTrace: " + e.StackTrace);
		}
        
    }

    public void SendRequestInfoUser(int UserID)
    {
        string data = "m008;" + UserID;
        this.ClientSend(data, false);
    }
    /// <summary>
    /// Stats change only when suc is "1": coin comes from P05, gold from P06 and gem from P07.
    /// </summary>
    private void ReceiveInfoUser(XmlNode node)
    {
        string Success = node.Attributes["suc"].Value;
		if (Success == "1")
		{
			Global._manager.MyWinner.WinCoin = double.Parse(node.Attributes["P05"].Value);
            Global._manager.MyWinner.NumGold = int.Parse(node.Attributes["P06"].Value);
            Global._manager.MyWinner.NumGem = int.Parse(node.Attributes["P07"].Value);
		}
    }

    public void SendRequestGiftBonus()
    {
        string data = "m106;";
        this.ClientSend(data, false);
    }
    /// <summary>
    /// P01 is stored as the raw string and also added to the coin total. A non-numeric value throws
    /// after the string is stored, and OnDataReceived's catch handles it.
    /// </summary>
    private void ReceiveGiftBonus(XmlNode node)
    {
        Global._manager.MyWinner.CentHopQua = node.Attributes["P01"].Value;
        Global._manager.MyWinner.WinCoin += double.Parse(Global._manager.MyWinner.CentHopQua);
    }
    public void SendRequestInfoBonusDay()
    {
        string data = "m104;";
        this.ClientSend(data, false);
    }
    /// <summary>
    /// Joins P01 and P02 with ';' into dataBonusDay.
    /// </summary>
    private void ReceiveInfoBonusDay(XmlNode node)
    {
        Global._manager.MyWinner.dataBonusDay = node.Attributes["P01"].Value + ";" + node.Attributes["P02"].Value;
    }
    public void SendRequestReceiveBonusDay()
    {
        string data = "m105;";
        this.ClientSend(data, false);
    }
    /// <summary>
    /// Adds the P02 amount to coin, then asks for the bonus info again so the next m104 reply
    /// refreshes dataBonusDay.
    /// </summary>
    private void ReceiveBonusDay(XmlNode node)
    {
        Global._manager.MyWinner.WinCoin += double.Parse(node.Attributes["P02"].Value);
        this.SendRequestInfoBonusDay();
    }
    /// <summary>
    /// The m153 reply to this request is queued on Global.QueueUI by the dispatcher in
    /// OnDataReceived.
    /// </summary>
    public void SendGetUnityVersion()
    {
        string data = "m153;" + Global.Version + ";"+ Global.KindBuilt; 
        this.ClientSend(data, false);
    }
}
