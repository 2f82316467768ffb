/*
 * Lists bet entries page by page. ParseData clears ListItemOwnerBet, highlights the current page,
 * then creates one ItemOwnerBetSicbo for each semicolon-separated entry. PageClick reads the
 * number from the clicked object's name, sends "007;" plus that number over the socket, and stores
 * it in PageIndex.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OwnerBetSicbo : MonoBehaviour
{
    public GameObject ListItemOwnerBet;
    public ItemOwnerBetSicbo itemOwnerBet;

    public GamePlaySicboManager GamePlaySicbo;

    public int PageIndex = 1;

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
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }


    private void DeleteAllItem(GameObject gameObj)
    {
        foreach(Transform child in gameObj.transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void ParseData(string data)
    {

        DeleteAllItem(ListItemOwnerBet);

        // The page is highlighted before the empty check, so it is marked even when the data has
        // no entries.
        SetActivePage();

        if ( (data == ""))
        {
            return;
        }

        string[] dataParsed = data.Split(';');

        for(int i =0; i < dataParsed.Length; i++)
        {

            ItemOwnerBetSicbo item = Instantiate(itemOwnerBet, ListItemOwnerBet.transform);

            item.Index = i;
            item.gamePlaySicbo = GamePlaySicbo;
            item.ParseData(dataParsed[i]);
        }

       
    }

    public void SetActivePage()
    {
        Transform PageList = transform.Find("Paging").transform;

        foreach(Transform page in PageList)
        {
            // Every page button is reset to blue first, so only one stays yellow.
            page.GetComponent<Image>().color = new Color32(18, 194, 248, 255);
        }

        PageList.Find("Page" + PageIndex).GetComponent<Image>().color = Color.yellow;
    }

    public void PageClick()
    {
        
        GameObject curObj = EventSystem.current.currentSelectedGameObject;

        if(curObj != null)
        {

            // A name like "Page3" gives 3; a name without a number makes int.Parse throw.
            int pageIndex = int.Parse(curObj.name.Replace("Page", ""));
            string mgs = "007;" + pageIndex;

            GamePlaySicbo.XMLSocket.ClientSend(mgs, false);
            // Only PageIndex is updated here; the highlight changes at the next ParseData call.
            PageIndex = pageIndex;

        }



    }
}
