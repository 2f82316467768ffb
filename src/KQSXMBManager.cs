/*
 * Shows 27 result texts, kq1_txt to kq27_txt under the TextKQ child, by filling them from a
 * comma-separated string, blanking them, or marking all of them "?". Its two button handlers send
 * request strings through Global.clientGENERAL.
 */
using UnityEngine;
using UnityEngine.UI;

public class KQSXMBManager : MonoBehaviour
{
    public GamePlayTIENDOAN gamePlayTIENDOAN;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Reset()
    {
        for (int i = 1; i <= 27; i++)
        {
            transform.Find("TextKQ").transform.Find("kq" + i + "_txt").GetComponent<Text>().text = "";
        }
    }

    public void ParseKQ(string data)
    {

		string[] arrData;
        // The value "-1" puts "?" in every field and returns before any splitting.
        if (data == "-1")
        {
            for (int i = 1; i <= 27; i++)
            {
                transform.Find("TextKQ").transform.Find("kq" + i + "_txt").GetComponent<Text>().text = "?";
            }
            return;
        }

		// Field i takes entry i-1, so the data needs at least 27 entries or the indexing throws;
		// entries past the 27th are ignored.
		arrData = data.Split(','); 
        for (int i = 1; i <= 27; i++)
        {
			transform.Find("TextKQ").transform.Find("kq" + i + "_txt").GetComponent<Text>().text = arrData[i-1];
        }
    }
	public void HistoryOwnerButtonClick() {
		string strSend = "m088" + ";" + 1 + ";" + 0;
		Global.clientGENERAL.ClientSend (strSend, false); 		
	}
	public void WinnerButtonClick() {
		// Sends the text that the date_txt child of gamePlayTIENDOAN shows at that moment, giving
		// "m090;1;<that text>;0".
		string strSend = "m090" + ";" + 1 + ";" + gamePlayTIENDOAN.transform.Find ("date_txt").GetComponent<Text> ().text + ";" + 0;
		Global.clientGENERAL.ClientSend (strSend, false); 		
	}

}
