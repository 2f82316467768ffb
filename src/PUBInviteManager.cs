/*
 * Lists players that can be invited and sends invitations for the ones selected. ParseData
 * rebuilds the list from a string separated by "@!!!@", and InviteButtonClick walks the list,
 * sends a command for each selected player and then hides the panel.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PUBInviteManager : MonoBehaviour
{

    public GameObject contain;
    public ItemPubInvite item;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void ParseData(string _data)
    {
        // Old rows are removed so that repeated calls replace the list instead of adding to it.
        foreach (Transform child in contain.transform)
        {
            if (child != null)
                GameObject.Destroy(child.gameObject);
        }
        ArrayList tableArrayData = Global.SplitString(_data, "@!!!@");
        for (int i = 0; i < tableArrayData.Count; i++)
        {
            // One row for each piece of the string, in order.
            ItemPubInvite item = UnityEngine.Object.Instantiate(this.item, contain.transform);
            item.ParseData(tableArrayData[i].ToString());
        }
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void InviteButtonClick()
    {
        foreach(Transform child in contain.transform)
        {
            ItemPubInvite itemNotInvite = child.transform.GetComponent<ItemPubInvite>();
          if(itemNotInvite.IsInvite())
            {
                // The selection is cleared before the command is sent, so the row shows as not
                // selected afterwards.
                itemNotInvite.RemoveSelectInvite();
                // The command is "031;" followed by the row's UserID.
                string cmd = "031;" + itemNotInvite.UserID;
                Global.clientGAMEBAI.ClientSend(cmd, false);
            }
        }
        this.Hide();
    }
}
