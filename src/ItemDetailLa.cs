using UnityEngine;

/// <summary>
/// One row of the DetailLa dialog (DetailLaManager); nothing reads it yet.
/// </summary>
public class ItemDetailLa : MonoBehaviour
{
}
