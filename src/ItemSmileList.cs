using UnityEngine;

/// <summary>
/// Holds only the ID of one entry in the smiley list.
/// </summary>
public class ItemSmileList : MonoBehaviour
{
    public int ItemID;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
