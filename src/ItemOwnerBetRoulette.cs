/*
 * Renders one row of the player's bet history from a '|'-separated record and tints the row by its
 * position, so neighbouring rows alternate between blue and grey.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemOwnerBetRoulette : MonoBehaviour
{
    public int Index;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Recoloured every frame from Index: even rows are blue, odd rows grey.
        if(Index%2==0)
        {
            transform.GetComponent<Image>().color = new Color(0.25490198f, 0.5921569f, 0.8156863f);
        }
        else
        {
            transform.GetComponent<Image>().color = Color.grey;
        }
    }
    /// <summary>
    /// Fields are 0 session ID, 1 time, 2 ListGroup index, 3 winning number, 4 amount bet and 5
    /// amount received. For example, a field 2 of 37 shows 0,1.
    /// </summary>
    public void ParseData(string data)
    {
        
        string[] ObjPhien = data.Split('|');
        transform.Find("PhienID_txt").GetComponent<Text>().text = "#"+ ObjPhien[0];
        transform.Find("Time_txt").GetComponent<Text>().text = ObjPhien[1];
        transform.Find("CoinBet_txt").GetComponent<Text>().text = Global.FormatNum(ObjPhien[4]);
        transform.Find("CoinReceive_txt").GetComponent<Text>().text = Global.FormatNum(ObjPhien[5]);
        transform.Find("KindBet_txt").GetComponent<Text>().text = RouletteRule.NameGoupBet(RouletteRule.ListGroup[int.Parse(ObjPhien[2])]);
        transform.Find("ItemPhienRoulette").GetComponent<ItemPhienRoulette>().Num = int.Parse(ObjPhien[3]);
        
    }
}
