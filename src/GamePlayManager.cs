/*
 * Drives the in-game table screen: it maps server seat numbers to on-screen slots through ListPos,
 * fills PlayerInfoManager avatars and SitManager seats from Global._manager.ListWinner, and sends
 * table commands through Global.clientGAMEBAI. InitPlayers should run before the other seat-based
 * methods, because they assume Players and the "Sit" children already match the current winners.
 * StartTimeOut sets up the turn clock MyCL: it sets the extra time and total seconds, starts the
 * clock, then moves it onto the active player's avatar. Leaving the table resets shared Global
 * state before the lobby scene is loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour
{
    /// <summary>
    /// Each entry is an int[] picked by the local player's seat number, and it maps a seat number
    /// (1-based) to a screen position (1-based).
    /// </summary>
    public ArrayList ListPos = new ArrayList();
    /// <summary>
    /// Avatars are indexed by screen position minus one, as returned by GetPosition.
    /// </summary>
    public List<PlayerInfoManager> Players = new List<PlayerInfoManager>();
    public ArrayList bubbleChat = new ArrayList();
    public MessageBox msgBox;
    public RadialTimeCount MyCL;
    public ChatManager chatBox;
    public MenuGamePlay menu;
    public SmileListManager SmileList;
    public InfoUserDetail InfoUserDetailDlg;

    /// <summary>
    /// 'Bat dau' choi
    /// </summary>
    public void ChiaBai_btn_Click()
    {
        // Only the dealer may start, and the match is requested only when at least two winners are
        // flagged as players; otherwise a toast explains why.
        int countPlayer = 0;
        if (!Global._manager.MyWinner.isDealer) return;
        // Iterates a copy of ListWinner, so the loop reads a fixed snapshot.
        foreach (Winner w in new Hashtable(Global._manager.ListWinner).Values)
        {
            if (w.isPlayer) countPlayer++;
        }
        if (countPlayer >= 2)
        {
            Global.clientGAMEBAI.SendStartMatch();
        }
        else
        {
            Notice("Không đủ số người chơi cần để bắt đầu.");
        }
    }

    public void InviteButtonClick()
    {
        string str = "032;";
        Global.clientGAMEBAI.ClientSend(str, false);
    }

    public void ViewButtonClick()
    {
        Global.clientGAMEBAI.SendStandUp();
    }

    public void MenuButtonClick()
    {
        menu.Show();
    }

    /// <summary>
    /// Send message
    /// </summary>
    public void ChatBtn_Click()
    {
        chatBox.Show();
    }

    /// <summary>
    /// Send smile
    /// </summary>
    public void SmileBtn_Click()
    {
        // Smiles are offered only to a seated user, meaning one whose seat number is above zero.
        if (Global._manager.MyWinner.noPlayer > 0)
            SmileList.Show();
    }

    public void BackButtonClick()
    {
        BackLobby2();
    }

    /// <summary>
    /// Notice
    /// </summary>
    /// <param name="msg">content</param>
    public void Notice(string msg)
    {
        Toast.Instance.Show(msg, 2);
    }

    /// <summary>
    /// Quay loi sanh
    /// </summary>
    public void BackLobby()
    {
        // A seated player in a running match goes through BackLobby2, and everyone else runs the
        // same reset inline below.
        if (Global._manager.isPlaying && Global._manager.MyWinner.isPlayer)
        {
            BackLobby2();
            return;
        }

        Global.Screen = 1;
        // Clearing isReceiveMD lets InitPlayers request the running match state again the next
        // time a spectator enters a table.
        Global.isReceiveMD = false;
        string str = "003;" + 0 + ";1;";
        Global._manager.currentBoardIDChose = "0";
        Global.clientGAMEBAI.ClientSend(str, false); //Tham gia vao sanh
        Global._manager.isLock = false;
        Global._manager.isSetPass = false;
        Global._manager.PassBoard = "";
        Global._manager.CanSendChat = true;
        Global.autopos = "";
        Loader.Load(Loader.Scene.Lobby);
    }

    public void BackLobby2()
    {
        Global.Screen = 1;
        Global.isReceiveMD = false;
        string str = "003;" + 0 + ";1;";
        Global._manager.currentBoardIDChose = "0";
        Global.clientGAMEBAI.ClientSend(str, false); //Tham gia vao sanh
        Global._manager.isLock = false;
        Global._manager.isSetPass = false;
        Global._manager.PassBoard = "";
        Global._manager.CanSendChat = true;
        Global.autopos = "";
        Loader.Load(Loader.Scene.Lobby);
    }

    /// <summary>
    /// Neu la luot cua minh thi time out them 3s
    /// 
    /// Nguoc lai time out them 10s
    /// </summary>
    /// <param name="noPlayer">No in game</param>
    public void SetAddTimer(int noPlayer)
    {
        // -100 is a sentinel for no extra time; otherwise the local player's own turn gets 3
        // seconds and anyone else's turn gets 10.
        if (noPlayer == -100)
        {
            MyCL.AddTime = 0f;
            return;
        }
        if (noPlayer == Global._manager.MyWinner.noPlayer)
        {
            MyCL.AddTime = 3f;
        }
        else
        {
            MyCL.AddTime = 10f;
        }
    }

    /// <summary>
    /// Enable / Disable
    /// </summary>
    /// <param name="NameObject"></param>
    /// <param name="val">1(true): Enable, 0(false): disable</param>
    public void EnableButton(string NameObject, bool val)
    {
        // Transform.Find searches by name under this object and returns null when no child
        // matches, so a wrong name throws here.
        transform.Find(NameObject).gameObject.SetActive(val);
    }

    /// <summary>
    /// Lay vi tri
    /// </summary>
    /// <param name="player">noPlayer</param>
    /// <returns></returns>
    public int GetPosition(int player)
    {
        // Example: if the local seat is 2 and ListPos[2] is {4,1,2,3}, seat 1 maps to position 4,
        // which is Players[3]. A seat number of 0, or one above the array length, throws.
        return ((int[])ListPos[Global._manager.MyWinner.noPlayer])[player - 1];
    }

    public void PlaySmile(int noPlayer, string smile, int smileID)
    {
        int position = GetPosition(noPlayer);
        ((PlayerInfoManager)Players[position - 1]).PlaySmile(smileID);
    }

    /// <summary>
    /// Khoi tao ghe
    /// </summary>
    public void InitPlayers()
    {
        int maxPlayer = Global.GetMaxPlayer(Global._manager.GameID);
        // Every seat is shown and every avatar hidden first, so the avatar pass below only reveals
        // seated winners, and each of those hides its own seat.
        for (int i = 1; i <= maxPlayer; i++)
        {
            InitSitChoice(i, true);
            //an het avatar luc ban dau
            ((PlayerInfoManager)Players[i - 1]).Hide();
        }
        foreach (Winner w in new Hashtable(Global._manager.ListWinner).Values)
        {
            if (w.noPlayer > 0) InitAvatarPlayGame(w);
        }
        // A seated local player cannot pick another seat, so all seats are hidden.
        if (Global._manager.MyWinner.isPlayer)
        {
            for (int i = 1; i <= maxPlayer; i++)
            {
                //an het ghe ngoi
                InitSitChoice(i, false);
            }
        }

        // A spectator who joins a match in progress asks the server for its state once; the flag
        // blocks repeats until BackLobby clears it.
        if ((Global._manager.isPlaying) && (!Global._manager.MyWinner.isPlayer) && (!Global.isReceiveMD))
        {
            Global.isReceiveMD = true;
            string str = "014;_";
            Global.clientGAMEBAI.ClientSend(str, false);
            return;
        }
    }

    /// <summary>
    /// Get UserID der'? Show avatar (Dua tren SFS.Winner)
    /// </summary>
    /// <param name="w"></param>
    public void InitAvatarPlayGame(Winner w)
    {
        int position = GetPosition(w.noPlayer);
        PlayerInfoManager info = ((PlayerInfoManager)Players[position - 1]);
        info.UserID = w.UserID;
        info.NickName = w.NickName;
        info.Cent = w.WinCoin;
        info.isDealer = w.isDealer;
        // The avatar is marked only when this winner's user ID equals the BangChuID it carries.
        info.isBangChu = (w.BangChuID == info.UserID);
        info.Level = w.Level;
        info.UpdateInfo();
        InitSitChoice(position, false);
        // This is re-evaluated for each avatar, so the start button ends up visible only for a
        // dealer while no match is running.
        if (!Global._manager.isPlaying && Global._manager.MyWinner.isDealer)
        {
            EnableButton("StartGame_btn", true);
        }
        else
        {
            EnableButton("StartGame_btn", false);
        }
    }

    /// <summary>
    /// Hien ghe ngoi / Chua' hien ghe ngoi
    /// </summary>
    /// <param name="Player"></param>
    /// <param name="isShow"></param>
    public void InitSitChoice(int Player, bool isShow)
    {
        // Seat objects are children named "Sit" plus the number passed in; InitAvatarPlayGame
        // passes a screen position here.
        SitManager sit = transform.Find("Sit" + Player).GetComponent<SitManager>();
        if (isShow) sit.Show();
        else sit.Hide();
    }

    /// <summary>
    /// Set vi tri dong ho'
    /// </summary>
    /// <param name="noPlayer"></param>
    public void SetPosClock(int noPlayer)
    {
        // Seat numbers of zero or below, such as the -100 sentinel, leave the clock where it is.
        if (noPlayer > 0)  //Neu van choi binh thuong
        {
            int position = GetPosition(noPlayer);
            PlayerInfoManager p = ((PlayerInfoManager)Players[position - 1]);
            MyCL.gameObject.transform.position = p.gameObject.transform.position;
        }
    }

    /// <summary>
    /// Start Time out. Time chay dua vao server trar ve
    /// </summary>
    /// <param name="noPlayer"></param>
    /// <param name="AcceptTime"></param>
    public void StartTimeOut(int noPlayer, int AcceptTime = 0)
    {
        SetAddTimer(noPlayer);
        // An AcceptTime of 0 falls back to the table's betTime.
        if (AcceptTime == 0)
            MyCL.TotalSecond = Global._manager.betTime;
        else
            MyCL.TotalSecond = AcceptTime;

        // SetAddTimer sets AddTime before the clock starts, and the clock is moved afterwards.
        MyCL.StartTime();
        SetPosClock(noPlayer);
    }

    public void ShowInfoUser(int UserID)
    {
        Winner w = Global._manager.GetWinner(UserID);
        // The winner's fields are joined with commas in this fixed order and passed to the dialog,
        // which parses them after it is shown.
        string Info = w.UserID + ","
            + w.NickName + ","
                    + w.WinCoin + ","
                    + w.GameAvatar + ","
                    + w.Level + ","
                    + w.Exp + ","
                    + w.Sex + ","
                    + w.BangID + ","
                    + w.BangAvatar + ","
                    + w.BangName + ","
                    + w.LevelBang + ","
                    + w.BangChuID+","
                    + w.IsVisible+","
                    + w.BangPhoID + ","
                    + w.NumGem;
        InfoUserDetailDlg.Show();
        InfoUserDetailDlg.ParseData(Info);
    }
}
