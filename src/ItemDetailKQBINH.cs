using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One pair of seats in the Mậu binh result: the two nicks, a mark under whoever won each of the
/// three rows, and the points the first seat won (negative when it lost).
/// </summary>
public class ItemDetailKQBINH : MonoBehaviour
{
    public void Reset()
    {
        foreach (string textName in new[] { "NickName1_txt", "NickName2_txt", "Chi1_1_txt", "Chi1_2_txt", "Chi2_1_txt", "Chi2_2_txt", "Chi3_1_txt", "Chi3_2_txt", "Chi_txt" })
        {
            transform.Find(textName).GetComponent<Text>().text = "";
        }
    }

    /// <summary>
    /// A BINHBoard.MatchResult row: seat, opponent seat, rows 1-3 (1 won, -1 lost, 0 tie), points,
    /// sweep count.
    /// </summary>
    public void ParseData(string _data)
    {
        string[] arrData = _data.Split(',');
        BINHBoard Main = FindObjectOfType<GamePlayManager_BINH>().Main;
        transform.Find("NickName1_txt").GetComponent<Text>().text = Main.GetNickNameByNoPlayer(int.Parse(arrData[0]));
        transform.Find("NickName2_txt").GetComponent<Text>().text = Main.GetNickNameByNoPlayer(int.Parse(arrData[1]));
        for (int i = 1; i <= 3; i++)
        {
            transform.Find("Chi" + i + "_1_txt").GetComponent<Text>().text = BINHRule.TextCompareChi(int.Parse(arrData[i + 1]));
            transform.Find("Chi" + i + "_2_txt").GetComponent<Text>().text = BINHRule.TextCompareChi(-int.Parse(arrData[i + 1]));
        }
        transform.Find("Chi_txt").GetComponent<Text>().text = arrData[5] + " chi";
    }
}
