/*
 * Drives a history dialog that pages through earlier rounds, keeping the current page in
 * PageIndex. Next and Back move the page and send a "010" request for it over the socket owned by
 * GamePlayRoulette. SetPage highlights the matching "pageN" child.
 */
using UnityEngine;

public class HisPhienRouletteDialog : MonoBehaviour
{
    public int PageIndex;

    public ListPhienRouletteManager listPhien;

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

    public void SetPage()
    {
        // Every child of "Page" is reset to white first, so only the page that matches PageIndex
        // ends up yellow.
        Transform tran = transform.Find("Page").transform;
        foreach(Transform item in tran)
        {
            item.GetComponent<UnityEngine.UI.Image>().color = Color.white;
        }
        tran.Find("page" + PageIndex).GetComponent<UnityEngine.UI.Image>().color = Color.yellow;
    }

    public void SendSelectPhienByPageIndex()
    {
        // The request is the code "010" joined to the page number by ';', for example "010;3" for
        // page 3.
        string cmd = "010;" + PageIndex;
        GamePlayRoulette.XMLSocket.ClientSend(cmd, false);
    }

    public void NextButtonClick()
    {
        PageIndex++;
        // Caps the page at 7, so Next on the last page sends a request for page 7 again.
        PageIndex = PageIndex > 7 ? 7 : PageIndex;
        SendSelectPhienByPageIndex();
    }

    public void BackButtonClick()
    {
        PageIndex--;
        // Keeps the page at 1 or more.
        PageIndex = PageIndex < 1 ? 1 : PageIndex;
        SendSelectPhienByPageIndex();
    }
}
