/*
 * Seat button that asks the game client to buy the seat numbered noPlayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class SitManager : MonoBehaviour
{
    public int noPlayer = 1;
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
    public void SitClick()
    {
        // noPlayer defaults to 1 and is passed on unchanged.
        Global.clientGAMEBAI.SendInputBuySit(noPlayer);
    }
}
