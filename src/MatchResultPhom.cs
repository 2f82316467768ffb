/*
 * Fills a match-result panel from server data. SetData clears the four child item views
 * ItemMatchResult1 to ItemMatchResult4, then splits a semicolon-separated string and passes the
 * i-th piece to the i-th child. ParseDataTOP5 reads a node's attributes to fill the TOP5 child
 * with a heading picked by P05, one name and count row per comma-separated entry, and a date line
 * built from P02 and P03. CheckChange copies a Toggle child's state into IsCloseBegin, and Show
 * and Hide switch the whole GameObject on or off.
 */
using System.Collections;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using System;

public class MatchResultPhom : MonoBehaviour {
	public bool IsCloseBegin = true;

    void Start () {
		
	}
	
    void Update()
    {
    }
    public void SetData(string _data)
	{
		// Resetting first means slots that shorter data does not reach are left blank rather than
		// keeping old values, and an empty string leaves all four cleared.
		ResetData ();
        if(_data=="")
        {
            return;
        }
		// For example "a;b" gives ItemMatchResult1 "a" and ItemMatchResult2 "b", while slots 3 and
		// 4 stay reset.
		ArrayList TempArray = new ArrayList(_data.Split(';'));
		for(int i=0;i<TempArray.Count;i++)
		{
			//ItemMatchResult1
			transform.Find("ItemMatchResult"+(i+1)).GetComponent<ItemMatchResultPhom>().SetData(TempArray[i].ToString());

		}
    }
	public void ResetData()
	{
		transform.Find("ItemMatchResult1").GetComponent<ItemMatchResultPhom>().ResetData();
		transform.Find("ItemMatchResult2").GetComponent<ItemMatchResultPhom>().ResetData();
		transform.Find("ItemMatchResult3").GetComponent<ItemMatchResultPhom>().ResetData();
		transform.Find("ItemMatchResult4").GetComponent<ItemMatchResultPhom>().ResetData();
	}
	public void Show()
	{
		gameObject.SetActive(true);
	}
	public void Hide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// IsCloseBegin changes only when this is called, by reading the toggle's isOn at that moment.
	/// </summary>
	public void CheckChange()
	{
		if (transform.Find ("Toggle").GetComponent<Toggle> ().isOn == true) {
			IsCloseBegin = true;
		} else {
			IsCloseBegin = false;
		}
	}

	public void ParseDataTOP5(XmlNode node) {
		
		string sList = node.Attributes["P01"].Value;
		_ = node.Attributes["P04"].Value;
		string sDateFrom = node.Attributes["P02"].Value;
		string sDateTo = node.Attributes["P03"].Value;
		string sDateRange = "Tính từ "+ sDateFrom + " đến "+ sDateTo+" - Thưởng 50 Triệu Cent";
		// int.Parse throws on non-numeric text, and a value outside 1 to 10 matches no case, so
		// DuaTop_txt keeps its previous text.
		int itFlagTop = int.Parse(node.Attributes["P05"].Value);
		switch (itFlagTop) {
		case 1:
			transform.Find ("TOP5").transform.Find ("DuaTop_txt").GetComponent<Text>().text = "ĐUA TOP: Ù Tròn không thắng K";
			break;
		case 2:
			transform.Find ("TOP5").transform.Find ("DuaTop_txt").GetComponent<Text>().text = "ĐUA TOP: Ù Khan không thắng K";
			break;
		case 3:
			transform.Find ("TOP5").transform.Find ("DuaTop_txt").GetComponent<Text>().text = "ĐUA TOP: Ù không ăn gà";
			break;
		case 4:
			transform.Find ("TOP5").transform.Find ("DuaTop_txt").GetComponent<Text>().text = "ĐUA TOP: Chia bài xong có phỏm 3K";
			break;
		case 5:
			transform.Find ("TOP5").transform.Find ("DuaTop_txt").GetComponent<Text>().text = "ĐUA TOP: Ù ăn chốt thắng K thắng ngôi sao may mắn";
			break;
		case 6:
			transform.Find ("TOP5").transform.Find ("DuaTop_txt").GetComponent<Text>().text = "ĐUA TOP: Ù có phỏm 3K";
			break;
		case 7:
			transform.Find ("TOP5").transform.Find ("DuaTop_txt").GetComponent<Text>().text = "ĐUA TOP: Ù đồng hoa";
			break;
		case 8:
			transform.Find ("TOP5").transform.Find ("DuaTop_txt").GetComponent<Text>().text = "ĐUA TOP: Sập hầm K";
			break;
		case 9:
			transform.Find ("TOP5").transform.Find ("DuaTop_txt").GetComponent<Text>().text = "ĐUA TOP: Ù Tròn thắng K";
			break;
		case 10:
			transform.Find ("TOP5").transform.Find ("DuaTop_txt").GetComponent<Text>().text = "ĐUA TOP: Ù Khan thắng K";
			break;
		}
		if (sList != "") {
			ArrayList arrData = new ArrayList (sList.Split (','));
			for (int i = 0; i < arrData.Count; i++) {
				// Entries are split on commas and fields on semicolons, so "x;3,y;1" sets
				// NickName1_txt to "x", Diem1_txt to "3 lần", and row 2 likewise.
				ArrayList arrDataItem = new ArrayList (arrData [i].ToString ().Split (';'));
				transform.Find ("TOP5").transform.Find ("NickName" + (i + 1)+"_txt").GetComponent<Text> ().text = arrDataItem [0].ToString ();
				transform.Find ("TOP5").transform.Find ("Diem" + (i + 1)+"_txt").GetComponent<Text> ().text = arrDataItem [1].ToString () + " lần";
			}
		}
		// The date line is written even when P01 is empty and no rows were updated.
		transform.Find ("TOP5").transform.Find ("date_txt").GetComponent<Text> ().text = sDateRange;
	}

}
