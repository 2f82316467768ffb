/*
 * Reads an XML configuration from the path or URL in URLConfig, or from the Unity resource of that
 * name, and keeps the first child of the document's last top-level node. It returns child element
 * text by name. URLConfig must be set before loading, and isLoaded turns true only when that node
 * exists.
 */
using System.Xml;
using UnityEngine;

public class Config
{
    public bool isLoaded ;
    
    private XmlNode node;

    public string URLConfig;

    public Config()
    {
        isLoaded = false;
    }
    public void LoadConfig()
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.Load(URLConfig);

        node = doc.LastChild.FirstChild;

        if (node != null)
        {
            isLoaded = true;
        }


    }
    public void LoadConfigResource()
    {
     
         TextAsset text = (TextAsset)Resources.Load(URLConfig);
      
         XmlDocument doc = new XmlDocument();
         doc.XmlResolver = null;
         doc.LoadXml(text.text);
        
         node = doc.LastChild.FirstChild;

         if (node != null)
         {
             isLoaded = true;
         }

    }

    public string GetValueConfig(string ConfigName)
    {
        return node[ConfigName].InnerText;
    }
}
