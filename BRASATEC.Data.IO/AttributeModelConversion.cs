/*
 * Converts attribute models both ways between the older AttributeModel and the newer
 * Conjoint.Attributes model, copying attributes in index order with their labels, price flags,
 * levels and interactions. Variable types and coding methods pass through small maps in each
 * direction, so a round trip keeps only what both maps agree on. Rank order is not carried:
 * ToOlderModel sets None and ToNewerModel sets NotRanked.
 */
using System.Linq;
using BRASATEC.Data.Abstractions;
using BRASATEC.Data.Conjoint;
using NewModel = BRASATEC.Data.Conjoint.Attributes.Abstractions;

namespace BRASATEC.Data.IO
{
    /// <summary>
    /// Carries an attribute model between the older API the simulator edits and the newer one the
    /// utility providers and the simulation engine read. Part-worth attributes are categorical,
    /// linear ones continuous (one coefficient), and attributes without estimated parameters
    /// user-specified.
    /// </summary>
    public static class AttributeModelConversion
    {
        public static AttributeModel ToOlderModel(NewModel.IAttributeModel model)
        {
            var older = new AttributeModel();
            for (int a = 0; a < model.Count; a++)
            {
                var attribute = model[a];
                var coding = ToOlderCoding(model.AttributeCodingMethods[a]);
                // A newer Numeric type becomes Continuous and every other type becomes Integer, so
                // a Categorical attribute comes back as Integer.
                older.AddAttribute(new Conjoint.Attribute(attribute.Label,
                    attribute.VariableType == VariableType.Numeric ? VariableDataType.Continuous : VariableDataType.Integer,
                    AttributeRankOrder.None, attribute.IsPrice) { CodingMethod = coding });
                foreach (var level in attribute)
                {
                    // Levels are filed under index a, which matches the attribute just added
                    // because attributes are added in loop order.
                    older.AddAttributeLevel(a, level.Label, level.Value);
                }
            }

            foreach (var interaction in model.Interactions)
            {
                older.AddInteraction(interaction.Attribute1, interaction.Attribute2);
            }

            return older;
        }

        public static NewModel.IAttributeModel ToNewerModel(IAttributeModel model)
        {
            var newer = new Conjoint.Attributes.Core.AttributeModel();
            for (int a = 0; a < model.AttributeCount; a++)
            {
                var variabletype = model.GetAttributeVariableType(a);
                // Only Continuous becomes Numeric; Integer, Text and every other older type become
                // Categorical.
                var attribute = new NewModel.Attribute(model.GetAttributeLabel(a), NewModel.AttributeRankOrder.NotRanked,
                    variabletype != VariableDataType.Continuous, variabletype == VariableDataType.Continuous ? VariableType.Numeric : VariableType.Categorical)
                {
                    IsPrice = model.GetAttributeIsPrice(a)
                };
                for (int l = 0; l < model.GetAttributeLevelCount(a); l++)
                {
                    // useDefaults is false, so a level with no value stays NaN instead of turning
                    // into its 1-based position.
                    attribute.Add(new NewModel.AttributeLevel(model.GetAttributeLevelLabel(a, l), model.GetAttributeLevelValue(a, l, false)));
                }
                newer.Add(attribute);
                newer.AttributeCodingMethods[a] = ToNewerCoding(model.GetAttributeCodingMethod(a));
            }

            int attribute1 = 0, attribute2 = 0;
            for (int i = 0; i < model.InteractionCount; i++)
            {
                model.GetInteraction(i, ref attribute1, ref attribute2);
                newer.Interactions.Add(new NewModel.AttributeInteraction(attribute1, attribute2));
            }

            return newer;
        }

        /// <summary>
        /// Effect and DummyCoded become Categorical, Dummy becomes UserSpecified, and every other
        /// newer coding falls to Continuous.
        /// </summary>
        public static AttributeCodingMethod ToOlderCoding(NewModel.AttributeCodingMethod coding)
        {
            switch (coding)
            {
                case NewModel.AttributeCodingMethod.Effect:
                case NewModel.AttributeCodingMethod.DummyCoded:
                    return AttributeCodingMethod.Categorical;
                case NewModel.AttributeCodingMethod.Dummy:
                    return AttributeCodingMethod.UserSpecified;
                default:
                    return AttributeCodingMethod.Continuous;
            }
        }

        public static NewModel.AttributeCodingMethod ToNewerCoding(AttributeCodingMethod coding)
        {
            switch (coding)
            {
                // Categorical also covers its aliases Nominal, CategoricalVariable and
                // ExplodedDummyCoded, which share its value. Everything not listed, Effects and
                // Dummy included, becomes MonotonicLinear. Example round trip: older BTL goes to
                // Effect and comes back Categorical, and older Dummy goes to MonotonicLinear and
                // comes back Continuous.
                case AttributeCodingMethod.Categorical:
                case AttributeCodingMethod.BTL:
                    return NewModel.AttributeCodingMethod.Effect;
                case AttributeCodingMethod.UserSpecified:
                    return NewModel.AttributeCodingMethod.Dummy;
                default:
                    return NewModel.AttributeCodingMethod.MonotonicLinear;
            }
        }
    }
}
