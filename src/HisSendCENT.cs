/*
 * Shows a paged list of cent transfer history rows, either sent or received, chosen by
 * KindHisCent. ParseData clears the list container and highlights the current page button. It then
 * splits the semicolon-separated payload and creates one ItemHisCENT per entry, passing each its
 * position and the shared ChuyenCENTManager. PageClick takes the page number from the clicked
 * button's name and sends a request with that page and KindHisCent. It stores the number in
 * PageIndex, so the next ParseData highlights that page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class HisSendCENT : MonoBehaviour
{
    //1. Lịch sử nhận, lịch sử gởi cent

    public GameObject ListItemHisCENT;
    public ItemHisCENT itemHisCent;
    public ChuyenCENTManager GamePlayChuyenCent;
    public Text TitleDlg;
    public Text TitleGrid;

    public int PageIndex = 1; // Page 1 mac dinh
    public int KindHisCent = 1;// CHUYEN_CENT_DI=1;CHUYEN_CENT_DEN=2

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The titles are rewritten every frame, so changing KindHisCent switches both labels on
        // the next frame without any other call.
        if (KindHisCent == 1)
        {
            TitleDlg.text = "LỊCH SỬ CHUYỂN CENT";
            TitleGrid.text = "   MÃ GD     NICK NHẬN         CENT CHUYỂN      TRẠNG THÁI";
        }
        else
        {
            TitleDlg.text = "LỊCH SỬ NHẬN CENT";
            TitleGrid.text = "   MÃ GD     NICK CHUYỂN         CENT NHẬN      TRẠNG THÁI";
        }

    }
    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void DeleteAllItem(GameObject gameObj)
    {
        foreach (Transform child in gameObj.transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void ParseData(string data)
    {
        // Clearing first makes each payload replace the previous page instead of adding to it.
        // Destroy only takes effect at the end of the frame, so the old rows still exist during
        // this call.
        DeleteAllItem(ListItemHisCENT);
        SetActivePage();

        // An empty payload leaves the list empty, but the page highlight has already been updated.
        if (data == "")
        {
            return;
        }

        string[] lst = data.Split(';');

        for (int i = 0; i < lst.Length; i++)
        {
            ItemHisCENT newItemHisCENT;
            newItemHisCENT = Instantiate(itemHisCent, ListItemHisCENT.transform);
            newItemHisCENT.Index = i;

            newItemHisCENT.chuyenCentManager = GamePlayChuyenCent;

            newItemHisCENT.ParseData(lst[i]);
        }
    }

    public void SetActivePage()
    {
        Transform pagingT = this.transform.Find("Paging");

        foreach (Transform child in pagingT)
        {
            // Every child of "Paging" needs an Image component, or GetComponent returns null and
            // this line throws.
            child.GetComponent<Image>().color = new Color(18f / 255f, 194f / 255f, 248f / 255f);
        }
        // Needs a child named "Page" plus the number, e.g. PageIndex 3 looks up "Page3".
        pagingT.Find("Page" + PageIndex).GetComponent<Image>().color = Color.yellow;
    }

    public void PageClick()
    {
        GameObject g = EventSystem.current.currentSelectedGameObject;

        if (g != null)
        {
            // The button name must be "Page" followed by digits: "Page4" gives 4. Any other name
            // makes int.Parse throw.
            int indexPage = int.Parse(g.name.Replace("Page", ""));
            string smg = "m137;" + indexPage + ";" + KindHisCent;
            Global.clientGENERAL.ClientSend(smg);
            // PageIndex changes only after the request is sent. The highlight itself moves when
            // ParseData next runs.
            PageIndex = indexPage;

        }
    }
}
