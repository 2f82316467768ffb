/*
 * Shows the details of one round. ParseData splits a comma-separated header into a round id, a
 * date and three die values, and turns each die value into a sprite from the face arrays of the
 * shared GamePlayBauCuaManager. It then clears the row container and adds one
 * ItemPhienDetailBauCua per semicolon-separated bet entry. gamePlayBauCua must be assigned before
 * ParseData runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class DetailPhienBauCua : MonoBehaviour
{

    public GameObject ListItemDetailPhien;
    public ItemPhienDetailBauCua itemPhienDetail;
    public GamePlayBauCuaManager gamePlayBauCua = null;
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
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    void DeleteAllItem(GameObject gameObj)
    {
        foreach (Transform item in gameObj.transform)
        {
            if(item != null)
            {
                Destroy(item.gameObject);
            }
        }
    }
    public void ParseData(string infoPhien,string infoDetailBetPhien)
    {
        string[] arrInfoPhien = infoPhien.Split(',');
        Text textPhien = transform.Find("PhienID").GetComponent<Text>();
        textPhien.text = "Phiên #" + arrInfoPhien[0];
        Text textDate = transform.Find("Date").GetComponent<Text>();
        textDate.text = "Ngày " + arrInfoPhien[1];
        Image XN1Image = transform.Find("XN1").GetComponent<Image>();
        // Die values are 1-based: a value of 1 picks index 0. A value of 0, or one above the array
        // length, throws.
        XN1Image.sprite = gamePlayBauCua.XNDoFace[int.Parse(arrInfoPhien[2]) - 1];
        Image XN2Image = transform.Find("XN2").GetComponent<Image>();
        XN2Image.sprite = gamePlayBauCua.XNTimFace[int.Parse(arrInfoPhien[3]) - 1];
        Image XN3Image = transform.Find("XN3").GetComponent<Image>();
        XN3Image.sprite = gamePlayBauCua.XNXanhFace[int.Parse(arrInfoPhien[4]) - 1];

        // Destroy takes effect at the end of the frame, so the old rows are gone before the new
        // rows are drawn.
        DeleteAllItem(ListItemDetailPhien);
        Show();
        // With an empty detail string, the header is still shown and the list stays empty.
        if (infoDetailBetPhien == "")
        {
            return;
        }
        string[] arrInfoDetailPhien = infoDetailBetPhien.Split(';');
        for(int i = 0; i < arrInfoDetailPhien.Length; ++i)
        {
            ItemPhienDetailBauCua newItem = Instantiate(itemPhienDetail, ListItemDetailPhien.transform);
            // Index and the manager are set before ParseData, so the row can use them while it
            // parses.
            newItem.Index = i;
            newItem.gamePlayBauCua = gamePlayBauCua;
            newItem.ParseData(arrInfoDetailPhien[i]);
        }
    }
}
