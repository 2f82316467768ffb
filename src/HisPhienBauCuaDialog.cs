/*
 * Shows a paged history of rounds. ParseDataListPhien clears the container and adds one
 * ItemPhienBauCua row per semicolon-separated entry, passing each row the shared manager. The Next
 * and Back buttons change PageIndex, keep it between 1 and 7, and send a page request through the
 * manager's socket. SetPage highlights the indicator for the current page.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class HisPhienBauCuaDialog : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public int PageIndex;
    public void Show()
    {
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public GameObject containListPhien;
    public ItemPhienBauCua itemphienBauCua;
    public GamePlayBauCuaManager GamePlayBauCua;


    void Reset(GameObject contain)
    {
        foreach (Transform child in contain.transform)
        {
            if (child != null)
                Destroy(child.gameObject);
        }

    }

    public void ParseDataListPhien(string listPhien)
    {
        // The old rows are always cleared, so an empty list leaves the container empty.
        Reset(containListPhien);

        if (listPhien != "")
        {
            string[] arrPhien = listPhien.Split(';');
            for (int i = 0; i < arrPhien.Length; ++i)
            {
                var phienItem = Instantiate(itemphienBauCua, containListPhien.transform);
                phienItem.GamePlay = GamePlayBauCua;
                phienItem.ParseData(arrPhien[i]);
            }


        }
    }
    public void SetPage()
    {
        var page = transform.Find("Page").transform;
        foreach (Transform item in page)
        {
            // Every page indicator is reset to white first, so only the current page ends up
            // yellow. Every child of Page needs an Image.
            item.GetComponent<Image>().color = Color.white;
        }
        // The child's name must match PageIndex: for PageIndex 3, this looks for "page3".
        page.Find("page" + PageIndex).GetComponent<Image>().color = Color.yellow;
    }
    public void SendSelectPhienByPageIndex()
    {
        // The request for page 2 is the string "010;2".
        string pck = "010;" + PageIndex;
        GamePlayBauCua.XMLSocket.ClientSend(pck, false);
    }
    public void NextButtonClick()
    {
        PageIndex += 1;
        // At page 7, Next still resends the request for page 7.
        PageIndex = PageIndex > 7 ? 7 : PageIndex;
        SendSelectPhienByPageIndex();
    }
    public void BackButtonClick()
    {
        PageIndex -= 1;
        // At page 1, Back still resends the request for page 1.
        PageIndex = PageIndex < 1 ? 1 : PageIndex;
        SendSelectPhienByPageIndex();
    }
}
