/*
 * Shows one page of user-bet rows. ParseData empties the list container and recolors the paging
 * buttons for PageIndex. Unless the data is empty, it then creates one ItemUserBetJackpot per
 * '|'-separated record, with its index and the shared JackpotManager. PageClick parses the number
 * out of the selected button's name, sends it with command m11005 and saves it as PageIndex.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class UserBetJackpot : MonoBehaviour
{
    public GameObject ListItemOwnerBet;
    public ItemUserBetJackpot itemOwnerBet;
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
        // Splitting a|b gives two rows with Index 0 and 1; a trailing '|' adds an empty third
        // record that is still handed to an item.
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
        // All buttons are reset to the blue color first, so only the button named Page followed by
        // PageIndex ends up yellow.
        trans.Find("Page" + PageIndex).GetComponent<Image>().color = Color.yellow;
    }

    public void PageClick()
    {
        GameObject currentSelectedGameObject = EventSystem.current.currentSelectedGameObject;
        if (currentSelectedGameObject != null)
        {
            var text = currentSelectedGameObject.name;
            var result = int.Parse(text.Replace("Page", ""));
            var strSend = "m11005;" + result;
            Global.clientGENERAL.ClientSend(strSend, false);
            PageIndex = result;
        }
    }
}
