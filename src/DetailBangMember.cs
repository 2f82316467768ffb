/*
 * Fills the guild member detail panel from one ';' record and lets the viewer open the rescue
 * dialog for that member. ParseData keeps the member's UserID, writes labels on this object and on
 * MoreInfo, and shows or hides the two rescue buttons based on the local player's ids. The button
 * handlers then pass the kind, the displayed nickname and the stored UserID to
 * CuuCentManager.ParseData.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailBangMember : MonoBehaviour
{
    public GameObject MoreInfo;
    public CuuCentManager cuucentManager;

    /// <summary>
    /// Id of the member shown, taken from field 0; both rescue buttons send it.
    /// </summary>
    int UserID;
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

    public void ParseData(string data)
    {
        // Empty data returns early, leaving the previous member's labels, buttons and UserID in
        // place.
        if (data == "")
        {
            return;
        }
        // The fields read are 0, 1 and 3 to 16, so a record needs at least 17 fields; field 2 is
        // not displayed.
        string[] tmp = data.Split(';');
        UserID = int.Parse(tmp[0]);
        this.transform.Find("Nickname_txt").GetComponent<Text>().text = tmp[1];
        this.transform.Find("Cent_txt").GetComponent<Text>().text = "Cent hiện có: " + Global.FormatNum(tmp[3]) + " Cent";
        MoreInfo.transform.Find("datejoinbang_txt").GetComponent<Text>().text = "Ngày gia nhập : " + tmp[6];
        MoreInfo.transform.Find("datelastlogin_txt").GetComponent<Text>().text = "Ngày đăng nhập gần nhất: " + tmp[4];
        if (tmp[5] == "1")// kind 1 : trưởng nhóm ; 0: thành viên
            MoreInfo.transform.Find("kind_txt").GetComponent<Text>().text = "Loại thành viên: Trưởng nhóm";
        else
            MoreInfo.transform.Find("kind_txt").GetComponent<Text>().text = "Loại thành viên: thành viên";
        MoreInfo.transform.Find("exp_txt").GetComponent<Text>().text = "Số điểm kinh nghiệm đóng góp trong tháng: " + Global.FormatNum(tmp[7]) + " điểm";
        MoreInfo.transform.Find("giaoluu_txt").GetComponent<Text>().text = "Số điểm giao lưu: " + Global.FormatNum(tmp[15]) + " điểm";
        MoreInfo.transform.Find("winadd_txt").GetComponent<Text>().text = "Tổng số Cent đóng góp: " + Global.FormatNum(tmp[8]) + " Cent";
        MoreInfo.transform.Find("winaddmonth_txt").GetComponent<Text>().text = "Số Cent đóng góp trong tháng hiện tại: " + Global.FormatNum(tmp[9]) + " Cent";
        MoreInfo.transform.Find("numcuu_txt").GetComponent<Text>().text = "Số lần được cứu: " + Global.FormatNum(tmp[10]) + " lần";
        // Field 10 is the rescue count. When it is exactly "0", the last-rescue date is left blank
        // and the monthly total shows 0 instead of field 14, while field 11 is still shown.
        if (tmp[10] != "0")
        {
            MoreInfo.transform.Find("datelastcuu_txt").GetComponent<Text>().text = "Ngày cứu gần nhất: " + tmp[12];
            MoreInfo.transform.Find("totalwincuu_txt").GetComponent<Text>().text = "Tổng số Cent cứu: " + Global.FormatNum(tmp[11]) + " Cent";
            MoreInfo.transform.Find("totalwincuumonth_txt").GetComponent<Text>().text = "Tổng số Cent cứu trong tháng: " + Global.FormatNum(tmp[14]) + " Cent";
        }
        else
        {
            MoreInfo.transform.Find("datelastcuu_txt").GetComponent<Text>().text = "Ngày cứu gần nhất: ";
            MoreInfo.transform.Find("totalwincuu_txt").GetComponent<Text>().text = "Tổng số Cent cứu: " + Global.FormatNum(tmp[11]) + " Cent";
            MoreInfo.transform.Find("totalwincuumonth_txt").GetComponent<Text>().text = "Tổng số Cent cứu trong tháng: " + 0 + " Cent";
        }

        MoreInfo.transform.Find("wintaitro_txt").GetComponent<Text>().text = "Tổng số Cent Tài Trợ: " + Global.FormatNum(tmp[13]) + " Cent";
        MoreInfo.transform.Find("datelastplay_txt").GetComponent<Text>().text = "Ngày chơi gần nhất: " + tmp[16];

        // The guild-funded rescue is offered only when the local player is the guild chief,
        // whichever member is shown.
        if(Global._manager.MyWinner.UserID == Global._manager.MyWinner.BangChuID)
        {
            this.transform.Find("CuubyBang_btn").gameObject.SetActive(true);
        }
        else
        {
            this.transform.Find("CuubyBang_btn").gameObject.SetActive(false);
        }

        // The personal rescue is hidden when the member shown is the local player.
        if(Global._manager.MyWinner.UserID == UserID)
        {
            this.transform.Find("CuuCaNhan_btn").gameObject.SetActive(false);
        }else
        {
            this.transform.Find("CuuCaNhan_btn").gameObject.SetActive(true);
        }
    }

    public void CuuByBangButtonClick()
    {
        cuucentManager.Show();
        // The nickname is read back from the label ParseData wrote rather than kept in a field.
        cuucentManager.ParseData(1, this.transform.Find("Nickname_txt").GetComponent<Text>().text,UserID);
    }

    public void CuuCaNhanButtonClick()
    {
        cuucentManager.Show();
        cuucentManager.ParseData(2, this.transform.Find("Nickname_txt").GetComponent<Text>().text, UserID);
    }
}
