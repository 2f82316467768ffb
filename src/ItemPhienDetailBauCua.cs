/*
 * Fills one row of a round's detail list: ParseData sets time, nickname, stake, payout and
 * bet-kind image from a "|"-separated record, and Update tints the row every frame by the parity
 * of Index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPhienDetailBauCua : MonoBehaviour {
    public int Index;
    public GamePlayBauCuaManager gamePlayBauCua;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Index % 2 == 0)
        {
            GetComponent<Image>().color = new Color(65f / 255f, 151f / 255f, 208f / 255f);
        }
        else
        {
            GetComponent<Image>().color = Color.grey;
        }
    }

    public void ParseData(string data)
    {
        // Fields are 0 time, 1 nickname, 2 stake, 3 payout and 4 bet kind; kind k uses
        // XNTrangFace[k - 1], so it must be 1 to 6.
        string[] _Data = data.Split('|');
        transform.Find("Time_txt").GetComponent<Text>().text = _Data[0];
        transform.Find("NickName_txt").GetComponent<Text>().text = _Data[1];
        transform.Find("CoinBet_txt").GetComponent<Text>().text = Global.FormatNum(_Data[2]);
        transform.Find("CoinReceive_txt").GetComponent<Text>().text = Global.FormatNum(_Data[3]);
        transform.Find("KindBet_img").GetComponent<Image>().sprite = gamePlayBauCua.XNTrangFace[int.Parse(_Data[4]) - 1];

    }
}
