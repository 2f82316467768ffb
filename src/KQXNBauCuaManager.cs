/*
 * Shows the three die results as sprites taken from the manager's three face arrays. Each value is
 * 1-based, so XN2 = 4 selects XNTimFace[3]. Show and Hide switch the panel on and off.
 */
using UnityEngine;
using UnityEngine.UI;
public class KQXNBauCuaManager : MonoBehaviour
{
    // Start is called before the first frame update
    public GamePlayBauCuaManager GamePlayBauCua;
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
        // Any value outside the range from 1 to the array length throws an index exception.
        XN1Image.sprite = GamePlayBauCua.XNDoFace[XN1 - 1];
        XN2Image.sprite = GamePlayBauCua.XNTimFace[XN2 - 1];
        XN3Image.sprite = GamePlayBauCua.XNXanhFace[XN3 - 1];
    }
    public void Show()
    {
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
