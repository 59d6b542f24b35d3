/*
 * Holds a rule that maps integer keys to sorted sets of integers under one PrimaryAttribute, and
 * reads and writes it as XML by hand. WriteXml puts PrimaryAttribute in an attribute and each
 * dictionary entry in a KeyValuePair element with Key and Value children. ReadXml expects exactly
 * that layout and walks it until the wrapping end element.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASATEC.Extensions.Core;
using System;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    public class AlternativeSpecificRule : IXmlSerializable
    {
        public AlternativeSpecificRule()
        {
            // The dictionary is created here so callers can add entries at once without a null
            // check.
            ConditionalAttsByLevel = new SortedDictionary<int, SortedSet<int>>();
        }

        public int PrimaryAttribute { get; set; }
        public SortedDictionary<int, SortedSet<int>> ConditionalAttsByLevel { get; set; }

        #region IXmlSerializable Members
        public XmlSchema GetSchema() { return null; }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keyserializer = new XmlSerializer(typeof(int));
            XmlSerializer valuesserializer = new XmlSerializer(typeof(int[]));

            reader.MoveToContent();
            // Convert.ToInt32 turns a missing attribute (null) into 0.
            PrimaryAttribute = Convert.ToInt32(reader.GetAttribute("PrimaryAttribute"));

            // Existing entries are not cleared, so reading into a populated rule merges into it,
            // and a repeated key makes Add throw.
            if (ConditionalAttsByLevel == null)
                ConditionalAttsByLevel = new SortedDictionary<int, SortedSet<int>>();

            // This must be read before ReadStartElement moves past the element. An empty element
            // ends the read with no entries.
            bool wasempty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (wasempty) return;

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("KeyValuePair");

                reader.ReadStartElement("Key");
                int k = (int)keyserializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("Value");
                int[] v = (int[])valuesserializer.Deserialize(reader);
                reader.ReadEndElement();

                // SortedSet sorts the values and drops repeats, so a stored [3, 1, 3] comes back
                // as {1, 3}.
                this.ConditionalAttsByLevel.Add(k, new SortedSet<int>(v));

                reader.ReadEndElement();
                // MoveToContent skips whitespace so the loop test sees either the next
                // KeyValuePair or the wrapper's end element.
                reader.MoveToContent();
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keyserializer = new XmlSerializer(typeof(int));
            XmlSerializer valuesserializer = new XmlSerializer(typeof(int[]));

            writer.WriteAttributeString("PrimaryAttribute", PrimaryAttribute.ToString());

            // A null dictionary writes only the attribute, and reading that back gives an empty
            // dictionary.
            if (ConditionalAttsByLevel == null) return;
            // SortedDictionary yields keys in ascending order, so the written order is stable.
            foreach (int k in ConditionalAttsByLevel.Keys)
            {
                writer.WriteStartElement("KeyValuePair");

                writer.WriteStartElement("Key");
                keyserializer.Serialize(writer, k);
                writer.WriteEndElement();

                writer.WriteStartElement("Value");
                valuesserializer.Serialize(writer, ConditionalAttsByLevel[k].AsArray());
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
        #endregion
    }
}
