using System;

namespace BRASATEC.Data.Conjoint
{
    public static class AttributeInfoExtensions
    {
        /// <summary>
        /// A model with the table's labels, values and price flags and the utility run's codings,
        /// rank orders and interactions, for reading a run's utilities against the exercise's
        /// attributes.
        /// </summary>
        public static IAttributeModel MergeModels(this IAttributeInfo table, IAttributeModel model)
        {
            if (table.AttributeCount != model.AttributeCount)
            {
                throw new Exception("The attribute tables are not compatible.");
            }

            var merged = new AttributeModel();
            for (int a = 0; a < table.AttributeCount; a++)
            {
                merged.AddAttribute(new Attribute(table.GetAttributeLabel(a), table.GetAttributeVariableType(a), model.GetAttributeRankOrder(a), table.GetAttributeIsPrice(a))
                {
                    CodingMethod = model.GetAttributeCodingMethod(a)
                });
                for (int l = 0; l < table.GetAttributeLevelCount(a); l++)
                {
                    merged.AddAttributeLevel(a, table.GetAttributeLevelLabel(a, l), table.GetAttributeLevelValue(a, l, false));
                }
            }

            int attribute1 = 0, attribute2 = 0;
            for (int i = 0; i < model.InteractionCount; i++)
            {
                model.GetInteraction(i, ref attribute1, ref attribute2);
                merged.AddInteraction(attribute1, attribute2);
            }

            return merged;
        }
    }
}
