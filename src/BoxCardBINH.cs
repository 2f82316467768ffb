/*
 * Keeps one box of cards: a list of card IDs plus a matching set of child card objects, each named
 * "Card" followed by its ID, under this transform. AddCard and DeleteCard keep the list and the
 * children in step. Every later lookup finds a card by that name through transform.Find. The box
 * also acts as a drop target and hands each dropped card to the gameplay's
 * boxKeoBai.ProcessKeoBai. Sort switches between two orders on each call, and ArrangeCard then
 * puts the children in list order.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Security.Cryptography;
using LitJson;

public class BoxCardBINH : MonoBehaviour, IDropHandler
{
    public string BoxCardName = "";
    /// <summary>
    /// Holds boxed ints, so Contains and Remove match by value; the order of entries is the order
    /// ArrangeCard shows.
    /// </summary>
    public ArrayList Cards = new ArrayList();
    /// <summary>
    /// Counts cards added here, minus those DeleteCard actually found and destroyed.
    /// </summary>
    public int TotalCard;
    public CardBINHManager cardBINH;
    public GamePlayManager_BINH GamePlayBINH;
    public bool AllowDrag = false;
    /// <summary>
    /// Picks which order the next Sort call uses; it flips on every call.
    /// </summary>
    bool IsSorted = false;
    protected void Awake()
    {
        TotalCard = 0;
        // The box keeps its GameObject name, and every card it creates is stamped with it, so
        // ProcessKeoBai can find this box again by name.
        BoxCardName = name;
    }

    // Use this for initialization
    protected void Start()
    {
    }

    // Update is called once per frame
    protected void Update()
    {
    }

    public CardBINHManager AddCard(int CardID, int noPlayer, bool isOpen, bool isShow)
    {
        try
        {
            // A repeated ID is ignored and returns null, so one card can never be in a box twice.
            if (!Cards.Contains(CardID))
            {
                Cards.Add(CardID);
                CardBINHManager card = Instantiate(cardBINH, transform);
                card.name = "Card" + CardID;
                card.CardID = CardID;
                card.GamePlayBINH = GamePlayBINH;
                if (isShow)
                {
                    card.Show();
                }
                else
                {
                    card.Hide();
                }
                card.isOpen = isOpen;
                TotalCard++;
                card.BoxCard = transform;
                card.BoxCardName = BoxCardName;
                card.AllowDrag = AllowDrag;
                return card;
            }
            return null;
        }
        catch(Exception ex)
        { 
            Debug.Log("AddCard :" + ex.Message + " - StackTrace: " + ex.StackTrace);
            return null;
        }
    }

    public void AddCards(ArrayList arrCard, int noPlayer, bool isOpen, bool isShow)
    {
        for (int i = 0; i < arrCard.Count; i++)
        {
            // Each entry goes through ToString and int.Parse, so the list may hold ints or numeric
            // strings.
            AddCard(int.Parse(arrCard[i].ToString()), noPlayer, isOpen, isShow);
        }
    }

    public void DeleteAllCards()
    {
        try
        {
            Cards.Clear();
            TotalCard = 0;
            foreach (Transform child in transform)
            {
                // Removes every child whose name contains "Card" anywhere, not only the exact card
                // names.
                if (child.name.IndexOf("Card") > -1)
                {
                    Destroy(child.gameObject);
                }
            }
        }
        catch(Exception ex)
        {
            Debug.Log("DeleteAllCards :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    public void DeleteCard(int CardID)
    {
        try
        {
            Cards.Remove(CardID);
            Transform childItem = transform.Find("Card" + CardID);
            // TotalCard drops only when the child is found; the list entry is removed either way.
            if (childItem != null && childItem.name == "Card" + CardID)
            {
                Destroy(childItem.gameObject);
                TotalCard--;
            }
        }
        catch(Exception ex)
        {
            Debug.Log("DeleteCard :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    public void DeleteCards(ArrayList arr)
    {
        for (int i = 0; i < arr.Count; i++)
        {
            int CardID = int.Parse(arr[i].ToString());
            DeleteCard(CardID);
        }
    }
    public void UpdateCards()
    {
        // Clone first, because DeleteAllCards clears the live list. The rebuilt cards are always
        // face-up, and take BoxCard, BoxCardName and AllowDrag from this box.
        ArrayList cardIds = (ArrayList)Cards.Clone();
        DeleteAllCards();
        Cards = cardIds;
        for (int i = 0; i < Cards.Count; i++)
        {
            CardBINHManager card = Instantiate(cardBINH, transform);
            card.name = "Card" + Cards[i].ToString();
            card.CardID = int.Parse(Cards[i].ToString());
            card.isOpen = true;
            card.GamePlayBINH = GamePlayBINH;
            card.BoxCard = transform;
            card.BoxCardName = BoxCardName;
            card.AllowDrag = AllowDrag;
            card.Show();
        }
    }
    public void OpenAll()
    {
        if (Cards.Count > 0)
            StartCoroutine(OpenCards());
    }
    IEnumerator OpenCards()
    {
        // The loop bound is read again after each wait, so the loop stops early if the list
        // shrinks meanwhile; 13 cards take about 0.65 seconds.
        for (int i = 0; i < Cards.Count; i++)
        {
            yield return new WaitForSeconds(0.05f);
            if (Cards.Count > 0)
            {
                CardBINHManager cardBINHManager = transform.Find("Card" + Cards[i]).GetComponent<CardBINHManager>();
                if (cardBINHManager != null)
                {
                    cardBINHManager.Show();
                    cardBINHManager.isOpen = true;
                }
            }
        }
    }
    public void ShowAll()
    {
        if (Cards.Count > 0)
            StartCoroutine(ShowCards());
    }
    IEnumerator ShowCards()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            yield return new WaitForSeconds(0.05f);
            CardBINHManager cardBINHManager = transform.Find("Card" + Cards[i]).GetComponent<CardBINHManager>();
            if (cardBINHManager != null)
            {
                cardBINHManager.Show();
            }
        }
    }
    /// <summary>
    /// The first call uses BINHRule.SortStyle, the second uses the _DESC comparer, the third
    /// SortStyle again, and so on.
    /// </summary>
    public void Sort()
    {
        if (IsSorted)
        {
            Cards.Sort(BINHRule._DESC);
        }
        else
        {
            Cards = BINHRule.SortStyle(Cards);
        }
        IsSorted = !IsSorted;

        ArrangeCard();
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void OnDrop(PointerEventData eventData)
    {
        // Nothing happens unless this box allows dragging; the source box's name comes from the
        // card, and the target is this GameObject's name.
        if (eventData.pointerDrag != null && AllowDrag)
        {
            CardBINHManager d = eventData.pointerDrag.GetComponent<CardBINHManager>();
            GamePlayBINH.boxKeoBai.ProcessKeoBai(d.CardID, d.BoxCardName, name);
        }
    }
    public void ArrangeCard()
    {
        // The first pass moves every listed card to the front, and the second sets each to its
        // list index. For Cards [5,9,2], the first pass gives 2,9,5 and the second gives 5,9,2,
        // with any other children after them.
        for (int i = 0; i < Cards.Count; i++)
        {
            CardBINHManager BOXCARD = transform.Find("Card" + Cards[i]).GetComponent<CardBINHManager>();
            if (BOXCARD != null)
            {
                BOXCARD.transform.SetSiblingIndex(0);
            }
        }
        for (int i = 0; i < Cards.Count; i++)
        {
            CardBINHManager BOXCARD = transform.Find("Card" + Cards[i]).GetComponent<CardBINHManager>();
            if (BOXCARD != null)
            {
                BOXCARD.transform.SetSiblingIndex(i);
            }
        }
        
    }
}
