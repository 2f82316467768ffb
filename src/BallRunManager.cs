/*
 * Spins and shrinks a loading indicator: Run resets speed and height and starts the animation,
 * each Update advances it while Loading is set, and Stop hides it and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallRunManager : MonoBehaviour
{
    public bool Loading;
    public float Speed = 300;
    void Start()
    {
        
    }

    void Update()
    {
        if(Loading)
        {
            // Negative delta turns the element clockwise at Speed degrees per second.
            transform.Rotate(Vector3.forward * Speed * -Time.deltaTime);
            // Slows by 20 degrees per second each second, so starting from 300 it reaches 0 after
            // 15 seconds.
            Speed -= Time.deltaTime*20;
            RectTransform rect = this.GetComponent<RectTransform>();
            if (rect != null && rect.sizeDelta.y > 60)
            {
                // Shrinks by 30 units per second while taller than 60, so starting from 220.58 it
                // stops after about 5.35 seconds.
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, rect.sizeDelta.y -30* Time.deltaTime);
            }
        }
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Run()
    {
        this.Show();
        Loading = true;
        Speed = 300;
        RectTransform rect = this.GetComponent<RectTransform>();
        if (rect != null)
        {
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, 220.58f);
        }
    }
    public void Stop()
    {
        this.Hide();
        Loading = false;
    }
}
