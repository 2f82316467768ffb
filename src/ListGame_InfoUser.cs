/*
 * Shows the player's nickname and formatted cent and gold balances from Global._manager.MyWinner.
 * Start sets them once and Update rewrites them every frame, so changes to the shared player state
 * appear without any notification.
 */
using UnityEngine;
using UnityEngine.UI;
public class ListGame_InfoUser : MonoBehaviour {
	public Text Nickname;
	public Text Cent;
	public Text Gold;
	public Image Avatar;
	// Use this for initialization
	void Start () {		
		Nickname.text = Global._manager.MyWinner.NickName;
        Cent.text = Global.FormatNum(Global._manager.MyWinner.WinCoin.ToString()) + " Cent";
        Gold.text = Global.FormatNum(Global._manager.MyWinner.NumGold.ToString()) + " Gold";

    }

    // Update is called once per frame
    void Update () {
        Nickname.text = Global._manager.MyWinner.NickName;
        Cent.text = Global.FormatNum(Global._manager.MyWinner.WinCoin.ToString()) + " Cent";
        Gold.text = Global.FormatNum(Global._manager.MyWinner.NumGold.ToString()) + " Gold";
    }
}
