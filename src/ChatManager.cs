/*
 * Keeps a scrolling chat log and sends the local player's messages to the server. Update turns
 * Enter into one of two actions: it sends the typed text, or it focuses the input box when the box
 * is empty. Outgoing text goes only through SendChatMessage and is not added to the log here.
 * AppendMessageToChat builds a coloured, prefixed Text object for each incoming line and keeps at
 * most maxMessage of them in messageList.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChatManager : MonoBehaviour {
    public int maxMessage = 25;

    [SerializeField]
    List<Message> messageList = new List<Message>();

    [SerializeField]
    public GameObject chatPanel, textObject;

    [SerializeField]
    public InputField chatBox;

    public Scrollbar verticalScroll;
    public Color systemMessage, userMessage;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update()
    {
        if (chatBox.text != "")
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                SendChatMessage(chatBox.text);
                chatBox.text = "";
            }
        }
        else
        {
            if (!chatBox.isFocused && Input.GetKeyDown(KeyCode.Return))
            {
                chatBox.ActivateInputField();
            }
        }
    }

    public void AppendMessageToChat(int UserID, string text, Message.MessageType messageType)
    {
        string nick = "";

        // The oldest line is evicted before the sender is checked, so a full log loses its oldest
        // entry even when the new message is then dropped.
        if (messageList.Count >= maxMessage)
        {
            Destroy(messageList[0].textObject.gameObject);
            messageList.Remove(messageList[0]);
        }

        // Only positive IDs are looked up as players, and their line is skipped when that player's
        // isReceiveChat is false; any other ID leaves the nick empty.
        if (UserID > 0)
        {
            Winner player = Global._manager.GetWinner(UserID);
            if (!player.isReceiveChat)
                return;
            nick = player.NickName;
        }
        Message newMessage = new Message();
        switch (messageType)
        {
            case Message.MessageType.fromUser:
                text = "[<B>" + nick + "</B>]: " + text;
                break;
            case Message.MessageType.fromSystem:
                text = "[<B>sys</B>]: " + text;
                break;
        }
        newMessage.text = text;

        GameObject newText = Instantiate(textObject, chatPanel.transform);
        newMessage.textObject = newText.GetComponent<Text>();
        newMessage.textObject.text = newMessage.text;
        Color color = MessageTypeColor(messageType);
        // Builds the colour from r, g and b only, so alpha is always 1 whatever the inspector
        // colour holds.
        newMessage.textObject.color = new Color(color.r, color.g, color.b);

        messageList.Add(newMessage);
        verticalScroll.value = 0.0f;
    }

    private Color MessageTypeColor(Message.MessageType messageType)
    {
        // Any type other than fromUser falls back to systemMessage.
        Color color = systemMessage;
        switch (messageType)
        {
            case Message.MessageType.fromUser:
                color = userMessage;
                break;
            case Message.MessageType.fromSystem:
                color = systemMessage;
                break;
        }
        return color;
    }

    public void SendChat_btn_Click()
    {
        SendChatMessage(chatBox.text);
        chatBox.text = "";
    }

    public void Closebtn_Click()
    {
        Hide();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void SendChatMessage(string message)
    {
        if (message.Length > 0 && Global._manager.CanSendChat)
        {
            // Fields are separated by semicolons: 009, nickname, noPlayer, the text, a literal 2,
            // then UserID. Empty text or CanSendChat false sends nothing.
            string data = "009;" + Global._manager.MyWinner.NickName + ";" + Global._manager.MyWinner.noPlayer + ";" + message + ";" + 2 + ";" + Global._manager.MyWinner.UserID;
            Global.clientGAMEBAI.ClientSend(data, true);
        }
    }

}
