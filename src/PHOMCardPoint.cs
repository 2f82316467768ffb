using UnityEngine;
using UnityEngine.UI;

public class PHOMCardPoint : MonoBehaviour {
	public int CardPOINT = -1;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Negative values mean no points; the label is rewritten every frame from CardPOINT.
		if (CardPOINT > -1) {
			transform.Find("Text").GetComponent<Text>().text = CardPOINT+"đ";
		} else {
			transform.Find("Text").GetComponent<Text>().text = "";
		}
	}
	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

}
