/*
 * Draws one card each frame: the face from the table's cardFaces when isOpen is set, else
 * cardBack, so setting isOpen alone turns the card over.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardCAOManager : MonoBehaviour
{
    //Hình hai mặt lá bài
    public Sprite cardFace;
    public Sprite cardBack;
    public bool isOpen;
    public int CardID;
    RawImage rawImage;
    public GamePlayManager_CAO GamePlayCAO;

    void Start()
    {
        rawImage = this.transform.Find("RawImage").GetComponent<RawImage>();
    }

    void Update()
    {
        // An id outside 0 to 51 keeps whatever cardFace was last assigned.
        if (CardID >= 0 && CardID <= 51)
            cardFace = GamePlayCAO.cardFaces[CardID];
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
}
