using System.Collections;
using UnityEngine;

/// <summary>
/// Holds one seat's hand. Cards stores card IDs, and each card object is a child named "Card" plus its
/// ID, which is how every lookup here finds it.
/// </summary>
public class BoxCardCAO : MonoBehaviour
{
    public ArrayList Cards = new ArrayList();
    public CardCAOManager cardCAO;
    public GamePlayManager_CAO GamePlayCAO;

    //Hàm add nhiều lá bài vào hộp bài; isShow false leaves the cards inactive until ShowAll/OpenAll
    public void AddCards(ArrayList arrCard, int noPlayer, bool isOpen, bool isShow = false)
    {
        for (int i = 0; i < arrCard.Count; i++)
        {
            int CardID = int.Parse(arrCard[i].ToString());
            // Duplicate IDs create nothing.
            if (!Cards.Contains(CardID))
            {
                Cards.Add(CardID);
                CardCAOManager c = Instantiate<CardCAOManager>(cardCAO, this.transform);
                c.name = "Card" + CardID.ToString();
                c.CardID = CardID;
                c.GamePlayCAO = GamePlayCAO;
                if (isShow == true)
                {
                    c.Show();
                }
                else
                {
                    c.Hide();
                }
                c.isOpen = isOpen;
            }
        }
    }

    //Xoá toàn bộ lá bài trong hộp bài
    public void DeleteAllCards()
    {
        Cards.Clear();
        foreach (Transform child in this.transform)
        {
            // Only children whose names contain "Card" are removed; Destroy takes effect at the end
            // of the frame.
            if (child.name.IndexOf("Card") > -1)
            {
                Destroy(child.gameObject);
            }
        }
    }

    public void OpenAll()
    {
        if (Cards.Count > 0)
        {
            StartCoroutine(OpenCards());
        }
    }

    /// <summary>
    /// Shows and turns face up the cards one by one, 0.05 s apart, in list order.
    /// </summary>
    IEnumerator OpenCards()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            yield return new WaitForSeconds(0.05f);
            CardCAOManager c = this.transform.Find("Card" + Cards[i].ToString()).GetComponent<CardCAOManager>();
            c.Show();
            c.isOpen = true;
        }
    }

    public void ShowAll()
    {
        if (Cards.Count > 0)
        {
            StartCoroutine(ShowCards());
        }
    }

    /// <summary>
    /// Same pacing as OpenCards, but only activates the cards; face-down cards keep showing their backs.
    /// </summary>
    IEnumerator ShowCards()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            yield return new WaitForSeconds(0.05f);
            CardCAOManager c = this.transform.Find("Card" + Cards[i].ToString()).GetComponent<CardCAOManager>();
            c.Show();
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }
}
