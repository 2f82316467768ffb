/*
 * Renders a single card from state that the box classes set: isOpen, isSelected, CardID and
 * noPlayer. Update reapplies that state every frame, choosing face or back texture, showing the
 * arrow and raising the card when selected, and tinting the KindK marker. Show and Hide toggle the
 * parent object, and Onclick flips selection for two named boxes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class CardPhomManager : MonoBehaviour
{
    public string BoxCard = "";
    public GameObject parent;
    public Sprite cardFace;
    public Sprite cardBack;
    public bool isOpen = false;
    public bool isSelected = false;
    public int CardID;
    public int noPlayer;
    public int idPhom;
    public ArrayList ArrCardPhom = new ArrayList();
    RawImage rawImage;
    Image ArrowImage;
    Image KindK;
    GamePlayManager_PHOM GamePlayPhom;
    float posybegin;
    private void Awake()
    {
        // The baseline y is one rect height below the spawn position and is taken once. For
        // example, a card spawned at y 0 with height 100 rests at -100 and rises to -85 when
        // selected, and Update overwrites any other change to y.
        posybegin = transform.localPosition.y - GetComponent<RectTransform>().rect.height;
    }
    void Start()
    {
        rawImage = transform.Find("RawImage").GetComponent<RawImage>();
        ArrowImage = transform.Find("Arrow").GetComponent<Image>();
        GamePlayPhom = FindObjectOfType<GamePlayManager_PHOM>();
        KindK = transform.Find("KindK").GetComponent<Image>();
        KindK.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Ids outside 0–51 keep whatever cardFace was last assigned.
        if(CardID >= 0 && CardID <= 51)
        {
            cardFace = GamePlayPhom.cardFaces[CardID];
        }
        if (isOpen)
            rawImage.texture = cardFace.texture;
        else
            rawImage.texture = cardBack.texture;
        if (isSelected)
        {

            ArrowImage.gameObject.SetActive(true);
        }
        else
        {
            ArrowImage.gameObject.SetActive(false);
        }
        if (isSelected)
            transform.localPosition = new Vector3(transform.localPosition.x, posybegin + 15);
        else
            transform.localPosition = new Vector3(transform.localPosition.x, posybegin);
        if (isOpen)
        {
            // Open cards with id 48 or higher show KindK, colored by noPlayer 1–4; any other seat
            // number keeps the previous color.
            if(CardID>=48)
            {
                KindK.gameObject.SetActive(true);
                switch(noPlayer)
                {
                    case 1:
                        KindK.color = new Color(0.5882353f, 0f, 0f);
                        break;
                    case 2:
                        KindK.color = new Color(0.13725491f, 0.58431375f, 0f);
                        break;
                    case 3:
                        KindK.color = new Color(0.0f, 0.33333334f, 0.58431375f);
                        break;
                    case 4:KindK.color = new Color(1f, 0.5647059f, 0f);
                        break;
                }
                
            }    
            else
                KindK.gameObject.SetActive(false);
        }    
        else
            KindK.gameObject.SetActive(false);
    }
    /// <summary>
    /// Hide card
    /// </summary>
    public void Hide()
    {
        // This acts on parent, so visibility is separate from the face or back choice made by
        // isOpen.
        parent.SetActive(false);
    }

    /// <summary>
    /// Show card
    /// </summary>
    public void Show()
    {
        parent.SetActive(true);
    }

    /// <summary>
    /// Event when user click a card
    /// </summary>
    public void Onclick()
    {
        // Selection toggles only during play when the local player has a seat number.
        if((Global._manager.isPlaying) && (Global._manager.MyWinner.noPlayer > 0))
            if ((BoxCard == "BoxCard1") || (BoxCard == "BoxCardPhom1"))
                isSelected = !isSelected;
    }
}
