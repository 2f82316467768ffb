using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class test : MonoBehaviour
{
    public GameObject boomPhom;
    public Sprite[] ItemFace;
    public Animator SpeechBubbleAnimator;

    // Start is called before the first frame update
    void Start()
    {
        ArrayList A = new ArrayList();
        int[] line1 = { 1, 2, 3, 4};
        int[] line2 = { 1, 2, 3, 4 };
        int[] line3 = { 4, 1, 2, 3 };
        int[] line4 = { 3, 4, 1, 2 };
        int[] line5 = { 2, 3, 4, 1 };
        A.Add(line1);
        A.Add(line2);
        A.Add(line3);
        A.Add(line4);
        A.Add(line5);
        // ArrayList stores objects, so the row needs an int[] cast; index 2 is line3, giving 4.
        int test = ((int[])A[2])[0];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void AddBoomPhom()
    {
        // The path is relative to this transform; if obj1/obj2 is absent, Find returns null and
        // .gameObject throws.
        transform.Find("obj1/obj2").gameObject.SetActive(false);
    }
    IEnumerator ShowSpeechBubble()
    {
        // open speech bubble
        SpeechBubbleAnimator.SetTrigger("Open");
        // show text for short period of time
        yield return new WaitForSeconds(2f);
        // close speech bubble
        SpeechBubbleAnimator.SetTrigger("Close");
    }
}
