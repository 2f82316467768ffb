/*
 * Fills the create-table dialog's time and bet dropdowns and sends the table-creation request.
 * Show runs InitDataCombo before activating the dialog, so the lists are rebuilt every time it
 * opens. The base options come from config strings, and extra bet options are appended according
 * to which item codes appear in Global.ListItemUse for the current GameID. CreateBoardButtonClick
 * reads the chosen option texts back, stores them on Global._manager and sends them as a
 * semicolon-separated message.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CreateBoardManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// BindDataCombo clears each list before refilling it, so repeated calls do not pile up the
    /// base options. The extra bet options are appended after that clear.
    /// </summary>
    public void InitDataCombo()
    {
        BindDataCombo("Time_cbo", Global.GenaralConfig.GetValueConfig("TimeOut" + Global._manager.GameID),1);
        int Maxbet = Global._manager.GetMaxBet();
        // GetMaxBet is divided by 10000 to match the config's units, and BindDataCombo multiplies
        // back. For a max bet of 500000 the list is cut after the entry 50, and each kept entry n
        // is shown as n*10000.
        BindDataCombo("Bet_cbo", GetListCoin(Maxbet/10000),10000);
        int MaxBetX = 1;
        // Wrapping the list in commas makes ",I003," match only a whole code, including codes at
        // the very start or end of the list.
        var itemList = "," + Global.ListItemUse + ",";

        // Within a game, later checks overwrite earlier ones, so the last matching code in this
        // order decides the multiplier. For game 9, owning both I026 and I029 gives 2.
        switch (Global._manager.GameID)
        {
            case 1:// TLDL
                if (itemList.IndexOf(",I003,") > -1)
                {
                    MaxBetX = 2;
                }
                if (itemList.IndexOf(",I006,") > -1)
                {
                    MaxBetX = 5;
                }
                break;
            case 2: // Phom
                if (itemList.IndexOf(",I004,") > -1)
                {
                    MaxBetX = 2;
                }
                if (itemList.IndexOf(",I007,") > -1)
                {
                    MaxBetX = 5;
                }
                break;
            case 3: // Catte
            case 19: // CATTE1V1
                if (itemList.IndexOf(",I005,") > -1)
                {
                    MaxBetX = 2;
                }
                if (itemList.IndexOf(",I008,") > -1)
                {
                    MaxBetX = 5;
                }
                break;
            case 9:// Caothap
                if (itemList.IndexOf(",I024,") > -1)
                {
                    MaxBetX = 2;
                }
                if (itemList.IndexOf(",I025,") > -1)
                {
                    MaxBetX = 3;
                }
                if (itemList.IndexOf(",I026,") > -1)
                {
                    MaxBetX = 5;
                }
                if (itemList.IndexOf(",I029,") > -1)
                {
                    MaxBetX = 2;
                }
                if (itemList.IndexOf(",I030,") > -1)
                {
                    MaxBetX = 3;
                }
                if (itemList.IndexOf(",I031,") > -1)
                {
                    MaxBetX = 5;
                }
                if (itemList.IndexOf(",I032,") > -1)
                {
                    MaxBetX = 10;
                }
                break;
        }
        // The multiplied option is appended after the config options, with no re-sorting.
        Dropdown dropdownBet = transform.Find("Bet_cbo").GetComponent<Dropdown>();
        if (MaxBetX > 1)
        {
            // Example: a max bet of 500000 with a multiplier of 5 adds the option 2500000.
            Maxbet *= MaxBetX;
            dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
        }
        // Each matching item code appends one fixed bet option, in the order checked, so owning
        // several codes adds several entries. Games not listed here get no extra entries.
        switch (Global._manager.GameID)
        {
            case 1: // TLDL
                if (itemList.IndexOf(",I014,") > -1)
                {
                    Maxbet = 1000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                if (itemList.IndexOf(",I015,") > -1)
                {
                    Maxbet = 3000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                if (itemList.IndexOf(",I016,") > -1)
                {
                    Maxbet = 5000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                //Tăng bàn max
                if (itemList.IndexOf(",I027,") > -1)
                {
                    Maxbet = 7000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                if (itemList.IndexOf(",I028,") > -1)
                {
                    Maxbet = 10000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                if (itemList.IndexOf(",I028,") > -1)
                {
                    Maxbet = 10000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                if (itemList.IndexOf(",I033,") > -1)
                {
                    Maxbet = 20000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                if (itemList.IndexOf(",I038,") > -1)
                {
                    Maxbet = 30000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                if (itemList.IndexOf(",I039,") > -1)
                {
                    Maxbet = 40000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                if (itemList.IndexOf(",I040,") > -1)
                {
                    Maxbet = 50000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                break;
            case 2: // Phom
                if (itemList.IndexOf(",I017,") > -1)
                {
                    Maxbet = 60000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                if (itemList.IndexOf(",I018,") > -1)
                {
                    Maxbet = 100000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                break;
            case 3: // Catte
            case 19: // CATTE1V1
                if (itemList.IndexOf(",I019,") > -1)
                {
                    Maxbet = 1000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                if (itemList.IndexOf(",I020,") > -1)
                {
                    Maxbet = 3000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                if (itemList.IndexOf(",I021,") > -1)
                {
                    Maxbet = 5000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                //Tăng bàn max
                if (itemList.IndexOf(",I034,") > -1)
                {
                    Maxbet = 10000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                if (itemList.IndexOf(",I035,") > -1)
                {
                    Maxbet = 20000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                break;
            case 8: // Maubinh
                if (itemList.IndexOf(",I022,") > -1)
                {
                    Maxbet = 3000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                //Tăng bàn max
                if (itemList.IndexOf(",I023,") > -1)
                {
                    Maxbet = 5000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                break;
            case 6:
                //Tăng bàn max
                if (itemList.IndexOf(",I036,") > -1)
                {
                    Maxbet = 10000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                if (itemList.IndexOf(",I037,") > -1)
                {
                    Maxbet = 20000000;
                    dropdownBet.options.Add(new Dropdown.OptionData() { text = Maxbet.ToString() });
                }
                break;
        }
        
    }
    /// <summary>
    /// Replaces the options of the named child dropdown with the comma-separated values of DataArr.
    /// Each value is parsed as a double and multiplied by MoreInfo, so "5,10" with 10000 gives
    /// "50000" and "100000". An empty or non-numeric entry makes double.Parse throw, and this
    /// method does not catch it.
    /// </summary>
    public void BindDataCombo(String Obj_cbo, String DataArr, int MoreInfo)
    {
        Dropdown dropdown =  transform.Find(Obj_cbo).GetComponent<Dropdown>();
        dropdown.options.Clear();
        string[] temp = DataArr.Split(',');
        for (int j = 0; j < temp.Length; j++)
        {
            dropdown.options.Add(new Dropdown.OptionData() { text = (double.Parse(temp[j]) * MoreInfo).ToString() });
        }
    }
    /// <summary>
    /// Returns the part of the game's "Bet"+GameID config string up to and including the first
    /// place Maxbet's digits occur. Example: config "1,5,10,50,100" with 50 gives "1,5,10,50". The
    /// search is a plain substring search, not a search for a whole entry.
    /// </summary>
    public string GetListCoin(int Maxbet)
    {
        var iIndex = Global.GenaralConfig.GetValueConfig("Bet" + Global._manager.GameID).IndexOf(Maxbet.ToString());
        return Global.GenaralConfig.GetValueConfig("Bet" + Global._manager.GameID).Substring(0, (iIndex + Maxbet.ToString().Length));
    }

    public void CloseButtonClick()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The selected option texts are whole numbers written by BindDataCombo, which is what
    /// int.Parse expects.
    /// </summary>
    public void CreateBoardButtonClick()
    {
        Dropdown Time_cbo = transform.Find("Time_cbo").GetComponent<Dropdown>();
        string Time = Time_cbo.options[Time_cbo.value].text;
        Dropdown Bet_cbo = transform.Find("Bet_cbo").GetComponent<Dropdown>();
        string Bet = Bet_cbo.options[Bet_cbo.value].text;
        Global._manager.betTime = int.Parse(Time);
        Global._manager.betCoin = int.Parse(Bet);
        // Resulting layout is code 037, time, bet, an empty field, then the user ID. For example,
        // time 15, bet 50000 and user 7 give "037;15;50000;;7".
        string strData = "037;" + Global._manager.betTime.ToString() + ";" + Global._manager.betCoin.ToString() + ";";
        strData += ";" + Global._manager.MyWinner.UserID;
        Global.clientGAMEBAI.ClientSend(strData, true);
    }
    /// <summary>
    /// InitDataCombo runs before activation so the dialog opens with lists built for the current
    /// game and items.
    /// </summary>
    public void Show()
    {
        InitDataCombo();
        gameObject.SetActive(true);
    }
}
