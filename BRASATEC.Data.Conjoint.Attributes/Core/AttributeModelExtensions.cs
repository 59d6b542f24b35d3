using System.Linq;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.VariableCoding.Abstractions;

namespace BRASATEC.Data.Conjoint.Attributes.Core.Extensions
{
    public static class AttributeModelExtensions
    {
        /// <summary>
        /// The number of coded utilities the attribute owns: one per level for part-worth
        /// codings (one less without an intercept), two for quadratic, none for excluded
        /// attributes, else one.
        /// </summary>
        public static int GetTermCount(this IAttributeModel model, int attribute, bool includeIntercept = true)
        {
            switch (model.AttributeCodingMethods[attribute])
            {
                case AttributeCodingMethod.Categorical:
                case AttributeCodingMethod.Numerical_Part_Worth:
                case AttributeCodingMethod.PriceAsPredictor:
                    return includeIntercept ? model[attribute].Count : model[attribute].Count - 1;
                case AttributeCodingMethod.Numerical_Interaction:
                    return 0;
                case AttributeCodingMethod.Quadratic:
                    return 2;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// The number of coded utilities of the interaction: the product of both attributes'
        /// term counts (3 levels by a linear attribute gives 3).
        /// </summary>
        public static int GetInteractionTermCount(this IAttributeModel model, int interaction)
        {
            var x = model.Interactions[interaction];
            return model.GetTermCount(x.Attribute1) * model.GetTermCount(x.Attribute2);
        }

        /// <summary>
        /// The length of a coded utility vector: the attributes, the interactions, and the none
        /// utility last when there is one.
        /// </summary>
        public static int GetCodedParameterCount(this IAttributeModel model, bool noneOption)
        {
            return model.GetCodedParameterCount(VariableCodingMethod.Effects, true, noneOption);
        }

        /// <summary>
        /// As above; without an intercept a part-worth attribute loses one utility, the level its
        /// coding leaves out.
        /// </summary>
        public static int GetCodedParameterCount(this IAttributeModel model, VariableCodingMethod coding, bool includeIntercept, bool considerNoneOption)
        {
            int count = Enumerable.Range(0, model.Count).Sum(a => model.GetTermCount(a, includeIntercept));
            count += Enumerable.Range(0, model.Interactions.Count).Sum(i => model.GetInteractionTermCount(i));
            return considerNoneOption ? count + 1 : count;
        }

        /// <summary>
        /// The level values in level order; a level without a value (NaN) counts as its
        /// 1-based position when useDefaults is set.
        /// </summary>
        public static double[] GetLevelValues(this Attribute attribute, bool useDefaults = true)
        {
            return attribute.Select((l, i) => useDefaults && double.IsNaN(l.Value) ? i + 1 : l.Value).ToArray();
        }

        public static string[] GetLevelLabels(this Attribute attribute)
        {
            return attribute.Select(l => l.Label).ToArray();
        }

        /// <summary>
        /// True when the level values are the default 1, 2, ... n.
        /// </summary>
        public static bool AreLevelValuesDefaults(this Attribute attribute)
        {
            return attribute.Select((l, i) => l.Value == i + 1).All(x => x);
        }

        /// <summary>
        /// True when the attribute is a continuous one whose two levels hold a user-specified
        /// minimum and maximum.
        /// </summary>
        public static bool AppearsUserSpecified(this IAttributeModel model, int attribute)
        {
            return model.AttributeCodingMethods[attribute] == AttributeCodingMethod.CONTINUOUS && model[attribute].Count == 2;
        }
    }
}
