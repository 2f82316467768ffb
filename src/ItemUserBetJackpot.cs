/*
 * Shows one row of the jackpot participants list: ParseData fills bet kind, time and nickname from
 * three comma-separated fields, and Update stripes rows by the parity of Index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemUserBetJackpot : MonoBehaviour
{
    public int Index;
    public JackpotManager gamePlayJackpot;
    void Start()
    {
    }

    void Update()
    {
        // An even Index gives blue and an odd one grey.
        if (Index % 2 == 0)
            GetComponent<Image>().color = new Color(65f / 255f, 151f / 255f, 208f / 255f);
        else GetComponent<Image>().color = Color.grey;
    }

    public void ParseData(string data)
    {
        string[] str = data.Split(',');
        transform.Find("BetKind_txt").GetComponent<Text>().text = str[0];
        transform.Find("Time_txt").GetComponent<Text>().text = str[1];
        transform.Find("Nickname_txt").GetComponent<Text>().text = str[2];
    }
}
