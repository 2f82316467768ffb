/*
 * Counts down from TotalSecond once StartTime is called, writing the rounded seconds left to Timer
 * each frame and stopping at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockDigitalManager : MonoBehaviour
{
    public Text Timer;
    public int TotalSecond;
    private float secondLeft;
    private bool AllowStart;

    void Update()
    {
        if (!AllowStart)
            return;
        secondLeft -= Time.deltaTime;
        if (secondLeft <= 0)
        {
            secondLeft = 0;
            AllowStart = false;
        }
        // Rounded, so 4.6 seconds left shows as 5.
        Timer.text = Mathf.Round(secondLeft).ToString();
    }

    public void StartTime()
    {
        AllowStart = true;
        secondLeft = TotalSecond;
        Timer.text = TotalSecond.ToString();
    }
}
