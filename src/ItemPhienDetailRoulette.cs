/*
 * Renders one row of a session's bet list from a '|'-separated record, with the same even/odd row
 * tint as the owner-bet rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPhienDetailRoulette : MonoBehaviour {
    public int Index;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Index % 2 == 0)
        {
            transform.GetComponent<Image>().color = new Color(0.25490198f, 0.5921569f, 0.8156863f);
        }
        else
        {
            transform.GetComponent<Image>().color = Color.grey;
        }
    }
    /// <summary>
    /// Fields are 0 time, 1 nickname, 2 amount bet, 3 amount received and 4 ListGroup index, which
    /// is shown through NameGoupBet. For example, 142 shows CHẴN.
    /// </summary>
    public void ParseData(string data)
    {
        
        string[] ObjPhien = data.Split('|');
        transform.Find("Time_txt").GetComponent<Text>().text = ObjPhien[0];
        transform.Find("NickName_txt").GetComponent<Text>().text = ObjPhien[1];
        transform.Find("CoinBet_txt").GetComponent<Text>().text = Global.FormatNum(ObjPhien[2]);
        transform.Find("CoinReceive_txt").GetComponent<Text>().text = Global.FormatNum(ObjPhien[3]);
        transform.Find("KindBet_txt").GetComponent<Text>().text = RouletteRule.NameGoupBet(RouletteRule.ListGroup[int.Parse(ObjPhien[4])]);

    }

}
