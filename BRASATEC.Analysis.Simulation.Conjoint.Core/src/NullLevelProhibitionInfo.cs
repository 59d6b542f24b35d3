/*
 * Holds a null-level prohibition setting: an enforce flag, a minimum and a maximum, plus a sorted
 * map from attribute to level. It can copy these from another INullLevelProhibitionInfo, or read
 * and write them as XML. WriteXml puts the three scalars in attributes and each map entry in a
 * KeyValuePair element with Key and Value children, in ascending key order. ReadXml expects the
 * same layout and adds the entries to the existing map.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public class NullLevelProhibitionInfo : INullLevelProhibitionInfo, IXmlSerializable
    {
        // default is sorted so we can easily enumerate from.. to
        public SortedDictionary<int, int> NullLevelByAttribute { get; set; } = new SortedDictionary<int, int>();
        public NullLevelProhibitionInfo() { }
        /// <summary>
        /// A null argument leaves the defaults of false, zero, zero and an empty map; otherwise the
        /// entries are copied into a new SortedDictionary, so later changes to the source map do
        /// not show here.
        /// </summary>
        public NullLevelProhibitionInfo(INullLevelProhibitionInfo prohibitionInfo = null)
        {
            if (prohibitionInfo != null)
            {
                Enforce = prohibitionInfo.Enforce;
                Minimum = prohibitionInfo.Minimum;
                Maximum = prohibitionInfo.Maximum;
                NullLevelByAttribute = new SortedDictionary<int, int>(prohibitionInfo.NullLevelByAttribute);
            }
        }
        public bool Enforce { get; set; }
        public int Minimum { get; set; }
        public int Maximum { get; set; }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return (null);
        }
        public void ReadXml(System.Xml.XmlReader reader)
        {
            var intSerializer = new XmlSerializer(typeof(int));
            // Enable whitespace handling
            reader.MoveToContent();

            // Enforce is parsed with the invariant culture; a missing attribute gives false for
            // Enforce and zero for Minimum or Maximum.
            Enforce = Convert.ToBoolean(reader.GetAttribute("Enforce"), CultureInfo.InvariantCulture);
            this.Minimum = Convert.ToInt32(reader.GetAttribute("Minimum"));
            this.Maximum = Convert.ToInt32(reader.GetAttribute("Maximum"));

            if (this.NullLevelByAttribute == null)
            {
                this.NullLevelByAttribute = new SortedDictionary<int, int>();
            }

            // Enable whitespace handling
            bool emptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            // An empty element has no entries and no end tag, so reading stops after the start
            // element.
            if (emptyElement)
            {
                return;
            }


            // Loops until the outer end tag; MoveToContent at the end of each pass skips
            // whitespace, so this check sees either the next element or the end tag.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("KeyValuePair");

                reader.ReadStartElement("Key");
                int key = (int)intSerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("Value");
                int value = (int)intSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Add throws on a key already in the map, including one present before ReadXml was
                // called.
                this.NullLevelByAttribute.Add(key, value);

                // Read to outer element end tag
                reader.ReadEndElement();


                // Enable whitespace handling
                reader.MoveToContent();
            }

            // Read to outer tag
            reader.ReadEndElement();
        }

        /// <summary>
        /// The writer is already inside the outer element, so only attributes and child elements
        /// are written here; a null map writes the attributes alone, which ReadXml reads back as no
        /// entries.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            var intSerializer = new XmlSerializer(typeof(int));
            writer.WriteAttributeString("Enforce", Enforce.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Minimum", Minimum.ToString());
            writer.WriteAttributeString("Maximum", Maximum.ToString());

            if (this.NullLevelByAttribute == null)
            {
                return;
            }

            foreach (var key in NullLevelByAttribute.Keys)
            {
                writer.WriteStartElement("KeyValuePair");

                writer.WriteStartElement("Key");
                // Each int goes through an XmlSerializer for int, matching the deserializer used
                // in ReadXml.
                intSerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("Value");
                intSerializer.Serialize(writer, NullLevelByAttribute[key]);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }

        }

    }
}
