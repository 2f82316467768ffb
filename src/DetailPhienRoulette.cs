/*
 * Fills a roulette round detail panel. ParseData takes a comma-separated header (round ID, date,
 * number) and a semicolon-separated list of bet entries, clears the old rows, shows the panel and
 * adds one ItemPhienDetailRoulette row for each entry.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DetailPhienRoulette : MonoBehaviour
{
    public GameObject ListItemDetailPhien;
    public ItemPhienDetailRoulette itemPhienDetail;
    private void Start()
    {
    }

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
        // Object.Destroy takes effect at the end of the frame, so the old rows still exist while
        // ParseData adds the new ones.
        foreach (Transform child in gameObj.transform)
        {
            if (child != null)
                GameObject.Destroy(child.gameObject);
        }
    }

    public void ParseData(string infoPhien, string infoDetailBetPhien)
    {
        string[] infoPhiens = infoPhien.Split(',');
        this.transform.Find("PhienID").GetComponent<Text>().text = "Phiên #" + infoPhiens[0];
        this.transform.Find("Date").GetComponent<Text>().text = "Ngày " + infoPhiens[1];
        this.transform.Find("ItemPhienRoulette").GetComponent<ItemPhienRoulette>().Num = int.Parse(infoPhiens[2]);
        this.DeleteAllItem(ListItemDetailPhien);
        this.Show();
        // An empty detail string leaves the header filled in and the list empty.
        if (infoDetailBetPhien == "") { return; }
        string[] infoBetPhiens = infoDetailBetPhien.Split(';');
        for (int i = 0; i < infoBetPhiens.Length; i++)
        {
            ItemPhienDetailRoulette item = (ItemPhienDetailRoulette)Instantiate(this.itemPhienDetail, ListItemDetailPhien.transform);
            // Each row gets its position in the list before it parses its entry.
            item.Index = i;
            item.ParseData(infoBetPhiens[i]);
        }
    }
}
