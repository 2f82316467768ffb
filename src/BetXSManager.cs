/*
 * Drives the prediction betting screens. BetXSManager switches between bet kinds and submits bets,
 * while HisDayBetXS and HisOwnerBetXS request and render paged history lists. Each outgoing
 * request is a semicolon-joined string that starts with a code (m087, m088, m089 or m090) and is
 * passed to Global.clientGENERAL.ClientSend. The shared date is read from the date_txt child of
 * the GamePlayTIENDOAN object. Within each class, a send uses whatever Kind the last toggle
 * handler set. The history classes rebuild their list from scratch in ParseData, splitting records
 * on ';' and handing each record to a freshly cloned item.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Hosts four input panels as direct children, named Betx9, Betx35, Betx90 and Betx8, which are
/// looked up by name on every use; at most one is visible after a toggle change.
/// </summary>
public class BetXSManager : MonoBehaviour {
    // Start is called before the first frame update
    public GamePlayTIENDOAN gameplayTIENDOAN;
    public ListNumXS listNum;
    public ToggleGroupCentGoldGem GroupBet;
    public int Kind; //80x :1, 3.5x:2, 9x:3, 35x:4,90x:5:, 8x:6, 2x:7
    void Start () { }
    // Update is called once per frame
    void Update () { }
    public void Show () {
        gameObject.SetActive (true);
    }

    public void Hide () {
        gameObject.SetActive (false);
    }
    /// <summary>
    /// Maps the selected toggle's name to Kind. For x80, x3.5 and x2 no panel is needed, so an m087
    /// request with the date, a fixed 0 and Kind is built at once; for example, Togglex3.5 gives
    /// "m087;&lt;date&gt;;0;2". For the four panel kinds, only the panel is shown and Data stays
    /// empty, and the bet itself is sent by that panel's button handler. A name matching no case
    /// leaves Kind unchanged.
    /// </summary>
    public void OnToggleGroupClick () {
        string ChildActiveName = GroupBet.GetCurrentChildName ();
        string Data = "";
        switch (ChildActiveName) {
            case "Togglex80":
                Kind = 1;
                HideAll();
                Data = "m087;" + gameplayTIENDOAN.transform.Find ("date_txt").GetComponent<Text> ().text + ";" + 0 + ";" + Kind;
                break;
            case "Togglex3.5":
                Kind = 2;
                HideAll();
                Data = "m087;" + gameplayTIENDOAN.transform.Find ("date_txt").GetComponent<Text> ().text + ";" + 0 + ";" + Kind;
                break;
            case "Togglex9":
                Kind = 3;
                HideAll();
                transform.Find("Betx9").gameObject.SetActive(true);
                break;
            case "Togglex35":
                Kind = 4;
                HideAll();
                transform.Find("Betx35").gameObject.SetActive(true);
                break;
            case "Togglex90":
                Kind = 5;
                HideAll();
                transform.Find("Betx90").gameObject.SetActive(true);
                break;
            case "Togglex8":
                Kind = 6;
                HideAll();
                transform.Find("Betx8").gameObject.SetActive(true);
                break;
            case "Togglex2":
                Kind = 7;
                HideAll();
                Data = "m087;" + gameplayTIENDOAN.transform.Find ("date_txt").GetComponent<Text> ().text + ";" + 0 + ";" + Kind;
                break;

        }
        Global.clientGENERAL.ClientSend(Data, false);
        
    }
    /// <summary>
    /// Hides listNum and every bet panel, so each toggle case starts from a blank state before
    /// enabling at most one panel.
    /// </summary>
    public void HideAll(){
        listNum.Hide();
         transform.Find("Betx9").gameObject.SetActive(false);
        transform.Find("Betx35").gameObject.SetActive(false);
        transform.Find("Betx90").gameObject.SetActive(false);
        transform.Find("Betx8").gameObject.SetActive(false);
    }
    public void Betx9ButtonClick(){
        // Only whole multiples of one million pass. 3000000 passes, 2500000 leaves 500000 and is
        // refused, and 0 or less is refused. Empty or non-numeric text makes double.Parse throw
        // before any notice is shown.
        if(double.Parse(transform.Find("Betx9").transform.Find("Cent_txt").GetComponent<InputField>().text) % 1000000 !=0 || double.Parse(transform.Find("Betx9").transform.Find("Cent_txt").GetComponent<InputField>().text) <= 0){
             gameplayTIENDOAN.Notice("Cent tiên đoán phải chia hết cho 1.000.000");
            return;
        }
        // Refuses amounts above the player's WinCoin; an amount exactly equal to the balance
        // passes.
        if(double.Parse(transform.Find("Betx9").transform.Find("Cent_txt").GetComponent<InputField>().text) > Global._manager.MyWinner.WinCoin)
        {
            gameplayTIENDOAN.Notice("Bạn không đủ Cent để tiên đoán.");
            return;
        }
        // Builds "m089;amount;first_second;Kind;date", joining the two dropdown captions with an
        // underscore. For example, 3000000 with captions 12 and 45 gives
        // "m089;3000000;12_45;3;<date>". The amount goes out as typed, not as the parsed number.
        string Data = "m089;"+transform.Find("Betx9").transform.Find("Cent_txt").GetComponent<InputField>().text + ";"+transform.Find("Betx9").transform.Find("Dropdown1").GetComponent<Dropdown>().captionText.text +"_"
        +transform.Find("Betx9").transform.Find("Dropdown2").GetComponent<Dropdown>().captionText.text+";" +Kind.ToString() + ";"+gameplayTIENDOAN.transform.Find("date_txt").GetComponent<Text>().text; 
        Global.clientGENERAL.ClientSend(Data, false);
    }
    /// <summary>
    /// Applies the same amount and balance checks as Betx9ButtonClick, reading from the Betx35
    /// panel.
    /// </summary>
    public void Betx35ButtonClick(){
           if(double.Parse(transform.Find("Betx35").transform.Find("Cent_txt").GetComponent<InputField>().text) % 1000000 !=0 || double.Parse(transform.Find("Betx35").transform.Find("Cent_txt").GetComponent<InputField>().text) <= 0){
             gameplayTIENDOAN.Notice("Cent tiên đoán phải chia hết cho 1.000.000");
            return;
        }
        if(double.Parse(transform.Find("Betx35").transform.Find("Cent_txt").GetComponent<InputField>().text) > Global._manager.MyWinner.WinCoin)
        {
            gameplayTIENDOAN.Notice("Bạn không đủ Cent để tiên đoán.");
            return;
        }
        // Joins three dropdown captions with underscores, so the picked part reads like 1_2_3.
        string Data = "m089;"+transform.Find("Betx35").transform.Find("Cent_txt").GetComponent<InputField>().text + ";"+transform.Find("Betx35").transform.Find("Dropdown1").GetComponent<Dropdown>().captionText.text +"_"+ transform.Find("Betx35").transform.Find("Dropdown2").GetComponent<Dropdown>().captionText.text+"_"
        + transform.Find("Betx35").transform.Find("Dropdown3").GetComponent<Dropdown>().captionText.text +";"+ Kind.ToString() + ";"+gameplayTIENDOAN.transform.Find("date_txt").GetComponent<Text>().text; 
        Global.clientGENERAL.ClientSend(Data, false);
    }
     /// <summary>
     /// Applies the same checks as the other panels, reading from the Betx90 panel.
     /// </summary>
     public void Betx90ButtonClick(){
           if(double.Parse(transform.Find("Betx90").transform.Find("Cent_txt").GetComponent<InputField>().text) % 1000000 !=0 || double.Parse(transform.Find("Betx90").transform.Find("Cent_txt").GetComponent<InputField>().text) <= 0){
             gameplayTIENDOAN.Notice("Cent tiên đoán phải chia hết cho 1.000.000");
            return;
        }
        if(double.Parse(transform.Find("Betx90").transform.Find("Cent_txt").GetComponent<InputField>().text) > Global._manager.MyWinner.WinCoin)
        {
            gameplayTIENDOAN.Notice("Bạn không đủ Cent để tiên đoán.");
            return;
        }
        // Joins four dropdown captions, so the picked part reads like 1_2_3_4.
        string Data = "m089;"+transform.Find("Betx90").transform.Find("Cent_txt").GetComponent<InputField>().text + ";"+transform.Find("Betx90").transform.Find("Dropdown1").GetComponent<Dropdown>().captionText.text +"_"+ transform.Find("Betx90").transform.Find("Dropdown2").GetComponent<Dropdown>().captionText.text+"_"
        + transform.Find("Betx90").transform.Find("Dropdown3").GetComponent<Dropdown>().captionText.text +"_"+ transform.Find("Betx90").transform.Find("Dropdown4").GetComponent<Dropdown>().captionText.text +";"+ Kind.ToString() + ";"+gameplayTIENDOAN.transform.Find("date_txt").GetComponent<Text>().text; 
        Global.clientGENERAL.ClientSend(Data, false);
    }
    public void Betx8ButtonClick(){
           if(double.Parse(transform.Find("Betx8").transform.Find("Cent_txt").GetComponent<InputField>().text) % 1000000 !=0 || double.Parse(transform.Find("Betx8").transform.Find("Cent_txt").GetComponent<InputField>().text) <= 0){
             gameplayTIENDOAN.Notice("Cent tiên đoán phải chia hết cho 1.000.000");
            return;
        }
        if(double.Parse(transform.Find("Betx8").transform.Find("Cent_txt").GetComponent<InputField>().text) > Global._manager.MyWinner.WinCoin)
        {
            gameplayTIENDOAN.Notice("Bạn không đủ Cent để tiên đoán.");
            return;
        }
        // Unlike the other panels, this sends Dropdown1's zero-based option index rather than its
        // caption, so the second option goes out as 1.
        string Data = "m089;"+transform.Find("Betx8").transform.Find("Cent_txt").GetComponent<InputField>().text + ";"+transform.Find("Betx8").transform.Find("Dropdown1").GetComponent<Dropdown>().value.ToString()
        +";" + Kind.ToString()+";"+gameplayTIENDOAN.transform.Find("date_txt").GetComponent<Text>().text; 
        Global.clientGENERAL.ClientSend(Data, false);
    }

    public void HelpButtonClick()
    {
        gameplayTIENDOAN.HelpDlg.SetActive(true);
    }
}

/// <summary>
/// Shows one page of winning users for the displayed date, filtered by Kind, and asks for other
/// pages with m090 requests.
/// </summary>
public class HisDayBetXS:MonoBehaviour{
    public GameObject ListItemOwnerBet;
    public ItemDayBetXS itemOwnerBet;
    public GamePlayTIENDOAN GamePlayTienDoan;
    public ToggleGroupCentGoldGem GroupBet;
    public int Kind;
    /// <summary>
    /// Holds a 1-based page number. SetActivePage highlights the Paging child named "Page" plus
    /// this value, so that child must exist.
    /// </summary>
    public int PageIndex = 1;
    void Start () { }
    // Update is called once per frame
    void Update () { }
    public void Show(){
        gameObject.SetActive(true);
    }

    public void Hide(){
        gameObject.SetActive(false);
    }
    private void DeleteAllItem (GameObject gameObj) {
        foreach (Transform child in gameObj.transform) {
            // Destroy is deferred until the end of the frame, so the old items still sit under the
            // list while the new ones are added in the same call.
            Destroy (child.gameObject);

        }
    }
     public void ParseData(string data)
    {
        DeleteAllItem(ListItemOwnerBet);
        SetActivePage();
        // The title is set before the empty check, so it shows the current date even when there
        // are no winners.
        transform.Find("Title_txt").GetComponent<Text>().text = "Danh sách User tiên đoán TRÚNG ngày "+ GamePlayTienDoan.transform.Find("date_txt").GetComponent<Text>().text;
        // An empty reply leaves the list cleared. Without this check, Split would return one empty
        // record and create one blank item.
        if(data == "")
            return;
        string[] users = data.Split(';');
        // Each ';'-separated record becomes one item, and its position i is stored as Index.
        for(int i =0; i< users.Length;i++){
            ItemDayBetXS GateBtnTemp = Instantiate<ItemDayBetXS>(itemOwnerBet, ListItemOwnerBet.transform);
            GateBtnTemp.Index = i;
            GateBtnTemp.gamePlayTIENDOAN = GamePlayTienDoan;
             GateBtnTemp.ParseData(users[i]);
        }
    }

    public void SetActivePage(){
        Transform Page = transform.Find("Paging");
        foreach (Transform child in Page)
        {
            // Resets every page button to the same blue, (18, 194, 248) on a 0–255 scale, before
            // the current page turns yellow.
            child.GetComponent<Image>().color = new Color(18.0f/ 255.0f, 194.0f/255.0f, 248.0f/255);
        }
        Page.Find("Page"+ PageIndex).GetComponent<Image>().color = Color.yellow;
    }
    public void PageClick(){
        // The clicked button's name carries the page number: Page3 becomes 3 after Replace. A name
        // holding any other text makes int.Parse throw.
        GameObject name = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        if (name != null)
        {
            int index = int.Parse(name.name.Replace("Page", ""));
            string Data = "m090;"+index + ";"+ GamePlayTienDoan.transform.Find("date_txt").GetComponent<Text>().text + ";"+Kind ;
            Global.clientGENERAL.ClientSend(Data, false);
            // PageIndex is updated after sending, but the highlight changes only on the next
            // ParseData call.
            PageIndex = index;
        }
    }
     /// <summary>
     /// Uses the same name-to-Kind mapping as BetXSManager, plus ToggleAll as 0. It always requests
     /// page 1 for the new filter.
     /// </summary>
     public void OnToggleGroupClick () {
        string ChildActiveName = GroupBet.GetCurrentChildName ();
        switch (ChildActiveName) {
            case "ToggleAll":
                Kind = 0;             
                break;
            case "Togglex80":
                Kind = 1;
                break;
            case "Togglex3.5":
                Kind = 2;
                break;
            case "Togglex9":
                Kind = 3;
                break;
            case "Togglex35":
                Kind = 4;
                break;
            case "Togglex90":
                Kind = 5;
                break;
            case "Togglex8":
                Kind = 6;
                break;
            case "Togglex2":
                Kind = 7;
                break;
        }
        string Data = "m090;"+1 + ";"+ GamePlayTienDoan.transform.Find("date_txt").GetComponent<Text>().text+";"+Kind ;
         Global.clientGENERAL.ClientSend(Data, false);
    }
   
}

/// <summary>
/// Follows the same list and paging flow as HisDayBetXS, but for the player's own bets. It uses
/// m088 requests that carry no date, and ParseData sets no title.
/// </summary>
public class HisOwnerBetXS:MonoBehaviour{
    public GameObject ListItemOwnerBet;
    public ItemOwnerBetXS itemOwnerBet;
    public GamePlayTIENDOAN GamePlayTienDoan;
    public ToggleGroupCentGoldGem GroupBet;
    public int Kind;
    public int PageIndex = 1;
    void Start () { }
    // Update is called once per frame
    void Update () { }
    public void Show(){
        gameObject.SetActive(true);
    }

    public void Hide(){
        gameObject.SetActive(false);
    }
    private void DeleteAllItem (GameObject gameObj) {
        foreach (Transform child in gameObj.transform) {
            Destroy (child.gameObject);

        }
    }
     public void ParseData(string data)
    {
        DeleteAllItem(ListItemOwnerBet);
        SetActivePage();
        if(data == "")
            return;
        string[] users = data.Split(';');
        for(int i =0; i< users.Length;i++){
            ItemOwnerBetXS GateBtnTemp = Instantiate<ItemOwnerBetXS>(itemOwnerBet, ListItemOwnerBet.transform);
            GateBtnTemp.Index = i;
            GateBtnTemp.gamePlayTIENDOAN = GamePlayTienDoan;
             GateBtnTemp.ParseData(users[i]);
        }
    }
    public void SetActivePage(){
        Transform Page = transform.Find("Paging");
        foreach (Transform child in Page)
        {
            child.GetComponent<Image>().color = new Color(18.0f/ 255.0f, 194.0f/255.0f, 248.0f/255);
        }
        Page.Find("Page"+ PageIndex).GetComponent<Image>().color = Color.yellow;
    }
    public void PageClick(){
        GameObject name = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        if (name != null)
        {
            int index = int.Parse(name.name.Replace("Page", ""));
            // Builds "m088;page;Kind"; for example, Page2 with Kind 4 gives "m088;2;4".
            string Data = "m088;"+index + ";"+ Kind;
            Global.clientGENERAL.ClientSend(Data, false);
            PageIndex = index;
        }
    }
     public void OnToggleGroupClick () {
        string ChildActiveName = GroupBet.GetCurrentChildName ();
        switch (ChildActiveName) {
            case "ToggleAll":
                Kind = 0;             
                break;
            case "Togglex80":
                Kind = 1;
                break;
            case "Togglex3.5":
                Kind = 2;
                break;
            case "Togglex9":
                Kind = 3;
                break;
            case "Togglex35":
                Kind = 4;
                break;
            case "Togglex90":
                Kind = 5;
                break;
            case "Togglex8":
                Kind = 6;
                break;
            case "Togglex2":
                Kind = 7;
                break;
        }
        // Requests page 1 for the new Kind. A name matching no case resends with the previous
        // Kind.
        string Data = "m088;"+1 + ";"+ Kind;
         Global.clientGENERAL.ClientSend(Data, false);
    }
   
}
