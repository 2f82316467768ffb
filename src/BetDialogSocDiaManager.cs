/*
 * Popup that builds a stake for one group and sends it to the gameplay manager. Show resets the
 * total and derives the limits from the player's WinCoin. Each chip button adds to the running
 * total, kept between those limits. The bet button sends the total and the group number through
 * SentBET, then hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class BetDialogSocDiaManager : MonoBehaviour
{
	public GamePlaySocDiaManager gameplaySocDia;
	public string strGroupBet="";
	double CoinCreateBet = 0;
	double MinBet;
	double MaxBet;
	double HaftBet;
	void Start()
	{

	}

	void Update()
	{

	}
	public void Show()
	{
		this.gameObject.SetActive(true);
		this.transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = "0";
		string strGroup =  this.strGroupBet.Replace("bet", "").Replace("_btn", "");
		this.transform.Find("TitleBet_txt").GetComponent<Text>().text = "Đặt cược Nhóm " + strGroup;
		
		CoinCreateBet = 0;
		// The upper limit is the player's coins, capped at 100000000. The lower limit is 100000,
		// or WinCoin if the player holds less. For WinCoin 250000 this gives MaxBet 250000, MinBet
		// 100000 and HaftBet 125000.
		MaxBet = Global._manager.MyWinner.WinCoin;
		MaxBet = MaxBet > 100000000 ? 100000000 : MaxBet;
		MinBet = 100000;
		MinBet = MinBet < Global._manager.MyWinner.WinCoin ? MinBet : Global._manager.MyWinner.WinCoin;
		HaftBet = Mathf.Round(float.Parse( MaxBet.ToString()) / 2);

	}
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
	public void CloseButton_Click()
	{
		Hide();
	}
	public void ResetButton_Click()
	{
		this.transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = "0";
		CoinCreateBet = 0;

	}
	public void PhinhButton_Click()
	{
		double BetAction = 0;

		// The pressed button is identified by its name. An unlisted name leaves BetAction at 0,
		// which still lifts an empty total up to MinBet.
		GameObject clickedGameObject = EventSystem.current.currentSelectedGameObject;
		if (clickedGameObject != null)
		{
			switch (clickedGameObject.name)
			{
				case "Bet50K_btn":
					BetAction = 50000;
					break;
				case "Bet100K_btn":
					BetAction = 100000;
					break;
				case "Bet500K_btn":
					BetAction = 500000;
					break;
				case "Bet1Tr_btn":
					BetAction = 1000000;
					break;
				case "Bet5Tr_btn":
					BetAction = 5000000;
					break;
				case "Bet10Tr_btn":
					BetAction = 10000000;
					break;
				case "Bet50Tr_btn":
					BetAction = 50000000;
					break;
				case "Bet100Tr_btn":
					BetAction = 100000000;
					break;
				case "Min_btn":
					BetAction = MinBet;
					break;
				case "Max_btn":
					BetAction = MaxBet;
					break;
				case "Haft_btn":
					BetAction = HaftBet;
					break;

			}
			// Keeps the total from passing MaxBet: with MaxBet 250000 and nothing staked, Bet500K
			// adds only 250000.
			if (BetAction + (CoinCreateBet) >= MaxBet)
			{
				BetAction = MaxBet - (CoinCreateBet);
			}

			CoinCreateBet = CoinCreateBet + BetAction;
			// A first click below the minimum, such as Bet50K with 0 staked, makes the total
			// 100000.
			if (CoinCreateBet < MinBet)
			{
				CoinCreateBet = MinBet;
			}
			var _tempCoinStr = Global.FormatNum(CoinCreateBet.ToString());
			this.transform.Find("BetNum").transform.Find("Text").GetComponent<Text>().text = _tempCoinStr;
		}
	}
	public void BetButton_Click()
	{
		if (CoinCreateBet <= 0)
		{
			return;
		}
		// A name like "bet3_btn" leaves "3" here; int.Parse throws if what remains is not an
		// integer.
		var strGroup = this.strGroupBet.Replace("bet", "").Replace("_btn", "");
		gameplaySocDia.SentBET(CoinCreateBet, int.Parse( strGroup));
		Hide();
	}
}
