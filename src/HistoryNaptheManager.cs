/*
 * Shows card top-up history in a grid of eight fixed rows with ten page buttons. Start requests
 * page 1. UpdateDataHistoryNapthe stores the raw payload, and Update copies it into the rows every
 * frame. A Paging button calls UpdadePageIndex, which only stores the page and sets a flag. The
 * next Update clears the flag, marks only the matching button active and sends the request for
 * that page, so the send always happens inside Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

[System.Serializable]
public class HistoryNaptheManager : MonoBehaviour {


    /// <summary>
    /// Holds the most recently awakened instance and is null until Awake runs; Paging.PageClick
    /// reaches this screen through it.
    /// </summary>
    private static HistoryNaptheManager _HistoryNaptheManager;
    public static HistoryNaptheManager Instance { get { return _HistoryNaptheManager; } }

    public GameObject ContentPage;

    string _dataHistoryNapthe = "";
    int _pageIndex = 1;
    public bool isUpdateIndexPage = false;

    private void Awake()
    {
        _HistoryNaptheManager = this;
    }

    // Use this for initialization
    void Start () {
        Global.clientGENERAL.SendRequestHistoryNapThe(1);
        _pageIndex = 1;
	}
	
	// Update is called once per frame
	void Update () {
        ParseDataHistoryNapthe();

        if(isUpdateIndexPage)
        {
            isUpdateIndexPage = false;
   
            
            // Assumes ContentPage has children named Page1 through Page10, each with a Paging
            // component.
            for (int i=1;i<=10;i++)
            {
                Paging page = ContentPage.transform.Find("Page"+i).GetComponent<Paging>();
                if(i!=_pageIndex)
                {
                    page.isActive = false;
                }
                else
                {
                    page.isActive = true;
                }
            }
           
            Global.clientGENERAL.SendRequestHistoryNapThe(_pageIndex) ;

        }
     
	}

    public void UpdateDataHistoryNapthe(string data)
    {
        _dataHistoryNapthe = data;
    }

    public void UpdadePageIndex(int page)
    {
        _pageIndex = page;
        isUpdateIndexPage = true;
        
    }

    public void BackButtonClick()
    {
        Loader.Load(Loader.Scene.NapTheDT);
    }

    void ParseDataHistoryNapthe()
    {
        Transform itemGridT = this.transform.Find("ItemGrid");
 
        // With no data, all eight rows get an empty string, which ItemHisNapthe shows as blank
        // fields.
        if (_dataHistoryNapthe=="")
        {
            for (int i = 1; i <= 8; i++)
            {

                  itemGridT.Find("ItemHisNapCard"+i).GetComponent<ItemHisNapthe>()._data = "";

            }
            return;
        }
        string[] arrItemHisNapthe = _dataHistoryNapthe.Split(';');

        // Entry i goes to the row named "ItemHisNapCard" + (i+1), so the first entry fills
        // ItemHisNapCard1.
        for (int i=0;i< arrItemHisNapthe.Length;i++)
        {
            itemGridT.Find("ItemHisNapCard" + (i+1)).GetComponent<ItemHisNapthe>()._data = arrItemHisNapthe[i];
        }

        // Example: five entries fill rows 1–5, and this loop blanks rows 6–8 so entries from an
        // earlier page do not remain.
        if(arrItemHisNapthe.Length<8)
        {
            for (int i = arrItemHisNapthe.Length+1; i <= 8; i++)
            {

                itemGridT.Find("ItemHisNapCard" + i).GetComponent<ItemHisNapthe>()._data = "";

            }
        }
    }
}
