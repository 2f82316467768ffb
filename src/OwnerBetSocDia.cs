/*
 * Rebuilds a list of owner-bet items from a semicolon-separated string and highlights the current
 * page button under Paging. ParseData clears old items and recolors the page buttons before it
 * creates one ItemOwnerBetSocDia per segment, giving each item its index and the game manager.
 * PageClick reads a page number from the clicked button's name, requests that page over the game
 * socket, and stores it in PageIndex, which the next ParseData highlights.
 */
using UnityEngine;
using UnityEngine.UI;

public class OwnerBetSocDia : MonoBehaviour
{
     public GameObject ListItemOwnerBet;
    public ItemOwnerBetSocDia itemOwnerBet;
    public GamePlaySocDiaManager GamePlaySocDia;
    // Start is called before the first frame update
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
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
    /// Destroy is deferred to the end of the frame, so old items still exist while the new ones are
    /// instantiated in the same call.
    /// </summary>
    void DeleteAllItem(GameObject gameObj)
    {
        foreach (Transform item in gameObj.transform)
        {
            Destroy(item.gameObject);
        }
    }
    public void ParseData(string data)
    {
        DeleteAllItem(ListItemOwnerBet);
        SetActivePage();
        // With empty data the list stays empty, but the page highlight has already been refreshed.
        if (data == "")
        {
            return;
        }
        // For example, "a;b;c" yields three items with indexes 0, 1 and 2.
        string[] d = data.Split(';');
        for (int i = 0; i < d.Length; i++)
        {
            ItemOwnerBetSocDia item;
            item = Instantiate(itemOwnerBet, ListItemOwnerBet.transform);

            item.Index = i;
            item.gamePlaySocDia = GamePlaySocDia;

            item.ParseData(d[i]);

        }
    }
    /// <summary>
    /// Each value must match a child named "Page" plus that number, such as Page1.
    /// </summary>
    public int PageIndex = 1;
 public void SetActivePage()
    {
        Transform Part = transform.Find("Paging").transform;
        foreach (Transform item in Part)
        {
            item.GetComponent<Image>().color = new Color(18f / 255f, 194f / 255f, 248f / 255f);
        }

        Part.Find("Page" + PageIndex).GetComponent<Image>().color = Color.yellow;
    }
    public void PageClick()
    {
        GameObject gameObject = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        if (gameObject != null)
        {
            // A button named "Page3" yields 3. The highlight changes only when the next ParseData
            // runs.
            int PageInt = int.Parse(gameObject.name.Replace("Page", ""));
            string text = "007;" + PageInt;
            GamePlaySocDia.XMLSocket.ClientSend(text, false);
            PageIndex = PageInt;

        }
    }
}
