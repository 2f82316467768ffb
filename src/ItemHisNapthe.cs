/*
 * One row of the card top-up history grid. The owning screen writes a raw record into _data. Every
 * frame, Update either parses that record into six text fields or, when it is empty, blanks them
 * all. The row therefore follows _data without any refresh call, and it parses again each frame
 * even if _data has not changed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class ItemHisNapthe : MonoBehaviour {
    /// <summary>
    /// A pipe-separated record of date, network code, serial, card code, face value and status
    /// code. An empty string means the row is blank.
    /// </summary>
    public string _data = "";
      // Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if(_data!="")
        {
            ParseDataItemHisNapthe();
        }
        else
        {
            this.transform.Find("DateTime_txt").GetComponent<Text>().text = "";
            this.transform.Find("Network_txt").GetComponent<Text>().text = "";
            this.transform.Find("Seri_txt").GetComponent<Text>().text = "";
            this.transform.Find("Mathe_txt").GetComponent<Text>().text = "";
            this.transform.Find("MenhGia_txt").GetComponent<Text>().text = "";
            this.transform.Find("Status_txt").GetComponent<Text>().text = "";
        }
	}

    void ParseDataItemHisNapthe()
    {
        // The record needs at least six fields, and fields 1 and 5 must be integers, or this
        // throws.
        string[] arrItemHisNapthe = _data.Split('|');
        this.transform.Find("DateTime_txt").GetComponent<Text>().text = arrItemHisNapthe[0];

        // Network codes 1 to 5 map to fixed short labels. Any other code leaves the text from the
        // previous frame.
        switch(int.Parse(arrItemHisNapthe[1]))
        {
            case 1:
                this.transform.Find("Network_txt").GetComponent<Text>().text = "Mobi";
                break;
            case 2:
                this.transform.Find("Network_txt").GetComponent<Text>().text = "Vina";
                break;
            case 3:
                this.transform.Find("Network_txt").GetComponent<Text>().text = "VTel";
                break;
            case 4:
                this.transform.Find("Network_txt").GetComponent<Text>().text = "Gate";
                break;
            case 5:
                this.transform.Find("Network_txt").GetComponent<Text>().text = "VCoin";
                break;
        }

        this.transform.Find("Seri_txt").GetComponent<Text>().text = arrItemHisNapthe[2];
        this.transform.Find("Mathe_txt").GetComponent<Text>().text = arrItemHisNapthe[3];
        this.transform.Find("MenhGia_txt").GetComponent<Text>().text = Global.FormatNum(arrItemHisNapthe[4]);

        // Status 0 and 3–6 all show as in progress, 1 as failed and 2 as success. Other values
        // leave the earlier text in place.
        switch (int.Parse(arrItemHisNapthe[5]))
        {
            case 0:
            case 3:
            case 4:
            case 5:
            case 6:
                this.transform.Find("Status_txt").GetComponent<Text>().text = "Đang xử lý";
                break;
            case 1:
                this.transform.Find("Status_txt").GetComponent<Text>().text = "Thất bại";
                break;
            case 2:
                this.transform.Find("Status_txt").GetComponent<Text>().text = "Thành công";
                break;
        }
    }
}
