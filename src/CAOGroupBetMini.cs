using UnityEngine;

/// <summary>
/// A seat's marker of the group bets it has made or joined ("GroupBetMini/GroupBetMiniN"); the child
/// "groupN" stands for group N.
/// </summary>
public class CAOGroupBetMini : MonoBehaviour
{
    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void ShowSubGroup(int gid)
    {
        this.transform.Find("group" + gid).gameObject.SetActive(true);
    }

    public void HideAllSubGroup()
    {
        foreach (Transform child in this.transform)
        {
            child.gameObject.SetActive(false);
        }
    }
}
