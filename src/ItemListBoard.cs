/*
 * Represents one row in the table list. Update applies any pending DataItem string and keeps the
 * Lock child's visibility in step with isLock on every frame. ParseDataItemListBoard turns a
 * comma-separated record into colours, name, bet, player names and lock state. UpdatePlayer
 * refreshes only the names and lock state. JoinBoardClick sends the stored BoardID and
 * GroupBoardID unless the table is locked.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ItemListBoard : MonoBehaviour
{
    public Texture avatarPublicBoard;
    public bool isLock;
    public MessageBox msgBox;
    /// <summary>
    /// Raw record waiting to be applied. It is emptied after parsing, so each record is applied
    /// once.
    /// </summary>
    public string DataItem = "";
    public string BoardID = "";
    public string GroupBoardID = "";
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Assigning a non-empty DataItem is enough to refresh the row on the next frame.
        if (DataItem != "")
        {
            ParseDataItemListBoard(DataItem);
        }
        if (isLock)
        {
            transform.Find("Lock").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("Lock").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Fields used: 0 is the table ID, 1 the name, 2 the bet, 7 the group ID, and 8 the players
    /// joined by "###". Field 10 is the lock state when present. A record with fewer than 9 fields
    /// makes the indexing throw.
    /// </summary>
    public void ParseDataItemListBoard(String _stringData)
    {
        string[] dt = _stringData.Split(',');
        string tenbang = dt[1];
        // A name containing "C" gets the blue style and the public avatar. Any other name gets the
        // red style and keeps its current avatar.
        if (tenbang.IndexOf("C") > -1)
        {
            transform.Find("BgItemListBoard").GetComponent<RawImage>().color = new Color(53 / 255.0f, 117 / 255.0f, 212 / 255.0f, 1f);
            transform.Find("BgItemListBoard").transform.Find("RawImage").GetComponent<RawImage>().color = new Color(83 / 255.0f, 151 / 255.0f, 212 / 255.0f, 1f);
            
            transform.Find("AvatarBoard").GetComponent<RawImage>().texture = avatarPublicBoard;
        }
        else
        {
            transform.Find("BgItemListBoard").GetComponent<RawImage>().color = new Color(152 / 255.0f, 29 / 225.0f, 29 / 255.0f, 1f);
            transform.Find("BgItemListBoard").transform.Find("RawImage").GetComponent<RawImage>().color = new Color(186 / 255.0f, 36 / 255.0f, 36 / 255.0f, 1f);
        }
        transform.Find("BoardName_txt").GetComponent<Text>().text = tenbang;
        transform.Find("Bet_txt").GetComponent<Text>().text = Global.FormatNum(dt[2])+"$";
        BoardID = dt[0];
        // The GameObject name carries the ID, for example "ItemListBoard12".
        name = "ItemListBoard" + BoardID;
        GroupBoardID = dt[7];
        if (dt[8] != "")
        {
            ArrayList arrplayersBoard = Global.SplitString(dt[8], "###");
            for (int j = 0; j < arrplayersBoard.Count; j++)
            {
                string NickName = arrplayersBoard[j].ToString();
                // A "_$$" marker is stripped and that nickname is shown in yellow, while others
                // are white. Player j is written to the child "Nickname(j+1)_txt".
                if(NickName.IndexOf("_$$") > -1)
                {
                    NickName = NickName.Replace("_$$","");
                    transform.Find("Nickname" + (j + 1) + "_txt").GetComponent<Text>().color = Color.yellow;
                }
                else
                {
                    transform.Find("Nickname" + (j + 1) + "_txt").GetComponent<Text>().color = Color.white;
                }
                transform.Find("Nickname" + (j + 1) + "_txt").GetComponent<Text>().text = NickName;
            }
        }
        DataItem = "";
        // With 10 or fewer fields isLock keeps its previous value. The state "2" means locked, and
        // any other value means unlocked.
        if (dt.Length > 10)
        {
            if (dt[10] == "2")
            {
                isLock = true;
            }
            else
            {
                isLock = false;
            }
        }
    }
    public void JoinBoardClick()
    {
        if (isLock)
        {
            msgBox.Show("Bàn khóa bạn không thể tham gia.");
        } else
        {
            Global.clientGAMEBAI.SendJoinBoard(BoardID, GroupBoardID);
        }
        
    }
    /// <summary>
    /// Every Nickname child up to maxPlayer is emptied first so players who left disappear. After
    /// that, _state 2 locks the row and any other value unlocks it.
    /// </summary>
    public void UpdatePlayer(string ListPlayer, string AvatarOwnner, int _state, string PassBoard)
    {
        for (int j = 1; j <= Global._manager.maxPlayer; j++)// Clear Name
        {
            transform.Find("Nickname" + j + "_txt").GetComponent<Text>().text = "";
        }

        if (ListPlayer != "")
        {
            ArrayList arrplayersBoard = Global.SplitString(ListPlayer, "###");
            for (int j = 0; j < arrplayersBoard.Count; j++)
            {
                string NickName = arrplayersBoard[j].ToString();
                if (NickName.IndexOf("_$$") > -1)
                {
                    NickName = NickName.Replace("_$$", "");
                    transform.Find("Nickname" + (j + 1) + "_txt").GetComponent<Text>().color = Color.yellow;
                }
                else
                {
                    transform.Find("Nickname" + (j + 1) + "_txt").GetComponent<Text>().color = Color.white;
                }
                transform.Find("Nickname" + (j + 1) + "_txt").GetComponent<Text>().text = NickName;
            }
        }
        
        if (_state == 2)
        {
            isLock = true;
        }
        else
        {
            isLock = false;
        }
    }
}
