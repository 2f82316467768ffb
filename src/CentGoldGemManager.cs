/*
 * Shows the player's Cent, Gold and Gem totals and sends requests to convert between them. Awake
 * publishes the component as the static Instance, Start asks the server for the user's info, and
 * Update repaints the three totals every frame from Global._manager.MyWinner. UpdateKindResult
 * only stores a result code. The next Update turns that code into a message box text and clears
 * it, so the text is always written from the frame loop and not by the caller.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CentGoldGemManager : MonoBehaviour
{

    public Text Cent;
    public Text Gold;
    public Text Gem;
    public InputField NumGemChange;
    public ToggleGroupCentGoldGem GroupCentGoldGem;
    public Text messageBox;
    /// <summary>
    /// Pending result code from UpdateKindResult. 0 means nothing is pending, and 1 to 5 each
    /// select a fixed message in Update. Any other positive value is cleared without changing the
    /// text, while a negative value is never cleared.
    /// </summary>
    private int _kindReturn;

    static CentGoldGemManager _CentGoldGemManager;

    /// <summary>
    /// Returns the last instance whose Awake ran, and null before any has run.
    /// </summary>
    public static CentGoldGemManager Instance
    {
        get
        {
            return _CentGoldGemManager;
        }
    }

    void Awake()
    {
        _CentGoldGemManager = this; // reset the static reference
    }
    // Start is called before the first frame update
    void Start()
    {
        Global.clientGENERAL.SendRequestInfoUser(Global._manager.MyWinner.UserID);
    }

    // Update is called once per frame
    void Update()
    {
        // Any exception while reading or formatting the totals, such as a null reference, is
        // logged and the frame ends. If this happens before the switch, a pending code stays set
        // and is handled on a later frame.
        try
        {
            Cent.text = Global.FormatNum(Global._manager.MyWinner.WinCoin.ToString()) + " Cent";
            Gold.text = Global.FormatNum(Global._manager.MyWinner.NumGold.ToString()) + " Gold";
            Gem.text = Global.FormatNum(Global._manager.MyWinner.NumGem.ToString()) + " Gem";
            if (_kindReturn > 0)
            {
                switch (_kindReturn)
                {
                    case 1:
                        {
                            messageBox.text = "Đổi Cent qua Gold thành công.";
                            break;
                        }
                    case 2:
                        {
                            messageBox.text = "Đổi Gold qua Cent thành công.";
                            break;
                        }
                    case 3:
                        {
                            messageBox.text = "Đổi Gem qua Cent thành công.";
                            break;
                        }
                    case 4:
                        {
                            messageBox.text = "Bạn phải có 300tr Cent mới được đổi Gold.";
                            break;
                        }
                    case 5:
                        {
                            messageBox.text = "Bạn không được đổi Gold khi ván chơi cũ chưa kết thúc.";
                            break;
                        }
                }
                // Cleared after one use so each result writes its message once, and text written
                // elsewhere is not overwritten on every frame.
                _kindReturn = 0;
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ChangeButtonClick Update" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    public void BackButtonClick()
    {
        Loader.Load(Loader.Scene.ListGame);
    }
    /// <summary>
    /// Sends one conversion request chosen by the selected toggle's GameObject name: kind 1 or 2
    /// with amount 1, or kind 3 with the typed Gem count. These kinds match result codes 1 to 3 in
    /// Update. An unknown toggle name sends nothing. The message box is emptied first so an old
    /// result does not stay on screen.
    /// </summary>
    public void ChangeButtonClick()
    {
        try
        {
            messageBox.text = "";
            switch (GroupCentGoldGem.GetCurrentChildName())
            {
                case "ToggleCentToGold":
                    Global.clientGENERAL.SendRequestChangeCentGoldGem(Global._manager.MyWinner.UserID, 1, 1);
                    break;
                case "ToggleGoldToCent":
                    Global.clientGENERAL.SendRequestChangeCentGoldGem(Global._manager.MyWinner.UserID, 2, 1);
                    break;
                case "ToggleGemToCent":
                    // int.Parse throws on empty or non-numeric text. The catch below only logs it,
                    // so nothing is sent and no message is shown.
                    if (int.Parse(NumGemChange.text) > 0)
                    {
                        Global.clientGENERAL.SendRequestChangeCentGoldGem(Global._manager.MyWinner.UserID, 3, int.Parse(NumGemChange.text));
                    }
                    else
                    {
                        messageBox.text = "Số Gem đổi phải > 0";
                    }
                    break;
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ChangeButtonClick " + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Only stores the code, and the message appears on the next Update.
    /// </summary>
    public void UpdateKindResult(int kind)
    {
        _kindReturn = kind;
    }
}
