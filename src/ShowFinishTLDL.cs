using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The finish mark over one seat.
/// </summary>
public class ShowFinishTLDL : MonoBehaviour
{
    public Sprite[] FinishSprites;

    /// <summary>
    /// 0 hides the mark; 1 to 4 show the finishing place (Nhất, Nhì, Ba, Bét), 5 the 3♠ finish and
    /// 6 the player who pays for it.
    /// </summary>
    public void ShowFinish(int kind)
    {
        gameObject.SetActive(kind > 0);
        if (kind > 0)
            GetComponent<Image>().sprite = FinishSprites[kind - 1];
    }
}
