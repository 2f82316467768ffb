/*
 * Keeps a running coin total for one bet slot and shows a chip image whose sprite is picked from
 * the manager's PhinhBetFace array by that total. Start clones the phinhBet prefab as a hidden
 * child named "phinhBet", and ShowMoney and Reset later find that child by name, so Start must
 * have run before either is called. GamePlayBauCuaManager calls ShowMoney with each amount it
 * receives for the slot and calls Reset through ResetData.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxPhinhBetBauCua : MonoBehaviour {
    /// <summary>
    /// Sum of every amount passed to ShowMoney since Start or the last Reset; it alone decides the
    /// sprite tier.
    /// </summary>
    public double CoinGroup;
    public Image phinhBet;
    public GamePlayBauCuaManager GamePlayBauCua;
    // Use this for initialization
    void Start () {
        CoinGroup = 0;
        // The clone's name must match the string looked up in ShowMoney and Reset; if they differ,
        // Find returns null and the GetComponent call throws.
        Image _phinhBet = Instantiate<Image>(phinhBet, transform);
        _phinhBet.name = "phinhBet";
        _phinhBet.transform.position = transform.position;
        _phinhBet.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowMoney(double coin)
    {
        // Amounts accumulate rather than replace: two calls of 300000 give 600000, which selects
        // PhinhBetFace[1].
        CoinGroup += coin;
        Image _phinhbet = transform.Find("phinhBet").GetComponent<Image>();
        // Tiers include their upper bound, so exactly 500000 uses index 0 and 500001 uses index 1;
        // zero or negative totals also land on index 0. PhinhBetFace needs at least twelve
        // sprites.
        if (CoinGroup <= 500000)
        {
            _phinhbet.sprite = GamePlayBauCua.PhinhBetFace[0];
        }
        else if (CoinGroup > 500000 && CoinGroup <= 1000000)
        {
            _phinhbet.sprite = GamePlayBauCua.PhinhBetFace[1];
        }
        else if (CoinGroup > 1000000 && CoinGroup <= 3000000)
        {
            _phinhbet.sprite = GamePlayBauCua.PhinhBetFace[2];
        }
        else if (CoinGroup > 3000000 && CoinGroup <= 5000000)
        {
            _phinhbet.sprite = GamePlayBauCua.PhinhBetFace[3];
        }
        else if (CoinGroup > 5000000 && CoinGroup <= 10000000)
        {
            _phinhbet.sprite = GamePlayBauCua.PhinhBetFace[4];
        }
        else if (CoinGroup > 10000000 && CoinGroup <= 30000000)
        {
            _phinhbet.sprite = GamePlayBauCua.PhinhBetFace[5];
        }
        else if (CoinGroup > 30000000 && CoinGroup <= 50000000)
        {
            _phinhbet.sprite = GamePlayBauCua.PhinhBetFace[6];
        }
        else if (CoinGroup > 50000000 && CoinGroup <= 100000000)
        {
            _phinhbet.sprite = GamePlayBauCua.PhinhBetFace[7];
        }
        else if (CoinGroup > 100000000 && CoinGroup <= 300000000)
        {
            _phinhbet.sprite = GamePlayBauCua.PhinhBetFace[8];
        }
        else if (CoinGroup > 300000000 && CoinGroup <= 500000000)
        {
            _phinhbet.sprite = GamePlayBauCua.PhinhBetFace[9];
        }
        else if (CoinGroup > 500000000 && CoinGroup < 1000000000)
        {
            _phinhbet.sprite = GamePlayBauCua.PhinhBetFace[10];
        }
        else
        {
            _phinhbet.sprite = GamePlayBauCua.PhinhBetFace[11];
        }

        _phinhbet.gameObject.SetActive(true);
    }

    public void Reset()
    {
        CoinGroup = 0;
        // Zeroes the total and hides the chip, so the next ShowMoney starts tiering from zero.
        transform.Find("phinhBet").GetComponent<Image>().gameObject.SetActive(false);
    }
}
