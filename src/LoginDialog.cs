/*
 * Login panel that shows a notice through the shared Login manager and sends the typed email and
 * password to Global.clientGENERAL. Show and Hide switch the panel's GameObject on and off.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginDialog : MonoBehaviour 
{
    public Login LoginManager;
    public InputField	Email;			
    public InputField   Password;
    public Toggle IsRememberPassword;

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

    public void LoginButtonClick()
    {
        LoginManager.Notice("Đang đăng nhập", true);
        Global.clientGENERAL.SendCheckLogin(Email.text, Password.text);
    }

    public void RegisterButtonClick()
    {
        // Swaps to registration through the manager's references to both dialogs, not by hiding
        // this object directly.
        LoginManager.LoginDlg.Hide();
        LoginManager.RegisterDlg.Show();
    }
}
