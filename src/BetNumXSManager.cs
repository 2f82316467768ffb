/*
 * Shows a bet panel for one number and stores the number and bet kind passed to ParseData. Kind 1
 * is labelled x80 and any other kind x3.5. On a bet click it checks the amount typed into
 * Cent_txt, sends a semicolon-joined message through Global.clientGENERAL, and hides the panel.
 * ParseData must run before BetButtonClick so the message carries the chosen number and kind.
 */
using UnityEngine;
using UnityEngine.UI;
public class BetNumXSManager : MonoBehaviour
{
    public GamePlayTIENDOAN gameplayTIENDOAN;
    string NumBetXS;
    int KindBetXS;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    
    private void Update()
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
    public void ParseData(string Num,int KindBet)
    {
        NumBetXS = Num;
        KindBetXS = KindBet;
        transform.Find("num_txt").GetComponent<Text>().text = Num;
        if (KindBet == 1)
        {
            transform.Find("kindbet_txt").GetComponent<Text>().text = "x80";
            transform.Find("tile_txt").GetComponent<Text>().text = "Tỉ lệ 1:80";
        }
        else
        {
            transform.Find("kindbet_txt").GetComponent<Text>().text = "x3.5";
            transform.Find("tile_txt").GetComponent<Text>().text = "Tỉ lệ 1:3.5";
        }
    }
    public void BetButtonClick()
    {
        // The amount must be a positive multiple of 1,000,000: 2,500,000 leaves 500,000 and is
        // rejected, and 0 passes the modulo test but fails the <= 0 test.
        if (double.Parse(transform.Find("Cent_txt").GetComponent<InputField>().text) % 1000000 != 0 || double.Parse(transform.Find("Cent_txt").GetComponent<InputField>().text) <= 0)
        {
            gameplayTIENDOAN.Notice("Cent tiên đoán phải chia hết cho 1.000.000");
            return;
        }
        // A valid multiple is still refused when it exceeds the player's current WinCoin.
        if (double.Parse(transform.Find("Cent_txt").GetComponent<InputField>().text) > Global._manager.MyWinner.WinCoin)
        {
            gameplayTIENDOAN.Notice("Bạn không đủ Cent để tiên đoán.");
            return;
        }
        // Fields go in a fixed order: prefix, the amount text as typed, the stored number, the
        // kind, then the gameplay panel's date_txt text.
        string ketqua = "m089;" + transform.Find("Cent_txt").GetComponent<InputField>().text + ";"+NumBetXS+";"+KindBetXS+";"+ gameplayTIENDOAN.transform.Find("date_txt").GetComponent<Text>().text;

        Global.clientGENERAL.ClientSend(ketqua, false);
        Hide();
    }
}
