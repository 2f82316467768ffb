/*
 * Fills one row of the round list: ParseData stores the round id and three dice from an
 * "id|d1|d2|d3" record and shows each die's face, and ItemClick asks the server for that round's
 * details.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPhienBauCua : MonoBehaviour {
    public int XN1;
    public int XN2;
    public int XN3;
    public int PhienID;
    public GamePlayBauCuaManager GamePlay;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ParseData(string data)
    {
        string[] _data = data.Split('|');
        PhienID =int.Parse( _data[0]);
        XN1 = int.Parse(_data[1]);
        XN2 = int.Parse(_data[2]);
        XN3 = int.Parse(_data[3]);

        Image img_XN1 = transform.Find("XN1").GetComponent<Image>();
        Image img_XN2 = transform.Find("XN2").GetComponent<Image>();
        Image img_XN3 = transform.Find("XN3").GetComponent<Image>();

        // Face n uses XNTrangFace[n - 1]; a face of 0 would index -1 and throw.
        img_XN1.sprite = GamePlay.XNTrangFace[XN1 - 1];
        img_XN2.sprite = GamePlay.XNTrangFace[XN2 - 1];
        img_XN3.sprite = GamePlay.XNTrangFace[XN3 - 1];

    }

    public void ItemClick()
    {
        // For round 42 this sends "008;42;0"; the reply is handled by ProcessDataDetailPHIEN.
        string mLogin = "008;" + PhienID+";0";
        GamePlay.XMLSocket.ClientSend(mLogin, false);
    }
}
