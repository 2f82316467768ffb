/*
 * Registration panel that checks its fields in order. Each failed check shows a notice through the
 * Login manager and returns, so only the first problem is reported. Only when every check passes
 * are the nickname, email and password sent to Global.clientGENERAL. Back returns to the login
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class RegisterDialog : MonoBehaviour 
{
    public Login LoginManager;

    public InputField   NickName;
	public InputField	Email;			
    public InputField   Password;
	public InputField	RePassword;


	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void BackLoginButtonClick()
    {
        LoginManager.LoginDlg.Show();
        LoginManager.RegisterDlg.Hide();
    }


    public void RegisterButtonClick()
    {
        if(NickName.text == "")
        {
            LoginManager.Notice("Tên nick không được bỏ trống.", false);
            return;
        }
        if(Email.text == "")
        {
            LoginManager.Notice("Email khong được bỏ trống.", false);
            return;
        }
        // Only equality is tested, so two empty passwords pass here; the nickname and email are
        // the only fields rejected when empty.
        if (Password.text != RePassword.text)
        {
            LoginManager.Notice("Mật khẩu xác nhận không giống nhau. Mời nhập lại...", false);
            return;
        }


        Global.clientGENERAL.SendRegister(NickName.text, Email.text, Password.text);
    }
}
