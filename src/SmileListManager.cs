/*
 * Builds a grid of smiley buttons from ListSmile once at Start. Clicking one sends its index in a
 * 021 message and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmileListManager : MonoBehaviour
{
    public Sprite[] ListSmile;
    public GameObject ItemContain;
    public ItemSmileList itemDetail;

    // Start is called before the first frame update
    void Start()
    {
        ParseSmileList();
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

    public void ParseSmileList()
    {
        RemoveAll(ItemContain);
        for (int i = 0; i < ListSmile.Length; i++)
        {
            ItemSmileList item = Instantiate(itemDetail, ItemContain.transform);
            item.name = "ItemSmileList" + (i + 1);
            item.GetComponent<Image>().sprite = ListSmile[i];
            // ItemID is the zero-based sprite index, while the name counts from 1: the first
            // sprite is ItemSmileList1 with ItemID 0.
            item.ItemID = i;
            // Clears runtime listeners so each button calls ItemClick once. Because item is
            // declared inside the loop, each lambda keeps its own button.
            item.GetComponent<Button>().onClick.RemoveAllListeners();
            item.GetComponent<Button>().onClick.AddListener(() => ItemClick(item.ItemID)
            );
        }
    }

    public void RemoveAll(GameObject contain)
    {
        foreach (Transform child in contain.transform)
        {
            if (child != null) Destroy(child.gameObject);
        }
    }

    public void ItemClick(int ItemID)
    {
        // The empty field between noPlayer and ItemID is sent as is, e.g. noPlayer 3 and ItemID 0
        // give "021;3;;0".
        string data = "021;" + Global._manager.MyWinner.noPlayer + ";" + ";" + ItemID;
        Global.clientGAMEBAI.ClientSend(data, false);
        Hide();
    }

}
