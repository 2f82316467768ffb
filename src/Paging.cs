/*
 * A page-number button for the card history screen. Each frame Update writes indexPage into the
 * child "Text" and colours the child "Image" and the text by isActive, which HistoryNaptheManager
 * sets. A click passes indexPage to HistoryNaptheManager.Instance, which requests that page on its
 * next Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class Paging : MonoBehaviour {

    public int indexPage = 0;
    public bool isActive = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        this.transform.Find("Text").GetComponent<Text>().text = indexPage.ToString();

        if(isActive)
        {
            transform.Find("Image").GetComponent<Image>().color = new Color(37f / 255f, 90f / 255f, 181f / 255f);
            transform.Find("Text").GetComponent<Text>().color = Color.yellow;
        }
        else
        {
            transform.Find("Image").GetComponent<Image>().color = new Color(115f / 255f, 36f / 255f, 36f / 255f);
            transform.Find("Text").GetComponent<Text>().color = Color.white;
        }
	}

    public void PageClick()
    {
        // Needs a HistoryNaptheManager in the scene; otherwise Instance is null and this throws.
        HistoryNaptheManager.Instance.UpdadePageIndex(indexPage);
    }
}
