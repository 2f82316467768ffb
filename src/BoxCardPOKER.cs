/*
 * Keeps one hand or pile of cards. The Cards list holds card IDs in the order they were added, and
 * each one gets a CardPOKERManager copy spawned under this object, named "Card" plus its ID, which
 * is how the other methods find it again with transform.Find. AddCard and DeleteCard keep
 * TotalCard in step with the list as they add or remove. OpenAll and ShowAll walk the list in
 * coroutines with a short delay per card, while UpBo, ShowBaiMo and SetBestCard change the state
 * of cards already spawned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxCardPOKER : MonoBehaviour
{
    public string BoxCardName = "";
    /// <summary>
    /// Holds card IDs as boxed ints; AddCard checks it to reject duplicates, and the open, show and
    /// marking methods take their order from it.
    /// </summary>
    public ArrayList Cards = new ArrayList();
    /// <summary>
    /// Counter kept next to Cards; UpdateCards resets it to Cards.Count.
    /// </summary>
    public int TotalCard;
    public CardPOKERManager cardPOKER;
    public GamePlayManager_POKER  GamePlayPOKER;
    // Start is called before the first frame update
    void Start()
    {
        TotalCard = 0;
        // The box name is copied from the GameObject name when Start runs.
        this.BoxCardName = this.name;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //Hàm add lá bài vào hộp bài
    public CardPOKERManager AddCard(int CardID, int noPlayer, bool isOpen, bool isShow)
    {
        try
        {
            // A card already in the box returns null and spawns nothing, so adding ID 12 twice
            // leaves a single child "Card12".
            if (!Cards.Contains(CardID))
            {
                Cards.Add(CardID);
                //Tạo lá bài
                CardPOKERManager c = Instantiate<CardPOKERManager>(cardPOKER, this.transform);
                // "Card" plus the ID is the lookup key for every Find call in this class, so it
                // must match the ID exactly.
                c.name = "Card" + CardID.ToString();
                c.CardID = CardID;
                c.GamePlayPOKER = GamePlayPOKER;

                //Neu la lá bài mình hoặc được phép show mở ra
                if (isShow == true)
                {
                    c.Show();
                }
                else
                {
                    c.Hide();
                }

                c.isOpen = isOpen;


                TotalCard = TotalCard + 1;
                return c;
            }
            return null;
        }
        catch (System.Exception ex)
        {
            // An exception is logged and reported as null, the same result a duplicate gives.
            UnityEngine.Debug.Log("AddCard :" + ex.Message + " - StackTrace: " + ex.StackTrace);
            return null;
        }       
    }

    //Hàm add nhiều lá bài vào hộp bài
    public void AddCards(ArrayList arrCard, int noPlayer, bool isOpen, bool isShow)
    {
        for (int i = 0; i < arrCard.Count; i++)
        {
            // Each element is parsed from its string form, so both int and numeric string entries
            // are accepted.
            AddCard(int.Parse(arrCard[i].ToString()), noPlayer, isOpen, isShow);
        }
    }

    //Xoá toàn bộ lá bài trong hộp bài/XÓA HẾT CHÀI KHI XU LY MOT VAN XONG
    public void DeleteAllCards()
    {
        try
        {
            Cards.Clear();
            TotalCard = 0;
            // Only children whose name contains "Card" are destroyed; any other child of the box
            // stays.
            foreach (Transform child in this.transform)
            {
                if (child.name.IndexOf("Card") > -1)
                {
                    Destroy(child.gameObject);
                }
            }
        }
        catch (System.Exception ex)
        {

            UnityEngine.Debug.Log("DeleteAllCards :" + ex.Message + " - StackTrace: " + ex.StackTrace);

        }

    }

    //Xoá lá bài theo cardID
    public void DeleteCard(int CardID)
    {
        try
        {
            Cards.Remove(CardID);
            Transform c = this.transform.Find("Card" + CardID.ToString());
            if (c != null)
            {

                if (c.name == "Card" + CardID.ToString())
                {
                    Destroy(c.gameObject);
                    // TotalCard drops only when a matching child was found, while the ID is
                    // removed from Cards in either case.
                    TotalCard = TotalCard - 1;
                }
            }
        }
        catch (System.Exception ex)
        {

            UnityEngine.Debug.Log("DeleteCard :" + ex.Message + " - StackTrace: " + ex.StackTrace);

        }



    }

    //Xoá nhiều lá bài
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
        // The IDs are copied first because DeleteAllCards clears Cards; the copy is put back and
        // every card is spawned again, active and face up, in the same order.
        ArrayList savedCards = new ArrayList(Cards);
        DeleteAllCards();
        Cards.AddRange(savedCards);
        TotalCard = Cards.Count;
        for (int i = 0; i < Cards.Count; i++)
        {
            
            CardPOKERManager c = Instantiate<CardPOKERManager>(cardPOKER, this.transform);
            c.name = "Card" + Cards[i].ToString();
            c.CardID = int.Parse(Cards[i].ToString());            
            c.isOpen = true;
            c.GamePlayPOKER = this.GamePlayPOKER;
            c.Show();//Sẽ update lại hình ảnh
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
            // Waits 0.05 s before each card, so opening 4 cards takes about 0.2 s; the list is
            // read again on each step, so clearing it partway ends the loop.
            yield return new WaitForSeconds(0.05f);
            if (Cards.Count > 0)
            {
                CardPOKERManager c = this.transform.Find("Card" + Cards[i].ToString()).GetComponent<CardPOKERManager>();
                if (c != null)
                {
                    c.Show();
                    c.isOpen = true;
                }
            }
        }
    }

    public void OpenCardbyID(int CardID)
    {
        CardPOKERManager c = this.transform.Find("Card" + CardID.ToString()).GetComponent<CardPOKERManager>();
        if (c != null)
        {
            c.Show();
            c.isOpen = true;
        }
    }

    /// <summary>
    /// Index is a position in Cards, not a card ID.
    /// </summary>
    public void OpenCardbyIndex(int Index)
    {
        CardPOKERManager c = this.transform.Find("Card" + Cards[Index].ToString()).GetComponent<CardPOKERManager>();
        if (c != null)
        {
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

    IEnumerator ShowCards()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            yield return new WaitForSeconds(0.05f);            
                CardPOKERManager c = this.transform.Find("Card" + Cards[i].ToString()).GetComponent<CardPOKERManager>();
                if (c != null)
                {
                    c.Show();
                }
            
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

    /// <summary>
    /// Turns every card to its back and sets isAlpha, but does not call ShowAlpha, so the "Alpha"
    /// overlay is not switched on here.
    /// </summary>
    public void UpBo()
    {        
        for (int i = 0; i < Cards.Count; i++)
        {
            CardPOKERManager c = this.transform.Find("Card" + Cards[i].ToString()).GetComponent<CardPOKERManager>();
            if (c != null)
            {
                c.isOpen = false;
                c.isAlpha = true;
            }
        }
    }

    /// <summary>
    /// For one card found by ID, sets isAlpha and switches on its "Alpha" child.
    /// </summary>
    public void ShowBaiMo(int idcard)
    {
        CardPOKERManager c = this.transform.Find("Card" + idcard.ToString()).GetComponent<CardPOKERManager>();
        if (c != null)
        {           
            c.isAlpha = true;
            c.ShowAlpha();
        }
    }
    public void ShowAllBaiMo()
    {
        for (int i = 0; i < Cards.Count; i++)
        {
            CardPOKERManager c = this.transform.Find("Card" + Cards[i].ToString()).GetComponent<CardPOKERManager>();
            if (c != null)
            {
                c.isAlpha = true;
                c.ShowAlpha();
            }
        }
    }
    /// <summary>
    /// Selected lifts the card 15 units in local y and adds up on each call, so two calls lift it
    /// 30.
    /// </summary>
    public void SetBestCard(int idcard)
    {
        CardPOKERManager c = this.transform.Find("Card" + idcard.ToString()).GetComponent<CardPOKERManager>();
        if (c != null)
        {
            c.Selected();
        }

    }
}
