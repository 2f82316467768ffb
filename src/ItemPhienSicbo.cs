/*
 * Shows one past session in the history list with its three point images. When clicked, it asks
 * the server for that session's bet detail.
 */
using UnityEngine;

public class ItemPhienSicbo : MonoBehaviour
{
	public int XN1;
	public int XN2;
	public int XN3;
	public int PhienID;
	public GamePlaySicboManager GamePlay;
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{

	}

	/*
	 Format: PhienID|1|1|1|10000
		*/
	public void ParseData(string data)
	{
		// Example: "42|1|3|6|10000" sets PhienID to 42 and shows XNTrangFace[0], [2] and [5]. The
		// fifth field is not read.
		string[] arrDATA = data.Split('|');
		PhienID = int.Parse(arrDATA[0]);
		XN1 = int.Parse(arrDATA[1]);
		XN2 = int.Parse(arrDATA[2]);
		XN3 = int.Parse(arrDATA[3]);

		UnityEngine.UI.Image XN1Img = transform.Find("XN1").GetComponent<UnityEngine.UI.Image>();
		UnityEngine.UI.Image XN2Img = transform.Find("XN2").GetComponent<UnityEngine.UI.Image>();
		UnityEngine.UI.Image XN3Img = transform.Find("XN3").GetComponent<UnityEngine.UI.Image>();

		XN1Img.sprite = GamePlay.XNTrangFace[XN1 - 1];
		XN2Img.sprite = GamePlay.XNTrangFace[XN2 - 1];
		XN3Img.sprite = GamePlay.XNTrangFace[XN3 - 1];

	}

	public void ItemClick()
    {
        // Sends e.g. "008;42;0"; the reply reaches ProcessDataDetailPHIEN in the manager.
        string _send = PubMessage_Sicbo.DetailBetPhienMK + ";" + PhienID + ";" + 0;
        GamePlay.XMLSocket.ClientSend(_send);
    }
}
