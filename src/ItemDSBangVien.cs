using UnityEngine;
using UnityEngine.UI;

public class ItemDSBangVien : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Record fields: 0 is the member id and 2 is the nickname. An empty record leaves the labels
    /// unchanged.
    /// </summary>
    public void ParseData(string data)
    {
        if (data == "")
            return;
        string[] tmp = data.Split(';');
        this.transform.Find("ID_txt").GetComponent<Text>().text = tmp[0];
        this.transform.Find("NickName_txt").GetComponent<Text>().text = tmp[2];
    }

    public void ItemClick()
    {
        // The id is read back from the row's label and sent with m1009.
        string ID = this.transform.Find("ID_txt").GetComponent<Text>().text;
        string message_send = "m1009;" + ID;
        Global.clientGENERAL.ClientSend(message_send);
    }
}
