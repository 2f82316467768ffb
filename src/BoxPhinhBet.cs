/*
 * Shows a chip image on a betting spot, and the chip's face grows with the running total staked
 * there. Start creates a hidden child image named phinhBet. ShowMoney and Reset find that child by
 * name, so Start must run before either of them is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxPhinhBet : MonoBehaviour
{

    // tong so tien duoc dat tren cua nay.
    public double CoinGroup;   // dung de tinh bao nhieu phinh bai
    public Image phinhBet;    // dung de hien thi phinh bai


	/// <summary>
	/// Its PhinhBetFace array needs at least 12 sprites, because ShowMoney reads indexes 0 to 11.
	/// </summary>
	public GamePlayRouletteManager GamePlayRoulete; // dung de lay cac mat cua phinh bet
    // Use this for initialization
    void Start()
    {
        CoinGroup = 0;
        // The clone is parented to this object so that transform.Find can reach it by the name set
        // below.
        Image image = Instantiate(phinhBet, transform);
        image.name = "phinhBet";
        image.transform.position = transform.position;
        image.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void ShowMoney(double coin)
    {
        CoinGroup += coin;
        Image img = transform.Find("phinhBet").GetComponent<Image>();


        // The tiers are checked in ascending order. For example, a total of 2,000,000 is above
        // 1,000,000 and at most 3,000,000, so face 2 is used. Zero or negative totals fall into
        // face 0.
        if (CoinGroup <= 500000)
        {
            img.sprite = GamePlayRoulete.PhinhBetFace[0];
        }
        else if(CoinGroup > 500000 && CoinGroup <= 1000000)
        {
            img.sprite = GamePlayRoulete.PhinhBetFace[1];
        }
        else if(CoinGroup > 1000000 && CoinGroup <= 3000000)
        {
            img.sprite = GamePlayRoulete.PhinhBetFace[2];
        }
        else if (CoinGroup > 3000000 && CoinGroup <= 5000000)
        {
            img.sprite = GamePlayRoulete.PhinhBetFace[3];
        }
        else if (CoinGroup > 5000000 && CoinGroup <= 10000000)
        {
            img.sprite = GamePlayRoulete.PhinhBetFace[4];
        }
        else if (CoinGroup > 10000000 && CoinGroup <= 30000000)
        {
            img.sprite = GamePlayRoulete.PhinhBetFace[5];
        }
        else if (CoinGroup > 30000000 && CoinGroup <= 50000000)
        {
            img.sprite = GamePlayRoulete.PhinhBetFace[6];
        }
        else if (CoinGroup > 50000000 && CoinGroup <= 100000000)
        {
            img.sprite = GamePlayRoulete.PhinhBetFace[7];
        }
        else if (CoinGroup > 100000000 && CoinGroup <= 300000000)
        {
            img.sprite = GamePlayRoulete.PhinhBetFace[8];
        }
        else if (CoinGroup > 300000000 && CoinGroup <= 500000000)
        {
            img.sprite = GamePlayRoulete.PhinhBetFace[9];
        }
        else if (CoinGroup > 500000000 && CoinGroup < 1000000000)
        {
            img.sprite = GamePlayRoulete.PhinhBetFace[10];
        }
        else
        {
            img.sprite = GamePlayRoulete.PhinhBetFace[11];
        }
        img.gameObject.SetActive(true);
    }



    /// <summary>
    /// Zeroes the total so the next ShowMoney starts a fresh sum, then hides the chip.
    /// </summary>
    public void Reset()
    {
        CoinGroup = 0;
        transform.Find("phinhBet").GetComponent<Image>().gameObject.SetActive(false);
    }
}
