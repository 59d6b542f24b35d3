/*
 * Keeps the older attribute table and the attribute model built on it. AttributeTable stores
 * Attribute objects and answers IAttributeInfo calls by attribute and level index; AttributeModel
 * reads coding and rank order from those same objects and keeps interactions apart as index pairs.
 * A level value of NaN means none: getters with useDefaults set report its 1-based position, while
 * copying and comparing use the raw value.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Data.Conjoint
{
    /// <summary>
    /// A list of attributes that implements IAttributeInfo.
    /// </summary>
    public class AttributeTable : IAttributeInfo
    {
        /// <summary>
        /// Public so that a table is stored in a project file as XML.
        /// </summary>
        public List<Attribute> Attributes { get; } = new List<Attribute>();

        /// <summary>
        /// A copy of another table's attributes and levels.
        /// </summary>
        public static AttributeTable Create(IAttributeInfo source)
        {
            // Always a plain AttributeTable, even for a model source: codings and rank orders
            // travel on the copied attributes, but the source's interactions are not carried over.
            var table = new AttributeTable();
            table.CopyFrom(source);
            return table;
        }

        protected void CopyFrom(IAttributeInfo source)
        {
            for (int a = 0; a < source.AttributeCount; a++)
            {
                var attribute = new Attribute(source.GetAttributeLabel(a), source.GetAttributeVariableType(a), AttributeRankOrder.None, source.GetAttributeIsPrice(a));
                // Rank order stays None and coding stays at its default unless the source is also
                // a model that supplies them.
                if (source is IAttributeModel model)
                {
                    attribute.RankOrder = model.GetAttributeRankOrder(a);
                    attribute.CodingMethod = model.GetAttributeCodingMethod(a);
                }

                // Values are read with useDefaults false, so a NaN level stays NaN in the copy
                // instead of becoming its position.
                for (int l = 0; l < source.GetAttributeLevelCount(a); l++)
                    attribute.AddLevel(new AttributeLevel { Label = source.GetAttributeLevelLabel(a, l), Value = source.GetAttributeLevelValue(a, l, false) });
                AddAttribute(attribute);
            }
        }

        public int AttributeCount => Attributes.Count;

        public void AddAttribute(Attribute attribute)
        {
            Attributes.Add(attribute);
        }

        public string GetAttributeLabel(int attribute) => Attributes[attribute].Label;

        public void SetAttributeLabel(int attribute, string label) => Attributes[attribute].Label = label;

        public int GetAttributeLevelCount(int attribute) => Attributes[attribute].Levels.Count;

        public string GetAttributeLevelLabel(int attribute, int level) => Attributes[attribute].Levels[level].Label;

        public void SetAttributeLevelLabel(int attribute, int level, string label) => Attributes[attribute].Levels[level].Label = label;

        public string[] GetAttributeLevelLabels(int attribute) => Attributes[attribute].Levels.Select(l => l.Label).ToArray();

        public double GetAttributeLevelValue(int attribute, int level, bool useDefaults = true)
        {
            double value = Attributes[attribute].Levels[level].Value;
            // Example: level index 2 holding NaN gives 3 with useDefaults set and NaN with it
            // cleared; a set value is returned as is either way.
            return useDefaults && double.IsNaN(value) ? level + 1 : value;
        }

        public double[] GetAttributeLevelValues(int attribute, bool useDefaults = true)
        {
            return Enumerable.Range(0, GetAttributeLevelCount(attribute)).Select(l => GetAttributeLevelValue(attribute, l, useDefaults)).ToArray();
        }

        public void SetAttributeLevelValue(int attribute, int level, double value) => Attributes[attribute].Levels[level].Value = value;

        public bool GetAttributeIsPrice(int attribute) => Attributes[attribute].IsPrice;

        public void SetAttributeIsPrice(int attribute, bool isPrice) => Attributes[attribute].IsPrice = isPrice;

        public VariableDataType GetAttributeVariableType(int attribute) => Attributes[attribute].VariableType;

        public void SetAttributeVariableType(int attribute, VariableDataType variableType) => Attributes[attribute].VariableType = variableType;

        /// <summary>
        /// Returns false, and stops, when other is null or differs in attribute count or in any
        /// attribute's level count; otherwise true, with the flags telling whether any attribute or
        /// level label, or any raw level value, differs.
        /// </summary>
        public bool AreCompatible(IAttributeInfo other, ref bool labelMismatch, ref bool valueMismatch)
        {
            labelMismatch = false;
            valueMismatch = false;
            if (other == null || other.AttributeCount != AttributeCount)
                return false;

            for (int a = 0; a < AttributeCount; a++)
            {
                if (other.GetAttributeLevelCount(a) != GetAttributeLevelCount(a))
                    return false;

                labelMismatch |= other.GetAttributeLabel(a) != GetAttributeLabel(a) || !other.GetAttributeLevelLabels(a).SequenceEqual(GetAttributeLevelLabels(a));
                // SequenceEqual uses double.Equals, for which NaN equals NaN: two unset levels
                // match, but NaN against 1 is a mismatch though both report 1 with defaults.
                valueMismatch |= !other.GetAttributeLevelValues(a, false).SequenceEqual(GetAttributeLevelValues(a, false));
            }

            return true;
        }

        /// <summary>
        /// Same shape check, but lists the indices of differing attributes; only level labels are
        /// compared here, not the attribute's own label. Both arrays are assigned only on a true
        /// return.
        /// </summary>
        public bool AreCompatible(IAttributeInfo other, ref int[] labelMismatches, ref int[] valueMismatches)
        {
            if (other == null || other.AttributeCount != AttributeCount)
                return false;

            var labels = new List<int>();
            var values = new List<int>();
            for (int a = 0; a < AttributeCount; a++)
            {
                if (other.GetAttributeLevelCount(a) != GetAttributeLevelCount(a))
                    return false;

                if (!other.GetAttributeLevelLabels(a).SequenceEqual(GetAttributeLevelLabels(a)))
                    labels.Add(a);
                if (!other.GetAttributeLevelValues(a, false).SequenceEqual(GetAttributeLevelValues(a, false)))
                    values.Add(a);
            }

            labelMismatches = labels.ToArray();
            valueMismatches = values.ToArray();
            return true;
        }
    }

    /// <summary>
    /// The older attribute model: attributes with codings and rank orders, and interactions.
    /// </summary>
    public class AttributeModel : AttributeTable, IAttributeModel
    {
        /// <summary>
        /// Each pair holds two attribute indices, kept as given and in the order added.
        /// </summary>
        private readonly List<(int, int)> _interactions = new List<(int, int)>();

        /// <summary>
        /// A model of attributes with the given level counts. Missing labels become "Attribute n"
        /// and "Level n", missing values the level positions 1..n, missing codings Effects.
        /// </summary>
        public static AttributeModel Create(int[] levelCounts, string[] attributeLabels = null, AttributeCodingMethod[] uniCodings = null,
            string[][] levelLabels = null, double[][] levelValues = null, int[][] interactions = null)
        {
            var model = new AttributeModel();
            // Each optional array given needs an entry for every attribute and level. Example:
            // levelCounts {3, 2} alone gives Attribute 1 with Level 1..3 valued 1, 2, 3 and
            // Attribute 2 with Level 1..2 valued 1, 2.
            for (int a = 0; a < levelCounts.Length; a++)
            {
                // The ?? applies only when uniCodings itself is null; a given array's entry is
                // used as it is.
                model.AddAttribute(attributeLabels?[a] ?? "Attribute " + (a + 1), VariableDataType.Categorical,
                    uniCodings?[a] ?? AttributeCodingMethod.Effects, AttributeRankOrder.None);
                for (int l = 0; l < levelCounts[a]; l++)
                {
                    // Within a given levelLabels a null label becomes "Level n", but a null inner
                    // array throws; a given levelValues entry is used as is, NaN included.
                    model.AddAttributeLevel(a, levelLabels?[a][l] ?? "Level " + (l + 1), levelValues?[a][l] ?? l + 1);
                }
            }

            if (interactions != null)
            {
                foreach (var pair in interactions)
                    model.AddInteraction(pair[0], pair[1]);
            }

            return model;
        }

        public AttributeCodingMethod GetAttributeCodingMethod(int attribute) => Attributes[attribute].CodingMethod;

        public AttributeRankOrder GetAttributeRankOrder(int attribute) => Attributes[attribute].RankOrder;

        public int InteractionCount => _interactions.Count;

        public void GetInteraction(int interaction, ref int attribute1, ref int attribute2)
        {
            (attribute1, attribute2) = _interactions[interaction];
        }

        public void AddInteraction(int attribute1, int attribute2)
        {
            _interactions.Add((attribute1, attribute2));
        }

        /// <summary>
        /// Removes by position, so later interactions move down one index.
        /// </summary>
        public void RemoveInteraction(int interaction)
        {
            _interactions.RemoveAt(interaction);
        }

        /// <summary>
        /// Returns the new attribute's index, which AddAttributeLevel then takes; IsPrice starts
        /// false.
        /// </summary>
        public int AddAttribute(string label, VariableDataType variableType, AttributeCodingMethod codingMethod, AttributeRankOrder rankOrder)
        {
            AddAttribute(new Attribute(label, variableType, rankOrder, false) { CodingMethod = codingMethod });
            return AttributeCount - 1;
        }

        public void AddAttributeLevel(int attribute, string label, double value)
        {
            Attributes[attribute].AddLevel(new AttributeLevel { Label = label, Value = value });
        }
    }
}
