/*
 * Drives one card on screen. Each frame it takes its face sprite from GamePlayBINH.cardFaces when
 * CardID is 0 to 51, and shows either the face or the back on its "RawImage" child, based on
 * isOpen. When dragging is allowed, a drag moves the card under the arranging panel and stops it
 * blocking raycasts, so the box under the pointer gets OnDrop. On release it goes back to BoxCard,
 * and it destroys itself if ProcessKeoBai set isDelete.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CardBINHManager : MonoBehaviour
	, IPointerDownHandler
    , IBeginDragHandler
    , IEndDragHandler
    , IDragHandler
{
    public Transform BoxCard;
    public string BoxCardName;
    public Sprite cardFace;
    public Sprite cardBack;
    public bool isOpen;
    public bool isDelete;
    public int CardID;
    public bool AllowDrag = false;
	private RawImage rawImage;
    public GamePlayManager_BINH GamePlayBINH;

    private RectTransform rectTransform;
    private CanvasGroup canvasGroup;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    // Use this for initialization
    void Start () {
        rawImage = transform.Find("RawImage").GetComponent<RawImage>();
    }
	
	// Update is called once per frame
	void Update () {
        // IDs outside 0 to 51 keep whatever cardFace was already set.
        if (CardID >= 0 && CardID <= 51)
            cardFace = GamePlayBINH.cardFaces[CardID];
        if (isOpen)
        {
            rawImage.texture = cardFace.texture;
        }
        else
        {
            rawImage.texture = cardBack.texture;
        }
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void Show()
    {
        gameObject.SetActive(true);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (AllowDrag)
        {
            transform.SetParent(GamePlayBINH.boxKeoBai.transform);
            canvasGroup.blocksRaycasts = false;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (AllowDrag)
        {
            transform.SetParent(BoxCard);
            canvasGroup.blocksRaycasts = true;
            if (isDelete)
            {
                Destroy(gameObject);
            }
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (AllowDrag)
            rectTransform.anchoredPosition += eventData.delta;
    }
}
