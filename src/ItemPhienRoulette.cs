/*
 * Shows one past winning number as a coloured chip and, when clicked, asks the server for that
 * session's bets.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPhienRoulette : MonoBehaviour {

    /// <summary>
    /// Set by ListPhienRouletteManager; Update redraws the label and colour from Num every frame.
    /// </summary>
    public int Num,PhienID;
    public GamePlayRouletteManager GamePlay;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.Find("Text").GetComponent<Text>().text = Num.ToString();
        SetColor();
    }
   private void SetColor()
    {
        // Underscores delimit each number so a search cannot hit part of another. Num 2 looks for
        // _2_, which _12_ does not contain, so 2 is black, while 3 is red and 0 is green.
        string RedNum = "_1_3_5_7_9_12_14_16_18_19_21_23_25_27_30_32_34_36_";
        if (Num == 0)
        {
            transform.GetComponent<Image>().color = new Color(0.14901961f, 0.79607844f, 0.14901961f);
        } else
       if (RedNum.IndexOf("_" + Num + "_") > -1)
        {
            transform.GetComponent<Image>().color = Color.red;
        }
        else
        {
            transform.GetComponent<Image>().color = Color.black;
        }
    }
    public void ItemClick()
    {
        // Sends 008;PhienID;0, so GamePlay must be assigned first; the reply goes to
        // ProcessDataDetailPHIEN.
        string strSend = "008;" + PhienID+";" +0;
        GamePlay.XMLSocket.ClientSend(strSend);
    }

}
