/*
 * Shows one row of the jackpot winners list, striped by the parity of Index like the other jackpot
 * rows.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemWinnerJackpot : MonoBehaviour
{
    public int Index;
    public JackpotManager gamePlayJackpot;

    void Start()
    {
    }

    void Update()
    {
        if (Index % 2 == 0)
            GetComponent<Image>().color = new Color(65f / 255f, 151f / 255f, 208f / 255f);
        else GetComponent<Image>().color = Color.grey;
    }

    public void ParseData(string data)
    {
        // Field order differs from the other rows: time comes first, then bet kind, a coin amount
        // formatted by Global.FormatNum, and nickname. Fewer than four fields throws
        // IndexOutOfRangeException.
        string[] str = data.Split(',');
        transform.Find("BetKind_txt").GetComponent<Text>().text = str[1];
        transform.Find("Time_txt").GetComponent<Text>().text = str[0];
        transform.Find("Coin_txt").GetComponent<Text>().text = Global.FormatNum(str[2]);
        transform.Find("Nickname_txt").GetComponent<Text>().text = str[3];
    }
}
