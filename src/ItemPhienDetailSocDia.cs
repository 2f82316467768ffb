/*
 * Fills one row of a bet-detail list from a pipe-separated record and tints it by position.
 * ParseData writes the first four fields into child Text objects found by name. It then turns the
 * fifth field, a kind number, into either a text label or four sprites taken from
 * gamePlaySocDia.XNFace. Update runs every frame and recolours the row from Index, so Index can
 * change at any time and the colour follows on the next frame. The row needs children named
 * Time_txt, NickName_txt, CoinBet_txt, CoinReceive_txt, KindBet_txt, and KindBet_img with XN1 to
 * XN4 under it; otherwise Find returns null and the lookup throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPhienDetailSocDia : MonoBehaviour
{
    /// <summary>
    /// Row position, used only for the alternating colour: Index 0, 2 and 4 get the blue tint,
    /// while 1, 3 and 5 get grey.
    /// </summary>
    public int Index;

    /// <summary>
    /// Supplies the XNFace sprite array; it must be assigned before ParseData meets kinds 3 to 6.
    /// </summary>
    public GamePlaySocDiaManager gamePlaySocDia;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Index % 2 == 0)
        {
            // Each channel is divided by 255 because Unity's Color takes channels in the range 0
            // to 1.
            GetComponent<Image>().color = new Color(65f / 255, 151f / 255, 208f / 255);
        }
        else
        {
            GetComponent<Image>().color = Color.grey;
        }
    }

    /// <summary>
    /// The record needs at least five fields, in the order time, nickname, coin bet, coin received,
    /// kind. Fewer fields throw on indexing, and a non-numeric kind throws in int.Parse. For
    /// example, "t|n|1000|2500|5" shows both amounts through Global.FormatNum and the three-and-one
    /// sprite pattern.
    /// </summary>
    public void ParseData(string data)
    {
        string[] arr = data.Split('|');
        transform.Find("Time_txt").GetComponent<Text>().text = arr[0];
        transform.Find("NickName_txt").GetComponent<Text>().text = arr[1];
        transform.Find("CoinBet_txt").GetComponent<Text>().text = Global.FormatNum(arr[2]);
        transform.Find("CoinReceive_txt").GetComponent<Text>().text = Global.FormatNum(arr[3]);
        // Kinds 1 and 2 show a word and hide the image, while kinds 3 to 6 clear the word and show
        // four sprites. Any other number matches no case, so the kind text and image keep whatever
        // an earlier call set.
        switch (int.Parse(arr[4]))
        {
            case 1:
                transform.Find("KindBet_txt").GetComponent<Text>().text = "CHẴN";
                transform.Find("KindBet_img").gameObject.SetActive(false);
                break;
            case 2:
                transform.Find("KindBet_txt").GetComponent<Text>().text = "LẺ";
                transform.Find("KindBet_img").gameObject.SetActive(false);
                break;
            // Kind 3 puts XNFace[0] on all four slots; kind 4 below puts XNFace[1] on all four.
            case 3:
                transform.Find("KindBet_txt").GetComponent<Text>().text = "";
                transform.Find("KindBet_img").gameObject.SetActive(true);
                transform.Find("KindBet_img").Find("XN1").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                transform.Find("KindBet_img").Find("XN2").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                transform.Find("KindBet_img").Find("XN3").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                transform.Find("KindBet_img").Find("XN4").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                break;
            case 4:
                transform.Find("KindBet_txt").GetComponent<Text>().text = "";
                transform.Find("KindBet_img").gameObject.SetActive(true);
                transform.Find("KindBet_img").Find("XN1").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                transform.Find("KindBet_img").Find("XN2").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                transform.Find("KindBet_img").Find("XN3").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                transform.Find("KindBet_img").Find("XN4").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                break;
            // Kinds 5 and 6 show three of one face and one of the other: 5 is three XNFace[0] and
            // one XNFace[1], and 6 is the reverse, with the odd one always in XN4.
            case 5:
                transform.Find("KindBet_txt").GetComponent<Text>().text = "";
                transform.Find("KindBet_img").gameObject.SetActive(true);
                transform.Find("KindBet_img").Find("XN1").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                transform.Find("KindBet_img").Find("XN2").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                transform.Find("KindBet_img").Find("XN3").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                transform.Find("KindBet_img").Find("XN4").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                break;
            case 6:
                transform.Find("KindBet_txt").GetComponent<Text>().text = "";
                transform.Find("KindBet_img").gameObject.SetActive(true);
                transform.Find("KindBet_img").Find("XN1").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                transform.Find("KindBet_img").Find("XN2").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                transform.Find("KindBet_img").Find("XN3").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[1];
                transform.Find("KindBet_img").Find("XN4").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[0];
                break;
        }


    }
}
