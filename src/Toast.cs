using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Thông báo ngắn trên màn hiện thời; tự tạo khi được gọi lần đầu. Các thông báo hiện lần lượt, mỗi cái đủ thời gian của nó.
/// </summary>
public class Toast : MonoBehaviour
{
    private static Toast instance;
    private Text messageText;
    private float secondLeft;
    private readonly Queue<(string msg, float seconds)> waiting = new Queue<(string msg, float seconds)>();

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
        waiting.Enqueue((msg, seconds));
        if (secondLeft <= 0)
            ShowNext();
    }

    private void ShowNext()
    {
        var (msg, seconds) = waiting.Dequeue();
        messageText.text = msg;
        messageText.gameObject.SetActive(true);
        secondLeft = seconds;
    }

    void Update()
    {
        if (secondLeft <= 0)
            return;
        secondLeft -= Time.deltaTime;
        if (secondLeft > 0)
            return;
        if (waiting.Count > 0)
            ShowNext();
        else
            messageText.gameObject.SetActive(false);
    }
}
