using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Thông báo ngắn trên màn hiện thời; tự tạo khi được gọi lần đầu.
/// </summary>
public class Toast : MonoBehaviour
{
    private static Toast instance;
    private Text messageText;
    private float secondLeft;

    public static Toast Instance
    {
        get
        {
            if (instance == null)
                instance = new GameObject("Toast").AddComponent<Toast>();
            return instance;
        }
    }

    void Awake()
    {
        messageText = transform.Find("Text").GetComponent<Text>();
        messageText.gameObject.SetActive(false);
    }

    public void Show(string msg, float seconds)
    {
        messageText.text = msg;
        messageText.gameObject.SetActive(true);
        secondLeft = seconds;
    }

    void Update()
    {
        if (secondLeft <= 0)
            return;
        secondLeft -= Time.deltaTime;
        if (secondLeft <= 0)
            messageText.gameObject.SetActive(false);
    }
}
