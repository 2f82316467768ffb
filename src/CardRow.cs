/*
 * Wraps a list of card values. CardList starts null and must be assigned before any other member
 * is used. GetCardItem parses each entry through ToString, so it accepts ints or numeric strings.
 * Type passes a copy to BINHRule.GetType, so the rule cannot reorder the stored list.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Security.Cryptography;
using LitJson;

public class CardRow
{
    // CardList
    public ArrayList CardList;
    public CardRow()
    {
    }

    public int GetCardItem(int lintItemIndex)
    {
        return int.Parse(CardList[lintItemIndex].ToString());
    }
    // Set
    public void SetCardItem(int lintItemIndex, object lintValue)
    {
        CardList[lintItemIndex] = lintValue;
    }

    // Add
    public void CardAdd(int lintCardValue)
    {
        CardList.Add(lintCardValue);
    }
    // Delete
    public void CardDelete(int lintItemIndex)
    {
        CardList.RemoveRange(lintItemIndex, 1);
    }
    public int Type()
    {
        return BINHRule.GetType((ArrayList)CardList.Clone());
    }
}
