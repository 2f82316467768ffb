/*
 * Spins the roulette wheel and times the round in whole seconds. Run shows the wheel, resets the
 * counters, starts the ball and hides every result ball. Update then turns the wheel each frame.
 * When it reaches SecondCount TotalSecondStop - 8, it stops the ball and shows the "ball" child
 * for NumResult. At TotalSecondStop it hides the wheel and calls GamePlayRoulette.ParseKQ.
 */
using UnityEngine;

public class VongXoayRouletteManager : MonoBehaviour
{
    /// <summary>
    /// Run sets this to true and Update sets it back to false. While it is true the wheel turns and
    /// the seconds are counted.
    /// </summary>
    public bool Loading = false;
    /// <summary>
    /// Toc do quay
    /// </summary>
    public float Speed = 500f;
    /// <summary>
    /// Thoi gian quay
    /// </summary>
    private int SecondCount = 0;
    public int TotalSecondStop = 10;
    public int NumResult = -1;

    public UnityEngine.UI.Image image;

    public GamePlayRouletteManager GamePlayRoulette;

    /// <summary>
    /// Holds -1 until the first tick, so the first frame after Run always counts as a new second.
    /// </summary>
    private int SecondSave = -1;

    private BallRunManager ballRun;

    private void Awake()
    {
        ballRun = transform.Find("ball").GetComponent<BallRunManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Loading)
        {
            image.transform.Rotate(Vector3.forward * Speed * Time.deltaTime);
            //sec
            if (System.DateTime.Now.Second != SecondSave)
            {
                SecondSave = System.DateTime.Now.Second;
                SecondCount++;
                // With TotalSecondStop = 10, the ball stops and the result shows at tick 2, and
                // the round ends at tick 10. Counting starts at 1, so this step is only reached
                // when TotalSecondStop is above 8.
                if (SecondCount == (TotalSecondStop - 8))
                {
                    ballRun.Stop();
                    //Show ball results
                    transform.Find("core").transform.Find("ball" + NumResult).gameObject.SetActive(true);
                }
                if (SecondCount == TotalSecondStop)
                {
                    Loading = false;
                    Hide();
                    // ParseKQ is called only after Loading is cleared and the wheel is hidden, so
                    // it runs once per round.
                    GamePlayRoulette.ParseKQ();
                }
            }
        }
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
    /// Any child of "core" whose name contains "ball" is hidden, which clears the result from the
    /// last round before the new spin.
    /// </summary>
    public void Run()
    {
        Show();
        SecondCount = 0;
        SecondSave = -1;
        Loading = true;
        ballRun.Run();
        foreach (Transform item in transform.Find("core").transform)
        {
            if (item.name.IndexOf("ball") > -1)
            {
                item.gameObject.SetActive(false);
            }
        }
    }
}
