using UnityEngine;
using UnityEngine.UI;


public class LevelUserManager : MonoBehaviour
{
    public int Level = 1;
    public Sprite[] LevelFaces;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Level is 1-based: Level 1 uses LevelFaces[0]. A Level of 0 or above the array length
        // throws every frame.
        transform.GetComponent<Image>().sprite = LevelFaces[Level - 1];
    }
}
