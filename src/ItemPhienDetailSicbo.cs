/*
 * Fills one row of a session's bet detail from a '|'-separated record. Every frame it recolors the
 * row by whether Index is even or odd, so neighbouring rows alternate.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPhienDetailSicbo : MonoBehaviour
{
	public int Index; //Dùng set màu dòng
	void Start()
	{
		
	}

	void Update()
	{
		if (Index % 2 == 0)
		{
			GetComponent<Image>().color = new Color(65/255f, 151/255f, 208/255f);
		}
		else
		{
			GetComponent<Image>().color = Color.grey;
		}

	}

	public void ParseData(string data)
	{
		// Fields: 0 time, 1 nickname, 2 bet amount, 3 amount received, 4 kind. The two amounts are
		// formatted with Global.FormatNum.
		string[] DataDetail = data.Split('|');
		transform.Find("Time_txt").GetComponent<Text>().text = DataDetail[0];
		transform.Find("NickName_txt").GetComponent<Text>().text = DataDetail[1];
		transform.Find("CoinBet_txt").GetComponent<Text>().text = Global.FormatNum(DataDetail[2]);
		transform.Find("CoinReceive_txt").GetComponent<Text>().text = Global.FormatNum(DataDetail[3]);
		transform.Find("KindBet_txt").GetComponent<Text>().text = DataDetail[4];
	}
}
