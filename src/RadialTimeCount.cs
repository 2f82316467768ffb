/*
 * Counts down a turn timer and shows it as a number and a filling bar. StartTime arms it, Update
 * decreases the remaining time while AllowStart is set, and after TotalSecond plus an extra
 * AddTime grace period TimeOver stops the timer and tells the manager of the current game that
 * time ran out.
 */
using UnityEngine;
using UnityEngine.UI;

public class RadialTimeCount : MonoBehaviour
{
    public GamePlayManager gameplayPhom;
    public Transform LoadingBar;
    public Text Timer;
    /// <summary>
    /// Seconds left in the turn; it goes negative during the grace period.
    /// </summary>
    private float secondLeft;
    public float TotalSecond;
    /// <summary>
    /// Extra seconds after zero before TimeOver fires.
    /// </summary>
    public float AddTime;
    [SerializeField] private bool AllowStart;
    void Start()
    {
        secondLeft = TotalSecond;
    }


    void Update()
    {
         if (AllowStart)
            TimeTake();
    }

    private void TimeTake()
    {
        secondLeft -= Time.deltaTime;
        Timer.text = Mathf.Round(secondLeft).ToString();
        if (secondLeft < 0)
        {
            // During the grace period the bar and its color are no longer updated and keep their
            // last values.
            if (secondLeft < -AddTime)
            {
                TimeOver();
                
            }
            return;
        }
        double percent = secondLeft / TotalSecond;
        // With TotalSecond 20, 8 seconds left gives 0.4 (yellow), 5 gives 0.25 (orange) and 1
        // gives 0.05 (red).
        if (percent >= 0.35)
        {
            LoadingBar.GetComponent<Image>().color = new Color(1, 1, 0); //Yellow
        }
        else if (percent >= 0.1 && percent < 0.35)
        {
            LoadingBar.GetComponent<Image>().color = new Color(1f, 0.698039234f, 0f); //Orange	
        }
        else
        {
            LoadingBar.GetComponent<Image>().color = new Color(1f, 0f, 0f); //Red
        } 
        LoadingBar.GetComponent<Image>().fillAmount = secondLeft / TotalSecond;
    }

    public void StartTime()
    {
        AllowStart = true;
        secondLeft = TotalSecond;
        // The next Update replaces this with the full fraction.
        LoadingBar.GetComponent<Image>().fillAmount = 0f;
    }
    /// <summary>
    /// Stops the countdown without calling TimeOver.
    /// </summary>
    public void StopTime()
    {
        secondLeft = 0;
        AllowStart = false;
    }

    public void TimeOver()
    {
        Timer.text = ("");
        LoadingBar.GetComponent<Image>().fillAmount = 0f;
        this.AllowStart = false;
        // Picks the game-specific manager by GameID; an ID with no case here only clears the
        // display and logs.
        switch (Global._manager.GameID)
        {
            case 1:
                ((GamePlayManager_PHOM)(object)gameplayPhom).TimeOver();
                break;
            case 19:
                ((GamePlayManager_TLDL)(object)gameplayPhom).TimeOver();
                break;
            case 6:
                ((GamePlayManager_CAO)(object)gameplayPhom).TimeOver();
                break;
            case 8:
                ((GamePlayManager_BINH)(object)gameplayPhom).TimeOver();
                break;
            case 2:
                ((GamePlayManager_XITO)(object)gameplayPhom).TimeOver();
                break;
            case 10:
                ((GamePlayManager_POKER)(object)gameplayPhom).TimeOver();
                break;
        }
        Debug.Log("Time Over!!!" + Global._manager.MyWinner.NickName+","+ AddTime);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }
}
