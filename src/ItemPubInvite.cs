/*
 * Shows one user in an invite list and reports whether that user's invite toggle is checked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class ItemPubInvite : MonoBehaviour
{
    public int UserID = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ParseData(string _data)
    {
        string[] str = _data.Split(',');
        // Fields are user ID, nickname and coin; int.Parse throws if the first field is not a
        // whole number.
        UserID = int.Parse(str[0]);
        transform.Find("Nickname_txt").GetComponent<Text>().text = str[1];
        transform.Find("Coin_txt").GetComponent<Text>().text = Global.FormatNum(str[2]) + " Cent";
        // Gives each row a name unique to its user ID.
        this.name = "ItemPUB" + UserID;
    }

    public bool IsInvite()
    {
        // Reads the "invite_chk" toggle, the same toggle that RemoveSelectInvite clears.
        return transform.Find("invite_chk").GetComponent<Toggle>().isOn;
    }

    public void RemoveSelectInvite()
    {
        transform.Find("invite_chk").GetComponent<Toggle>().isOn = false;
    }
}
