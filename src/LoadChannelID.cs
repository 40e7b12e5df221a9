/*
 * Reads a channel identifier from an XML file packed under assets in the application archive,
 * exposed through a lazily created singleton.
 */
using UnityEngine;

using System.Xml;
using System.IO;

public class LoadChannelID
{
    private static LoadChannelID instance = null;

    public static LoadChannelID Instance
    {
        get
        {
            if (instance == null)
                instance = new LoadChannelID();
            return instance;
        }
    }

    public string Loadchannelid(string xmlName, string keyName)
    {

        string key = string.Empty;

        // Builds a jar:file URL into the archive, so xmlName "ChannelID" points at the archive's
        // assets/ChannelID.xml.
        string aimFilePath = "jar:file://" + Application.dataPath + "!/assets/" + xmlName + ".xml";

        Debug.Log("Read XML:" + aimFilePath);
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        if (File.Exists(aimFilePath))
        {
            doc.Load(aimFilePath);
        }
        else
        {

            WWW www = new WWW(aimFilePath);
            // Blocks until the download completes, then parses the trimmed text.
            while (!www.isDone) { }
            doc.LoadXml(www.text.ToString().Trim());
            www.Dispose();
        }
        XmlNodeList nodes = doc.SelectNodes("/ChannelIDs/" + keyName);
        // If several nodes match, the last node's text wins; if none match, an empty string is
        // returned.
        foreach (XmlNode node in nodes)
        {
            key = node.InnerText;
        }
        Debug.Log("Talkingdata channel id :" + key);
        return key;
    }
}
