/*
 * Rebuilds a list of UI entries from a semicolon-separated string: ParseDataPUB clears the
 * container, then clones the item template once per segment under ListWinnerPUB and passes each
 * clone its segment and the lobby reference. Show and Hide toggle this object's active state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PUBManager : MonoBehaviour
{
    public GameObject ListWinnerPUB;
    public ItemPlayerPUBManager itemPlayerPUB;
    public Lobby lobbyManager;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    public void RemoveAll(GameObject contain)
    {
        foreach (Transform child in contain.transform)
        {
            if (child != null)
                GameObject.Destroy(child.gameObject);
        }
    }
    public void ParseDataPUB(string data)
    {
        RemoveAll(ListWinnerPUB);
        // An empty string leaves the list empty; otherwise "a;b" gives two items, and a trailing
        // ';' still makes an item for the empty last segment.
        if (data == "") return;
        string[] datasplit = data.Split(';');
        for(int i = 0; i < datasplit.Length; i++)
        {
            ItemPlayerPUBManager ObjItemPlayerPUB = Instantiate<ItemPlayerPUBManager>(itemPlayerPUB, ListWinnerPUB.transform);
            ObjItemPlayerPUB.ParseData(datasplit[i]);
            ObjItemPlayerPUB.lobbyManager = lobbyManager;
        }
    }

}
