/*
 * Builds the game menu from an XML list on Awake and rebuilds it on each LoadXML call. Every call
 * destroys the existing children and creates one ItemGame per XML game node, filled from that
 * node's attributes. Each item is then shown or hidden according to the Kind filter and the client
 * version.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class SwipeMenu : MonoBehaviour
{
    public MessageBox msgBox;
    [SerializeField] private ItemGame GameMenuItem;
    public ToggleGroupCentGoldGem GroupBet;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    void Awake()
    {
        LoadXML(0);
    }
    public void LoadXML(int Kind)
    {
        DeleteAllItem();
        XmlDocument xmlDoc = new XmlDocument();
        
        // When KindBuilt is "5", the config value is a Resources path to a text asset. Otherwise
        // it is passed to XmlDocument.Load as a file path or URI.
        if(Global.KindBuilt=="5")
        {
            TextAsset textAsset = (TextAsset)Resources.Load((Global.GenaralConfig.GetValueConfig("URLListGame")));
            xmlDoc.LoadXml(textAsset.text);
        } 
        else 
        {
            xmlDoc.Load(Global.GenaralConfig.GetValueConfig("URLListGame"));
        }
        
        XmlNode dm = xmlDoc;
        // Game entries are the children of the first child of the document's last node. For "<?xml
        // ...?><root><list><game .../></list></root>" that means each game element.
        XmlNode listNode = dm.LastChild.FirstChild;
        foreach (XmlNode gameNode in listNode)
        {
            ItemGame item = Instantiate(GameMenuItem, transform);
            item.transform.GetChild(0).GetComponent<Text>().text = "";
            item.GameID = gameNode.Attributes["Gameid"].Value;
            item.NameGame = gameNode.Attributes["NameGame"].Value;
            item.imgpath = gameNode.Attributes["imgpath"].Value;
            item.Status = gameNode.Attributes["Status"].Value;
            item.Kind = int.Parse(gameNode.Attributes["Kind"].Value);
            item.name = "GameMenuItem" + item.GameID;
            item.msgBox = msgBox;
            item.Version = float.Parse(gameNode.Attributes["Ver"].Value);
            // Kind 0 shows every game whose Ver is not above Global.Version, and any other Kind
            // also requires item.Kind to match. Example: a Version of "1.2" hides an entry with
            // Ver 1.5.
            if (Kind == 0)
            {
                item.gameObject.SetActive(true);
                if (float.Parse(Global.Version) >= item.Version)
                {
                    item.gameObject.SetActive(true);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
            else if (item.Kind != Kind)
            {
                item.gameObject.SetActive(false);
            }
            else
            {
                item.gameObject.SetActive(true);
                if (float.Parse(Global.Version) >= item.Version)
                {
                    item.gameObject.SetActive(true);
                } else
                {
                    item.gameObject.SetActive(false);
                }
            }
        }
    }
    void DeleteAllItem()
    {
        // Destroy is deferred to the end of the frame, so the old children still exist while the
        // new ones are added.
        foreach (Transform child in transform) GameObject.Destroy(child.gameObject);
    }
}
