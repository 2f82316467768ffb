/*
 * Fills one row of the user's bet history: ParseData sets labels and face images from a
 * "|"-separated record, and Update tints the row each frame by whether Index is even or odd.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemOwnerBetBauCua : MonoBehaviour {
    public int Index;
    public GamePlayBauCuaManager gamePlayBauCua;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Even rows get the blue tint and odd rows grey; because it runs every frame, the tint
        // follows any change to Index.
        if (Index % 2 == 0)
        {
            GetComponent<Image>().color = new Color(65f / 255f, 151f / 255f, 208f / 255f);
        }
        else
        {
            GetComponent<Image>().color = Color.grey;
        }
    }

    public void ParseData(string data)
    {
        // Fields are 0 round id, 1 time, 2 bet kind, 3 to 5 dice, 6 stake and 7 payout; a record
        // with fewer than eight fields throws.
        string[] _Data = data.Split('|');
        transform.Find("PhienID_txt").GetComponent<Text>().text = "#" + _Data[0];
        transform.Find("Time_txt").GetComponent<Text>().text = _Data[1];
        transform.Find("CoinBet_txt").GetComponent<Text>().text = Global.FormatNum(_Data[6]);
        transform.Find("CoinReceive_txt").GetComponent<Text>().text = Global.FormatNum(_Data[7]);

        // Kinds and faces 1 to 6 map to XNTrangFace[0] to XNTrangFace[5].
        transform.Find("BetKind_img").GetComponent<Image>().sprite = gamePlayBauCua.XNTrangFace[int.Parse(_Data[2]) - 1];

        // When the first die is zero or below, the three dice images keep whatever sprites they
        // already had.
        if (int.Parse(_Data[3]) > 0)
        {
            transform.Find("XN1").GetComponent<Image>().sprite = gamePlayBauCua.XNTrangFace[int.Parse(_Data[3]) - 1];
            transform.Find("XN2").GetComponent<Image>().sprite = gamePlayBauCua.XNTrangFace[int.Parse(_Data[4]) - 1];
            transform.Find("XN3").GetComponent<Image>().sprite = gamePlayBauCua.XNTrangFace[int.Parse(_Data[5]) - 1];

        }

    }
}
