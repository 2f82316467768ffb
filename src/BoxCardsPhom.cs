using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  Box cards của player để hiển thị và quản lý thông tin bài của player
/// </summary>
public class BoxCardsPhom : MonoBehaviour
{
    /// <summary>
    /// Compared against "BoxCard1" to decide whether cards get click handlers, so the GameObject
    /// name matters.
    /// </summary>
    public string BoxCardName = "";

    // Thông tin các ID lá bài của box bài
    public ArrayList Cards = new ArrayList();

    // Thông tin các ID lá bài được chọn để đánh bỏ hoặc ăn, ... trong box bài
    public ArrayList SelectedCards = new ArrayList();
    public int TotalCard;
    public CardPhomManager cardPhom;
    public GamePlayManager_PHOM GamePlayPhom;
    private bool IsSorted;
    public GameObject boomPhom,Ga1,Ga2;

    // Start is called before the first frame update
    void Start()
    {
        TotalCard = 0;
        // Runs in Start, so AddCard called earlier in the same frame still sees the empty name and
        // skips the BoxCard1 click wiring.
        BoxCardName = name;
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void AddBoom()
    {
        var ga = GameObject.Instantiate(boomPhom, GamePlayPhom.transform);
        // Only this effect gets a fixed z of -4320; the other two effects copy the box position
        // unchanged.
        ga.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -4320);
        // The instance destroys itself after 1 second; the Ga effects below last 5 seconds.
        GameObject.Destroy(ga, 1);
    }
    public void AddGa1()
    {
        var ga = GameObject.Instantiate(Ga1, GamePlayPhom.transform);
        ga.transform.localPosition = transform.localPosition;
        GameObject.Destroy(ga, 5);
    }
    public void AddGa2()
    {
        var ga = GameObject.Instantiate(Ga2, GamePlayPhom.transform);
        ga.transform.localPosition = transform.localPosition;
        GameObject.Destroy(ga, 5);
    }
    /// <summary>
    /// Add một card và show hiện trong box bài
    /// </summary>
    public CardPhomManager AddCard(int CardID, int noPlayer, bool isOpen, bool isShow)
    {
        try
        {
            // A duplicate ID adds nothing and returns null, so callers that use the result must
            // check for null.
            if (!Cards.Contains(CardID))
            {
                Cards.Add(CardID);
                CardPhomManager card = Instantiate(cardPhom, transform);
                card.name = "Card" + CardID;
                card.CardID = CardID;
                card.noPlayer = noPlayer;
                card.BoxCard = BoxCardName;
                if (isShow)
                    card.Show();
                else
                    card.Hide();
                // Set after Show/Hide; Update reads isOpen every frame to choose face or back
                // texture.
                card.isOpen = isOpen;
                // nếu là BoxCard1 thì add thêm event onclick cho các card bài
                if ((BoxCardName == "BoxCard1") && (GamePlayPhom.MPlayerNo > 0) && (Global._manager.MyWinner.noPlayer > 0))
                {
                    // Listeners are cleared first so a reused button never fires CardOnClick
                    // twice.
                    card.GetComponent<CardPhomManager>().transform.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
                    card.GetComponent<CardPhomManager>().transform.Find("Button").GetComponent<Button>().onClick.AddListener(delegate { CardOnClick(card); });
                }
                // The returned card is the new child; exceptions are logged and turn into null.
                TotalCard++;
                return card;
            }
            else
                return null;
        }
        catch (System.Exception ex)
        {
            Debug.Log("AddCard :" + ex.Message + " - StackTrace: " + ex.StackTrace);
            return null;
        }
    }

    /// <summary>
    /// Add mảng cards và hiển thị trong box bài
    /// </summary>
    public void AddCards(ArrayList arrCard, int noPlayer, bool isOpen, bool isShow = true)
    {
        for (int i = 0; i < arrCard.Count; i++)
        {
            // The ID is parsed from its string form, so elements may be boxed ints or numeric
            // strings; anything else throws here.
            AddCard(int.Parse(arrCard[i].ToString()), noPlayer, isOpen, isShow);
        }
    }

    /// <summary>
    /// Delete all card
    /// </summary>
    public void DeleteAllCards()
    {
        try
        {
            Cards.Clear();
            SelectedCards.Clear();
            TotalCard = 0;
            // Matches any child whose name contains "Card", which includes every card created
            // here.
            foreach (Transform child in transform)
            {
                if (child.name.IndexOf("Card") > -1)
                    Destroy(child.gameObject);
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("DeleteAllCards :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Delete a card
    /// </summary>
    public void DeleteCard(int CardID)
    {
        try
        {
            // Removing an ID that is absent is a no-op, so deleting twice is harmless for the
            // lists.
            Cards.Remove(CardID);
            // Removed by value: SelectCards stores the ids as given (strings from the phỏm lists).
            for (int i = SelectedCards.Count - 1; i >= 0; i--)
                if (SelectedCards[i].ToString() == CardID.ToString()) SelectedCards.RemoveAt(i);
            Transform child = transform.Find("Card" + CardID.ToString());
            if (child != null)
                if (child.name == "Card" + CardID.ToString())
                {
                    Destroy(child.gameObject);
                    // TotalCard drops only when a matching child was found and destroyed.
                    TotalCard--;
                }
        }
        catch (System.Exception ex)
        {
            Debug.Log("DeleteCard :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }
    /// <summary>
    /// Delete last card
    /// </summary>
    public int DeleteLastCard()
    {
        try
        {
            if (Cards.Count == 0)
                return -1;
            int cardID = int.Parse(Cards[Cards.Count - 1].ToString());
            DeleteCard(cardID);
            return cardID;
        }
        catch (System.Exception ex)
        {
            Debug.Log("DeleteLastCard :" + ex.Message + " - StackTrace: " + ex.StackTrace);
            return -1;
        }
    }

    /// <summary>
    /// Delete các card theo mảng truyền vào
    /// </summary>
    public void DeleteCards(ArrayList arr)
    {
        for (int i = 0; i < arr.Count; i++)
        {
            int cardID = int.Parse(arr[i].ToString());
            DeleteCard(cardID);
        }
    }
    /// <summary>
    /// Select một card
    /// </summary>
    public void SelectCard(int CardID)
    {
        try
        {
            // No duplicate check: selecting the same ID twice leaves two entries, and one
            // UnSelectCard removes only one.
            SelectedCards.Add(CardID);
            Transform child = transform.Find("Card" + CardID);
            if (child != null)
                child.GetComponent<CardPhomManager>().isSelected = true;
            // The game manager is notified after both the list and the card flag are updated.
            GamePlayPhom.CallbackSelectedCard();
        }
        catch (System.Exception ex)
        {
            Debug.Log("SelectCard :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /// <summary>
    /// UnSelect một card
    /// </summary>
    public void UnSelectCard(int CardID)
    {
        try
        {
            SelectedCards.Remove(CardID);
            Transform child = transform.Find("Card" + CardID);
            if (child != null)
                child.GetComponent<CardPhomManager>().isSelected = false;
            GamePlayPhom.CallbackSelectedCard();
        }
        catch (System.Exception ex)
        {
            Debug.Log("UnSelectCard :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Select các card đã push qua mảng truyền vào
    /// </summary>
    public void SelectCards(ArrayList arrCard)
    {
        try
        {
            // Elements are added as given; boxed ints and strings are distinct to Remove, so
            // UnSelectCards must be passed the same type (DeleteCard removes by value).
            SelectedCards.AddRange(arrCard);
            for (int i = 0; i < arrCard.Count; i++)
            {
                Transform child = transform.Find("Card" + arrCard[i].ToString());
                if (child != null)
                    child.GetComponent<CardPhomManager>().isSelected = true;
            }
            GamePlayPhom.CallbackSelectedCard();
        }
        catch (System.Exception ex)
        {
            Debug.Log("SelectCards :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Unselect các card theo mảng truyền vào
    /// </summary>
    public void UnSelectCards(ArrayList arrCard)
    {
        try
        {
            for (int i = 0; i < arrCard.Count; i++)
            {
                // Remove compares by value with the element as passed, e.g. boxed 5 removes boxed
                // 5 but not "5".
                SelectedCards.Remove(arrCard[i]);
                Transform child = transform.Find("Card" + arrCard[i].ToString());
                if (child != null)
                    child.GetComponent<CardPhomManager>().isSelected = false;
            }
            GamePlayPhom.CallbackSelectedCard();
        }
        catch (System.Exception ex)
        {
            Debug.Log("UnSelectCards :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Unselect toàn bộ các card đang được chọn
    /// </summary>
    public void UnSelectAll()
    {
        try
        {
            for (int i = 0; i < SelectedCards.Count; i++)
            {
                Transform child = transform.Find("Card" + SelectedCards[i].ToString());
                if (child != null)
                    child.GetComponent<CardPhomManager>().isSelected = false;
            }
            // Cleared after the loop because the loop indexes SelectedCards.
            SelectedCards.Clear();
            GamePlayPhom.CallbackSelectedCard();
        }
        catch (System.Exception ex)
        {
            Debug.Log("UnSelectCards :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    #region Update, Events all cards

    ///<summary>
    /// Tạo lại các lá bài trong box bài
    /// </summary>
    public void UpdateCards()
    {
        // Cloned before DeleteAllCards clears Cards, then restored so the same IDs are rebuilt.
        ArrayList arrCards = (ArrayList)Cards.Clone();
        DeleteAllCards();
        Cards = arrCards;
        for (int i = 0; i < Cards.Count; i++)
        {
            // Rebuilt cards are always face up and shown, get no noPlayer, BoxCard or click
            // handler, and TotalCard stays 0.
            CardPhomManager card = Instantiate(cardPhom, transform);
            card.name = "Card" + Cards[i].ToString();
            card.CardID = int.Parse(Cards[i].ToString());
            card.isOpen = true;
            card.Show();
        }
    }

    /// <summary>
    /// Mở toàn bộ bài trong boxcard
    /// </summary>
    public void OpenAll()
    {
        if (Cards.Count > 0)
        {
            StartCoroutine(OpenCards());
        }
    }
    /// <summary>
    /// Reveals one card every 0.05 s, e.g. 10 cards over about 0.5 s; Cards is re-read each step,
    /// so changes during the reveal affect the loop.
    /// </summary>
    private IEnumerator OpenCards()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            yield return new WaitForSeconds(0.05f);
            // Guards against the list being emptied during the wait, but a shorter non-empty list
            // can still go out of range at Cards[i].
            if (Cards.Count > 0)
            {
                // Find is dereferenced before the null check, so a missing child throws rather
                // than being skipped.
                CardPhomManager card = transform.Find("Card" + Cards[i].ToString()).GetComponent<CardPhomManager>();
                if (card != null)
                {
                    card.Show();
                    card.isOpen = true;
                }
            }               
        }
    }

    /// <summary>
    /// Hiển thị toàn bộ bài trong boxcard
    /// </summary>
    public void ShowAll()
    {
        if (Cards.Count > 0)
        {
            StartCoroutine(ShowCards());
        }
    }
    /// <summary>
    /// Same timing as OpenCards but only activates the card, leaving isOpen unchanged.
    /// </summary>
    private IEnumerator ShowCards()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            yield return new WaitForSeconds(0.05f);
            CardPhomManager card = transform.Find("Card" + Cards[i].ToString()).GetComponent<CardPhomManager>();
            if (card != null)
                card.Show();
        }
    }
    /// <summary>
    /// Conroll all cards events
    /// </summary>
    /// <param name="card"></param>
    public void CardOnClick(CardPhomManager card)
    {
        // Selection toggles only for the local player while a game is in progress.
        if ((Global._manager.MyWinner.isPlayer) && (Global._manager.isPlaying) && (Global._manager.MyWinner.noPlayer > 0))
        {
            
            if (card.isSelected)
            {
                UnSelectCard(card.CardID);
                // SelectCard/UnSelectCard already set the flag through Find; this also covers a
                // card not found by name.
                card.isSelected = false;
            }
            else
            {
                SelectCard(card.CardID);
                card.isSelected = true;
            }
        }
    }
    #endregion
    #region Sort cards

    // Sort cards box    
    public void Sort()
    {
        // Alternates between the two orders on each call, starting with SortStyle.
        if (IsSorted)
            Cards.Sort(PhomRule._DESC);
        else
            Cards = PhomRule.SortStyle(Cards);
        IsSorted = !IsSorted;

        // The hand is rebuilt so children appear in the new order; the current selection is lost.
        ArrayList arrCards = (ArrayList)Cards.Clone();
        DeleteAllCards();
        AddCards(arrCards, Global._manager.MyWinner.noPlayer, true, true); // Show ra kiểu sort mà ô hiện tại quy định
    }
    #endregion
}
