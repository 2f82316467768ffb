/*
 * Gathers the six ItemDetailLa children into arrItemDetail when the object wakes, and shows or
 * hides the panel by toggling its GameObject.
 */
using System.Collections;
using UnityEngine;

public class DetailLaManager : MonoBehaviour
{
    public ArrayList arrItemDetail = new ArrayList();

    void Awake()
    {
        // Cleared first so the list holds only items 1 to 6, at indexes 0 to 5.
        arrItemDetail.Clear();
        for (int i = 1; i <= 6; i++)
        {
            arrItemDetail.Add(transform.Find("Item/ItemDetaillLa" + i.ToString()).GetComponent<ItemDetailLa>());
        }
    }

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
}
