/*
 * Holds one user entry, filled from an "id,nickname" record, and asks the server to remove that
 * user.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemKickUser : MonoBehaviour
{
    int UserID;
    string NicName;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ParseData(string data)
    {

        // An empty record keeps the earlier values.
        if (data == "")
            return;

        string[] _data = data.Split(',');
        UserID = int.Parse(_data[0]);
        NicName = _data[1];
        this.transform.Find("NickName_txt").GetComponent<Text>().text = NicName;

    }

    public void SendKickUser()
    {
        // The request is sent only when the local player is dealer and no game is in progress;
        // otherwise the click does nothing.
        if ((Global._manager.MyWinner.isDealer) && (!Global._manager.isPlaying))
        {
            string _mess = "046;" + UserID.ToString();
            Global.clientGAMEBAI.ClientSend(_mess, false);
        }
    }

}
