using System.Xml;

/// <summary>
/// Parses XML text into XMLNode tables: an element's attributes stand under "@name", its text under
/// "_text", and its child elements, by tag name, in an XMLNodeList; the returned node holds the
/// document element the same way, so "root>0" is the root element.
/// </summary>
public class XMLParser
{
    public static XMLNode Parse(string content)
    {
        XmlDocument document = new XmlDocument();
        try
        {
            document.LoadXml(content);
        }
        catch (XmlException)
        {
            return null;
        }
        XMLNode result = new XMLNode();
        AddChild(result, document.DocumentElement);
        return result;
    }

    private static void AddChild(XMLNode parent, XmlElement element)
    {
        XMLNode node = new XMLNode();
        foreach (XmlAttribute attribute in element.Attributes)
        {
            node["@" + attribute.Name] = attribute.Value;
        }
        foreach (XmlNode child in element.ChildNodes)
        {
            if (child is XmlElement)
            {
                AddChild(node, (XmlElement)child);
            }
            else if (child is XmlText || child is XmlCDataSection)
            {
                node["_text"] = child.Value;
            }
        }
        XMLNodeList list = parent[element.Name] as XMLNodeList;
        if (list == null)
        {
            list = new XMLNodeList();
            parent[element.Name] = list;
        }
        list.Push(node);
    }
}
