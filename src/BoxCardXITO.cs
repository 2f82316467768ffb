using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One seat's Xì tố hand. Cards holds the ids in deal order, index 1 being the hole card that the
/// others see face down. Each card is a child "Card" + id made from the cardXITO prefab, whose
/// "RawImage" shows the face from the table's cardFaces, or cardBack.
/// </summary>
public class BoxCardXITO : MonoBehaviour
{
    public GameObject cardXITO;
    public Sprite cardBack;
    public GamePlayManager_XITO GamePlayXITO;
    private List<int> Cards = new List<int>();
    private List<GameObject> CardObjects = new List<GameObject>();

    /// <summary>
    /// A dealt card, face down and shown unless told otherwise. An id already held is ignored.
    /// </summary>
    public void AddCard(int CardID, int noPlayer, bool isOpen = false, bool isShow = true)
    {
        if (Cards.Contains(CardID)) return;
        Cards.Add(CardID);
        GameObject card = Instantiate(cardXITO, transform);
        card.name = "Card" + CardID;
        card.SetActive(isShow);
        CardObjects.Add(card);
        Open(Cards.Count - 1, isOpen);
    }

    public void AddCards(ArrayList arrCard, int noPlayer, bool isOpen, bool isShow)
    {
        foreach (object CardID in arrCard) AddCard(int.Parse(CardID.ToString()), noPlayer, isOpen, isShow);
    }

    /// <summary>
    /// The whole hand at the end of the match, laid out as during play.
    /// </summary>
    public void Add5CardsEnd(ArrayList arrCard, int noPlayer, bool isOpen)
    {
        AddCards(arrCard, noPlayer, isOpen, true);
        ChangePos2Cards();
    }

    /// <summary>
    /// Lays the hole card out first, before the card shown with it.
    /// </summary>
    public void ChangePos2Cards()
    {
        if (CardObjects.Count > 1) CardObjects[1].transform.SetSiblingIndex(0);
    }

    public void DeleteAllCards()
    {
        foreach (GameObject card in CardObjects) Destroy(card);
        CardObjects.Clear();
        Cards.Clear();
    }

    public void OpenAll()
    {
        for (int i = 0; i < Cards.Count; i++) Open(i, true);
    }

    public void OpenCardbyIndex(int Index)
    {
        Open(Index, true);
    }

    /// <summary>
    /// Shows the local player their own hole card, dimmed as the card the others see face down.
    /// </summary>
    public void ProcessBaiTay2()
    {
        if (Cards.Count > 1)
        {
            Open(1, true);
            CardObjects[1].transform.Find("Alpha").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Folded: every card face down.
    /// </summary>
    public void UpBo()
    {
        for (int i = 0; i < Cards.Count; i++) Open(i, false);
    }

    private void Open(int Index, bool isOpen)
    {
        CardObjects[Index].transform.Find("RawImage").GetComponent<RawImage>().texture = (isOpen ? GamePlayXITO.cardFaces[Cards[Index]] : cardBack).texture;
    }
}
