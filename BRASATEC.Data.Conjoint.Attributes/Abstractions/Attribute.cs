/*
 * Holds the newer model's attribute classes. An Attribute is itself the list of its AttributeLevel
 * items, so level order is list order and a level's index is its position. An AttributeInteraction
 * holds no reference to attributes, only their two int positions in the model's list.
 */
using System.Collections.Generic;
using BRASATEC.Data.Abstractions;

namespace BRASATEC.Data.Conjoint.Attributes.Abstractions
{
    /// <summary>
    /// An attribute: its levels in order, with its label and kind.
    /// </summary>
    public class Attribute : List<AttributeLevel>
    {
        public Attribute() { }

        /// <summary>
        /// IsPrice is not among the parameters and stays false until set on its own.
        /// </summary>
        public Attribute(string label, AttributeRankOrder rankOrder, bool isDiscrete, VariableType variableType)
        {
            Label = label;
            RankOrder = rankOrder;
            IsDiscrete = isDiscrete;
            VariableType = variableType;
        }

        public string Label { get; set; }

        public VariableType VariableType { get; set; }

        public AttributeRankOrder RankOrder { get; set; }

        public bool IsPrice { get; set; }

        public bool IsDiscrete { get; set; }
    }

    public class AttributeLevel
    {
        public AttributeLevel() { }

        public AttributeLevel(string label, double value)
        {
            Label = label;
            Value = value;
        }

        public string Label { get; set; }

        /// <summary>
        /// NaN marks a level without a value; GetLevelValues then reports the level's 1-based
        /// position instead.
        /// </summary>
        public double Value { get; set; }
    }

    /// <summary>
    /// An interaction between two attributes, by their indices.
    /// </summary>
    public class AttributeInteraction
    {
        public AttributeInteraction() { }

        public AttributeInteraction(int attribute1, int attribute2)
        {
            Attribute1 = attribute1;
            Attribute2 = attribute2;
        }

        public int Attribute1 { get; set; }

        public int Attribute2 { get; set; }

        /// <summary>
        /// Returns a new object with the same two indices, so editing the copy leaves the original
        /// unchanged.
        /// </summary>
        public AttributeInteraction Clone()
        {
            return new AttributeInteraction(Attribute1, Attribute2);
        }
    }
}
