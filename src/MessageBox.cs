/*
 * Message pairs a text with a UI Text, and MessageBox shows or hides a window that shows one
 * message.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Message
{
    public string text;
    public Text textObject;

    public enum MessageType
    {
        fromUser, fromSystem
    }
}

public class MessageBox : MonoBehaviour
{
    public GameObject window;
    public Text messageText;

    public void Show(string message)
    {
        // The text is set before the window turns on, so the window never opens showing the old
        // message.
        messageText.text = message;
        window.SetActive(true);
    }

    // Call this to deactivate the message box
    public void Hide()
    {
        window.SetActive(false);
    }
}
