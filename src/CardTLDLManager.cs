/*
 * Draws a single card from fields that the box classes set. Each frame Update takes the face
 * sprite from GamePlayTLDL.cardFaces for IDs 0 to 51. It shows the face or the back according to
 * isOpen and toggles the arrow according to isSelected. A card in a named box is moved 15 units up
 * when selected, while a card in an unnamed box gets the alpha value applied instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardTLDLManager : MonoBehaviour
{
    public string BoxCard = "";
    public float alpha = 1;
    public GameObject parent;
    public Sprite cardFace;
    public Sprite cardBack;
    public bool isOpen;
    public bool isSelected;
    public int CardID;
    public int noPlayer;
    RawImage rawImage;
    Image ArrowImage;
    GamePlayManager_TLDL GamePlayTLDL;
    float posybegin;

    private void Awake()
    {
        // Awake runs during Instantiate, before the box sets anything, so this is the prefab's
        // local y minus the rect height; for y 0 and height 150 the rest y is -150 and the
        // selected y is -135.
        posybegin = this.transform.localPosition.y - ((RectTransform)this.transform).rect.height;
    }
    // Start is called before the first frame update
    void Start()
    {
        // The prefab needs children named "RawImage" and "Arrow".
        rawImage = transform.Find("RawImage").GetComponent<RawImage>();
        ArrowImage = transform.Find("Arrow").GetComponent<Image>();
        GamePlayTLDL = GameObject.FindObjectOfType<GamePlayManager_TLDL>();
    }

    // Update is called once per frame
    void Update()
    {
        // IDs outside 0 to 51 keep whatever cardFace was last assigned.
        if (CardID >= 0 && CardID <= 51)
        {
            cardFace = GamePlayTLDL.cardFaces[CardID];
        }

        if (isOpen)
        {
            rawImage.texture = cardFace.texture;
        }
        else
        {
            rawImage.texture = cardBack.texture;
        }
        if (isSelected)
        {
            ArrowImage.gameObject.SetActive(true);
        }
        else
        {
            ArrowImage.gameObject.SetActive(false);
        }
        if (BoxCard != "")
        {
            if (isSelected)
            {
                // The y position is forced on every frame while x is kept, so an outside change to
                // y is overwritten.
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, posybegin + 15);
            }
            else
            {
                this.transform.localPosition = new Vector3(this.transform.localPosition.x, posybegin);
            }
        }
        else
        {
            SetTransparent();
        }
    }

    public void Hide()
    {
        parent.SetActive(false);
    }

    public void Show()
    {        
        parent.SetActive(true);
    }

    /// <summary>
    /// Toggles only the flag; the box's SelectedCards list is not updated here.
    /// </summary>
    public void Onclick()
    {
        if (Global._manager.isPlaying && Global._manager.MyWinner.noPlayer > 0 && BoxCard == "BoxCard1")
        {
            isSelected = !isSelected;
        }
    }
    public void SetTransparent()
    {
        rawImage.color = new Color(1f, 1f, 1f, alpha);
    }
}
