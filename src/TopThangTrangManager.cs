using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The weekly top of instant wins (tới trắng).
/// </summary>
public class TopThangTrangManager : MonoBehaviour
{
    /// <summary>
    /// "từ START đến END" then one comma-separated entry per rank, each "nickname;count", e.g.
    /// "từ 1/6 đến 7/6,An;3,Binh;2" puts An with "3 lần" in row 1.
    /// </summary>
    public void ParseData(string data)
    {
        string[] arrData = data.Split(',');
        transform.Find("date_txt").GetComponent<Text>().text = arrData[0];
        for (int i = 1; i < arrData.Length; i++)
        {
            string[] item = arrData[i].Split(';');
            transform.Find("NickName" + i + "_txt").GetComponent<Text>().text = item[0];
            transform.Find("Diem" + i + "_txt").GetComponent<Text>().text = item[1] + " lần";
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
