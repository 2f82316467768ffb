using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One group bet on the table ("GroupBet/groupN"): its owner, its stake, shown in the "Coin" text as
/// group0's is, and whether the local player may still join it.
/// </summary>
public class CAOGroupBet : MonoBehaviour
{
    public int OwnerUserID;
    public double Coin;
    public bool isCanBet;

    void Update()
    {
        this.transform.Find("Coin").GetComponent<Text>().text = CAORule.FormatStringNumber(Coin);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }
}
