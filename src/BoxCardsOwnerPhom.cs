using System.Collections;

using System.Timers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// Bộ bài của 1 người chơi 3 cây phom
/// </summary>
public class BoxCardsOwnerPhom : BoxCardsPhom
{
    /// <summary>
    /// Cards the local player has selected in their hand.
    /// </summary>
    public ArrayList SelectedCards = new ArrayList();
    void Start()
    {

    }

    void Update()
    {
    }
}
