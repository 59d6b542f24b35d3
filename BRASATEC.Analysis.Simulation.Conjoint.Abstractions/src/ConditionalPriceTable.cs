/*
 * Models conditional price tables and their XML form. Each ConditionalPriceTable maps integer
 * tuples to a label and a value for one price attribute, and carries its participating attributes
 * and an Enabled flag. ConditionalPriceInfo is a list of such tables; it lists their price
 * attributes and finds an enabled table's participating attributes by price attribute. Keys are
 * arrays, so every lookup, overwrite and duplicate check on tuples goes through the
 * Int32ArrayComparer given to the dictionary.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using BRASATEC.Extensions.Comparers;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    public class ConditionalPriceInfo : List<ConditionalPriceTable>, IConditionalPriceInfo
    {
        public IEnumerable<int> PriceAttributes
        {
            get
            {
                // LINQ defers this, so it reflects the list as it stands when enumerated, not when
                // the property was read.
                return this.Select(t => t.PriceAttribute);
            }
        }

        public IEnumerable<int> EnabledPriceAttributes
        {
            get
            {
                // Tables whose Enabled is false are left out.
                return this.Where(t => t.Enabled == true).Select(t => t.PriceAttribute);
            }
        }

        public int[] GetParticipatingAttributesByPrice(int priceattribute)
        {
            // A disabled table is skipped even when its PriceAttribute matches.
            int i = this.IndexOf(t => t.Enabled == true && t.PriceAttribute == priceattribute);
            // This returns the table's own array, so a caller that changes it changes the table.
            return this[i].ParticipatingAttributes;
        }
    }

    public class ConditionalPriceTable : Dictionary<int[], (string label, double value)>, IXmlSerializable
    {
        /// <summary>
        /// Tuple keys are compared with Int32ArrayComparer instead of the dictionary's default
        /// comparer.
        /// </summary>
        public ConditionalPriceTable()
            : base(new Int32ArrayComparer())
        {
        }

        /// <summary>
        /// Keys and Values of an unchanged Dictionary enumerate in matching order, so labels and
        /// values stay paired with their tuples. The copy is always Enabled, whatever
        /// source.Enabled holds.
        /// </summary>
        public ConditionalPriceTable(ConditionalPriceTable source)
            : this(source.PriceAttribute, source.ParticipatingAttributes, source.Keys.ToArray(), source.Values.Select(v => v.label).ToArray(), source.Values.Select(v => v.value).ToArray())
        {
        }

        public ConditionalPriceTable(int priceattribute, IList<int> participatingattributes, IList<int[]> tuples, IList<string> labels, IList<double> values)
            : this()
        {
            // The parameterless constructor leaves Enabled false; this one sets it true.
            Enabled = true;
            PriceAttribute = priceattribute;
            ParticipatingAttributes = participatingattributes.AsArray().Copy();

            // tuples, labels and values are parallel lists, so labels and values need at least
            // tuples.Count entries. The indexer assignment lets a later tuple that is equal under
            // the comparer replace an earlier one: if [1,2] appears at index 0 and index 4, the
            // entry from index 4 is kept.
            for (int i = 0; i < tuples.Count(); i++)
            {
                this[tuples[i].Copy()] = (labels[i], values[i]);
            }

        }

        public bool Enabled { get; set; }

        public int PriceAttribute { get; set; }

        public int[] ParticipatingAttributes { get; set; }

        /// <summary>
        /// Same as Count: one per tuple key.
        /// </summary>
        public int TupleCount
        {
            get { return this.Count; }
        }

        public IEnumerable<int[]> Tuples
        {
            get { return this.Keys; }
        }

        #region IXmlSerializable Members
        public XmlSchema GetSchema() { return null; }

        public void ReadXml(XmlReader reader)
        {
            // A missing Enabled attribute converts to false, and a missing PriceAttribute converts
            // to 0.
            Enabled = Convert.ToBoolean(reader.GetAttribute("Enabled"), CultureInfo.InvariantCulture);
            PriceAttribute = Convert.ToInt32(reader.GetAttribute("PriceAttribute"));

            // On an empty element the method returns before ParticipatingAttributes is read, so
            // that property keeps its previous value.
            bool wasempty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (wasempty) return;

            // ParticipatingAttributes must come before the entries, which is the order WriteXml
            // uses.
            reader.ReadStartElement("ParticipatingAttributes");
            XmlSerializer paSerializer = new XmlSerializer(typeof(int[]));
            ParticipatingAttributes = (int[])paSerializer.Deserialize(reader);
            reader.ReadEndElement();

            XmlSerializer keySerializer = new XmlSerializer(typeof(int[]));
            XmlSerializer valueSerializer = new XmlSerializer(typeof((string, double)));

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("KeyValuePair");
                reader.ReadStartElement("Key");
                int[] k = (int[])keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("Value");
                (string, double) v = ((string, double))valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                // Add throws on a tuple that already exists under the comparer, including entries
                // present before ReadXml.
                this.Add(k, v);

                reader.ReadEndElement();
                // Skips whitespace so the loop test lands on the next KeyValuePair or on the
                // wrapper's end element.
                reader.MoveToContent();
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Enabled", Enabled.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("PriceAttribute", PriceAttribute.ToString());

            // This element is always written, so the child that ReadXml requires is present.
            writer.WriteStartElement("ParticipatingAttributes");
            XmlSerializer participatingattributesserializer = new XmlSerializer(typeof(int[]));
            participatingattributesserializer.Serialize(writer, this.ParticipatingAttributes);
            writer.WriteEndElement();

            XmlSerializer keyserializer = new XmlSerializer(typeof(int[]));
            XmlSerializer valueserializer = new XmlSerializer(typeof((string, double)));
            foreach (int[] k in Keys)
            {
                writer.WriteStartElement("KeyValuePair");

                writer.WriteStartElement("Key");
                keyserializer.Serialize(writer, k);
                writer.WriteEndElement();

                writer.WriteStartElement("Value");
                valueserializer.Serialize(writer, this[k]);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
        #endregion
    }
}
