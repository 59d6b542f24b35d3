using System;
using System.Collections.Generic;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;

namespace BRASATEC.Analysis.Utilities.Conjoint.UtilityConversion
{ 
    /// <summary>
    /// This static class provides methods to convert utilities computed from a model
    /// to other scales.
    /// 
    /// The methods defined here include:
    /// ZeroCenter: Subtracts the average from each utility in a summative attribute and in each interaction.
    /// The sum of the subtracted averages is removed from the 'NONE' utility when that option is present.
    /// The relative size of the utilities within each attribute is preserved.
    /// 
    /// ZeroFloor: Subtracts the minimum utility within each attribute from all the utilities within each summative attribute. 
    /// This makes the minimum utility within each attribute 0 but it preserves the relative magnitudes of 
    /// utility within each attribute and it preserves the interpretation of the utilities.
    /// 
    /// Points: First ZeroFloor() is called. Afterwards, all utilities are multiplied by a factor so that the
    /// utilities of the summative attributes sum up to 100 times the number of counted attributes.
    /// 
    /// Diffs: First ZeroFloor() is called. Afterwards, all utilities are multiplied by a factor so that the
    /// ranges of the attributes sum up to 100 times the number of counted attributes. The relative magnitude
    /// of the ranges is maintained, so their ordering is the same ordering as the importance of the attributes.
    /// 
    /// ZeroCenteredDiffs: First, ZeroCenter() is called. Afterwards, the same procedure is used as in Diffs(), but using 
    /// zero-centered utilities instead of ones determined by ZeroFloor().
    /// </summary>
    public static class ConjointUtilityRescalingMethods
    {
        /// <summary>
        /// This method is used to zero center the utilities passed in.
        /// </summary>
        /// <param name="model">The attribute model that the utilities were fit to.</param>
        /// <param name="noneOption">True if the 'NONE' option was a part of the survey, false otherwise.</param>
        /// <param name="variableCount">The number of variables (i.e. coefficients) expected to be a part of the utilities.</param>
        /// <param name="adUtilities">The utilities that are to be converted to the zero-centered utilities. Returns
        /// the converted utilities.</param>
        public static void ZeroCenter(IAttributeModel model, bool noneOption, int variableCount, ref double[] adUtilities)
        {
            // dSum collects every mean that is removed, so the 'NONE' term can be shifted by the
            // same total.
            double dSum = 0;
            int nIndex = 0;
            for (int i = 0; i < model.Count; i++)
            {
                AttributeCodingMethod eCodingMethod = model.AttributeCodingMethods[i];
                // PRICE uses no slot here, and DUMMY is centered like SUMMATIVE.
                switch (eCodingMethod)
                {
                    case AttributeCodingMethod.PRICE:
                        break;
                    case AttributeCodingMethod.SUMMATIVE:
                    case AttributeCodingMethod.DUMMY:
                        double dMean = 0;
                        for (int j = 0; j < model[i].Count; j++)
                            dMean += adUtilities[nIndex + j];

                        // The attribute must have at least one level. Zero levels give a 0/0 NaN
                        // mean.
                        dMean /= model[i].Count;
                        for (int j = 0; j < model[i].Count; j++)
                            adUtilities[nIndex + j] -= dMean;

                        // This keeps the totals for each alternative the same compared to 'NONE'.
                        // For example, levels 1 and 3 have mean 2, and 2 is removed from the
                        // 'NONE' utility as well.
                        dSum += dMean;
                        nIndex += model[i].Count;
                        break;
                    case AttributeCodingMethod.CATEGORICAL:
                    case AttributeCodingMethod.CONTINUOUS:
                    case AttributeCodingMethod.QUANTITATIVE:
                        nIndex++;
                        break;
                }
            }

            // Interaction terms follow all the attribute slots. Terms with a count of 1 are
            // skipped but still advance nIndex.
            for (int i = 0; i < model.Interactions.Count; i++)
            {
                int nTermCount = model.GetInteractionTermCount(i);
                if (nTermCount > 1)
                {
                    double dMean = 0;
                    for (int j = 0; j < nTermCount; j++)
                        dMean += adUtilities[nIndex + j];

                    dMean /= nTermCount;
                    for (int j = 0; j < nTermCount; j++)
                        adUtilities[nIndex + j] -= dMean;

                    dSum += dMean;
                }
                nIndex += nTermCount;
            }

            // This assumes the 'NONE' utility is the last coded variable.
            if (noneOption)
                adUtilities[variableCount - 1] -= dSum;
        }

        /// <summary>
        /// This method is used to zero-floor the utilities passed in.
        /// </summary>
        /// <param name="model">The attribute model that the utilities were fit to.</param>
        /// <param name="adUtilities">The utilities that are to be converted to the zero-floored utilities. Returns
        /// the converted utilities.</param>
        public static void ZeroFloor(IAttributeModel model, ref double[] adUtilities)
        {
            // Only SUMMATIVE attributes and interactions are shifted. Single coefficients keep
            // their value because their scale carries meaning.
            var nIndex = 0;
            for (int i = 0; i < model.Count; i++)
            {
                AttributeCodingMethod eCodingMethod = model.AttributeCodingMethods[i];
                switch (eCodingMethod)
                {
                    // DUMMY and QUANTITATIVE are not floored, but their slots are passed as in
                    // ZeroCenter.
                    case AttributeCodingMethod.DUMMY:
                        nIndex += model[i].Count;
                        break;
                    case AttributeCodingMethod.PRICE:
                        break;
                    case AttributeCodingMethod.SUMMATIVE:
                        // The minimum level becomes 0. For example, -2, 1 and 4 become 0, 3 and 6.
                        double dMin = adUtilities[nIndex];
                        for (int j = 0; j < model[i].Count; j++)
                            dMin = Math.Min(dMin, adUtilities[nIndex + j]);
                        for (int j = 0; j < model[i].Count; j++)
                            adUtilities[nIndex + j] -= dMin;

                        nIndex += model[i].Count;
                        break;
                    case AttributeCodingMethod.CATEGORICAL:
                    case AttributeCodingMethod.CONTINUOUS:
                    case AttributeCodingMethod.QUANTITATIVE:
                        nIndex++;
                        break;
                }
            }
            for (int i = 0; i < model.Interactions.Count; i++)
            {
                int nTermCount = model.GetInteractionTermCount(i);
                if (nTermCount > 1)
                {
                    double dMin = adUtilities[nIndex];
                    for (int j = 0; j < nTermCount; j++)
                        dMin = Math.Min(dMin, adUtilities[nIndex + j]);
                    for (int j = 0; j < nTermCount; j++)
                        adUtilities[nIndex + j] -= dMin;
                }
                nIndex += nTermCount;
            }
        }

        /// <summary>
        /// This method is used to convert the given utilities (<paramref name="adUtilities"/> to points, given
        /// the attribute model (<paramref name="model"/>).
        /// </summary>
        /// <param name="model">The attribute model that the utilities were fit to.</param>
        /// <param name="variableCount">The number of variables expected in the utilities.</param>
        /// <param name="adUtilities">The utilities to convert to points. Returns the converted points.</param>
        public static void Points(IAttributeModel model, int variableCount, ref double[] adUtilities)
        {
            // Flooring first makes the summed utilities non-negative, so the factor is positive.
            ZeroFloor(model, ref adUtilities);
            double dSum = 0;
            double dCount = 0;
            int nIndex = 0;
            for (int i = 0; i < model.Count; i++)
            {
                if (model.AttributeCodingMethods[i] == AttributeCodingMethod.SUMMATIVE)
                {
                    for (int j = 0; j < model[i].Count; j++)
                        dSum += adUtilities[nIndex++];
                }
                else if (model.AttributeCodingMethods[i] == AttributeCodingMethod.DUMMY)
                    nIndex += model[i].Count;
                else if (model.AttributeCodingMethods[i] != AttributeCodingMethod.PRICE)
                    nIndex++;

                // Every non-PRICE attribute is counted, including those that add nothing to dSum.
                if (model.AttributeCodingMethods[i] != AttributeCodingMethod.PRICE)
                    dCount++;
            }

            double dFactor = 0;
            // For example, two counted attributes whose floored levels sum to 8 give a factor of
            // 100 * 2 / 8 = 25. When the sum is zero the factor is 0, and every utility, including
            // 'NONE', becomes 0.
            if (dSum != 0)
                dFactor = 100 * dCount / dSum;

            // The whole array is scaled, including interactions and 'NONE', so that ratios are
            // kept.
            for (int i = 0; i < variableCount; i++)
                adUtilities[i] *= dFactor;
        }

        /// <summary>
        /// This method is used to convert the given utilities (<paramref name="adUtilities"/> to diffs, given
        /// the attribute model (<paramref name="model"/>).
        /// </summary>
        /// <param name="model">The attribute model that the utilities were fit to.</param>
        /// <param name="variableCount">The number of variables expected in the utilities.</param>
        /// <param name="userSpecifiedMinMax">If any continuous attributes have been modeled using user-specified
        /// min and max bounds, then this input is required and should contain those bounds.</param>
        /// <param name="adUtilities">The utilities to convert to diffs. Returns the converted diffs.</param>
        /// <exception cref="Exception">Thrown if user-specified data was not supplied for the 
        /// user-specified continuous data required to convert the utilities to diffs.</exception>
        public static void Diffs(IAttributeModel model, int variableCount, IDictionary<int, (double min,double max)> userSpecifiedMinMax, ref double[] adUtilities)
        {
            // After flooring, each summative range equals its maximum. The ranges themselves do
            // not change.
            ZeroFloor(model, ref adUtilities);
            double dSum = 0;
            double dCount = 0;
            int nIndex = 0;
            for (int i = 0; i < model.Count; i++)
            {
                if (model.AttributeCodingMethods[i] == AttributeCodingMethod.SUMMATIVE || model.AttributeCodingMethods[i] == AttributeCodingMethod.DUMMY)
                {
                    double dMinUtility = adUtilities[nIndex];
                    double dMaxUtility = adUtilities[nIndex];
                    for (int j = 0; j < model[i].Count; j++, nIndex++)
                    {
                        dMinUtility = Math.Min(dMinUtility, adUtilities[nIndex]);
                        dMaxUtility = Math.Max(dMaxUtility, adUtilities[nIndex]);
                    }
                    dSum += dMaxUtility - dMinUtility;
                }
                else if (model.AttributeCodingMethods[i] == AttributeCodingMethod.CONTINUOUS)
                {
                    if (userSpecifiedMinMax != null && userSpecifiedMinMax.ContainsKey(i))
                    {
                        (double min,double max) = userSpecifiedMinMax[i];
                        // This uses the same span-times-coefficient measure as GetImportances, so
                        // the scaled ranges are in proportion to the importances.
                        dSum += (max - min) * Math.Abs(adUtilities[nIndex++]);
                    }
                    else
                        throw new Exception($"The user-specifed data is missing for attribute {i + 1}");
                }
                else if (model.AttributeCodingMethods[i] != AttributeCodingMethod.PRICE)
                {
                    double dMinValue = model[i][0].Value;
                    double dMaxValue = model[i][0].Value;
                    for (int j = 0; j < model[i].Count; j++)
                    {
                        dMinValue = Math.Min(dMinValue, model[i][j].Value);
                        dMaxValue = Math.Max(dMaxValue, model[i][j].Value);
                    }
                    dSum += (dMaxValue - dMinValue) * Math.Abs(adUtilities[nIndex++]);
                }

                if (model.AttributeCodingMethods[i] != AttributeCodingMethod.PRICE)
                    dCount++;
            }

            double dFactor = 0;
            // After scaling, the counted ranges sum to 100 times the number of non-PRICE
            // attributes. For example, ranges 3 and 1 across two attributes give a factor of 50,
            // so the ranges become 150 and 50.
            if (dSum != 0)
                dFactor = 100 * dCount / dSum;

            for (int i = 0; i < variableCount; i++)
                adUtilities[i] *= dFactor;
        }

        /// <summary>
        /// This method is used to convert the given utilities (<paramref name="adUtilities"/> to zero-centered diffs, given
        /// the attribute model (<paramref name="model"/>).
        /// </summary>
        /// <param name="model">The attribute model that the utilities were fit to.</param>
        /// <param name="noneOption">True if the 'NONE' option was a part of the survey, false otherwise.</param>
        /// <param name="variableCount">The number of variables expected in the utilities.</param>
        /// <param name="userSpecifiedMinMax">If any continuous attributes have been modeled using user-specified
        /// min and max bounds, then this input is required and should contain those bounds.</param>
        /// <param name="adUtilities">The utilities to convert to zero-centered diffs. Returns the converted diffs.</param>
        /// <exception cref="Exception">Thrown if user-specified data was not supplied for the 
        /// user-specified continuous data required to convert the utilities to zero-centered diffs.</exception>
        public static void ZeroCenteredDiffs(IAttributeModel model, bool noneOption, int variableCount, IDictionary<int, (double min,double max)> userSpecifiedMinMax, ref double[] adUtilities)
        {
            // Centering does not change the ranges, so dSum matches what Diffs would compute. Only
            // the levels differ, each by a constant for its attribute.
            ZeroCenter(model, noneOption, variableCount, ref adUtilities);

            double dSum = 0;
            double dCount = 0;
            int nIndex = 0;
            for (int i = 0; i < model.Count; i++)
            {
                if (model.AttributeCodingMethods[i] == AttributeCodingMethod.SUMMATIVE || model.AttributeCodingMethods[i] == AttributeCodingMethod.DUMMY)
                {
                    double dMinUtility = adUtilities[nIndex];
                    double dMaxUtility = adUtilities[nIndex];
                    for (int j = 0; j < model[i].Count; j++, nIndex++)
                    {
                        dMinUtility = Math.Min(dMinUtility, adUtilities[nIndex]);
                        dMaxUtility = Math.Max(dMaxUtility, adUtilities[nIndex]);
                    }
                    dSum += dMaxUtility - dMinUtility;
                }
                else if (model.AttributeCodingMethods[i] == AttributeCodingMethod.CONTINUOUS)
                {
                    if (userSpecifiedMinMax != null && userSpecifiedMinMax.ContainsKey(i))
                    {
                        (double min, double max) = userSpecifiedMinMax[i];
                        dSum += (max - min) * Math.Abs(adUtilities[nIndex++]);
                    }
                    else
                        throw new Exception($"The user-specifed data is missing for attribute {i + 1}");
                }
                else if (model.AttributeCodingMethods[i] != AttributeCodingMethod.PRICE)
                {
                    double dMinValue = model[i][0].Value;
                    double dMaxValue = model[i][0].Value;
                    for (int j = 0; j < model[i].Count; j++)
                    {
                        dMinValue = Math.Min(dMinValue, model[i][j].Value);
                        dMaxValue = Math.Max(dMaxValue, model[i][j].Value);
                    }
                    dSum += (dMaxValue - dMinValue) * Math.Abs(adUtilities[nIndex++]);
                }

                if (model.AttributeCodingMethods[i] != AttributeCodingMethod.PRICE)
                    dCount++;
            }

            double dFactor = 0;
            // When every range is zero the factor is 0, so the whole result, including the 'NONE'
            // term, is zeroed.
            if (dSum != 0)
                dFactor = 100 * dCount / dSum;

            for (int i = 0; i < variableCount; i++)
                adUtilities[i] *= dFactor;
        }
    }
}
