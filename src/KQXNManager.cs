/*
 * ParseKQ shows three dice faces by setting the sprites of the child images XN1, XN2 and XN3 from
 * three sprite arrays held by GamePlaySicbo.
 */
using UnityEngine;
using UnityEngine.UI;

public class KQXNManager : MonoBehaviour
{
    public GamePlaySicboManager GamePlaySicbo;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ParseKQ(int XN1, int XN2, int XN3)
    {
        Image XN1Image = transform.Find("XN1").GetComponent<Image>();
        Image XN2Image = transform.Find("XN2").GetComponent<Image>();
        Image XN3Image = transform.Find("XN3").GetComponent<Image>();


        // Each value is 1-based, so XN1 = 6 selects XNDoFace[5], and a value of 0 throws an index
        // error.
        XN1Image.sprite = GamePlaySicbo.XNDoFace[XN1 - 1];
        XN2Image.sprite = GamePlaySicbo.XNTimFace[XN2 - 1];
        XN3Image.sprite = GamePlaySicbo.XNXanhFace[XN3 - 1];
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }


    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
