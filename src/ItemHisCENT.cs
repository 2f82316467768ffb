/*
 * One row in the cent transfer history list. ParseData splits a pipe-separated record and fills in
 * the code, nickname, formatted amount and status text. It keeps the first field as ID, and
 * clicking the row sends a request carrying that ID.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public  class ItemHisCENT : MonoBehaviour
{
    public int Index = 0;
    int ID = 0;
    public ChuyenCENTManager chuyenCentManager;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Even Index values get the blue shade and odd ones grey, which stripes the list.
        // HisSendCENT sets Index before calling ParseData.
        if (Index % 2 == 0)
        {
            GetComponent<Image>().color = new Color(65f / 255f, 151f / 255f, 208f / 255f);
        }
        else
        {
            GetComponent<Image>().color = Color.grey;
        }
    }

    public void ParseData(string data)
    {
        // Fields used: 0 for the id, 2 for the nickname, 3 for the amount and 7 for the status.
        // The record needs at least eight fields, or indexing throws.
        string[] arrStrItemHisCent = data.Split('|');

        this.transform.Find("MaGD_txt").GetComponent<Text>().text = arrStrItemHisCent[0];
        this.transform.Find("NickName_txt").GetComponent<Text>().text = arrStrItemHisCent[2];
        this.transform.Find("CentChuyen_txt").GetComponent<Text>().text = Global.FormatNum(arrStrItemHisCent[3]);
        ID= int.Parse(arrStrItemHisCent[0]);
        // Status values other than 0, 1 and 2 leave Status_txt with whatever text the prefab had.
        switch (int.Parse(arrStrItemHisCent[7]))
        {
            case 0:
                this.transform.Find("Status_txt").GetComponent<Text>().text = "chờ 2 xác nhận";
                break;
            case 1:
                this.transform.Find("Status_txt").GetComponent<Text>().text = "Hủy";
                break;
            case 2:
                this.transform.Find("Status_txt").GetComponent<Text>().text = "Thành công";
                break;
        }
    }

    public void ItemClick()
    {
        // Example: ID 57 sends "m138;57". ID stays 0 until ParseData has run.
        string smsg = "m138;" + ID;
        Global.clientGENERAL.ClientSend(smsg);
    }
   

 
}
