/*
 * Fills one ranking row from a comma-separated record. It shows Index as the rank and fields 1 and
 * 2 as nickname and points, so Index must be set before ParseData.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTopNapTuan : MonoBehaviour {
    public int Index = 0;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ParseData(string data)
    {
        string[] arr = data.Split(',');

        this.transform.Find("STT_txt").GetComponent<Text>().text = Index+"";
        this.transform.Find("Nickname_txt").GetComponent<Text>().text = arr[1];
        this.transform.Find("Point_txt").GetComponent<Text>().text = arr[2];
    }
}
