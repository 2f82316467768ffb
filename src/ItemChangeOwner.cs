/*
 * Holds one user entry, filled from an "id,nickname" record, and sends that user's ID to the game
 * server when chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemChangeOwner : MonoBehaviour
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

        // An empty record leaves the earlier values, so UserID stays 0 if nothing was ever parsed.
        if (data == "")
            return;

        string[] _data = data.Split(',');
        UserID = int.Parse(_data[0]);
        NicName = _data[1];
        this.transform.Find("NickName_txt").GetComponent<Text>().text = NicName;

    }

    public void SendChangeOwner()
    {
        // For example, UserID 57 sends "049;57".
        string _mess = "049;" + UserID.ToString();
        Global.clientGAMEBAI.ClientSend(_mess, false);
    }

}
