/*
 * Dealer settings panel. Show rebuilds the change-owner and kick lists from
 * Global._manager.ListWinner, and the lock toggle sends a 043 message for the current board. Rows
 * in both lists are cloned from prefabs and given an "ID,nickname" string through ParseData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingDealerManager : MonoBehaviour
{
    public GameObject containUserChangeOwner;
    public ItemChangeOwner itemChangeOwner;
    public GameObject containKickUser;
    public ItemKickUser itemKickUser;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Show()
    {
        gameObject.SetActive(true);
        ParseListUserChangeOwner();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void CloseBtn_Click()
    {
        Hide();
    }

    public void OnOffLockChk_Click()
    {
        // Only the dealer in group type 2 sends the lock state; anyone else just closes the panel.
        if (Global._manager.MyWinner.isDealer && Global._manager.CurrentGroupType == 2)
        {
            var onoff = transform.Find("onoffLock_chk").GetComponent<Toggle>().isOn;
            string data = "043;" + Global._manager.boardID + ";" + (onoff ? "1" : "0");
            Global.clientGAMEBAI.ClientSend(data, false);
            Hide();
        }
        else
            Hide();
    }

    public void ParseListUserChangeOwner()
    {
        string strListUserChangeOwner = "";
        string strListUserToKick = "";
        RemoveAll(containUserChangeOwner);
        RemoveAll(containKickUser);
        // Iterates a copy of ListWinner, so changes to it during the loop cannot break
        // enumeration. Rows follow Hashtable order, which is not sorted.
        foreach (Winner winner in new Hashtable(Global._manager.ListWinner).Values)
        {
            // Both lists stay empty unless the local player is dealer, and both leave the local
            // player out; the change-owner list also requires isPlayer.
            if (winner.isPlayer && winner.UserID != Global._manager.MyWinner.UserID && Global._manager.MyWinner.isDealer)
            {
                strListUserChangeOwner += ";" + winner.UserID + "," + winner.NickName;
            }
            if (winner.UserID != Global._manager.MyWinner.UserID && Global._manager.MyWinner.isDealer)
            {
                strListUserToKick += ";" + winner.UserID + "," + winner.NickName;
            }
        }
        if (strListUserChangeOwner != "")
        {
            // Drops the leading semicolon before splitting. Example: other players 7 and 9 give
            // ";7,A;9,B", then "7,A;9,B", then rows "7,A" and "9,B".
            strListUserChangeOwner = strListUserChangeOwner.Remove(0, 1);
            string[] listItem = strListUserChangeOwner.Split(';');
            for (int i = 0; i < listItem.Length; i++)
            {
                ItemChangeOwner item = Instantiate(itemChangeOwner, containUserChangeOwner.transform);
                item.ParseData(listItem[i]);
            }
        }
        if (strListUserToKick != "")
        {
            strListUserToKick = strListUserToKick.Remove(0, 1);
            string[] listItem = strListUserToKick.Split(';');
            for (int i = 0; i < listItem.Length; i++)
            {
                ItemKickUser item = Instantiate(itemKickUser, containKickUser.transform);
                item.ParseData(listItem[i]);
            }
        }
    }

    public void RemoveAll(GameObject contain)
    {
        foreach (Transform child in contain.transform)
        {
            if (child != null) Destroy(child.gameObject);
        }
    }
}
