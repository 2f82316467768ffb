/*
 * Shows a chip image on a betting box, with a picture that changes as the total bet on that box
 * grows. Start clones the phinhBet prefab as a hidden child named "phinhBet". ShowMoney adds to
 * the running total, finds that child by name, picks one of twelve sprites from
 * GamePlaySocDia.PhinhBetFace by threshold and shows it. Reset zeroes the total and hides the
 * chip. Because both look the child up by name, Start must have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxPhinhBetSocDia : MonoBehaviour
{

    /// <summary>
    /// Running total of coins bet on this box since the last Reset; only this value decides which
    /// sprite is shown.
    /// </summary>
    public double CoinGroup;
    public Image phinhBet;

    [SerializeField]
    public GamePlaySocDiaManager GamePlaySocDia;

    // Start is called before the first frame update
    void Start()
    {
        this.CoinGroup = 0;
        // The clone is parented under this box and renamed so that ShowMoney and Reset can find it
        // again with Find("phinhBet").
        Image newPhinhBet = Instantiate(phinhBet, this.transform);
        newPhinhBet.name = "phinhBet";
        newPhinhBet.transform.position = this.transform.position;
        newPhinhBet.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowMoney(double coin)
    {
        // Coins add up across calls, so the sprite reflects the whole stake on the box rather than
        // the latest bet.
        this.CoinGroup += coin;
        Image imgPhinhBet = this.transform.Find("phinhBet").GetComponent<Image>();
        // Tiers run from lowest to highest: a total of 2,000,000 falls in (1,000,000, 3,000,000]
        // and shows face 2. Totals of zero or below show face 0. PhinhBetFace must hold at least
        // twelve sprites.
        if(CoinGroup <= 500000)
        {
            imgPhinhBet.sprite =  GamePlaySocDia.PhinhBetFace[0];
        }else if(CoinGroup > 500000 && CoinGroup <= 1000000)
        {
            imgPhinhBet.sprite = GamePlaySocDia.PhinhBetFace[1];
        }else if(CoinGroup > 1000000 && CoinGroup <= 3000000)
        {
            imgPhinhBet.sprite = GamePlaySocDia.PhinhBetFace[2];
        }else if(CoinGroup > 3000000 && CoinGroup <= 5000000)
        {
            imgPhinhBet.sprite =  GamePlaySocDia.PhinhBetFace[3];
        }else if(CoinGroup > 5000000 && CoinGroup <= 10000000)
        {
            imgPhinhBet.sprite =  GamePlaySocDia.PhinhBetFace[4];
        }else if(CoinGroup > 10000000 && CoinGroup <= 30000000)
        {
            imgPhinhBet.sprite =  GamePlaySocDia.PhinhBetFace[5];
        }else if(CoinGroup > 30000000 && CoinGroup <= 50000000)
        {
            imgPhinhBet.sprite =  GamePlaySocDia.PhinhBetFace[6];
        }else if(CoinGroup > 50000000 && CoinGroup <= 100000000)
        {
            imgPhinhBet.sprite =  GamePlaySocDia.PhinhBetFace[7];
        }else if(CoinGroup > 100000000 && CoinGroup <= 300000000)
        {
            imgPhinhBet.sprite =  GamePlaySocDia.PhinhBetFace[8];
        }else if(CoinGroup > 300000000 && CoinGroup <= 500000000)
        {
            imgPhinhBet.sprite =  GamePlaySocDia.PhinhBetFace[9];
        }else if(CoinGroup > 500000000 && CoinGroup < 1000000000)
        {
            // The upper bound here is strict, so a total of exactly 1,000,000,000 or more goes to
            // face 11.
            imgPhinhBet.sprite =  GamePlaySocDia.PhinhBetFace[10];
        }
        else
        {   
            imgPhinhBet.sprite =  GamePlaySocDia.PhinhBetFace[11];
        }
        imgPhinhBet.gameObject.SetActive(true);
    }

    public void Reset()
    {
        // Clears the total so the next ShowMoney starts again from the lowest tier.
        this.CoinGroup = 0;
        this.transform.Find("phinhBet").GetComponent<Image>().gameObject.SetActive(false);
    }
}
