/*
 * Holds and shows one player row parsed from a comma-separated record, and on click opens the
 * lobby's user-detail dialog with the same raw record. DESC is an IComparer for comma-separated
 * table records, usable with ArrayList.Sort, that orders records either by a win value or by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemPlayerPUBManager : MonoBehaviour
{
    public int UserID;
    public string Nickname;
    public double Coin;
    public string GameAvatar;
    public int Level;
    public int Exp;
    public bool Sex;
    public int BangID;
    public string BangAvatar;
    public string BangName;
    public int LevelBang;
    public int BangChuID;
    public bool IsVisible;
    public int BangPhoID;
    public int NumGem;
    /// <summary>
    /// Raw record kept so InfoUserClick can pass it on unchanged.
    /// </summary>
    private string strData;

    public Lobby lobbyManager;

    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
    }
    public void ParseData(string data)
    {
        strData = data;
        // An empty record is stored but leaves all fields and texts as they were.
        if (data == "")
            return;
        // At least 15 fields are needed, and fewer makes the indexing throw.
        var parameters = data.Split(',');
        UserID = int.Parse(parameters[0]);
        Nickname = parameters[1];
        Coin = double.Parse(parameters[2]);
        GameAvatar = parameters[3];
        Level = int.Parse(parameters[4]);
        Exp = int.Parse(parameters[5]);
        
        BangID = int.Parse(parameters[7]);
        BangAvatar = parameters[8];
        BangName = parameters[9];
        LevelBang = int.Parse(parameters[10]);
        BangChuID = int.Parse(parameters[11]);
        BangPhoID = int.Parse(parameters[13]);
        NumGem = int.Parse(parameters[14]);

        transform.Find("NickName").GetComponent<Text>().text = Nickname;
        transform.Find("Cent_txt").GetComponent<Text>().text = Global.FormatNum((Coin).ToString());
        // The badge is shown only when this player's ID equals BangChuID.
        if (UserID == BangChuID)
        {
            transform.Find("BangChu").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("BangChu").gameObject.SetActive(false);
        }
        transform.Find("Level").GetComponent<LevelUserManager>().Level = Level;

    }
    public void InfoUserClick()
    {
        lobbyManager.UserDetailDlg.Show();
        lobbyManager.UserDetailDlg.ParseData(strData);
    }
}

public class DESC : IComparer
{
    /// <summary>
    /// When both names (field 1) contain "C", records are ordered by the number before "/" in field
    /// 3, largest first, so "8/10" sorts before "3/10". A tie on that number returns 0 without
    /// comparing names. Otherwise names are compared ordinally, ignoring case and in reverse, so
    /// "b" sorts before "a".
    /// </summary>
    public int Compare(object x, object y)
    {
        var strXName = x.ToString().Split(',')[1];
        var strYName = y.ToString().Split(',')[1];

        if (strXName.IndexOf('C') > -1 && strYName.IndexOf('C') > -1)
        {
            double CurentWin = double.Parse(x.ToString().Split(',')[3].Split('/')[0]);
            int cmpWin = double.Parse(y.ToString().Split(',')[3].Split('/')[0]).CompareTo(CurentWin);
            if (cmpWin != 0)
            {
                return cmpWin;
            }
        }
        else
        {
            int cmpName = String.Compare(strYName, strXName, StringComparison.OrdinalIgnoreCase);
            if (cmpName != 0)
            {
                return cmpName;
            }
        }
        // Equal items compare as equal.
        return 0;
    }
}
