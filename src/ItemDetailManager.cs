/*
 * Fills one inventory slot from a comma-separated record and reacts when it is clicked.
 * ParseDataItem stores the fields, sets the sprite and label, and wires the Button to ItemOnClick.
 * ItemOnClick applies checks for some Property codes, then sends "Property;ItemID" only if
 * Global.Screen is in Screen, the play state matches IsPlaying (except on screen 1) and the code
 * is not in Global.ListItemUse; otherwise it hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDetailManager : MonoBehaviour
{
    public string ItemID;
    public string NameItem;
    public string IsUseTime;
    public string DateExpire;
    public string Description;
    public string Screen;
    public string IsPlaying;
    public string Property;
    public string MoreInfo;
    public string Quantity;
    public string ImagePath;
    public RuongManager ruongmanager;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ParseDataItem(string _data)
    {
        // The record needs at least 11 fields, or the indexing below throws.
        string[] res = _data.Split(',');
        //0-ItemID,1-ItemName,2-ImagePath,3-IsUseTime,4-DateExpire,5-Description,6-Screen,7-IsPlaying,8-Property,9-MoreInfo,10-Quantity
        ItemID = res[0];
        ImagePath = res[2];
        NameItem = res[1];
        IsUseTime = res[3];
        DateExpire = res[4];
        Description = res[5];
        Screen = res[6];
        IsPlaying = res[7];
        Property = res[8];
        MoreInfo = res[9];
        Quantity = res[10];

        // ItemID counts from 1 against ItemFace, so ID 1 uses element 0, and a non-numeric ID
        // throws a FormatException.
        this.transform.GetComponent<Image>().sprite = ruongmanager.ItemFace[int.Parse(ItemID) - 1];
        Transform tmp_image = this.transform.Find("ItemName_txt");
        tmp_image.GetComponent<Text>().text = NameItem;

        // Only items with IsUseTime "1" show a count, e.g. Quantity "3" adds " (3 lần)" to the
        // name.
        if (IsUseTime == "1")
        {
            Text tmp_text = tmp_image.GetComponent<Text>();
            tmp_text.text += " (" + Quantity + " lần)";
        }

        // Clearing first stops a slot that is parsed again from stacking handlers, which would
        // send the request once for each parse.
        this.transform.GetComponent<Button>().onClick.RemoveAllListeners();
        this.transform.GetComponent<Button>().onClick.AddListener(delegate { ItemOnClick(); });
    }

    public void ItemOnClick()
    {
        Debug.Log("ItemOnClick");

        string _mess = "";
        // Cases that return end the click without sending anything; break goes on to the screen
        // checks.
        switch (Property)
        {
            case "I001": //FREEGAME
                {
                    ruongmanager.Hide();
                    return;
                }
            case "I002": //AUTOKEEP
                {
                    // Outside group type 4 this item just closes the panel.
                    if (Global._manager.CurrentGroupType != 4)
                    {
                        ruongmanager.Hide();
                        return;
                    }
                    break;
                }
            case "I014":
            case "I015":
            case "I016":
            case "I017":
            case "I018":
            case "I019":
            case "I020":
            case "I021":
            case "I022":
            case "I023":
            case "I024":
            case "I025":
            case "I026":
            case "I027":
            case "I028":
            case "I029":
            case "I030":
            case "I031":
            case "I032":
            case "I033":
            case "I034":
            case "I035":
            case "I036":
            case "I037":
            case "I039":
            case "I040":
            case "I041":
            case "I042":
            case "I043":
            case "I044":
                {
                    // MoreInfo holds the minimum balance; when WinCoin is below it, a message is
                    // shown and the panel stays open.
                    if (Global._manager.MyWinner.WinCoin < double.Parse(MoreInfo))
                    {
                        ruongmanager.msg.Show("Để sử dụng Item này bạn phải có tối thiểu " + Global.FormatNum(MoreInfo) + " Cent.");
                        return;
                    }

                    break;
                }
        }

        if (Global.Screen == 1)
        {        
            // IndexOf is a substring test, so a Screen of "12" accepts both screen 1 and screen 2.
            if ((Screen.IndexOf(Global.Screen.ToString()) > -1) && (!CheckItemUse(Property)))//neu man hinh su dung phu hop va khong nam trong danh sach master ra lenh
            {
                // Sending the request returns without hiding the panel.
                _mess = Property + ";" + ItemID;
                Global.clientGAMEBAI.ClientSend(_mess, false);
                return;
            }
        }
        else
        {
            // B2S turns isPlaying into "1" or "2", so an IsPlaying of "12" allows both states.
            if ((Screen.IndexOf(Global.Screen.ToString()) > -1) && (IsPlaying.IndexOf(B2S(Global._manager.isPlaying)) > -1) && (!CheckItemUse(Property))) //neu man hinh su dung phu hop
            {
                _mess = Property + ";" + ItemID;
                Global.clientGAMEBAI.ClientSend(_mess, false);
                return;
            }
        }
        ruongmanager.Hide();
    }

    string B2S(bool val)
    {
        if (val)
        {
            return "1";
        }
        return "2";
    }

    bool CheckItemUse(string property)
    {
        bool isUse = false;
        // Commas on both sides make this a whole-entry match: with the list "I014,I002", ",I002,"
        // is found but ",I01," is not.
        string _ListItemUse = "," + Global.ListItemUse + ",";
        string _property = "," + property + ",";
        if (_ListItemUse.IndexOf(_property) > -1)
        {
            isUse = true;
        }
        return isUse;
    }
}
