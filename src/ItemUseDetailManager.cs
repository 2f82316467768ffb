using UnityEngine;
using UnityEngine.UI;

public class ItemUseDetailManager : MonoBehaviour
{
    public RuongManager ruongmanager;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// ItemID counts from 1, so a value of 0 or less falls outside ItemFace.
    /// </summary>
    public void ParseDataItem(int ItemID)
    {
        this.transform.GetComponent<Image>().sprite = ruongmanager.ItemFace[ItemID - 1];
    }
}
