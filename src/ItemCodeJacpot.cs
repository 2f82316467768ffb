using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class ItemCodeJacpot : MonoBehaviour
{
    public int Num;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The label is refreshed every frame, so setting Num from outside updates the display
        // without any call.
        transform.Find("Text").GetComponent<Text>().text = Num.ToString();
    }

    /// <summary>
    /// Each digit wraps within 0-9: up from 9 gives 0, down from 0 gives 9.
    /// </summary>
    public void UpButtonClick()
    {
        Num++;
        if (Num > 9)
            Num = 0;
    }

    public void DownButtonClick()
    {
        Num--;
        if (Num < 0)
            Num = 9;
    }
}
