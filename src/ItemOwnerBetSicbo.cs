/*
 * Fills one row of the user's bet history from a '|'-separated record. Every frame it recolors the
 * row by whether Index is even or odd, so neighbouring rows alternate.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemOwnerBetSicbo : MonoBehaviour
{
	public int Index; //Dùng set màu dòng
	public GamePlaySicboManager gamePlaySicbo;

	void Start()
	{
		
	}

	void Update()
	{
		// An even Index, e.g. 4, gets the custom RGB color and an odd one, e.g. 5, gets grey. The
		// color is reapplied every frame.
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
		// Fields: 0 session, 1 time, 2 kind, 3–5 point values, 6 bet amount, 7 amount received.
		string[] DataDetail = data.Split('|');
		transform.Find("PhienID_txt").GetComponent<Text>().text = "#" + DataDetail[0];
		transform.Find("Time_txt").GetComponent<Text>().text = DataDetail[1];
		transform.Find("CoinBet_txt").GetComponent<Text>().text = Global.FormatNum(DataDetail[6]);
		transform.Find("CoinReceive_txt").GetComponent<Text>().text = Global.FormatNum(DataDetail[7]);
		transform.Find("KindBet_txt").GetComponent<Text>().text = DataDetail[2];

		// A zero first point value leaves the three images unchanged. Otherwise each value v
		// selects XNTrangFace[v - 1].
		if (int.Parse(DataDetail[3]) > 0)
		{
			transform.Find("XN1").GetComponent<Image>().sprite = gamePlaySicbo.XNTrangFace[int.Parse(DataDetail[3]) - 1];
			transform.Find("XN2").GetComponent<Image>().sprite = gamePlaySicbo.XNTrangFace[int.Parse(DataDetail[4]) - 1];
			transform.Find("XN3").GetComponent<Image>().sprite = gamePlaySicbo.XNTrangFace[int.Parse(DataDetail[5]) - 1];
		}
	}
}
