/*
 * Fills one result row from a comma-separated string, putting its first three fields into the
 * child Text objects NickName_txt, Coin_txt and Note_txt. ResetData blanks the same three labels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ItemMatchResultPhom : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
    public void SetData(string _data)
    {
        // An empty string returns early and leaves the labels as they were; any other string needs
        // at least three comma-separated fields.
        if (_data.Equals(""))
        {
            return;
        }
        ArrayList arrData = new ArrayList(_data.Split(','));
        transform.Find("NickName_txt").GetComponent<Text>().text = arrData[0].ToString();
        transform.Find("Coin_txt").GetComponent<Text>().text = arrData[1].ToString();
        transform.Find("Note_txt").GetComponent<Text>().text = arrData[2].ToString();
    }
    public void ResetData()
    {
        transform.Find("NickName_txt").GetComponent<Text>().text = "";
        transform.Find("Coin_txt").GetComponent<Text>().text = "";
        transform.Find("Note_txt").GetComponent<Text>().text = "";
    }
}
