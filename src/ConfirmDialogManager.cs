using UnityEngine;
using UnityEngine.UI;

public class ConfirmDialogManager : MonoBehaviour
{
    public Button Yes_btn, No_btn;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Title and message are written to children found by the names "Text" and "Message_txt".
    /// Renaming them in the prefab breaks these setters.
    /// </summary>
    public void SetTitle(string title)
    {
        transform.Find("Text").GetComponent<Text>().text = title;
    }

    public void SetMessage(string msg)
    {
        transform.Find("Message_txt").GetComponent<Text>().text = msg;
    }

}
