/*
 * Builds the on-screen list of boards from one delimited string: whenever _dataListBoard is
 * non-empty, Update rebuilds every child row from it. UpdatePlayer later changes a single existing
 * row, found by board id. Each row is an ItemListBoard instance parented to this transform and is
 * handed the shared MessageBox.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ListBoard : MonoBehaviour
{
    /// <summary>
    /// Pending raw list text. Lobby writes it and ParseDataListBoard empties it, so a non-empty
    /// value means a rebuild is due.
    /// </summary>
    public string _dataListBoard;
    public ItemListBoard itemListBoard;
    public MessageBox msgBox;

    // Use this for initialization
    void Start () {
        var childs = transform;
        foreach (Transform child in childs)
        {
            // Destroy takes effect at the end of the frame, so the old rows still exist for the
            // rest of this frame.
            Destroy(child.gameObject);
        }
    }
	
	// Update is called once per frame

	void Update ()
    {
        if (_dataListBoard != "")
        {
            ParseDataListBoard();
        }
	}

    public void ParseDataListBoard()
    {
       
        var childs = transform;
        foreach (Transform child in childs)
        {
            Destroy(child.gameObject);
        }
        // Entries are split on "@!!!@" and ordered with the DESC comparer. Each entry then becomes
        // one row, in sorted order.
        ArrayList arrBoard = Global.SplitString(_dataListBoard, "@!!!@");

        IComparer myComparer = new DESC();
        arrBoard.Sort(myComparer);
        for (int i = 0; i < arrBoard.Count; i++)
        {
            ItemListBoard _item = Instantiate(itemListBoard, transform);
            _item.DataItem = arrBoard[i].ToString();
            _item.msgBox = msgBox;
        }
        // Emptying the string stops Update from rebuilding the rows again on every frame.
        _dataListBoard = "";
    }

    public void UpdatePlayer(string boardID, string ListPlayer, string AvatarOwnner, int _state, string PassBoard)
    {
        if(boardID == "0")
        {
            return;
        }
        // Looks for a direct child named "ItemListBoard" plus the id. If there is no such row, or
        // the board is "0", the call returns without changing anything.
        Transform itemTransform = transform.Find("ItemListBoard" + boardID);
        if (itemTransform == null)
        {
            return;
        }
        ItemListBoard _item = itemTransform.GetComponent<ItemListBoard>();
        if (_item != null)
        {
            _item.UpdatePlayer(ListPlayer,AvatarOwnner,_state, PassBoard);
        }
    }
}
