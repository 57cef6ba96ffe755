/*
 * Serializes a string-keyed Dictionary as Item elements that carry the key in a Key attribute and
 * the value as their child, written by XmlSerializer for TValue, and reads that layout back.
 */
namespace MELVALIN.Data.XML
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
    /// A string keyed dictionary that can be written to and read from XML.
    /// </summary>
    /// <typeparam name="TValue">The value type.</typeparam>
    public class XmlSerializableStringDictionary<TValue>
        : Dictionary<String, TValue>, IXmlSerializable
    {
        public XmlSerializableStringDictionary()
            :base()
        {

        }

        #region IXmlSerializable Members
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                // Nodes other than an Item element are stepped over one Read at a time.
                if (reader.LocalName != "Item")
                {
                    reader.Read();
                }
                else
                {
                    // The attribute is read before ReadStartElement moves past the start tag; a
                    // missing Key attribute gives null, which Add rejects with an exception, as it
                    // does a repeated key.
                    string key = reader.GetAttribute("Key");

                    reader.ReadStartElement("Item");
                    TValue value = (TValue)valueSerializer.Deserialize(reader);
                    this.Add(key, value);
                    reader.ReadEndElement();
                }
                // Skips whitespace so the loop test sees the next element or the wrapper's end
                // tag.
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            foreach (KeyValuePair<string, TValue> kv in this)
            {
                writer.WriteStartElement("Item");
                writer.WriteAttributeString("Key", kv.Key.ToString());
                valueSerializer.Serialize(writer, kv.Value);
                writer.WriteEndElement();
            }
        }
        #endregion
    }
}
