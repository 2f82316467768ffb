/*
 * Rebuilds a list of row items from a semicolon-separated string and highlights the current page
 * button. ParseData clears old rows, recolors the paging buttons, then creates one
 * ItemOwnerBetBauCua per segment, handing it its index and the shared GamePlayBauCuaManager.
 * PageClick sends a page request over the socket and stores PageIndex, which the next ParseData
 * call highlights.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OwnerBetBauCua : MonoBehaviour
{
    public GameObject ListItemOwnerBet;
    public ItemOwnerBetBauCua itemOwnerBet;

    public GamePlayBauCuaManager GamePlayBauCua;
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
        gameObject.SetActive(true);

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void DeleteAllItem(GameObject gameObj)
    {
        // Destroy is deferred to the end of the frame, so old children still exist while the new
        // ones are added.
        foreach (Transform child in gameObj.transform)
        {
            if (child != null)
                Destroy(child.gameObject);
        }

    }

    public void ParseData(string data)
    {
        DeleteAllItem(ListItemOwnerBet);
        SetActivePage();
        // Without this check, splitting an empty string would yield one empty segment and create a
        // blank row.
        if (data == "")
            return;

        string[] Arr = data.Split(';');

        for (int i = 0; i < Arr.Length; i++)
        {
            ItemOwnerBetBauCua item = Instantiate(itemOwnerBet, ListItemOwnerBet.transform);
            item.Index = i;
            item.gamePlayBauCua = GamePlayBauCua;
            item.ParseData(Arr[i]);
     

        }

    }

    public void SetActivePage()
    {
      
        Transform Paging = transform.Find("Paging").transform;
        foreach (Transform child in Paging)
        {
            child.GetComponent<Image>().color = new Color32(18, 194, 248, 255);
        }
       
        // Needs a child named, for example, Page2 when PageIndex is 2.
        Paging.Find("Page" + PageIndex).GetComponent<Image>().color = Color.yellow;
    }

    public void PageClick()
    {
        GameObject gameObj = EventSystem.current.currentSelectedGameObject;
        if (gameObj != null)
        {
            // A button named Page3 gives 3 and sends "007;3"; a name whose remainder is not an
            // integer makes int.Parse throw.
            int Page = int.Parse(gameObj.name.Replace("Page", ""));
            string _data = "007;" + Page;
            GamePlayBauCua.XMLSocket.ClientSend(_data, false);
            PageIndex = Page;
        }

    }
}
