/*
 * Fills two lists of item entries, each entry getting a back-reference to this manager.
 * ParseDataItem builds one ItemDetailManager in ItemContain for each semicolon-separated entry.
 * ParseDataItemUse runs on Show with Global.ListItemUseID and builds one ItemUseDetailManager in
 * ItemUseContain for each comma-separated ID.
 */
using UnityEngine;

public class RuongManager : MonoBehaviour
{
    public Sprite[] ItemFace;
    public GameObject ItemContain;
    public ItemDetailManager itemDetail;

    public GameObject ItemUseContain;
    public ItemUseDetailManager itemUseDetail;

    public MessageBox msg;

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
        ParseDataItemUse(Global.ListItemUseID);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void CloseBtn_Click()
    {
        Hide();
    }

    public void RemoveAll(GameObject contain)
    {
        // Destroy takes effect at the end of the frame, so the loop can walk the children while
        // queuing each one.
        foreach (Transform child in contain.transform)
        {
            if (child != null) Destroy(child.gameObject);
        }
    }

    public void ParseDataItem(string data)
    {
        RemoveAll(ItemContain);
        // Clearing comes first, so an empty string leaves the list empty.
        if (data == "")
            return;
        string[] listItem = data.Split(';');
        for (int i = 0; i < listItem.Length; i++)
        {
            ItemDetailManager item = Instantiate(itemDetail, ItemContain.transform);
            item.ruongmanager = this;
            item.ParseDataItem(listItem[i]);
        }
    }

    public void ParseDataItemUse(string data)
    {
        RemoveAll(ItemUseContain);
        if (data == "")
            return;
        string[] listItem = data.Split(',');
        for (int i = 0; i < listItem.Length; i++)
        {
            ItemUseDetailManager item = Instantiate(itemUseDetail, ItemUseContain.transform);
            item.ruongmanager = this;
            // Each entry must be an integer, e.g. "4,12" gives IDs 4 and 12; int.Parse throws on
            // anything else.
            item.ParseDataItem(int.Parse(listItem[i].ToString()));
        }
    }

}
