using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One card view. Update redraws the texture every frame from isOpen, so changing isOpen flips the
/// card.
/// </summary>
public class CardPOKERManager : MonoBehaviour
{
    //Hình hai mặt lá bài
    public Sprite cardFace;
    public Sprite cardBack;
    //Kiểm tra xem có bật r lật bài ra không
    public bool isOpen;
    public bool isAlpha;
    public int CardID;
    RawImage rawImage;
    public GamePlayManager_POKER GamePlayPOKER;
    // Start is called before the first frame update
    void Start()
    {
        rawImage = this.transform.Find("RawImage").GetComponent<RawImage>();

    }

    // Update is called once per frame
    void Update()
    {
        //Nếu lá bài mở ra
        if (CardID >= 0 && CardID <=51)
            cardFace = GamePlayPOKER.cardFaces[CardID];
        // IDs outside 0–51 keep the cardFace already assigned.
        if (isOpen == true)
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
        this.gameObject.SetActive(false);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Selected()
    {
        // Each call lifts the card 15 units, so two calls give +30, and z is set to 0.
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 15);
    }

    public void ShowAlpha()
    {
        this.transform.Find("Alpha").gameObject.SetActive(true);
    }

}
