/*
 * Shows one player's seat. UpdateInfo copies the fields filled from server data into the child UI
 * texts, while Update redraws the "Home" and "BangChu" markers every frame from isDealer and
 * isBangChu. PlaySmile shows an emote sprite from SmileList for a few seconds, and ShowInfoUser
 * passes this seat's UserID to the game-play manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerInfoManager : MonoBehaviour
{
    //Dữ liệu từ server gữi len:
    public string NickName = "";
    public int Level = 1;
    public string GameAvatar = "";
    public int UserID;   
    public bool isOwner;
    public double Cent;
    public int Gem;
    public bool isBangChu;
    public bool isDealer;

    public GamePlayManager gamePlay;    
    public SmileListManager SmileList;
    [SerializeField] private Image Smile;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so setting isDealer or isBangChu is enough to show or hide its
        // marker.
        if (this.isDealer)
        {
           
            this.transform.Find("Home").gameObject.SetActive(true);
        }
        else
        {
            this.transform.Find("Home").gameObject.SetActive(false);
        }
        if (this.isBangChu)
        {
            
            this.transform.Find("BangChu").gameObject.SetActive(true);
        }
        else
        {
            this.transform.Find("BangChu").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Must be called again after NickName, Level or Cent change; it also makes the seat active.
    /// </summary>
    public void UpdateInfo()
    {
        //Hien thi số tiền
        //Cập nhật tên người chơi
        this.transform.Find("NickName").GetComponent<Text>().text = this.NickName;
        this.transform.Find("Level").GetComponent<LevelUserManager>().Level = Level;
        // Cent is shown only after going through Global.FormatNum.
        this.transform.Find("Cent_txt").GetComponent<Text>().text = Global.FormatNum(Cent.ToString());
        //Hien thi len
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }


    public void PlaySmile(int SmileID)
    {   
        // Only an ID below the number of sprites starts the coroutine; higher IDs are ignored.
        if (SmileID < SmileList.ListSmile.Length)
        {
            StartCoroutine(ShowSmile(SmileID));
        }
    }

    IEnumerator ShowSmile(int SmileID)
    {   

        this.Smile.gameObject.SetActive(true);
        Smile.sprite = SmileList.ListSmile[SmileID];
        // The emote stays visible for 5 seconds before the image is hidden again.
        yield return new WaitForSeconds(5f);
        this.Smile.gameObject.SetActive(false);
    }

    public void HideSmile()
    {
        this.Smile.gameObject.SetActive(false);
    }
    public void ShowInfoUser()
    {   
        gamePlay.ShowInfoUser(this.UserID);
    }
}
