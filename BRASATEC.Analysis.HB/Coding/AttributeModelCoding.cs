using System.Linq;

namespace BRASATEC.Data.Conjoint
{
    /// <summary>
    /// How many design variables the estimators (159) code for an attribute model: a categorical
    /// attribute as many as its coding gives its levels, a piecewise one one per level but the
    /// first, a linear or log-linear one a single slope, summed and omitted ones none; an
    /// interaction the product of its two attributes' counts.
    /// </summary>
    public static class AttributeModelCoding
    {
        /// <summary>
        /// The attribute's main-effect variables, also when it takes part in an interaction.
        /// </summary>
        public static int GetCodedParameterCount(this IAttributeModel model, int attribute, VariableCodingMethod coding, bool attr_interaction_mains)
        {
            int levels = model.GetAttributeLevelCount(attribute);
            switch (model.GetAttributeCodingMethod(attribute))
            {
                case AttributeCodingMethod.Categorical:
                    return VariableCoder.GetCodedVariableLength(coding, levels);
                case AttributeCodingMethod.Piecewise:
                case AttributeCodingMethod.SummedPrice:
                    return levels - 1;
                case AttributeCodingMethod.Linear:
                case AttributeCodingMethod.LogLinear:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// All attributes' and interactions' variables, plus an intercept and a none variable
        /// when asked for.
        /// </summary>
        public static int GetCodedParameterCount(this IAttributeModel model, VariableCodingMethod coding, bool includeIntercept = false, bool considerNoneOption = false)
        {
            int count = Enumerable.Range(0, model.AttributeCount).Sum(a => model.GetCodedParameterCount(a, coding, true));
            for (int i = 0; i < model.InteractionCount; i++)
            {
                int attribute1 = 0, attribute2 = 0;
                model.GetInteraction(i, ref attribute1, ref attribute2);
                count += model.GetCodedParameterCount(attribute1, coding, true) * model.GetCodedParameterCount(attribute2, coding, true);
            }

            return count + (includeIntercept ? 1 : 0) + (considerNoneOption ? 1 : 0);
        }

        public static int AddAttribute(this IAttributeModel model, string label, VariableDataType variableType, AttributeCodingMethod codingMethod, AttributeRankOrder rankOrder, bool isPrice)
        {
            int attribute = model.AddAttribute(label, variableType, codingMethod, rankOrder);
            model.SetAttributeIsPrice(attribute, isPrice);
            return attribute;
        }
    }

    /// <summary>
    /// Finds an attribute's design variables in an effects-coded design, whose variables run
    /// attribute by attribute.
    /// </summary>
    public class EffectsParameterIndexHelper
    {
        private int[] aiOffsets;

        private EffectsParameterIndexHelper() { }

        public static EffectsParameterIndexHelper Create(IAttributeModel model)
        {
            var helper = new EffectsParameterIndexHelper { aiOffsets = new int[model.AttributeCount] };
            for (int a = 1; a < model.AttributeCount; a++)
                helper.aiOffsets[a] = helper.aiOffsets[a - 1] + model.GetCodedParameterCount(a - 1, VariableCodingMethod.Effects, true);
            return helper;
        }

        /// <summary>
        /// The column of the attribute's given variable.
        /// </summary>
        public int GetIndex(int attribute, int parameter)
        {
            return aiOffsets[attribute] + parameter;
        }
    }
}
