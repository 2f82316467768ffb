/*
 * Settings panel over five Global flags. Show copies each flag into its toggle, and each
 * _chk_Click handler writes its toggle back into the flag, then reports the new on or off state.
 * The report goes through gameplayPhom.Notice when Global.Screen is 2 and through msgBox on any
 * other screen, so gameplayPhom is used only on that screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour
{
    public GamePlayManager gameplayPhom;
    public MessageBox msgBox;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // The flags are read on each Show rather than once, so reopening the panel reflects values
        // changed elsewhere.
        transform.Find("ReceiveInvite_chk").GetComponent<Toggle>().isOn = Global.AllowInvite;
        transform.Find("ReceiveSound_chk").GetComponent<Toggle>().isOn = Global.isSoundable;
        transform.Find("ReceiveInviteBang_chk").GetComponent<Toggle>().isOn = Global.AllowInviteBang;
        transform.Find("NotReceiveChatViewer_chk").GetComponent<Toggle>().isOn = Global.BanViewChat;
        transform.Find("NotReceiveChatAll_chk").GetComponent<Toggle>().isOn = Global.BanAllChat;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ReceiveInvite_chk_Click()
    {
        // The flag is stored before the report, so the message always matches the new state.
        Global.AllowInvite = transform.Find("ReceiveInvite_chk").GetComponent<Toggle>().isOn;
        if (Global.Screen == 2)
        {
            if (Global.AllowInvite)
            {
                gameplayPhom.Notice("[Bật] Nhận lời mời chơi.");
            }
            else
            {
                gameplayPhom.Notice("[Tắt] Nhận lời mời chơi.");
            }
        }
        else
        {
            if (Global.AllowInvite)
            {
                msgBox.Show("[Bật] Nhận lời mời chơi.");
            }
            else
            {
                msgBox.Show("[Tắt] Nhận lời mời chơi.");
            }
        }
    }

    public void ReceiveSound_chk_Click()
    {
        // Global.isSoundable is taken straight from the toggle, and the message starts with [Bật]
        // when the toggle is on and [Tắt] when it is off.
        Global.isSoundable = transform.Find("ReceiveSound_chk").GetComponent<Toggle>().isOn;
        if (Global.Screen == 2)
        {
            if (Global.isSoundable)
            {
                gameplayPhom.Notice("[Bật] Âm thanh.");
            }
            else
            {
                gameplayPhom.Notice("[Tắt] Âm thanh.");
            }
        }
        else
        {
            if (Global.isSoundable)
            {
                msgBox.Show("[Bật] Âm thanh.");
            }
            else
            {
                msgBox.Show("[Tắt] Âm thanh.");
            }
        }
    }

    public void ReceiveInviteBang_chk_Click()
    {
        // Same pattern for Global.AllowInviteBang: the flag is stored first, then reported through
        // the screen-dependent channel.
        Global.AllowInviteBang = transform.Find("ReceiveInviteBang_chk").GetComponent<Toggle>().isOn;
        if (Global.Screen == 2)
        {
            if (Global.AllowInviteBang)
            {
                gameplayPhom.Notice("[Bật] Nhận lời mời gia nhập Bang.");
            }
            else
            {
                gameplayPhom.Notice("[Tắt] Nhận lời mời gia nhập Bang.");
            }
        }
        else
        {
            if (Global.AllowInviteBang)
            {
                msgBox.Show("[Bật] Nhận lời mời gia nhập Bang.");
            }
            else
            {
                msgBox.Show("[Tắt] Nhận lời mời gia nhập Bang.");
            }
        }
    }

    public void NotReceiveChatViewer_chk_Click()
    {
        // Stores Global.BanViewChat and reports it; this handler only records the flag and filters
        // no chat itself.
        Global.BanViewChat = transform.Find("NotReceiveChatViewer_chk").GetComponent<Toggle>().isOn;
        if (Global.Screen == 2)
        {
            if (Global.BanViewChat)
            {
                gameplayPhom.Notice("[Bật] Không nhận Chat từ người ngồi xem.");
            }
            else
            {
                gameplayPhom.Notice("[Tắt] Không nhận Chat từ người ngồi xem.");
            }
        }
        else
        {
            if (Global.BanViewChat)
            {
                msgBox.Show("[Bật] Không nhận Chat từ người ngồi xem.");
            }
            else
            {
                msgBox.Show("[Tắt] Không nhận Chat từ người ngồi xem.");
            }
        }
    }

    public void NotReceiveChatAll_chk_Click()
    {
        // Stores Global.BanAllChat and reports it; as with the other handlers, only the flag
        // changes here.
        Global.BanAllChat = transform.Find("NotReceiveChatAll_chk").GetComponent<Toggle>().isOn;
        if (Global.Screen == 2)
        {
            if (Global.BanAllChat)
            {
                gameplayPhom.Notice("[Bật] Không nhận Chat từ Tất cả.");
            }
            else
            {
                gameplayPhom.Notice("[Tắt] Không nhận Chat từ Tất cả.");
            }
        }
        else
        {
            if (Global.BanAllChat)
            {
                msgBox.Show("[Bật] Không nhận Chat từ Tất cả.");
            }
            else
            {
                msgBox.Show("[Tắt] Không nhận Chat từ Tất cả.");
            }
        }
    }


}
