#region Namespace Imports

using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Extensions.Core;
using BRASATEC.Shared.CombinationEnumerator;
using BRASATEC.Shared.SpecializedDictionaries;
using BRASATEC.Shared.TupleTable;

#endregion

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    /// <summary>
    /// Implementation of the pricing table requirements.
    /// </summary>
    public class PricingTable : IPricingTable, IXmlSerializable
    {
        #region Properties

        /// <summary>
        /// Mixes in whether any tuple of the pricing table has an defined output for the alternative
        /// share() function.
        /// </summary>
        public bool HasShareReferenceInTables
        {
            // This is a case-insensitive substring match across every tuple's text, so "share()"
            // anywhere in an expression counts.
            get
            {
                foreach (Int32[] key in _tuples.Keys)
                {
                    if (_tuples[key].ToLower().Contains("share()"))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// Get the internal tuple table structure. Constructed to provide
        /// a linkage to available save restore mechanisms read/write to XML...
        /// </summary>
        TupleTable<Int32, Int32, String> _tuples = new TupleTable<int, int, string>();

        #endregion

        #region Constructors

        /// <summary>
        /// Satisfies serialization by providing a default constructor, but, calls to this are not supported.
        /// </summary>
        public PricingTable()
        {
        }
        
        /// <summary>
        /// Builds a new instance of PricingTable based on configuration parameters.
        /// </summary>
        /// <param name="label">The label for the attribute being priced.</param>
        /// <param name="participatingattributes">An array of attribute indices that participate in this tuple.</param>
        /// <param name="priceattribute">The price attribute index that links to this pricing table.</param>
        /// <param name="attinfo">Reference to an attribute table.  This one may be different from the standard
        /// attribute table because it may reflect a modified ATTRCOUNT due to NA coding.</param>
        /// <param name="includena">Option indices, exclusive from the price attribute index, where NA data is included in current
        /// participating pricing tables.</param>
        public PricingTable(String label, Int32[] participatingattributes, Int32 priceattribute, IAttributeTable attinfo, Int32[] includena)
		{
            this.Label = label;
            // A price attribute of -1 marks a complete table. Any other value makes it
            // conditional.
            this.Type = (priceattribute == -1 ? PricingTableType.Complete : PricingTableType.Conditional);

            // The attribute list is sorted here, so tuple keys always follow ascending attribute
            // order, whatever order the caller passed.
            if (priceattribute != -1) // Conditional pricing tables do not participate in the estimate that determines their value
            {
                this.ParticipatingAttributes = participatingattributes.Where(x => x != priceattribute).OrderBy(x => x).ToArray();
            }
            else
            {
                this.ParticipatingAttributes = participatingattributes.OrderBy(x => x).ToArray();
            }
            
            this.PriceAttribute = priceattribute;

            if (attinfo != null)
            {
                if (includena != null && includena.Any())
                {
                    // Attributes that include NA get one extra level. The enumerator yields
                    // zero-based levels, and level 0 of such an attribute stands for NA.
                    foreach (Int32[] levels in CombinationEnumerator<Int32>.Create(ParticipatingAttributes.Select(a => attinfo[a].Count + (includena.Contains(a) ? 1 : 0)).ToArray()).GetCombinations())
                    {
                        Int32[] adjusted = new Int32[levels.Length];

                        for (Int32 i = 0; i < levels.Length; i++)
                        {
                            Int32 attindex = ParticipatingAttributes[i];

                            if (includena.Contains(attindex))
                            {
                                if (levels[i] == 0)
                                {
                                    // NA is stored as -1. The remaining levels keep their value,
                                    // so real levels stay 1-based like those of the other
                                    // attributes.
                                    adjusted[i] = -1;
                                }
                                else
                                {
                                    adjusted[i] = levels[i];
                                }
                            }
                            else
                            {
                                // Attributes without NA shift from zero-based to 1-based levels.
                                // For example, a 3-level attribute yields keys 1, 2, 3.
                                adjusted[i] = levels[i] + 1;
                            }
                        }

                        this._tuples[adjusted] = String.Empty;
                    }
                }
                else
                {
                    foreach (Int32[] levels in CombinationEnumerator<Int32>.Create(ParticipatingAttributes.Select(a => attinfo[a].Count).ToArray()).GetCombinations())
                    {
                        // Without NA, every combination of 1-based levels gets an empty price. For
                        // example, attributes with 2 and 3 levels give 6 tuples.
                        this._tuples[levels.Select(x => x + 1).ToArray()] = String.Empty;
                    }
                }
            }
		}

        /// <summary>
        /// Gets a label for readability.
        /// </summary>
        public String Label { get; private set; }

        /// <summary>
        /// Gets type descriptor for this PricingTable.
        /// </summary>
        public PricingTableType Type { get; private set; }

        /// <summary>
        /// Gets the number of attributes that participate in the price tuple.
        /// </summary>
        public Int32 Count => ParticipatingAttributes.Count();

        /// <summary>
        /// Gets the zero-based indices of the attributes (in order) that participate in this pricing tuple.
        /// </summary>
        public Int32[] ParticipatingAttributes { get; private set; }

        /// <summary>
        /// Gets a zero-based index referring to the attribute whose price is tied to this pricing table.
        /// </summary>
        public Int32 PriceAttribute { get; private set; }

        /// <summary>
        /// Gets the number of rows (tuple identifiers) in the table.
        /// </summary>
        public Int32 TupleCount => this._tuples.Count;

        #endregion

        /// <summary>
        /// Returns the tuple associated with an index parameter.
        /// </summary>
        /// <param name="idx">Zero-based index that refers to a particular tuple value in the table.</param>
        /// <returns>An array of zero-based levels for each participating attribute of the index's matching tuple.</returns>
        public Int32[] GetTuple(Int32 idx)
        {
            // The check keeps the error an IndexOutOfRangeException rather than one from the array
            // copy below.
            if (idx < 0 || idx >= TupleCount)
            {
                throw new IndexOutOfRangeException();
            }

            // This copies all keys on every call, so the cost is O(n). Indices rely on the key
            // enumeration order staying stable.
            return _tuples.Keys.ToArray()[idx];
        }

        /// <summary>
        /// Returns the tuple index associated with a participating attribute tuple.
        /// </summary>
        /// <param name="levels">The levels of the participating attributes.</param>
        /// <returns>The zero-based index of the matching tuple, -1 if none matches.</returns>
        public Int32 GetTupleIndex(params Int32[] levels)
        {
            // This is a linear scan with element-wise comparison, so callers must pass levels in
            // the same sorted attribute order and level coding as the keys.
            return _tuples.Keys.IndexOf(k => k.SequenceEqual(levels));
        }

        public String GetValue(Int32[] levels)
        {
            // A null stored value comes back as the empty string, and callers never see null from
            // here.
            return _tuples[levels] ?? String.Empty;
        }

        public void SetValue(Int32[] levels, String value)
        {
            if(!_tuples.ContainsKey(levels)) 
                _tuples[levels] = String.Empty;

            // Setting an unknown level combination adds a new tuple. TupleCount then grows, and
            // the indices from GetTuple may shift.
            _tuples[levels] = value ?? String.Empty;
        }

        #region IXmlSerializable implementation

        /// <summary>
        /// IXmlSerializable expects null here.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();

            // The attributes must be read before ReadStartElement moves past the element that
            // holds them.
            this.Label = reader.GetAttribute("Label");
            // A missing Type attribute passes null to FromString.
            this.Type = reader.GetAttribute("Type").FromString<PricingTableType>();
            this.PriceAttribute = Convert.ToInt32(reader.GetAttribute("PriceAttribute"));

            // This must be captured before ReadStartElement, because afterwards the reader is no
            // longer on the start element.
            Boolean empty = reader.IsEmptyElement;

            //
            // Read all like items
            //
            reader.ReadStartElement();

            //
            // If it is an empty element, we need to return since we try to read the "next" end element...
            //
            if (empty)
            {
                // An empty element leaves ParticipatingAttributes and the tuples at their
                // constructor defaults.
                return;
            }

            //
            // Read the participating attributes
            //
            reader.ReadStartElement("ParticipatingAttributes");
            // The element order here must match WriteXml: ParticipatingAttributes first, then
            // Tuples.
            XmlSerializer attribserializer = new XmlSerializer(typeof(Int32[]));
            this.ParticipatingAttributes = (Int32[])attribserializer.Deserialize(reader);

            reader.ReadEndElement();

            //
            // Read the tuple container
            //
            reader.ReadStartElement("Tuples");
            XmlSerializer tupleserializer = new XmlSerializer(typeof(TupleTable<Int32, Int32, String>));
            this._tuples = (TupleTable<Int32, Int32, String>)(tupleserializer.Deserialize(reader));
            
            // Two end elements are read: this one closes Tuples and the next closes the outer
            // element.
            reader.ReadEndElement();

            //
            // Read the outer </PricingTable> element
            //
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // The serializer has already written the outer element. Only attributes and children
            // go here.
            writer.WriteAttributeString("Label", this.Label);
            writer.WriteAttributeString("Type", this.Type.ToString());
            writer.WriteAttributeString("PriceAttribute", this.PriceAttribute.ToString());

            writer.WriteStartElement("ParticipatingAttributes");
            XmlSerializer attribserializer = new XmlSerializer(typeof(Int32[]));
            attribserializer.Serialize(writer, ParticipatingAttributes);
            writer.WriteEndElement();

            writer.WriteStartElement("Tuples");
            XmlSerializer tupleserializer = new XmlSerializer(typeof(TupleTable<Int32, Int32, String>));
            tupleserializer.Serialize(writer, this._tuples);
            writer.WriteEndElement();
        }
        #endregion
    }
}
