/*
 * Shows one row of a jackpot list: ParseData puts the first two comma-separated fields into the
 * bet-kind and time labels, and Update recolors the row every frame by the parity of Index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemOwnerBetJackpot : MonoBehaviour
{
    public int Index;
    public JackpotManager gamePlayJackpot;
    void Start()
    {
    }

    void Update()
    {
        // Even rows are blue and odd rows grey, which gives alternating stripes.
        if (Index % 2 == 0)
            GetComponent<Image>().color = new Color(65f / 255f, 151f / 255f, 208f / 255f);
        else GetComponent<Image>().color = Color.grey;
    }

    public void ParseData(string data)
    {
        string[] str = data.Split(',');
        transform.Find("BetKind_txt").GetComponent<Text>().text = str[0];
        transform.Find("Time_txt").GetComponent<Text>().text = str[1];
    }
}
