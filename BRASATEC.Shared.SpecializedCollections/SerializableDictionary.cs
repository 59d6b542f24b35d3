/*
 * Adds XML reading and writing to a Dictionary. Each entry is an item element holding a key
 * element and a value element, each serialized through XmlItems.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRASATEC.Shared.SpecializedCollections
{
    /// <summary>
    /// A dictionary that XmlSerializer can write and read: one item element per entry, holding a
    /// key and a value element.
    /// </summary>
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public SerializableDictionary() { }

        public SerializableDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary) { }

        public SerializableDictionary(IEqualityComparer<TKey> comparer) : base(comparer) { }

        /// <summary>
        /// The new dictionary shares the key and value objects with this one.
        /// </summary>
        public SerializableDictionary<TKey, TValue> Clone()
        {
            return new SerializableDictionary<TKey, TValue>(this);
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // An empty collection element is consumed, and nothing is added.
            if (!XmlItems.Enter(reader))
                return;

            // ReadXml does not clear first, so read entries join any existing ones; for a key read
            // twice, the later value wins.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");
                var key = XmlItems.Read<TKey>(reader, "key");
                var value = XmlItems.Read<TValue>(reader, "value");
                this[key] = value;
                reader.ReadEndElement();
                // Skips whitespace so the loop test sees either the next item or the end tag.
                reader.MoveToContent();
            }

            XmlItems.Leave(reader);
        }

        public void WriteXml(XmlWriter writer)
        {
            // Entries are written in the dictionary's enumeration order.
            foreach (var kv in this)
            {
                writer.WriteStartElement("item");
                XmlItems.Write(writer, "key", kv.Key);
                XmlItems.Write(writer, "value", kv.Value);
                writer.WriteEndElement();
            }
        }
    }
}
