/*
 * Resets the 100 NumXS cells, NumXS00 to NumXS99 under ListContent, then applies per-number bet
 * totals and full flags parsed from a semicolon-separated limit string.
 */
using UnityEngine;

public class ListNumXS : MonoBehaviour
{
    public GameObject ListContent;
    public GamePlayTIENDOAN gamePlayTIENDOAN;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ParseLimitNumber(string dataLimit, int KindBet)
    {
        string[] arrData = dataLimit.Split(';'); //K,1,0;L,2,0;
        for (int i = 0; i <= 99; i++)
        {
            // Pads single digits, so 5 becomes "05", to match the child names NumXS00 to NumXS99.
            string strI = i < 10 ? "0" + i : i.ToString();
            NumXS numXS1 = ListContent.transform.Find("NumXS" + strI).GetComponent<NumXS>();
            numXS1.gameplayTienDoan = gamePlayTIENDOAN;
            numXS1.Reset();
            numXS1.KindBet = KindBet;
        }

        // The reset above runs even for an empty string, so "" leaves every cell cleared.
        if(dataLimit == "")
        {
            return;
        }

        for (int i=0; i<arrData.Length; i ++)
		{
            if (arrData[i] == "")
            {
                continue;
            }
            // Each entry is "number,total,flag". For example, "07,150,1" marks NumXS07 full with a
            // TotalBet of 150. A trailing ';' yields an empty entry, which the check above skips.
            string[] data1 = arrData[i].Split(',');
            NumXS numXS = ListContent.transform.Find("NumXS" + data1[0]).GetComponent<NumXS>();
			if (data1 [2] == "1") {
				numXS.isFull = true;
			} else {
				numXS.isFull = false;
			}
			numXS.TotalBet = double.Parse(data1 [1]);

		}

    }
}
