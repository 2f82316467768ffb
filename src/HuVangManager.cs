/*
 * Shows a panel with a formatted coin amount, hides it, and opens a help link read from config
 * under "HelpHUVANG" joined with the current game ID.
 */
using UnityEngine;
using UnityEngine.UI;
public class HuVangManager : MonoBehaviour
{
    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {

    }
    public void Show(string Coin)
    {
        transform.Find("Coin_txt").GetComponent<Text>().text = Global.FormatNum(Coin);
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void HelpButtonClick()
    {
        // For a GameID of 3 the config key looked up is HelpHUVANG3.
        Application.OpenURL(Global.GenaralConfig.GetValueConfig("HelpHUVANG"+ Global._manager.GameID.ToString()));
    }
}
