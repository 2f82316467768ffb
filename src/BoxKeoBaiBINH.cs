/*
 * Runs the panel where the player drags cards into three boxes holding 3, 5 and 5 cards, starting
 * from a pool box. ProcessKeoBai handles each drop: it checks the target's room, moves the card,
 * refreshes the labels and decides which buttons show. The up button fills the one unfinished box
 * with whatever is left in the pool. The finish button joins the three boxes into one 13-card
 * list, checks it with CheckCHI, sends it, and shows it in the first result box. Boxes are found
 * by child name, so the boxes' GameObject names must match "BoxCHI1", "BoxCHI2", "BoxCHI3" and
 * "BoxCard1".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using LitJson;


public class BoxKeoBaiBINH : MonoBehaviour
{
    public GamePlayManager_BINH gameplayBINH;
    public BoxCardBINH BOXCHIDAU;
    public BoxCardBINH BOXCHIGIUA;
    public BoxCardBINH BOXCHICUOI;
    public BoxCardBINH BOXCARDKEO;

    protected void Awake()
    {
        
    }
    protected void Start()
    {

    }

    // Update is called once per frame
    protected void Update()
    {
    }
    public void ProcessKeoBai(int CardID, string OldBoxCard, string NewBoxCard)
    {
        BoxCardBINH OldBox = transform.Find(OldBoxCard).GetComponent<BoxCardBINH>();
        // A drop back on the same box only puts that box's children back in list order.
        if (OldBoxCard == NewBoxCard)
        {
            OldBox.ArrangeCard();
            return;
        }
        // Any other target name keeps a limit of 0, so Count < 0 never holds and the drop is
        // refused.
        int MaxBoxValue = 0;
        switch (NewBoxCard)
        {
            case "BoxCHI1":
                MaxBoxValue = 3;
                break;
            case "BoxCHI2":
                MaxBoxValue = 5;
                break;
            case "BoxCHI3":
                MaxBoxValue = 5;
                break;
            case "BoxCard1":
                MaxBoxValue = 13;
                break;
        }

        BoxCardBINH MBox = transform.Find(NewBoxCard).GetComponent<BoxCardBINH>();
        if (MBox.Cards.Count < MaxBoxValue)
        {
            OldBox.DeleteCard(CardID);
            // The old box drops the ID and the target makes a fresh face-up card; the two calls
            // together move the card.
            MBox.AddCard(CardID, 1, true, true);
            // OnBeginDrag made the dragged card a direct child of this panel, so it is found here.
            // isDelete makes its OnEndDrag destroy it, leaving only the new copy.
            CardBINHManager d = transform.Find("Card" + CardID).GetComponent<CardBINHManager>();
            if (d != null)
                d.isDelete = true;
        }
        else
        {
            OldBox.ArrangeCard();
        }
        gameplayBINH.SetTextCHIKeoBai();

        // With the pool empty the finish button appears and the up button is hidden; with cards
        // left the finish button is hidden.
        if (BOXCARDKEO.Cards.Count == 0)
        {
            transform.Find("BUTTON/XepXong_btn").gameObject.SetActive(true);
            transform.Find("BUTTON/up_btn").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("BUTTON/XepXong_btn").gameObject.SetActive(false);
        }

        // The up button is shown only while exactly one box is short and the other two are full.
        if (GetOnly1Chi() != "")
        {
            transform.Find("BUTTON/up_btn").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("BUTTON/up_btn").gameObject.SetActive(false);
        }
    }
    public void ParseCard(ArrayList Cards)
    {
        BoxCardBINH BOXCARD = transform.Find("BoxCard1").GetComponent<BoxCardBINH>();
        BOXCARD.AddCards(Cards, 1, true, true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void Show()
    {
        gameObject.SetActive(true);
    }
    public void SetTextCHI(int CHI, string textCHI)
    {
        switch (CHI)
        {
            case 1:
                transform.Find("Kind1").GetComponent<Text>().text = textCHI;
                break;
            case 2:
                transform.Find("Kind2").GetComponent<Text>().text = textCHI;
                break;
            case 3:
                transform.Find("Kind3").GetComponent<Text>().text = textCHI;
                break;
        }
    }
    public void SortButtonClick()
    {
        BOXCARDKEO.Sort();
    }
    public void XepXongButtonClick()
    {
        // MPlayerNo counts from 1, so the player's entry is at index MPlayerNo - 1. The stored
        // hand is CHIDAU, CHIGIUA, CHICUOI in that order.
        gameplayBINH.Main.ListUser[gameplayBINH.MPlayerNo - 1].CardList = getArrCard();
        gameplayBINH.Main.CapNhatBai(Global._manager.MyWinner.noPlayer);
        // CheckCHI gets a copy, so it cannot reorder the stored hand. A non-zero result picks the
        // notice text keyed "NoInvalid" plus that number, and nothing is sent.
        int Flag = gameplayBINH.Main.ListUser[gameplayBINH.MPlayerNo - 1].CheckCHI((ArrayList)gameplayBINH.Main.ListUser[gameplayBINH.MPlayerNo - 1].CardList.Clone());
        if (Flag != 0)
        {
            gameplayBINH.Notice(Global.GameConfig.GetValueConfig("NoInvalid" + Flag));
            return;
        }

        // Sends the hand as one comma-joined string, then shows it face-up in the first result box
        // with its "BOXCARD" child hidden, and closes this panel.
        gameplayBINH.SendXepXong(Global.ArrToString(gameplayBINH.Main.ListUser[gameplayBINH.MPlayerNo - 1].CardList, ","));
        gameplayBINH.BoxCardsShow[0].Show();
        gameplayBINH.BoxCardsShow[0].Reset();
        gameplayBINH.BoxCardsShow[0].Hide3Cards();
        gameplayBINH.BoxCardsShow[0].ParseCard(gameplayBINH.Main.ListUser[gameplayBINH.MPlayerNo - 1].CardList);
        gameplayBINH.BoxCardsShow[0].OpenCard();
        gameplayBINH.boxKeoBai.Hide();

        gameplayBINH.EnableButton("XepLai_btn", true);
    }
    public ArrayList getArrCard()
    {
        ArrayList arrC = new ArrayList();
        arrC.AddRange(BOXCHIDAU.Cards);
        arrC.AddRange(BOXCHIGIUA.Cards);
        arrC.AddRange(BOXCHICUOI.Cards);
        return arrC;
    }
    public void Reset()
    {
        BOXCHIDAU.DeleteAllCards();
        BOXCHIGIUA.DeleteAllCards();
        BOXCHICUOI.DeleteAllCards();
        BOXCARDKEO.DeleteAllCards();

        SetTextCHI(1, "");
        SetTextCHI(2, "");
        SetTextCHI(3, "");

        transform.Find("BUTTON/XepXong_btn").gameObject.SetActive(false);
        transform.Find("BUTTON/up_btn").gameObject.SetActive(false);
    }
    /// <summary>
    /// Loads a suggested 3/5/5 arrangement straight into the boxes and leaves the pool empty, so
    /// the finish button can show at once.
    /// </summary>
    public void SetBaiGOIY(ArrayList ChiDau, ArrayList ChiGiua, ArrayList ChiCuoi)
    {
        Reset();
        //CHIDAU
        BOXCHIDAU.AddCards(ChiDau, 1, true, true);
        //CHIGIUA
        BOXCHIGIUA.AddCards(ChiGiua, 1, true, true);
        //CHICUOI
        BOXCHICUOI.AddCards(ChiCuoi, 1, true, true);
        transform.Find("BUTTON/XepXong_btn").gameObject.SetActive(true);

        gameplayBINH.SetTextCHIKeoBai();
    }
    public void AutoBinhButtonClick()
    {
        // Reads the hand at index Global._manager.MyWinner.noPlayer - 1, and the suggestion box
        // works from that list.
        ArrayList arrayList = gameplayBINH.Main.ListUser[Global._manager.MyWinner.noPlayer - 1].CardList;
        gameplayBINH.boxGOIY.Show();
        gameplayBINH.boxGOIY.ParseGOIY(arrayList);
    }
    public void ResetButtonClick()
    {
        // Empties all four boxes, then puts the player's whole stored hand back into the pool box.
        Reset();
        ArrayList arrayList = gameplayBINH.Main.ListUser[Global._manager.MyWinner.noPlayer - 1].CardList;
        ParseCard(arrayList);
    }
    public string GetOnly1Chi()
    {
        // Returns the box that is short while both others are full. Counts 3/5/2 give "BoxCHI3";
        // all full, or two short, give "".
        if (BOXCHIDAU.Cards.Count == 3 && BOXCHIGIUA.Cards.Count == 5 && BOXCHICUOI.Cards.Count < 5)
            return "BoxCHI3";
        if (BOXCHIDAU.Cards.Count == 3 && BOXCHIGIUA.Cards.Count < 5 && BOXCHICUOI.Cards.Count == 5)
            return "BoxCHI2";
        if (BOXCHIDAU.Cards.Count < 3 && BOXCHIGIUA.Cards.Count == 5 && BOXCHICUOI.Cards.Count == 5)
            return "BoxCHI1";
        return "";
    }
    public void MOVECARD(string boxFrom, string boxTo)
    {
        ArrayList CardList = transform.Find(boxFrom).GetComponent<BoxCardBINH>().Cards;
        // The source list is passed by reference, so it must be copied into the target before
        // DeleteAllCards clears it. The target's limit is not checked, and IDs already there are
        // skipped.
        transform.Find(boxTo).GetComponent<BoxCardBINH>().AddCards(CardList,1,true,true);
        transform.Find(boxFrom).GetComponent<BoxCardBINH>().DeleteAllCards();
    }
    public void CHANGECARD(string boxFrom,string boxTo)
    {
        // Both lists are cloned first because DeleteAllCards clears the live lists; after that the
        // two boxes swap all their contents.
        ArrayList CardFrom = (ArrayList)transform.Find(boxFrom).GetComponent<BoxCardBINH>().Cards.Clone();
        ArrayList CardTo = (ArrayList)transform.Find(boxTo).GetComponent<BoxCardBINH>().Cards.Clone();

        transform.Find(boxTo).GetComponent<BoxCardBINH>().DeleteAllCards();
        transform.Find(boxFrom).GetComponent<BoxCardBINH>().DeleteAllCards();

        transform.Find(boxTo).GetComponent<BoxCardBINH>().AddCards(CardFrom, 1, true, true);
        transform.Find(boxFrom).GetComponent<BoxCardBINH>().AddCards(CardTo, 1, true, true);

        gameplayBINH.SetTextCHIKeoBai();
    }
    public void ChangeCardButtonClick()
    {
        GameObject currentSelectedGameObject = EventSystem.current.currentSelectedGameObject;
        if (currentSelectedGameObject != null)
        {
            switch (currentSelectedGameObject.name)
            {
                case "change2_btn":
                    CHANGECARD("BoxCHI2","BoxCHI3");
                    break;
                case "change1_btn":
                    // The middle box's cards are swapped into the 3-card box, so this is allowed
                    // only while it holds at most 3.
                    if (BOXCHIGIUA.Cards.Count <= 3) 
                        CHANGECARD("BoxCHI2", "BoxCHI1");
                    break;
            }
        }
    }
    public void MoveCardButtonClick()
    {
        // Which action runs depends on the name of the UI object selected when the click arrives.
        GameObject currentSelectedGameObject = EventSystem.current.currentSelectedGameObject;
        if (currentSelectedGameObject != null)
        {
            switch (currentSelectedGameObject.name)
            {
                case "up_btn":
                    string boxTo = GetOnly1Chi();
                    if (boxTo != "")
                    {
                        MOVECARD("BoxCard1", boxTo);
                        gameplayBINH.SetTextCHIKeoBai();

                        transform.Find("BUTTON/XepXong_btn").gameObject.SetActive(true);
                        transform.Find("BUTTON/up_btn").gameObject.SetActive(false);
                    }
                    break;
            }
        }
    }
}
