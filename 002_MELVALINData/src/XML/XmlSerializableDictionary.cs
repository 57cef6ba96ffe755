/*
 * Lets XmlSerializer write and read a Dictionary: each entry becomes an item element holding a key
 * element and a value element, each filled by XmlSerializer for its own type, and ReadXml reads
 * back that same layout.
 */
namespace MELVALIN.Data.XML{
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

/// <summary>
/// A dictionary that can be written to and read from XML.
/// </summary>
/// <typeparam name="TKey">The key type.</typeparam>
/// <typeparam name="TValue">The value type.</typeparam>
public class XmlSerializableDictionary<TKey, TValue>
	: Dictionary<TKey, TValue>, IXmlSerializable
{
	public XmlSerializableDictionary()
	{
	}

	#region IXmlSerializable Members
	public XmlSchema GetSchema()
	{
		return null;
	}

	public void ReadXml(System.Xml.XmlReader reader)
	{
		XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
		XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

		// An empty wrapper element has no end tag, so after Read consumes it there is nothing
		// left, and returning early leaves the reader on the next sibling.
		bool wasEmpty = reader.IsEmptyElement;
		reader.Read();

		if (wasEmpty)
			return;

		while(reader.NodeType != XmlNodeType.EndElement)
		{
			reader.ReadStartElement("item");

			reader.ReadStartElement("key");
			TKey key = (TKey)keySerializer.Deserialize(reader);
			reader.ReadEndElement();

			reader.ReadStartElement("value");
			TValue value = (TValue)valueSerializer.Deserialize(reader);
			reader.ReadEndElement();

			// Add throws if a key appears twice in the XML.
			this.Add(key, value);

			reader.ReadEndElement();
			reader.MoveToContent();
		}
		// Consumes the wrapper's end tag so the outer serializer continues after this element.
		reader.ReadEndElement();
	}

	public void WriteXml(System.Xml.XmlWriter writer)
	{
		XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
		XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

		foreach (KeyValuePair<TKey, TValue> kv in this)
		{
			writer.WriteStartElement("item");

			writer.WriteStartElement("key");
			keySerializer.Serialize(writer, kv.Key);
			writer.WriteEndElement();

			writer.WriteStartElement("value");
			valueSerializer.Serialize(writer, kv.Value);
			writer.WriteEndElement();

			writer.WriteEndElement();
		}
	}
	#endregion
}}
