/*
 * Exposes the first active toggle of the ToggleGroup on the same GameObject, and its name, which
 * CentGoldGemManager switches on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ToggleGroupCentGoldGem : MonoBehaviour
{
    private ToggleGroup toggleGroupInstance;

    void Start()
    {
        toggleGroupInstance = GetComponent<ToggleGroup>();
    }

    public Toggle currentSelection
    {
        // Null when no toggle is on, and GetCurrentChildName then throws.
        get { return toggleGroupInstance.ActiveToggles().FirstOrDefault(); }
    }
    public string GetCurrentChildName()
    {
        return currentSelection.name;
    }
}
