/*
 * Shows played cards as a scattered pile. Each added ID becomes a face-up copy of the card prefab
 * with a random rotation and offset, a 0.6 scale and 0.95 alpha. Unlike the hand box, duplicates
 * are not rejected and no counter is kept.
 */
using System.Collections;
using UnityEngine;

public class BoxCardThrowTLDL : MonoBehaviour
{
    public CardTLDLManager cardTLDL;
    public GamePlayManager_TLDL GamePlayTLDL;   

    /// <summary>
    /// IDs in the order they were thrown; DeleteAllCards empties it together with the child cards.
    /// </summary>
    public ArrayList Cards = new ArrayList();

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DeleteAllCards()
    {
        try
        {
            Cards.Clear();
            foreach (Transform child in transform)
            {
                // Only children whose names contain "Card" are removed.
                if (child.name.IndexOf("Card") > -1)
                {
                    Destroy(child.gameObject);
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log("BoxCardThrowTLDL DeleteAllCards :" + ex.Message + " - StackTrace: " + ex.StackTrace);
        }
    }

    public void AddCards(ArrayList arrCard)
    {
        for (int i = 0; i < arrCard.Count; i++)
        {
            AddCard(int.Parse(arrCard[i].ToString()));
        }
    }

    public CardTLDLManager AddCard(int CardID)
    {
        try
        {
            Cards.Add(CardID);
            CardTLDLManager card = Instantiate(cardTLDL, transform);
            card.name = "Card" + CardID;
            card.CardID = CardID;
            card.Show();
            card.isOpen = true;
            // Random offsets use bounds -180 to 180 horizontally and -120 to 90 vertically, and
            // the rotation uses -180 to 180 degrees.
            int Randx = TLDLRule.randRange2(-180, 180);
            int Randy = TLDLRule.randRange2(-120, 90);
            int isRotate = TLDLRule.randRange2(-180, 180);
            card.transform.Rotate(new Vector3(0, 0, isRotate));
            card.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            card.transform.localPosition = new Vector3(Randx, Randy);
            // BoxCard is not set here, so this alpha only shows when the card's BoxCard is empty
            // and Update takes the SetTransparent branch.
            card.alpha = 0.95f;
            return card;
        }
        catch (System.Exception ex)
        {
            Debug.Log("BoxCardThrowTLDL AddCard :" + ex.Message + " - StackTrace: " + ex.StackTrace);
            return null;
        }
    }
}
