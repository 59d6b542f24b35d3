using System.Collections.Generic;

namespace BRASATEC.Data.Conjoint
{
    /// <summary>
    /// The attributes of a study and their levels, read and edited by index.
    /// </summary>
    public interface IAttributeInfo
    {
        int AttributeCount { get; }

        string GetAttributeLabel(int attribute);

        void SetAttributeLabel(int attribute, string label);

        int GetAttributeLevelCount(int attribute);

        string GetAttributeLevelLabel(int attribute, int level);

        void SetAttributeLevelLabel(int attribute, int level, string label);

        string[] GetAttributeLevelLabels(int attribute);

        /// <summary>
        /// A level without a value (NaN) counts as its 1-based position when useDefaults is set.
        /// </summary>
        double GetAttributeLevelValue(int attribute, int level, bool useDefaults = true);

        double[] GetAttributeLevelValues(int attribute, bool useDefaults = true);

        void SetAttributeLevelValue(int attribute, int level, double value);

        bool GetAttributeIsPrice(int attribute);

        void SetAttributeIsPrice(int attribute, bool isPrice);

        VariableDataType GetAttributeVariableType(int attribute);

        void SetAttributeVariableType(int attribute, VariableDataType variableType);

        /// <summary>
        /// True when both have the same attributes with the same level counts; the flags tell
        /// whether labels or values differ as well.
        /// </summary>
        bool AreCompatible(IAttributeInfo other, ref bool labelMismatch, ref bool valueMismatch);

        /// <summary>
        /// The same test; the arrays list the attributes whose level labels or level values differ.
        /// </summary>
        bool AreCompatible(IAttributeInfo other, ref int[] labelMismatches, ref int[] valueMismatches);
    }

    /// <summary>
    /// The attributes with the way each is coded and ordered, and the interactions.
    /// </summary>
    public interface IAttributeModel : IAttributeInfo
    {
        AttributeCodingMethod GetAttributeCodingMethod(int attribute);

        AttributeRankOrder GetAttributeRankOrder(int attribute);

        int InteractionCount { get; }

        void GetInteraction(int interaction, ref int attribute1, ref int attribute2);

        void AddInteraction(int attribute1, int attribute2);

        void RemoveInteraction(int interaction);

        int AddAttribute(string label, VariableDataType variableType, AttributeCodingMethod codingMethod, AttributeRankOrder rankOrder);

        void AddAttributeLevel(int attribute, string label, double value);
    }
}
