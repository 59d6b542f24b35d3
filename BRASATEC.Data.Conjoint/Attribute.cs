/*
 * Holds the older model's attribute, which keeps its levels in a separate Levels list and carries
 * its own coding method, whereas the newer model's Attribute is its level list and AttributeModel
 * holds the codings.
 */
using System.Collections.Generic;

namespace BRASATEC.Data.Conjoint
{
    public class AttributeLevel
    {
        public string Label { get; set; }

        public double Value { get; set; }
    }

    /// <summary>
    /// An attribute of the older model: label, kind, rank order, price flag and its levels.
    /// </summary>
    public class Attribute
    {
        public Attribute()
        {
        }

        /// <summary>
        /// Chains with the Categorical data type. No constructor sets CodingMethod, which stays at
        /// its type's default until assigned.
        /// </summary>
        public Attribute(string label, AttributeRankOrder rankOrder = AttributeRankOrder.None, bool isPrice = false)
            : this(label, VariableDataType.Categorical, rankOrder, isPrice)
        {
        }

        public Attribute(string label, VariableDataType variableType, AttributeRankOrder rankOrder, bool isPrice)
        {
            Label = label;
            VariableType = variableType;
            RankOrder = rankOrder;
            IsPrice = isPrice;
        }

        public string Label { get; set; }

        public VariableDataType VariableType { get; set; }

        public AttributeRankOrder RankOrder { get; set; }

        public AttributeCodingMethod CodingMethod { get; set; }

        public bool IsPrice { get; set; }

        /// <summary>
        /// Get-only and created with the object, so Levels is never null; AddLevel appends to this
        /// same list.
        /// </summary>
        public List<AttributeLevel> Levels { get; } = new List<AttributeLevel>();

        public void AddLevel(AttributeLevel level)
        {
            Levels.Add(level);
        }
    }
}
