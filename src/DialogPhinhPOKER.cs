/*
 * Shows a coin amount as stacks of chip images. ShowMoney first clears the old chips, then splits
 * the amount into a count for each denomination from 100M down to 1. It clones the Phinh template
 * once per unit, takes the sprite from PhinhFaces and places the clone on a three-by-three grid by
 * denomination. Reset clears the chips and the Coin label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class DialogPhinhPOKER : MonoBehaviour {
	public Sprite[] PhinhFaces;
	public Image Phinh;
	public double Coin = 0;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Counts how many whole times divnumber fits into coin by repeated subtraction. For coin 2,500
	/// and divnumber 1,000 it returns 2, and the remainder is dropped.
	/// </summary>
	private double LayPhanNguyen(double coin, double divnumber)
	{
		double purenumber = 0;
		while(coin >= divnumber)
		{
			coin = coin - divnumber;			
			purenumber = purenumber + 1;
		}
		return purenumber;
	}
	
	private void DeleteAllItem()
	{
		// Matches on name, so it removes the clones that ShowMoney names with the Phinh prefix and
		// keeps other children such as the Coin label.
		foreach (Transform t in transform)
		{			
			if(t.name.IndexOf("Phinh") > -1)
			{
				Destroy(t.gameObject);	
			}
		}
	}

	private int GetIndexPhinhFace(string namePhinh, string[] arrNamePhinh)
	{
		int indexphinh = -1;
		
		for(int i=0;i < arrNamePhinh.Length; i++)
		{
			if(namePhinh == arrNamePhinh[i])
			{
				indexphinh = i;
				break;
			}				
		}
		
		return indexphinh;
	}
	
	public void ShowMoney(double coin)
	{
		DeleteAllItem();
		
		// The four arrays line up by index as grid column, grid row, divisor and sprite name, and
		// PhinhFaces must follow the arrNamePhinh order. For 1,230 the result is one 1K_mc at
		// column 1, row 1, two 100_mc at column 1, row 0, and three 10_mc at column 0, row 0.
		int[] arrj = {2,0,1,2,0,1,1,0,2};
		int[] arrk = {2,2,2,1,1,1,0,0,0};
		double[] arrDivnumber = {100000000,10000000,1000000,100000,10000,1000,100,10,1};
		string[] arrNamePhinh = {"100M_mc","10M_mc","1M_mc","100K_mc","10K_mc","1K_mc","100_mc","10_mc","1_mc"};
		
		double coinloop = (double)coin;
		ArrayList arrPhinhShow = new ArrayList();
		
		for(int i=0;i < arrDivnumber.Length; i++)
		{			
			double k = LayPhanNguyen(coinloop,arrDivnumber[i]);
			
			if(k > 0)
			{
				coinloop = coinloop - (k * arrDivnumber[i]);
				arrPhinhShow.Add(arrNamePhinh[i]+"|"+arrj[i]+"|"+arrk[i]+"|"+k);
			}
		}
		
		for(int i=arrPhinhShow.Count - 1; i>=0; i--)
		{
			string[] arrPhinh = arrPhinhShow[i].ToString().Split('|');			
			// Each unit in a stack sits 5 units above the one before it.
			for(int m=0;m < int.Parse(arrPhinh[3]); m++)
			{
				Image o = Instantiate(Phinh, transform);
				o.name = "Phinh" + arrPhinh[0];
				
				int indexphinh = this.GetIndexPhinhFace(arrPhinh[0],arrNamePhinh);
				
				o.sprite = PhinhFaces[indexphinh];
				RectTransform rto = (RectTransform)o.transform;
				
				float recto_width = rto.rect.width;
				float recto_height = rto.rect.height;
				
				float locax = int.Parse(arrPhinh[1]) * recto_width;
				float locay = int.Parse(arrPhinh[2]) * recto_height + (m * 5);
				
				o.transform.localPosition = new Vector3(locax, locay);
			}
		}
		
		transform.Find("Coin").GetComponent<Text>().text = Global.FormatNum(this.Coin.ToString());
	}
	
	
	public void Reset()
	{
		this.DeleteAllItem();
		transform.Find("Coin").GetComponent<Text>().text = "";
	}
}
