/*
 * Shows a paged list of rounds in a Unity dialog. ParseDataListPhien clears the container, then
 * adds one ItemPhienSocDia per semicolon-separated record, each linked to GamePlaySocDia. Next and
 * Back keep PageIndex between 1 and 7 and send a page request through the manager's socket.
 * SetPage highlights the current page button.
 */
using UnityEngine;
using UnityEngine.UI;

public class HisPhienSocDiaDialog : MonoBehaviour
{
    public int PageIndex;
    public GameObject containListPhien;
    public ItemPhienSocDia itemphienSocDia;
    public GamePlaySocDiaManager GamePlaySocDia;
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
    private void Reset(GameObject contain)
    {
        foreach (Transform _item in contain.transform)
        {
            // Destroy takes effect at the end of the frame, so old items still exist just after
            // Reset returns.
            GameObject.Destroy(_item.gameObject);
        }
    }
    public void ParseDataListPhien(string listPhien)
    {
        Reset(containListPhien);
        // An empty string would split into one empty record and create a blank item.
        if (listPhien != "")
        {
            string[] listPhien_ = listPhien.Split(';');
            for (int i = 0; i < listPhien_.Length; i++)
            {
                ItemPhienSocDia itemPhienSocDia = Instantiate(itemphienSocDia, containListPhien.transform);
                itemPhienSocDia.GamePlay = GamePlaySocDia;
                itemPhienSocDia.ParseData(listPhien_[i]);
            }
        }        
    }
    public void SetPage()
    {
        Transform containpage = transform.Find("Page").transform;
        foreach (Transform _t in containpage)
        {
            _t.GetComponent<Image>().color = Color.white;
        }
        // Every button goes white first, so only the current one stays yellow.
        containpage.Find("page" + PageIndex).GetComponent<Image>().color = Color.yellow;
    }
    public void SendSelectPhienByPageIndex()
    {
        // For example, PageIndex 3 sends "010;3".
        string sendData = "010;" + PageIndex;
        GamePlaySocDia.XMLSocket.ClientSend(sendData, false);
    }
    public void NextButtonClick()
    {
        PageIndex++;
        // At page 7, Next still resends page 7.
        PageIndex = PageIndex > 7 ? 7 : PageIndex;
        SendSelectPhienByPageIndex();
    }
    public void BackButtonClick()
    {
        PageIndex--;
        // At page 1, Back still resends page 1.
        PageIndex = PageIndex < 1 ? 1 : PageIndex;
        SendSelectPhienByPageIndex();
    }
}
