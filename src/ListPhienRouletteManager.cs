/*
 * Rebuilds the session list by clearing the old rows, then creating one ItemPhienRoulette per
 * id|number entry.
 */
using UnityEngine;

public class ListPhienRouletteManager : MonoBehaviour
{
    public ItemPhienRoulette itemphienRoulette;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so old rows still exist while new ones are
    /// added.
    /// </summary>
    private void Reset()
    {
        foreach (Transform objTF in transform)
        {
            Destroy(objTF.gameObject);
        }
    }
    public void ParseDataListPhien(string listPhien,GamePlayRouletteManager gameplay)
    {
        Reset();
        // An empty list leaves the container cleared. Example: 101|17;100|0 creates two rows
        // showing 17 and 0.
        if(listPhien!="")
        {
            string[] ListGroup = listPhien.Split(';');
            foreach (string strGroup in ListGroup)
            {
                string[] infoUser = strGroup.Split('|');
                ItemPhienRoulette newitem = Instantiate(itemphienRoulette, transform);
                newitem.PhienID = int.Parse(infoUser[0]);
                newitem.Num = int.Parse(infoUser[1]);
                newitem.GamePlay = gameplay;
            }

        }
       

    }
}
