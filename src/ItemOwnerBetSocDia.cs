/*
 * Shows one row of the player's bet history. ParseData fills the text and tile images from a
 * '|'-separated record, taking sprites from the linked GamePlaySocDiaManager's XNFace, and Update
 * recolours the row each frame by the parity of Index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemOwnerBetSocDia : MonoBehaviour
{
    /// <summary>
    /// Row position in the list. Even rows are drawn blue and odd rows grey.
    /// </summary>
    public int Index;
    public GamePlaySocDiaManager gamePlaySocDia;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Because the colour is reapplied every frame, changing Index later recolours the row
        // without another call. For example, Index 4 gets RGB 65/151/208 scaled to 0–1.
        if (Index % 2 == 0) {
            GetComponent<Image>().color = new Color(65/255.0f, 151/255.0f, 208/255.0f);
        } else
        {
            GetComponent<Image>().color = Color.grey;
        }
    }

    public void ParseData(string data)
    {
        // Needs at least nine fields. Amounts in fields 7 and 8 are shortened, so "5000" displays
        // as "5K".
        string[] info = data.Split('|'); //0#Phien|1Time|2Kind|3XN1|4XN2|5XN3|6XN4|7CoinBet|8CoinSend
        transform.Find("PhienID_txt").GetComponent<Text>().text = "#" + info[0];//Phiên
        transform.Find("Time_txt").GetComponent<Text>().text = info[1];//Thời gian
        transform.Find("CoinBet_txt").GetComponent<Text>().text = ShortMoney(double.Parse(info[7])); //Số xu đặt
        transform.Find("CoinReceive_txt").GetComponent<Text>().text = ShortMoney(double.Parse(info[8])); // Số xu trả thưởng

        // A negative value in field 3 skips the tiles and the even/odd text, leaving whatever the
        // row already showed. Fields 4–6 are then not checked before being used as indexes.
        if(int.Parse(info[3]) >= 0)
        {
            transform.Find("XN1").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[int.Parse(info[3])];
            transform.Find("XN2").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[int.Parse(info[4])];
            transform.Find("XN3").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[int.Parse(info[5])];
            transform.Find("XN4").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[int.Parse(info[6])];
            // SocDiaRule.IsChan on the four tile values decides between the two result labels.
            if (SocDiaRule.IsChan(int.Parse(info[3]), int.Parse(info[4]), int.Parse(info[5]), int.Parse(info[6])))
            {
                transform.Find("KQ_txt").GetComponent<Text>().text = "-CHẴN";
            }
            else
            {
                transform.Find("KQ_txt").GetComponent<Text>().text = "-LẺ";
            }
        }

        // Kinds 1 and 2 show text only. Kinds 3–6 hide the text and show four tiles drawn from
        // XNFace[0] and XNFace[1]: kind 3 uses four 0s, kind 4 four 1s, kind 5 three 0s and one 1,
        // kind 6 three 1s and one 0. Any other kind leaves these fields unchanged.
        switch (int.Parse(info[2]))//Kind
        {
            case 1:
                transform.Find("BetKind_txt").GetComponent<Text>().text = "CHẴN";//Kind
                transform.Find("BetKind").gameObject.SetActive(false);
                break;
            case 2:
                transform.Find("BetKind_txt").GetComponent<Text>().text = "LẺ";//Kind
                transform.Find("BetKind").gameObject.SetActive(false);
                break;
            case 3:
                transform.Find("BetKind_txt").GetComponent<Text>().text = "";//Kind
                transform.Find("BetKind").gameObject.SetActive(true);
                transform.Find("BetKind").transform.Find("XN1").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                transform.Find("BetKind").transform.Find("XN2").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                transform.Find("BetKind").transform.Find("XN3").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                transform.Find("BetKind").transform.Find("XN4").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                break;
            case 4:
                transform.Find("BetKind_txt").GetComponent<Text>().text = "";//Kind
                transform.Find("BetKind").gameObject.SetActive(true);
                transform.Find("BetKind").transform.Find("XN1").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                transform.Find("BetKind").transform.Find("XN2").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                transform.Find("BetKind").transform.Find("XN3").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                transform.Find("BetKind").transform.Find("XN4").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                break;
            case 5:
                transform.Find("BetKind_txt").GetComponent<Text>().text = "";//Kind
                transform.Find("BetKind").gameObject.SetActive(true);
                transform.Find("BetKind").transform.Find("XN1").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                transform.Find("BetKind").transform.Find("XN2").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                transform.Find("BetKind").transform.Find("XN3").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                transform.Find("BetKind").transform.Find("XN4").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                break;
            case 6:
                transform.Find("BetKind_txt").GetComponent<Text>().text = "";//Kind
                transform.Find("BetKind").gameObject.SetActive(true);
                transform.Find("BetKind").transform.Find("XN1").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                transform.Find("BetKind").transform.Find("XN2").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                transform.Find("BetKind").transform.Find("XN3").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                transform.Find("BetKind").transform.Find("XN4").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                break;
        }
    }

    /// <summary>
    /// Divides by the largest of 1e9, 1e6 or 1e3 that Coin reaches and appends B, M or K, keeping
    /// fractions from default formatting. For example, 1500000 becomes "1.5M" and 999 stays "999".
    /// Negative values are never shortened.
    /// </summary>
    public string ShortMoney(double Coin)
    {
        string ForMat = "";
        if (Coin >= 1000000000)
        {
            ForMat = (Coin / 1000000000).ToString() + "B";
        }
        else if (Coin >= 1000000)
        {
            ForMat = (Coin / 1000000).ToString() + "M";
        }
        else if (Coin >= 1000)
        {
            ForMat = (Coin / 1000).ToString() + "K";
        }
        else
        {
            ForMat = Coin.ToString();
        }
        return ForMat;
        
    }
}
