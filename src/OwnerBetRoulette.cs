/*
 * Shows the current player's bets on a paged list. PageClick reads the page number from the name
 * of the clicked button, sends a "007" request for that page and stores it in PageIndex. ParseData
 * then rebuilds the list from the reply, which uses ';' to separate items, and SetActivePage
 * highlights the matching "PageN" child. PageIndex has to be set before the reply is parsed,
 * because the highlight is drawn inside ParseData.
 */
using UnityEngine;

public class OwnerBetRoulette : MonoBehaviour
{
    public int PageIndex = 1;

    public GameObject ListItemOwnerBet;

    public ItemOwnerBetRoulette itemOwnerBet;

    public GamePlayRouletteManager GamePlayRoulette;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so the old rows stay among the
    /// children until then.
    /// </summary>
    void DeleteAllItem(GameObject gameObj)
    {
        foreach (Transform item in gameObj.transform)
        {
            Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// Clears the old rows and refreshes the page highlight before it parses anything, so an empty
    /// reply leaves an empty list on the correct page.
    /// </summary>
    public void ParseData(string data)
    {
        DeleteAllItem(ListItemOwnerBet);
        SetActivePage();
        if (data == "")
        {
            return;
        }
        string[] lstData = data.Split(';');
        for (int i = 0; i < lstData.Length; i++)
        {
            // Each ';'-separated part becomes one row, and its position i is passed on as the
            // row's Index.
            ItemOwnerBetRoulette item = Instantiate(itemOwnerBet, ListItemOwnerBet.transform);
            item.Index = i;
            item.ParseData(lstData[i]);
        }
    }

    public void SetActivePage()
    {
        Transform tran = transform.Find("Paging").transform;
        foreach (Transform item in tran)
        {
            // Every page button gets the default light blue first, and then only the page in
            // PageIndex turns yellow.
            item.GetComponent<UnityEngine.UI.Image>().color = new Color(0.07058824f,0.7607843f,0.972549f);
        }
        tran.Find("Page" + PageIndex).GetComponent<UnityEngine.UI.Image>().color = Color.yellow;
    }

    public void PageClick()
    {
        GameObject obg = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        if (obg != null)
        {
            // The button name holds the page number, so "Page3" gives 3. Any other text left in
            // the name makes int.Parse throw.
            int pageIndex = int.Parse(obg.name.Replace("Page", ""));
            string cmd = "007;" + pageIndex;
            GamePlayRoulette.XMLSocket.ClientSend(cmd, false);
            PageIndex = pageIndex;
        }
    }
}
