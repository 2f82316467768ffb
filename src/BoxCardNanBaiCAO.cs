using System.Collections;
using UnityEngine;

/// <summary>
/// Nặn bài: the local player's own three cards, face up, shown only to that player during the peek
/// phase while the table shows every hand face down.
/// </summary>
public class BoxCardNanBaiCAO : MonoBehaviour
{
    public CardCAOManager cardCAO;
    public GamePlayManager_CAO GamePlayCAO;

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    //Xoá các lá bài của lần nặn trước
    public void Reset()
    {
        foreach (Transform child in this.transform)
        {
            if (child.name.IndexOf("Card") > -1)
            {
                Destroy(child.gameObject);
            }
        }
    }

    public void ParseDataCard(ArrayList cards)
    {
        for (int i = 0; i < cards.Count; i++)
        {
            CardCAOManager c = Instantiate<CardCAOManager>(cardCAO, this.transform);
            c.CardID = int.Parse(cards[i].ToString());
            c.name = "Card" + c.CardID;
            c.GamePlayCAO = GamePlayCAO;
            c.isOpen = true;
            c.Show();
        }
    }
}
