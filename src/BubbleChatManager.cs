/*
 * Plays a speech bubble's open animation, then closes it after secondsShow seconds. Hide closes it
 * at once, but any timed close from an earlier Show still fires later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BubbleChatManager : MonoBehaviour
{
    public int pos;
    public int secondsShow;
    public Text message;
    public Animator speechAnimator;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show()
    {
        StartCoroutine(ShowSpeechBubble());
    }

    public void Hide()
    {
        speechAnimator.SetTrigger("Close");
    }

    IEnumerator ShowSpeechBubble()
    {
        speechAnimator.SetTrigger("Open");
        // Each Show starts its own coroutine, so calling it twice queues two separate Close
        // triggers.
        yield return new WaitForSeconds(secondsShow);
        speechAnimator.SetTrigger("Close");
    }
}
