// Stand-in for the XMLParser, XMLNode and XMLNodeList helper: System.Xml parsing with '>' paths
// such as "versions>0>platform" or "version>1>@id".
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

public class XMLParser
{
	/// <summary>
	/// A virtual root whose children include the document element.
	/// </summary>
	public XMLNode Parse(string text)
	{
		return new XMLNode(XDocument.Parse(text));
	}
}

public class XMLNode
{
	private readonly XContainer m_node;

	internal XMLNode(XContainer node)
	{
		m_node = node;
	}

	/// <summary>
	/// The list a path ends on; empty when the path is missing.
	/// </summary>
	public XMLNodeList GetNodeList(string path)
	{
		return Walk(path) as XMLNodeList ?? new XMLNodeList();
	}

	/// <summary>
	/// The attribute ("@name") or element text a path ends on; null when the path is missing.
	/// </summary>
	public string GetValue(string path)
	{
		object found = Walk(path);
		XMLNode node = found as XMLNode;
		if (node != null)
			return node.m_node is XElement ? ((XElement)node.m_node).Value : null;
		return found as string;
	}

	private object Walk(string path)
	{
		if (path == null)
			return null;
		object current = this;
		foreach (string part in path.Split('>'))
		{
			string segment = part.Trim();
			XMLNode node = current as XMLNode;
			XMLNodeList list = current as XMLNodeList;
			int index;
			if (segment.StartsWith("@"))
			{
				XElement element = node == null ? null : node.m_node as XElement;
				current = null;
				if (element != null)
				{
					foreach (XAttribute attr in element.Attributes())
					{
						if (attr.Name.LocalName == segment.Substring(1))
							current = attr.Value;
					}
				}
				if (current == null)
					return null;
			}
			else if (int.TryParse(segment, out index))
			{
				if (list == null || index < 0 || index >= list.Count)
					return null;
				current = list.m_items[index];
			}
			else
			{
				if (node == null)
					return null;
				XMLNodeList children = new XMLNodeList();
				foreach (XElement child in node.m_node.Elements())
				{
					if (child.Name.LocalName == segment)
						children.m_items.Add(new XMLNode(child));
				}
				current = children;
			}
		}
		return current;
	}
}

public class XMLNodeList : IEnumerable<XMLNode>
{
	internal readonly List<XMLNode> m_items = new List<XMLNode>();

	public int Count
	{
		get { return m_items.Count; }
	}

	public IEnumerator<XMLNode> GetEnumerator()
	{
		return m_items.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
