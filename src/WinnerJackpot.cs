/*
 * Shows one page of jackpot winners. ParseData empties the list container and creates one
 * ItemWinnerJackpot per '|'-separated record, passing each its index and the shared
 * JackpotManager. It does not touch the paging buttons, so SetActivePage has to be called
 * separately to move the yellow highlight. PageClick reads the page number from the clicked
 * button's name, sends it with command m11001 and stores it in PageIndex.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class WinnerJackpot : MonoBehaviour
{
    public GameObject ListItemOwnerBet;
    public ItemWinnerJackpot itemOwnerBet;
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
        // Find throws if there is no Paging child or no button named Page followed by the current
        // PageIndex.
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
            var result = int.Parse(text.Replace("Page", ""));
            var strSend = "m11001;" + result;
            Global.clientGENERAL.ClientSend(strSend, false);
            // PageIndex changes only after the request is sent, and the highlight moves only once
            // SetActivePage runs.
            PageIndex = result;
        }
    }
}
