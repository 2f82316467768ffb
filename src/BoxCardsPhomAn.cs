/*
 * Lays out melds (phỏm) on the table using the inherited card box. AddPhom and AddPhomAn append a
 * meld's cards, put an empty-card spacer in front when the box already holds cards, and record the
 * meld in ListPHOM. When IsShowAll is set, the cards of a taken meld other than the taken card get
 * the CardOnClick1 handler, a copy of the meld's card list and an idPhom shared by that meld.
 * Clicking then keeps the selection within one meld, copies that meld's cards into arrPhomAn and
 * notifies Gameplayphom.CallbackDoiPhom.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BoxCardsPhomAn : BoxCardsPhom
{
    public ArrayList arrPhomAn = new ArrayList();
    public bool IsShowAll;
    public bool IsThrowPhom;
    public GamePlayManager_PHOM Gameplayphom;
    public Image CardEmpty;
    public ArrayList ListPHOM = new ArrayList();
    void Start()
    {
        BoxCardName = name;
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void AddPhom(Phom phom)
    {
        // The spacer goes only between melds, so the first meld in an empty box gets none.
        if(Cards.Count > 0)
        {
            Instantiate(CardEmpty, transform);
        }
        ListPHOM.Add(phom);
        AddCards(phom.CardList, phom.noPlayerBelong, true, true);
    }
    public void AddPhomAn(PhomAn phoman)
    {
        if (Cards.Count > 0)
        {
            Instantiate(CardEmpty, transform);
        }
        phoman.MoveCardToLast();
        for(int i=0; i<phoman.CardList.Count; i++)
        {
            // Ids may be stored as strings or boxed ints, so they are parsed through ToString.
            int CardID = int.Parse(phoman.CardList[i].ToString());
            if (IsShowAll)
            {
                // The taken card (CardAn) is tagged with PlayerNo and gets no swap handler, while
                // the rest of the meld is tagged with noPlayerBelong.
                if (CardID == phoman.CardAn)
                {
                    AddCard(CardID, phoman.PlayerNo, true, true);
                }
                else
                {
                    var card = AddCard(CardID, phoman.noPlayerBelong, true, true);
                    card.ArrCardPhom = (ArrayList)phoman.CardList.Clone();
                    // This is the 1-based position the meld will take in ListPHOM, because the
                    // meld is added after the loop. For example, with two melds already listed,
                    // every card of this meld gets 3.
                    card.idPhom = ListPHOM.Count+1;
                    // Replaces any CardOnClick listener that AddCard attached.
                    card.GetComponent<CardPhomManager>().transform.Find("Button").GetComponent<Button>().onClick.RemoveAllListeners();
                    card.GetComponent<CardPhomManager>().transform.Find("Button").GetComponent<Button>().onClick.AddListener(delegate { CardOnClick1(card); });
                }
            }
            else
            {
                if (CardID == phoman.CardAn)
                {
                    AddCard(CardID, phoman.PlayerNo, true, true);
                }
                else
                {
                    // Outside show-all mode only the taken card is face up, and the other cards
                    // are added closed but visible.
                    AddCard(CardID, phoman.PlayerNo, false, true);
                }
            }
                
        }
        ListPHOM.Add(phoman);
    }
    public void CardOnClick1(CardPhomManager card)
    {
        if ((Global._manager.MyWinner.isPlayer) && (Global._manager.isPlaying) && (Global._manager.MyWinner.noPlayer > 0))
        {

            if (card.isSelected)
            {
                // Ids are compared as parsed ints so that boxed ints and strings match, and only
                // the first match is removed.
                for(int i=0; i< SelectedCards.Count; i++)
                {
                    if(int.Parse(SelectedCards[i].ToString()) == int.Parse(card.CardID.ToString()))
                    {
                        SelectedCards.RemoveAt(i);
                        break;
                    }
                }               
                card.isSelected = false;
                Gameplayphom.CallbackDoiPhom();
            }
            else
            {
                // Clicking a card from a different meld than the first selected card clears the
                // earlier selection, so a selection never spans two melds.
                if (TotalCard > 1)
                {
                    if (SelectedCards.Count > 0)
                    {
                        if (transform.Find("Card" + SelectedCards[0].ToString()).GetComponent<CardPhomManager>().idPhom != card.idPhom)
                        {
                            for (int i = 0; i < SelectedCards.Count; i++)
                            {
                                transform.Find("Card" + SelectedCards[i].ToString()).GetComponent<CardPhomManager>().isSelected = false;
                            }
                            SelectedCards.Clear();
                        }
                    }

                }
                card.isSelected = true;
                SelectedCards.Add(card.CardID);
                // arrPhomAn is overwritten with the clicked card's meld on each selection and is
                // left unchanged on deselection.
                arrPhomAn= (ArrayList)card.ArrCardPhom.Clone();
                Gameplayphom.CallbackDoiPhom();
            }
        }
    }
}
