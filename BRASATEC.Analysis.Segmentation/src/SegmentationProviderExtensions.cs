/*
 * Looks up a category's value from a variable label and a category label. It scans every
 * demographic variable and returns the first matching category under any variable with that label,
 * so a later variable sharing the label is still searched. When nothing matches it throws a plain
 * Exception naming both labels; CrossMultipliedLogicBucketEvaluator relies on this lookup.
 */
using BRASATEC.Data.Demographics.Abstractions;
using BRASATEC.Extensions.Core;
using System;
using System.Diagnostics.CodeAnalysis;

namespace BRASATEC.Analysis.Segmentation
{
    [ExcludeFromCodeCoverage]
    internal static class SegmentationProviderExtensions
    {
        public static string GetCategoryValue(this IDemographicProvider demographicprovider, string variablelabel, string categorylabel)
        {
            foreach (DemographicVariable demographic in demographicprovider.DemographicVariables)
            {
                if (demographic.Label == variablelabel)
                {
                    foreach (var category in demographic.Categories)
                    {
                        if (category.Label == categorylabel)
                        {
                            return category.Value;
                        }
                    }
                }
            }

            throw new Exception("Cannot find category " + categorylabel + " in variable " + variablelabel);
        }
    }
}
