/*
 * Shows one page of owner-bet rows. ParseData clears the list container, highlights the current
 * page button and builds one item per '|'-separated record, giving each item its position and the
 * shared JackpotManager. PageClick takes the page number from the clicked button's name, sends it
 * to the server with command m11002 and stores it in PageIndex, which the next ParseData uses for
 * the highlight.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class OwnerBetJackpot : MonoBehaviour
{
    public GameObject ListItemOwnerBet;
    public ItemOwnerBetJackpot itemOwnerBet;
    public JackpotManager GamePlayJackpot;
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
        foreach (Transform child in gameObj.transform)
        {
            if (child != null)
            {
                // Destroy takes effect at the end of the frame, so the old rows still sit beside
                // the new ones that ParseData adds in the same call.
                GameObject.Destroy(child.gameObject);
            }
        }
    }

    public void ParseData(string data)
    {
        DeleteAllItem(ListItemOwnerBet);
        SetActivePage();
        if (data == "")
            return;
        string[] list = data.Split('|');
        for (var i = 0; i < list.Length; i++)
        {
            var item = Instantiate(itemOwnerBet, ListItemOwnerBet.transform);
            item.Index = i;
            item.gamePlayJackpot = GamePlayJackpot;
            item.ParseData(list[i]);
        }
    }

    public void SetActivePage()
    {
        Transform trans = transform.Find("Paging").transform;
        foreach (Transform child in trans)
        {
            child.GetComponent<Image>().color = new Color(18f / 255, 194f / 255, 248f / 255);
        }
        trans.Find("Page" + PageIndex).GetComponent<Image>().color = Color.yellow;
    }

    public void PageClick()
    {
        GameObject currentSelectedGameObject = EventSystem.current.currentSelectedGameObject;
        if (currentSelectedGameObject != null)
        {
            var text = currentSelectedGameObject.name;
            // A button named Page3 gives 3 and sends m11002;3; a name that is not Page followed by
            // a number makes int.Parse throw.
            var result = int.Parse(text.Replace("Page", ""));
            var strSend = "m11002;" + result;
            Global.clientGENERAL.ClientSend(strSend, false);
            PageIndex = result;
        }
    }
}
