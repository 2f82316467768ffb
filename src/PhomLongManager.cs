/*
 * Shows two alternative card groupings and reports which one the player picks. Show refills both
 * BoxCardsPhom boxes, and each choose button passes index 0 or 1 to
 * GamePlayPhom.CallbackSelectPhom before hiding.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class PhomLongManager : MonoBehaviour 
{
	public BoxCardsPhom boxphomngang;
	public BoxCardsPhom boxphomdoc;
	public GamePlayManager_PHOM GamePlayPhom;
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	public void Show(ArrayList PhomNgang,ArrayList PhomDoc,int noPlayer)
	{
		// Both boxes are cleared so that reopening does not add cards on top of the previous ones.
		boxphomngang.DeleteAllCards();
		boxphomdoc.DeleteAllCards();

		boxphomngang.AddCards(PhomNgang, noPlayer,true,true);
		boxphomdoc.AddCards(PhomDoc, noPlayer,true,true);

		gameObject.SetActive(true);
	}
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	public void Chose1Click()
	{
		GamePlayPhom.CallbackSelectPhom(0);
		Hide();
	}
	public void Chose2Click()
	{
		GamePlayPhom.CallbackSelectPhom(1);
		Hide();
	}
}
