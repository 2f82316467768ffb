/*
 * Rebuilds the guild member list from a '|'-separated string, creating one ItemDSBangVien instance
 * per record under ListItemBangVien.
 */
using UnityEngine;

public class DSBangVien : MonoBehaviour
{
    public GameObject ListItemBangVien;
    public ItemDSBangVien itemDSBangVien;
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

    void DeleteAllItem(GameObject gameObj)
    {
        foreach (Transform item in gameObj.transform)
        {
            // Unity defers Destroy to the end of the frame, so old items are still children while
            // the new ones are added.
            Destroy(item.gameObject);
        }
    }

    public void ParseData(string data)
    {
        DeleteAllItem(ListItemBangVien);
        // An empty string leaves the list cleared. An empty record, for example from a trailing
        // '|', still creates an item, but that item's ParseData ignores the empty text.
        if (data == "")
        {
            return;
        }
        string[] lstdata = data.Split('|');
        for (int i = 0; i < lstdata.Length; i++)
        {
            ItemDSBangVien item = Instantiate(itemDSBangVien, ListItemBangVien.transform);
            item.ParseData(lstdata[i]);
        }
    }
}
