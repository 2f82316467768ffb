/*
 * Runs the login screen. On Awake it loads configuration once, connects the shared general client
 * to the server address from that configuration and asks the server for the client version check.
 * On Start it fills the login dialog from saved preferences. Each frame, Update drains the shared
 * Global.QueueUI and passes each XML node, by name, to the login, registration or version handler.
 * A successful login copies the reply into the manager's player record, saves or clears the stored
 * credentials and loads the game list scene. All status text goes through the static LoadingCache,
 * which Awake sets first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class Login : MonoBehaviour
{
    #region Inspector Vars
    public Text Version;

    [Header("Component")]
    // Components in login
    public LoginDialog LoginDlg;
    public RegisterDialog RegisterDlg;

    [Header("Scripts and their Refrences")]
    public LoadingEffect Loading;

    /// <summary>
    /// Static, so a later instance of this scene reuses the last assigned loading effect when
    /// Loading is not set in the inspector.
    /// </summary>
    public static LoadingEffect LoadingCache;

    public Button DownloadButton;

    #endregion

    #region Private Vars
    /// <summary>
    /// A clone of the current culture, so its number format can be changed without altering the
    /// thread's culture. Start forces the decimal separator to ".", so a WinCoin value of "12.5"
    /// parses as 12.5 on any device locale.
    /// </summary>
    private System.Globalization.CultureInfo culture =(System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone();
    /// <summary>
    /// Config location, used only when Global.KindBuilt is not "5".
    /// </summary>
    public string URLConfig = "";

    /// <summary>
    /// Set by the version check handler and opened again by DownloadButtonClick.
    /// </summary>
    private string LinkDownload = "";
    #endregion
    void Start()
    {
        culture.NumberFormat.NumberDecimalSeparator = ".";

        // Auto login
        if (PlayerPrefs.HasKey("Email"))
        {
            LoginDlg.Email.text = PlayerPrefs.GetString("Email");
            LoginDlg.Password.text = PlayerPrefs.GetString("Password");
            LoginDlg.IsRememberPassword.isOn = true;
        }
        else
        {
            LoginDlg.Email.text ="";
            LoginDlg.Password.text = "";
            LoginDlg.IsRememberPassword.isOn = false;
        }
        Version.text = "Phiên bản " + Global.Version;
    }
    private void Update()
    {
        // Exceptions from message handling are logged here, so one bad frame does not stop later
        // frames from polling the queue.
        try
        {
           
            OnUIReceive();
           
        }
        catch (Exception es)
        {
            Debug.Log(es.Message + " - StackTrace: " + es.StackTrace);
        }
           
    }

    void Awake()
    {
        try
        {
            // Preload scene text
            if (Loading != null) LoadingCache = Loading;
            LoadingCache.ChangeText("đang kết nối đến máy chủ ...", true, 0);
            // The client is created once and kept in Global, so returning to this scene reuses the
            // existing client and its connection.
            if (Global.clientGENERAL == null)
            {
                Global.clientGENERAL = new ClientGeneral();
            }
            // Config loads once per run. Build kind "5" reads a bundled resource named WebConfig,
            // and every other build reads from URLConfig.
            if (!Global.GenaralConfig.isLoaded)
            {
                if (Global.KindBuilt == "5")
                {
                    Global.GenaralConfig.URLConfig = "WebConfig";
                    Global.GenaralConfig.LoadConfigResource();
                }
                else
                {
                    Global.GenaralConfig.URLConfig = URLConfig;
                    Global.GenaralConfig.LoadConfig();
                }
               
                // Leaves Awake without connecting when the config failed to load, so no server
                // address is read from it.
                if (!Global.GenaralConfig.isLoaded)
                {
                    LoadingCache.ChangeText("Không đọc được dữ liệu Config ban đầu.");
                    return;
                }
                LoadingCache.ChangeText("loadconfig xong", true, 0f);
            }

            if (!Global.clientGENERAL.IsConnertedServer())
            {
                // Expects "host:port", so "host:9000" gives pData ["host","9000"] and port 9000. A
                // value without a colon makes pData[1] throw, and the catch below shows the
                // message.
                string[] pData = Global.GenaralConfig.GetValueConfig("AddGeneralServer").Split(':');
                LoadingCache.ChangeText("đang kết nối đến máy chủ ...", true, 0);

                if (Global.clientGENERAL.SocketConnectToServer(pData[0], Convert.ToInt32(pData[1])))
                {
                    LoadingCache.ChangeText("kết nối tới máy chủ thành công");
                    // The reply arrives later as an m153 node on QueueUI and is handled by
                    // ReiceiveCheckUnityVersion.
                    Global.clientGENERAL.SendGetUnityVersion();
                }
                else
                {
                    LoadingCache.ChangeText("kết nối tới máy chủ thất bại ");
                }
            }

            else
            {
                LoadingCache.ChangeText("kết nối tới máy chủ thành công");
                
            }
          
        }
        catch (Exception ex)
        {
            LoadingCache.ChangeText("loi" + ex.Message, true, 0);
        }
    }

    public void OnUIReceive()
    {
        try
        {
            // Always reads index 0 and removes it after handling, so nodes are processed in
            // arrival order. The count check avoids RemoveAt on an empty list if the queue was
            // emptied during handling.
            while (Global.QueueUI.Count > 0)
            {
                System.Xml.XmlNode node = (System.Xml.XmlNode)Global.QueueUI[0];
                switch (node.Name)
                {
                    // Node names not listed here are removed without any handling.
                    case "m001":
                        ReceiveCheckLogin(node);
                        break;
                    case "m009":
                        ReceiveRegister(node);
                        break;
                    case "m153":
                        ReiceiveCheckUnityVersion(node);
                        break;
                }
                if (Global.QueueUI.Count > 0) Global.QueueUI.RemoveAt(0);
            }
        }
        catch (Exception Ex)
        {
            // The failing node is removed, so the next Update does not throw on the same node
            // again.
            if(Global.QueueUI.Count > 0) Global.QueueUI.RemoveAt(0);
            Debug.Log("Lobby OnUIReceive:" + Ex.Message + " - StackTrace: " + Ex.StackTrace);
        }
    }

    public void ReceiveCheckLogin(System.Xml.XmlNode node)
    {
        // Any suc value other than "1" is reported as a wrong email or password. A missing
        // attribute throws into OnUIReceive's catch.
        if (((System.Xml.XmlNode)node.Attributes["suc"]).Value == "1")
        {
            Global._manager.MyWinner.Email = ((System.Xml.XmlNode)node.Attributes["P01"]).Value;
            Global._manager.MyWinner.Password = ((System.Xml.XmlNode)node.Attributes["P02"]).Value;
            Global._manager.MyWinner.UserID = Convert.ToInt32(((System.Xml.XmlNode)node.Attributes["P03"]).Value);
            Global._manager.MyWinner.NickName = ((System.Xml.XmlNode)node.Attributes["P04"]).Value;
            Global._manager.MyWinner.WinCoin = Convert.ToDouble(((System.Xml.XmlNode)node.Attributes["P05"]).Value, culture);
            Global._manager.MyWinner.GameAvatar = ((System.Xml.XmlNode)node.Attributes["P13"]).Value;
            // Drops the last character of P14, so "abc;" becomes "abc". An empty value throws.
            Global._manager.MyWinner.IPAddress = ((System.Xml.XmlNode)node.Attributes["P14"]).Value.Substring(0, ((System.Xml.XmlNode)node.Attributes["P14"]).Value.Length - 1);
            Global._manager.MyWinner.NumGold = Convert.ToInt32(((System.Xml.XmlNode)node.Attributes["P06"]).Value);
            Global._manager.MyWinner.NumGem = Convert.ToInt32(((System.Xml.XmlNode)node.Attributes["P15"]).Value);
            Global._manager.MyWinner.dataGiftBox = ((System.Xml.XmlNode)node.Attributes["P16"]).Value;
            Global._manager.MyWinner.dataBonusNapThe = ((System.Xml.XmlNode)node.Attributes["P17"]).Value;
            // P19 is comma-separated and only its second field is kept, so "x,5000" gives 5000.
            // This parse uses the device culture, unlike WinCoin.
            Global.TotalJackpot = double.Parse(((System.Xml.XmlNode)node.Attributes["P19"]).Value.Split(',')[1]);
            // Chỉ số gia nhap bang
            Global._manager.MyWinner.BangID = Convert.ToInt32(((System.Xml.XmlNode)node.Attributes["P07"]).Value);
            Global._manager.MyWinner.BangChuID = Convert.ToInt32(((System.Xml.XmlNode)node.Attributes["P11"]).Value);
            Global._manager.MyWinner.BangName = ((System.Xml.XmlNode)node.Attributes["P09"]).Value;
            Global._manager.MyWinner.BangAvatar = ((System.Xml.XmlNode)node.Attributes["P08"]).Value;
            Notice("Đăng nhập thành công", false);

            if (LoginDlg.IsRememberPassword.isOn)
            {
                PlayerPrefs.SetString("Email", LoginDlg.Email.text);
                PlayerPrefs.SetString("Password", LoginDlg.Password.text);
            }
            else
            {
                // Clears every saved preference, not only Email and Password.
                PlayerPrefs.DeleteAll();
            }
            // The scene change comes last, after every player field is filled and the credentials
            // are stored.
            Loader.Load(Loader.Scene.ListGame);
        }
        else
        {
            Notice("Email hoặc mật khẩu không đúng.", false);
        }
    }

    private void ReceiveRegister(System.Xml.XmlNode node)
    {
        // Codes 0, 1 and 3 are rejections and 2 is success; any other value shows nothing. A
        // non-numeric P01 throws into OnUIReceive's catch.
        switch (int.Parse(((System.Xml.XmlNode)node.Attributes["P01"]).Value))
        {
            case 0:
                Notice("Tên Nick đăng ký đã có.", false);
                break;
            case 1:
                Notice("Email đăng ký đã có.", false);
                break;
            case 3:
                Notice("Mật khẩu không được chứa Email.", false);
                break;
            case 2:
                Notice("Đăng ký nick mới thành công.", false);
                // Show Login Dialog
                LoginDlg.Show();
                // Copies the newly registered credentials into the login form, so the user can log
                // in without retyping.
                LoginDlg.Email.text = RegisterDlg.Email.text;
                LoginDlg.Password.text = RegisterDlg.Password.text;

                RegisterDlg.Hide();
                break;
        }
    }

    public void ReiceiveCheckUnityVersion(System.Xml.XmlNode node)
    {
        string Suc = ((System.Xml.XmlNode)node.Attributes["suc"]).Value;
        string Versio = ((System.Xml.XmlNode)node.Attributes["P01"]).Value;
        string Link = ((System.Xml.XmlNode)node.Attributes["P02"]).Value;
        // "0" means this client is outdated: the download page opens at once and the link is kept
        // for the button. Any other value hides the button.
        if(Suc == "0")
        {
            Notice("Phiên bản mới " + Versio + ". Mời bạn tải về.",false);
            Application.OpenURL(Link);
            LinkDownload = Link;
            DownloadButton.gameObject.SetActive(true);
            return;
        }
        DownloadButton.gameObject.SetActive(false);
    }


    /// <summary>
    /// isLoading is passed straight to the loading effect; every caller here passes false.
    /// </summary>
    public void Notice(string msg, bool isLoading)
    {
        LoadingCache.ChangeText(msg, isLoading);
    }

    public void DownloadButtonClick()
    {
        Application.OpenURL(LinkDownload);
    }
}
