/*
 * Rebuilds a weekly and a daily ranked list from semicolon-separated strings, cloning one item
 * prefab per entry, then sets the week title and the player's own point text. ParseData first
 * clears both containers, so it can be called again with fresh data.
 */
using UnityEngine;
using UnityEngine.UI;
public class TopNapManager : MonoBehaviour
{
    public GameObject ContainTOPTUAN;
    public GameObject ContainTOPNGAY;
    public ItemTopNapTuan itemTopNap;
    public NaptheManager naphtheManager;
    public Text TitleTuan;
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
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
    /// <summary>
    /// Destroy is deferred to the end of the frame, so removing children while iterating the
    /// transform is allowed, but the old items remain in the hierarchy until then.
    /// </summary>
    private void DeleteAllItem(GameObject gameObj)
    {
        foreach (Transform tra in gameObj.transform)
        {
            Destroy(tra.gameObject);
        }
    }
    public void ParseData(string dataTuan, string dataNgay, string startdate, string enddate,string PrivateICoinPoint)
    {
        DeleteAllItem(ContainTOPTUAN);
        DeleteAllItem(ContainTOPNGAY);
        // An empty string leaves that list empty after the clear above.
        if (dataTuan != "")
        {
            //top tuan
            string[] temp = dataTuan.Split(';');
            for (int i = 0; i < temp.Length; i++)
            {
                ItemTopNapTuan item = Instantiate(itemTopNap, ContainTOPTUAN.transform);
                // Ranks are one-based: the third entry of "a;b;c" gets Index 3.
                item.Index = (i + 1);
                item.ParseData(temp[i]);
            }
        }
        ///top ngay
        if (dataNgay != "")
        {
            string[] temp1 = dataNgay.Split(';');
            for (int i = 0; i < temp1.Length; i++)
            {
                ItemTopNapTuan item = Instantiate(itemTopNap, ContainTOPNGAY.transform);
                item.Index = (i + 1);
                item.ParseData(temp1[i]);
            }
        }
        TitleTuan.text = "Top nạp TUẦN từ " + startdate+ "-> " + enddate;
        transform.Find("NumOwner_txt").GetComponent<Text>().text = "Điểm nạp Cent qua điện thoại của bạn: " + PrivateICoinPoint;
    }
}
