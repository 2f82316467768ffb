/*
 * Keeps one player's hand of card IDs in Cards and mirrors each ID as a child object named
 * "Card"+ID, cloned from the cardTLDL prefab. AddCard and DeleteCard keep the ID list, TotalCard
 * and the child objects in step. Selection is held twice, in SelectedCards and in each card's
 * isSelected flag, and the Select/UnSelect methods set both. Sort and UpdateCards copy the ID
 * list, wipe everything through DeleteAllCards, then build the cards again. OpenAll and ShowAll
 * reveal the cards one at a time through coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoxCardTLDL : MonoBehaviour
{
    /// <summary>
    /// Copied from the GameObject name in Start; cards take this value as their BoxCard when
    /// created.
    /// </summary>
    public string BoxCardName = "";
    /// <summary>
    /// Counter kept beside Cards: AddCard raises it and DeleteCard lowers it only when a child
    /// object is destroyed.
    /// </summary>
    public int TotalCard;
    public CardTLDLManager cardTLDL;
    public GamePlayManager_TLDL GamePlayTLDL;
    /// <summary>
    /// Holds boxed card IDs, and the "Card"+ID child names are built from them, so each ID must
    /// appear once.
    /// </summary>
    public ArrayList Cards = new ArrayList();
    public ArrayList SelectedCards = new ArrayList();
    public GameObject boomPhom;
    bool IsSorted = false;
    // Start is called before the first frame update
    void Start()
    {        
        TotalCard = 0;        
        BoxCardName = name;
        // These two boxes get an empty name, so their cards get BoxCard "" and
        // CardTLDLManager.Update applies alpha to them instead of lifting selected cards.
        if (BoxCardName == "BoxCard2" || BoxCardName == "BoxCard4")
        {
            BoxCardName = "";
        }
        DeleteAllCards();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Returns the new card, or null when the ID is already held or creation throws.
    /// </summary>
    public CardTLDLManager AddCard(int CardID, int noPlayer, bool isOpen, bool isShow)
    {
        try
        {
            // The duplicate guard keeps child names unique, so transform.Find("Card"+ID) finds
            // exactly one card.
            if (!Cards.Contains(CardID))
            {
                Cards.Add(CardID);
                CardTLDLManager card = Instantiate(cardTLDL, transform);
                card.name = "Card" + CardID;
                card.CardID = CardID;
                card.noPlayer = noPlayer;
                // The string is copied onto the card here, so a later change to BoxCardName does
                // not reach cards that already exist.
                card.BoxCard = BoxCardName;
                if (isShow)
                {
                    card.Show();
                }
                else
                {
                    card.Hide();
                }
                card.isOpen = isOpen;

                // Click handling is wired only for BoxCard1, and only when both MPlayerNo and the
                // local player's noPlayer are above 0; cards in other boxes get no handler here.
                if (BoxCardName == "BoxCard1" && GamePlayTLDL.MPlayerNo > 0 && Global._manager.MyWinner.noPlayer > 0)
                {
                    // Clears listeners added at runtime, so a click calls CardOnClick only once.
                    card.GetComponent<CardTLDLManager>().transform.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
                    card.GetComponent<CardTLDLManager>().transform.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
                    {
                        CardOnClick(card);
                    });
                }
                // Counted only after the card is fully set up, so a duplicate or a failed add
                // leaves TotalCard unchanged.
                TotalCard++;
                return card;
            }
            return null;
        }
        catch (System.Exception ex)
        {
            Debug.Log("AddCard :" + ex.Message + " - StackTrace: " + ex.StackTrace);
            return null;
        }
    }

    public void AddCards(ArrayList arrCard, int noPlayer, bool isOpen, bool isShow)
    {
        for (int i = 0; i < arrCard.Count; i++)
        {
            // int.Parse on ToString accepts both boxed ints and numeric strings; duplicate IDs are
            // skipped by AddCard.
            AddCard(int.Parse(arrCard[i].ToString()), noPlayer, isOpen, isShow);
        }
    }

    public void DeleteAllCards()
    {
        try
        {
            Cards.Clear();
            SelectedCards.Clear();
            TotalCard = 0;
            foreach (Transform child in transform)
            {
                // Destroys any child whose name contains "Card" anywhere, and leaves other
                // children in place.
                if (child.name.IndexOf("Card") > -1)
                {
                    Destroy(child.gameObject);
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("DeleteAllCards :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    public void DeleteCard(int CardID)
    {
        try
        {
            // The ID leaves both lists even when no matching child exists, but TotalCard only
            // drops when a child is destroyed.
            Cards.Remove(CardID);
            SelectedCards.Remove(CardID);
            Transform card = this.transform.Find("Card" + CardID);
            if (card != null && card.name == "Card" + CardID)
            {
                Destroy(card.gameObject);
                TotalCard--;
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("DeleteCard :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }	

    /// <summary>
    /// Removes the most recently added ID and returns it, or -1 when the hand is empty; for Cards
    /// [3, 17, 40] it deletes card 40 and returns 40.
    /// </summary>
    public int DeleteLastCard()
    {
        try
        {
            if (Cards.Count == 0)
            {
                return -1;
            }
            int CardID = int.Parse(Cards[Cards.Count - 1].ToString());
            DeleteCard(CardID);
            return CardID;
        }
        catch (System.Exception ex)
        {
            Debug.Log("DeleteLastCard :" + ex.Message + " - StackTrace: " + ex.StackTrace);
            return -1;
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

    public void SelectCard(int CardID)
    {
        try
        {
            // There is no duplicate check, so selecting an ID twice stores it twice, and one
            // UnSelectCard call then removes only one copy.
            SelectedCards.Add(CardID);
            Transform card = this.transform.Find("Card" + CardID);
            if (card != null)
            {
                card.GetComponent<CardTLDLManager>().isSelected = true;
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("SelectCard :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    public void UnSelectCard(int CardID)
    {
        try
        {
            SelectedCards.Remove(CardID);
            Transform card = this.transform.Find("Card" + CardID);
            if (card != null)
            {
                card.GetComponent<CardTLDLManager>().isSelected = false;
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("UnSelectCard :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    public void SelectCards(ArrayList arrCard)
    {
        try
        {
            // Every ID is added to SelectedCards, even one that has no child card.
            SelectedCards.AddRange(arrCard);
            for (int i = 0; i < arrCard.Count; i++)
            {
                Transform card = this.transform.Find("Card" + arrCard[i]);
                if (card != null)
                {
                    card.GetComponent<CardTLDLManager>().isSelected = true;
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("SelectCards :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    public void UnSelectCards(ArrayList arrCard)
    {
        try
        {
            for (int i = 0; i < arrCard.Count; i++)
            {
                SelectedCards.Remove(arrCard[i]);
                Transform card = this.transform.Find("Card" + arrCard[i]);
                if (card != null)
                {
                    card.GetComponent<CardTLDLManager>().isSelected = false;
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("UnSelectCards :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    public void UnSelectAll()
    {
        try
        {            
            // Flags are cleared before the list is emptied, because the loop reads the IDs from
            // SelectedCards.
            for (int i = 0; i < SelectedCards.Count; i++)
            {
                Transform card = this.transform.Find("Card" + SelectedCards[i]);
                if (card != null)
                {
                    card.GetComponent<CardTLDLManager>().isSelected = false;
                }
            }
            SelectedCards.Clear();
        }
        catch (System.Exception ex)
        {
            Debug.Log("UnSelectCards :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    
    /// <summary>
    /// Rebuilds every card face up and visible, but unlike AddCard it sets no noPlayer or BoxCard
    /// and wires no click handler.
    /// </summary>
    public void UpdateCards()
    {
        // The copy is needed because DeleteAllCards clears Cards.
        ArrayList cards = (ArrayList)Cards.Clone();
        DeleteAllCards();
        Cards.AddRange(cards);
        TotalCard = Cards.Count;
        for (int i = 0; i < Cards.Count; i++)
        {
            CardTLDLManager card = Instantiate(cardTLDL, transform);
            card.name = "Card" + Cards[i];
            card.CardID = int.Parse(Cards[i].ToString());
            card.isOpen = true;
            card.Show();
        }
    }

    public void OpenAll()
    {
        if (Cards.Count > 0)
        {
            StartCoroutine(OpenCards());
        }
    }

    IEnumerator OpenCards()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            // Each card waits 0.05 s before it is revealed, so a hand of 13 cards takes about 0.65
            // s to open.
            yield return new WaitForSeconds(0.05f);
            // Cards.Count is read again on every step, so cards deleted while the coroutine runs
            // shorten the loop.
            if (Cards.Count > 0)
            {
                CardTLDLManager card = this.transform.Find("Card" + Cards[i].ToString()).GetComponent<CardTLDLManager>();
                if (card != null)
                {
                    card.Show();
                    card.isOpen = true;
                }
            }
        }
    }

    public void ShowAll()
    {
        if (Cards.Count > 0)
        {
            StartCoroutine(ShowCards());
        }
    }

    IEnumerator ShowCards()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            yield return new WaitForSeconds(0.05f);
            CardTLDLManager card = this.transform.Find("Card" + Cards[i].ToString()).GetComponent<CardTLDLManager>();
            if (card != null)
            {
                card.Show();
            }
        }
    }

    public void CardOnClick(CardTLDLManager card)
    {
        // A click only toggles selection when the local player is in play, the game is running and
        // noPlayer is above 0.
        if (Global._manager.MyWinner.isPlayer && Global._manager.isPlaying && Global._manager.MyWinner.noPlayer > 0)
        {
            if (card.isSelected)
            {
                UnSelectCard(card.CardID);
                card.isSelected = false;
            }
            else
            {
                SelectCard(card.CardID);
                card.isSelected = true;
            }
        }        
    }    

    public void AddBoom()
    {
        // The effect is placed under the game-play object at this box's local x and y with z set
        // to -4320, and it is destroyed after one second.
        GameObject boom = Instantiate(boomPhom, GamePlayTLDL.transform);              
        boom.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -4320);
        Destroy(boom, 1f);
    }

    public void Sort()
    {
        // Orders the IDs with the TLDLRule._DESC comparer, then rebuilds the cards face up for the
        // local player, so AddCard wires click handlers again under its usual conditions.
        Cards.Sort(TLDLRule._DESC);
        ArrayList cards = (ArrayList)Cards.Clone();
        DeleteAllCards();
        AddCards(cards, Global._manager.MyWinner.noPlayer, true, true);        
    }   

}
