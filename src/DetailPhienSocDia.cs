/*
 * Fills a session detail panel from two strings and shows it. The comma-separated first string
 * gives the session id, the date and four face indices. The indices pick sprites from
 * gamePlaySocDia.XNFace and decide the even/odd label through SocDiaRule.IsChan. The
 * semicolon-separated second string yields one instantiated row per bet record.
 */
using UnityEngine;
using UnityEngine.UI;
public class DetailPhienSocDia : MonoBehaviour
{
    public GameObject ListItemDetailPhien;
    public ItemPhienDetailSocDia itemPhienDetail;
    public GamePlaySocDiaManager gamePlaySocDia;
    void Start()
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
    /// <summary>
    /// Destroys every child of gameObj; ParseData uses it to drop the previous session's rows
    /// before adding new ones.
    /// </summary>
    private void DeleteAllItem(GameObject gameObj)
    {
        foreach (Transform n in gameObj.transform)
        {
            Destroy(n.gameObject);
        }
    }
    public void ParseData(string infoPhien, string infoDetailBetPhien)
    {
        var tempArray = infoPhien.Split(',');

        this.transform.Find("PhienID").GetComponent<Text>().text = "Phiên #" + tempArray[0];
        this.transform.Find("Date").GetComponent<Text>().text = "Ngày " + tempArray[1];
        // Fields 2 to 5 are indices into XNFace, so each must parse as an integer within that
        // array's bounds.
        this.transform.Find("XN1").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[int.Parse(tempArray[2])];
        this.transform.Find("XN2").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[int.Parse(tempArray[3])];
        this.transform.Find("XN3").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[int.Parse(tempArray[4])];
        this.transform.Find("XN4").GetComponent<Image>().sprite = gamePlaySocDia.XNFace[int.Parse(tempArray[5])];

        if (SocDiaRule.IsChan(int.Parse(tempArray[2]), int.Parse(tempArray[3]), int.Parse(tempArray[4]), int.Parse(tempArray[5])))
        {
            this.transform.Find("Chan_txt").GetComponent<Text>().text = "CHẴN";
        }
        else
        {
            this.transform.Find("Chan_txt").GetComponent<Text>().text = "LẺ";
        }
        //Tao chi tiet datcuoc
        DeleteAllItem(ListItemDetailPhien);
        Show();
        // An empty detail string means no bets, so the panel has already been shown with only the
        // header filled.
        if (infoDetailBetPhien == "")
        {
            return;
        }
        var tempDetailBetArray = infoDetailBetPhien.Split(';');
        for (int i = 0; i < tempDetailBetArray.Length; i++)
        {
            ItemPhienDetailSocDia _item = Instantiate(itemPhienDetail, ListItemDetailPhien.transform) as ItemPhienDetailSocDia;
            // Each row gets its position and the gameplay manager before ParseData receives its
            // single record.
            _item.Index = i;
            _item.gamePlaySocDia = gamePlaySocDia;
            _item.ParseData(tempDetailBetArray[i]);
        }


    }
}
