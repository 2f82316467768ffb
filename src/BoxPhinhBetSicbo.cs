/*
 * Keeps a running total of the coins bet on one spot and shows one chip image whose sprite depends
 * on the tier that total falls in. Start clones the phinhBet template as a hidden child. ShowMoney
 * adds to the total and reveals the child with the matching face from GamePlaySicbo.PhinhBetFace,
 * and Reset clears the total and hides it. Both find the child by name, so Start must have run
 * first.
 */
using UnityEngine;

public class BoxPhinhBetSicbo : MonoBehaviour
{
    public double CoinGroup;

    public UnityEngine.UI.Image phinhBet;

    public GamePlaySicboManager GamePlaySicbo;

    // Use this for initialization
    void Start()
    {
        CoinGroup = 0;
        UnityEngine.UI.Image temp = Instantiate(phinhBet, transform) as UnityEngine.UI.Image;
        // ShowMoney and Reset locate the clone through transform.Find with this exact name.
        temp.name = "phinhBet";
        temp.transform.position = transform.position;
        temp.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowMoney(double coin)
    {
        // Amounts accumulate, so the face reflects the whole group rather than the latest bet
        // alone.
        CoinGroup += coin;       
        UnityEngine.UI.Image temp = transform.Find("phinhBet").GetComponent<UnityEngine.UI.Image>();
        // Each branch covers a range that excludes its lower bound and includes its upper one;
        // e.g. bets of 400000 then 200000 give 600000, which selects PhinhBetFace[1].
        if (CoinGroup <= 500000)
        {
            temp.sprite = GamePlaySicbo.PhinhBetFace[0];
        }
        else if (CoinGroup > 500000 && CoinGroup <= 1000000)
        {
            temp.sprite = GamePlaySicbo.PhinhBetFace[1];
        }
        else if (CoinGroup > 1000000 && CoinGroup <= 3000000)
        {
            temp.sprite = GamePlaySicbo.PhinhBetFace[2];
        }
        else if (CoinGroup > 3000000 && CoinGroup <= 5000000)
        {
            temp.sprite = GamePlaySicbo.PhinhBetFace[3];
        }
        else if (CoinGroup > 5000000 && CoinGroup <= 10000000)
        {
            temp.sprite = GamePlaySicbo.PhinhBetFace[4];
        }
        else if (CoinGroup > 10000000 && CoinGroup <= 30000000)
        {
            temp.sprite = GamePlaySicbo.PhinhBetFace[5];
        }
        else if (CoinGroup > 30000000 && CoinGroup <= 50000000)
        {
            temp.sprite = GamePlaySicbo.PhinhBetFace[6];
        }
        else if (CoinGroup > 50000000 && CoinGroup <= 100000000)
        {
            temp.sprite = GamePlaySicbo.PhinhBetFace[7];
        }
        else if (CoinGroup > 100000000 && CoinGroup <= 300000000)
        {
            temp.sprite = GamePlaySicbo.PhinhBetFace[8];
        }
        else if (CoinGroup > 300000000 && CoinGroup <= 500000000)
        {
            temp.sprite = GamePlaySicbo.PhinhBetFace[9];
        }
        else if (CoinGroup > 500000000 && CoinGroup < 1000000000)
        {
            temp.sprite = GamePlaySicbo.PhinhBetFace[10];
        }
        else
        {
            // Totals of 1000000000 or more land here, so PhinhBetFace needs at least twelve
            // sprites.
            temp.sprite = GamePlaySicbo.PhinhBetFace[11];
        }
        temp.gameObject.SetActive(true);
    }

    public void Reset()
    {
        CoinGroup = 0;
        transform.Find("phinhBet").GetComponent<UnityEngine.UI.Image>().gameObject.SetActive(false);
    }
}
