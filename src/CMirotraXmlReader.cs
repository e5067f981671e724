using System.Collections.Generic;
using System.Xml;

// Reads reference rows: every element named after the table, its attributes as a dictionary.
public class CMirotraXmlReader
{
    public delegate void RowFunc(Dictionary<string, string> param);

    public void read_from_xml(string text, string tagname, RowFunc fn)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(text);
        foreach (XmlNode node in doc.GetElementsByTagName(tagname))
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            foreach (XmlAttribute attr in node.Attributes)
            {
                param.Add(attr.Name, attr.Value);
            }
            fn(param);
        }
    }
}
