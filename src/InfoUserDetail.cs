/*
 * Fills a user detail panel from one comma-separated record and shows or hides it; ParseData only
 * sets child texts, so it can run while the panel is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
public class InfoUserDetail : MonoBehaviour
{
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
    public void ParseData(string data)
    {
        
        // An empty record returns early and leaves the texts from the previous record in place.
        if (data == "") return;
        // Fields are read by position (0, 1, 2, 4, 5, 9 and 14), so the record must have at least
        // 15 comma-separated fields.
        string[] temp = data.Split(',');
        transform.Find("MaTK_txt").GetComponent<Text>().text = temp[0];
        transform.Find("Nickname_txt").GetComponent<Text>().text = temp[1];
        transform.Find("Cent_txt").GetComponent<Text>().text = Global.FormatNum(temp[2]) + " Cent";
        transform.Find("Gem_txt").GetComponent<Text>().text = Global.FormatNum(temp[14]) + " gem";
        transform.Find("Level_txt").GetComponent<Text>().text = temp[4];
        // An empty field 9 clears the bang label and hides its avatar, so nothing from an earlier
        // record stays visible.
        if (temp[9] != "")
        {
            transform.Find("BangName_txt").GetComponent<Text>().text = "Bang:" + temp[9];
            transform.Find("BangAvatar").GetComponent<Image>().gameObject.SetActive(true);
        }
        else
        {
            transform.Find("BangName_txt").GetComponent<Text>().text ="";
            transform.Find("BangAvatar").GetComponent<Image>().gameObject.SetActive(false);
        }
        transform.Find("Exp_txt").GetComponent<Text>().text = "Exp: " + Global.FormatNum(temp[5]);
    }
}
