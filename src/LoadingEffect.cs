/*
 * Animates a loading indicator: while the static Loading flag is true the image spins and fades
 * in, and otherwise it fades out. ChangeText sets the status text and the flag, and can clear both
 * after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingEffect : MonoBehaviour {
    public float Speed = 500f;
    [Space(5)]
    public Text StateText;
    /// <summary>
    /// Static, so the flag is shared by every LoadingEffect and can be set from anywhere.
    /// </summary>
    public static bool Loading = false;

    public Image image;

    void Awake()
    {
    }

    void Update()
    {
        if (Loading)
        {
            // Speed is in degrees per second around the z axis, so 500 turns about 8.3 degrees per
            // frame at 60 fps.
            image.transform.Rotate(Vector3.forward * Speed * Time.deltaTime);

            Color c = image.color;
            // Each frame moves alpha by deltaTime*2 of the remaining gap, about 3.3% at 60 fps, so
            // it eases toward 1 without a fixed end time.
            if (c.a < 1) c.a = Mathf.Lerp(c.a, 1, Time.deltaTime * 2f);
            image.color = c;
        }
        else
        {
            Color c = image.color;
            if (c.a > 0) c.a = Mathf.Lerp(c.a, 0, Time.deltaTime * 2f);
            image.color = c;
        }
    }

    public void ChangeText(string t = "", bool loading = false, float hide = 0f)
    {
        // With no StateText assigned, the Loading flag is left unchanged as well.
        if (StateText != null)
        {
            StateText.text = t;
            Loading = loading;
            if (hide > 0)
            {
                // Cancels any earlier hide timer, so only the latest delay clears the text and
                // flag.
                StopAllCoroutines();
                StartCoroutine(Hide(hide));
            }
        }
    }

    IEnumerator Hide(float t)
    {
        yield return new WaitForSeconds(t);
        StateText.text = "";
        Loading = false;
    }

}
