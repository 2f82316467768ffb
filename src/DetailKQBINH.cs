/*
 * Fills six detail rows from one '|'-separated string. Awake collects the children
 * "ItemDetailKQBINH1" to "ItemDetailKQBINH6" in order, and ParseData hands segment i to row i.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using LitJson;


public class DetailKQBINH : MonoBehaviour
{
    public GameObject ContainItemDetail;
    public ArrayList ListItemDetail = new ArrayList();
    protected void Awake()
    {
        for (int i = 1; i <= 6; i++)
        {
            ListItemDetail.Add(ContainItemDetail.transform.Find("ItemDetailKQBINH" + i).GetComponent<ItemDetailKQBINH>());
        }
    }
    

    // Update is called once per frame
    protected void Update()
    {
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Reset()
    {
        for (int i = 1; i <= 6; i++)
        {
            ((ItemDetailKQBINH)ListItemDetail[i - 1]).Reset();
        }
    }

    public void ParseData(string _data)
    {
        string[] arrDetail = _data.Split('|');
        // The last segment is skipped, so for "a|b|" the three parts give two rows, "a" and "b".
        for (int i = 0; i < arrDetail.Length-1; i++)
        {
            ((ItemDetailKQBINH)ListItemDetail[i]).ParseData(arrDetail[i]);
        }
    }
}
