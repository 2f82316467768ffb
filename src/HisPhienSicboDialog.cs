/*
 * Shows a paged list of entries. ParseDataListPhien clears containListPhien and creates one
 * ItemPhienSicbo for each semicolon-separated entry, passing each the shared GamePlaySicbo.
 * NextButtonClick and BackButtonClick keep PageIndex between 1 and 7 and send "010;" plus the
 * index through GamePlaySicbo.XMLSocket. SetPage colours the child "page" + PageIndex yellow.
 */
using UnityEngine;
using UnityEngine.UI;

public class HisPhienSicboDialog : MonoBehaviour
{
   public int PageIndex;
    public GameObject containListPhien;
    public ItemPhienSicbo itemphienSicbo; 
    public GamePlaySicboManager GamePlaySicbo;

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
        foreach (Transform child in contain.transform)
        {
            // Destroy is deferred until the end of the frame, so the old children still exist
            // while the new items are added in the same call.
            Destroy(child.gameObject);
        }
    }

    public void ParseDataListPhien(string listPhien)
    {
        Reset(containListPhien);

        // An empty string would split into one empty element, so the check keeps the list empty
        // instead of creating a blank item.
        if(listPhien != "")
        {
            string[] listPhienData = listPhien.Split(';');
            for(int i=0; i < listPhienData.Length; i++)
            {
                ItemPhienSicbo itemPhien = Instantiate(itemphienSicbo, containListPhien.transform);

                itemPhien.GamePlay = GamePlaySicbo;

                itemPhien.ParseData(listPhienData[i]);

            }

        }

       
    }

    public void SetPage()
    {
        Transform ListPage = transform.Find("Page").transform;

        foreach(Transform page in ListPage)
        {
            page.GetComponent<Image>().color = Color.white;
        }

        // If no child named "page" + PageIndex exists, Find returns null and this line throws.
        ListPage.Find("page" + PageIndex).GetComponent<Image>().color = Color.yellow;

    }

    public void SendSelectPhienByPageIndex()
    {
        string mgs = "010;" + PageIndex;
        GamePlaySicbo.XMLSocket.ClientSend(mgs, false);
    }

    public void NextButtonClick()
    {
        PageIndex++;
         
        // When PageIndex is already 7, it goes to 8 and is clamped back to 7, so "010;7" is sent
        // again.
        if(PageIndex > 7)
        {

            PageIndex = 7; 
        }

        SendSelectPhienByPageIndex();
    }

    public void BackButtonClick()
    {
        PageIndex--;
      

        if(PageIndex < 1)
        {
            PageIndex = 1;
        }

        SendSelectPhienByPageIndex();
    }


}
