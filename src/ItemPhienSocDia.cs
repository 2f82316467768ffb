/*
 * Holds one past round's id and four values, and shows a single sprite chosen by
 * SocDiaRule.IsChan. On click it asks the server for that round's bet details with an encrypted
 * 008 message.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPhienSocDia : MonoBehaviour
{
    public int XN1;
    public int XN2;
    public int XN3;
    public int XN4;
    public int PhienID;
    public GamePlaySocDiaManager GamePlay;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Expects the id and then four integers. For example, "42|0|0|1|1" has two zeros, so IsChan is
    /// true and XNFace[0] is shown.
    /// </summary>
    public void ParseData(string data)
    {
        string[] arr = data.Split('|');
        PhienID = int.Parse(arr[0]);
        XN1 = int.Parse(arr[1]);
        XN2 = int.Parse(arr[2]);
        XN3 = int.Parse(arr[3]);
        XN4 = int.Parse(arr[4]);
        if (SocDiaRule.IsChan(XN1, XN2, XN3, XN4))
        {
            GetComponent<Image>().sprite = GamePlay.XNFace[0];
        }
        else
        {
            GetComponent<Image>().sprite = GamePlay.XNFace[1];
        }
    }


    public void ItemClick()
    {
        // For PhienID 42 this builds "008;42;0", and passing false makes ClientSend encrypt it.
        string txt = "008;" + PhienID + ";0";
        GamePlay.XMLSocket.ClientSend(txt, false);
    }
}
