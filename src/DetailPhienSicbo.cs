/*
 * Fills and shows the detail panel for one finished Sicbo round. The header gets the round id, the
 * date and three dice sprites, and each recorded bet gets one ItemPhienDetailSicbo row under
 * ListItemDetailPhien after its old children are cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class DetailPhienSicbo : MonoBehaviour
{
    public GameObject ListItemDetailPhien;
    public ItemPhienDetailSicbo itemPhienDetail;
    public GamePlaySicboManager gamePlaySicbo;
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
    private void DeleteAllItem(GameObject gameObj)
    {
        foreach (Transform child in gameObj.transform)
        {
            // Unity destroys these at the end of the frame, so old rows still exist while new ones
            // are added in the same call.
            Destroy(child.gameObject);
        }
    }
    public void ParseData(string infoPhien, string infoDetailBetPhien)
    {
        // Fields are the round id, the date, then three 1-based die values, each minus one to
        // index its colour's face sprite array.
        string[] arrInfoPhien = infoPhien.Split(',');
        transform.Find("PhienID").GetComponent<Text>().text = "Phiên #" + arrInfoPhien[0];
        transform.Find("Date").GetComponent<Text>().text = "Ngày " + arrInfoPhien[1];
        transform.Find("XN1").GetComponent<Image>().sprite = gamePlaySicbo.XNDoFace[int.Parse(arrInfoPhien[2]) - 1];
        transform.Find("XN2").GetComponent<Image>().sprite = gamePlaySicbo.XNTimFace[int.Parse(arrInfoPhien[3]) - 1];
        transform.Find("XN3").GetComponent<Image>().sprite = gamePlaySicbo.XNXanhFace[int.Parse(arrInfoPhien[4]) - 1];
        DeleteAllItem(ListItemDetailPhien);
        Show();

        // With no bet records the header still shows and the list stays empty.
        if (infoDetailBetPhien == "")
        {
            return;
        }
        string[] arrDetailBetPhien = infoDetailBetPhien.Split(';');
        for (int i = 0; i < arrDetailBetPhien.Length; i++)
        {
            ItemPhienDetailSicbo itpnDT = Instantiate(itemPhienDetail, ListItemDetailPhien.transform);
            // Each row gets its position in the semicolon-separated list before parsing its own
            // record.
            itpnDT.Index = i;
            itpnDT.ParseData(arrDetailBetPhien[i]);
        }
    }

}
