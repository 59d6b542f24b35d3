/*
 * Holds a table of string values keyed by level tuples, with one tuple for each combination of
 * levels of the participating attributes. The optional price attribute is kept out of the key. The
 * full constructor fills every combination with an empty string, taking level counts from an
 * IAttributeTable. GetValue and SetValue then read and write cells by tuple, while GetTuple and
 * GetTupleIndex map between tuples and positions in key order. ReadXml and WriteXml round-trip
 * label, price attribute, participating attributes and cells, so the two must keep the same
 * element order.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using BRASATEC.Extensions.Core;
using BRASATEC.Shared.SpecializedCollections;
using BRASATEC.Shared.CombinationEnumerator;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;

using ICloneable = BRASATEC.Extensions.Core.ICloneable<BRASATEC.Analysis.Simulation.Conjoint.Abstractions.PricingTable>;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    public class PricingTable : ICloneable, System.ICloneable, IXmlSerializable, IPricingTable
    {
        #region Attributes

        /// <summary>
        /// Marks both the absence of a price attribute and an NA level inside a tuple.
        /// </summary>
        public const Int32 NAValue = -1;

        /// <summary>
        /// Each key holds one level per participating attribute, in the ascending order of
        /// ParticipatingAttributes.
        /// </summary>
        private TupleTable<Int32, Int32, String> _tuples = new TupleTable<Int32, Int32, String>();

        #endregion

        #region Constructors

        public PricingTable()
        {
        }

        /// <summary>
        /// The price attribute is removed from the participating list and the rest is sorted
        /// ascending, so tuple positions follow attribute number; with a null attributeTable no
        /// cells are created.
        /// </summary>
        public PricingTable(String label, Int32[] participatingAttributes, Int32 priceAttribute, IAttributeTable attributeTable, Int32[] attributesWithNA = null)
        {
            Label = label;
            if (priceAttribute != NAValue)
            {
                ParticipatingAttributes = participatingAttributes.Where(x => x != priceAttribute).OrderBy(x => x).ToArray();
            }
            else
            {
                ParticipatingAttributes = participatingAttributes.OrderBy(x => x).ToArray();
            }
            PriceAttribute = priceAttribute;
            if(attributeTable != null)
            {
                if (attributesWithNA != null && attributesWithNA.Any())
                {
                    // An attribute listed in attributesWithNA gets one extra slot in its count for
                    // the NA level.
                    foreach (var levels in CombinationEnumerator<Int32>.Create(ParticipatingAttributes.Select(a => attributeTable[a].Count + ((attributesWithNA.Contains(a) ? 1 : 0)))
                                             .ToArray()).GetCombinations())
                    {
                        var adjlevels = new Int32[levels.Length];
                        for (int k = 0; k < levels.Length; k++)
                        {
                            var attr = ParticipatingAttributes[k];
                            // For an NA-capable attribute with 3 levels the count is 4, and
                            // indices 0 to 3 become -1, 1, 2, 3; other attributes shift by one, so
                            // indices 0 to 2 become levels 1 to 3.
                            if (attributesWithNA.Contains(attr))
                            {
                                if (levels[k] == 0)
                                {
                                    adjlevels[k] = NAValue;
                                }
                                else
                                {
                                    adjlevels[k] = levels[k];
                                }
                            }
                            else
                            {
                                adjlevels[k] = levels[k] + 1;
                            }
                        }
                        _tuples[adjlevels] = String.Empty;
                    }
                }
                else
                {
                    foreach (var levels in CombinationEnumerator<Int32>.Create(ParticipatingAttributes.Select(a => attributeTable[a].Count).ToArray()).GetCombinations())
                    {
                        // Without NA levels every index is shifted by one, so stored levels are
                        // 1-based.
                        _tuples[levels.Select(x => x + 1).ToArray()] = String.Empty;
                    }
                }
            }
        }

        #endregion

        #region Properties

        public String Label { get; set; }
        public PricingTableType Type
        {
            get
            {
                // A table with a price attribute is an incremental-price table; without one it is
                // a cost table.
                return PriceAttribute != NAValue ? PricingTableType.IncrementalPrice : PricingTableType.Cost;
            }
        }
        public Int32 Count { get { return _tuples.Count; } }

        public Int32 TupleCount { get { return Count; } }

        internal TupleTable<Int32, Int32, String> Tuples { get { return _tuples; } }

        public Int32[] ParticipatingAttributes { get; set; }
        public Int32 PriceAttribute { get; set; }
        public Boolean HasShareReferenceInTables
        {
            get
            {
                foreach (var tuple in _tuples.Keys)
                {
                    // Lower-casing makes the search for share() case-insensitive, and the first
                    // matching cell ends the scan.
                    if (_tuples[tuple].ToLower().Contains("share()"))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion

        #region Methods

        public Int32[] GetTuple(Int32 idx)
        {
            if (idx < 0 || idx >= Count)
            {
                throw new IndexOutOfRangeException();
            }
            // Copies all keys to an array on each call; the index refers to the key enumeration
            // order of the table.
            return _tuples.Keys.ToArray()[idx];
        }

        public Int32 GetTupleIndex(params Int32[] levels)
        {
            // Matches by element-wise equality, so levels must be given in ParticipatingAttributes
            // order.
            return _tuples.Keys.IndexOf(k => k.SequenceEqual(levels));
        }

        public String GetValue(Int32[] levels)
        {
            // A stored null is returned as an empty string.
            return _tuples[levels] ?? String.Empty;
        }

        public void SetValue(Int32[] levels, String value)
        {
            if (!_tuples.ContainsKey(levels))
            {
                _tuples[levels] = String.Empty;
            }
            _tuples[levels] = value ?? String.Empty;
        }

        Object System.ICloneable.Clone()
        {
            return this.Clone();
        }

        public PricingTable Clone()
        {
            // The empty constructor generates no cells, so the clone holds only the cells copied
            // below.
            var pt = new PricingTable
            {
                Label = Label,
                ParticipatingAttributes = ParticipatingAttributes.Copy(),
                PriceAttribute = PriceAttribute
            };
            foreach (var kv in _tuples)
            {
                pt._tuples[kv.Key] = kv.Value;
            }
            return pt;
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            reader.MoveToContent();
            this.Label = reader.GetAttribute("Label");
            // Convert.ToInt32 turns a missing PriceAttribute attribute into 0; the written Type
            // attribute is not read back because Type is derived from PriceAttribute.
            this.PriceAttribute = Convert.ToInt32(reader.GetAttribute("PriceAttribute"));
            Boolean isEmpty = reader.IsEmptyElement;	// check if an empty element 
            reader.ReadStartElement();
            // An empty element carries only attributes, so ParticipatingAttributes and the cells
            // keep their current values.
            if (isEmpty) { return; }
            reader.ReadStartElement("ParticipatingAttributes");
            XmlSerializer ser = new XmlSerializer(typeof(Int32[]));
            this.ParticipatingAttributes = (Int32[])ser.Deserialize(reader);
            reader.ReadEndElement();
            reader.ReadStartElement("Tuples");
            XmlSerializer des = new XmlSerializer(typeof(TupleTable<Int32, Int32, String>));
            this._tuples = (TupleTable<Int32, Int32, String>)des.Deserialize(reader);
            reader.ReadEndElement();
            // Consumes the end of the outer element whose start tag was read above.
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Only attributes and the two child elements are written here, in the order ReadXml
            // reads them; the enclosing element is left to the caller.
            writer.WriteAttributeString("Label", Label);
            writer.WriteAttributeString("Type", Type.ToString());
            writer.WriteAttributeString("PriceAttribute", PriceAttribute.ToString());
            writer.WriteStartElement("ParticipatingAttributes");
            XmlSerializer ser = new XmlSerializer(typeof(Int32[]));
            ser.Serialize(writer, ParticipatingAttributes);
            writer.WriteEndElement();
            writer.WriteStartElement("Tuples");
            XmlSerializer des = new XmlSerializer(typeof(TupleTable<Int32, Int32, String>));
            des.Serialize(writer, _tuples);
            writer.WriteEndElement();
        }

        #endregion
    }
}
