/*
 * Rescales respondent utility vectors by one of five methods and derives attribute importances,
 * both for a single vector and as weighted averages with standard deviations across many records.
 * A vector is laid out attribute by attribute: one slot per level for categorical and part-worth
 * attributes, one slot for other numeric codings, and then the interaction terms. With the None
 * option on, the last slot is treated as the None utility. UtilityRescaler collects records
 * through AddRecord and computes averages only when asked, caching them until the next record
 * arrives. The transformations themselves live in UtilityRescalingMethods, whose methods rewrite
 * the array they are given. Diffs-style methods and importances need a user range for every
 * piecewise-linear attribute and throw without one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Analysis.Mathematics.Core.Statistics;
using BRASATEC.Analysis.Mathematics.Statistics;
using BRASATEC.Analysis.Utilities.UtilityConversion.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Extensions.Core;
using Attribute = BRASATEC.Data.Conjoint.Attributes.Abstractions.Attribute;


namespace BRASATEC.Analysis.Utilities.UtilityConversion.Core
{
    /// <summary>
    /// Keeps every added record with its weight. Averages per scaling method and average
    /// importances are computed on first request and reused until AddRecord clears them.
    /// </summary>
    public class UtilityRescaler : IUtilityRescaler
    {
        private readonly IAttributeModel _model;
        /// <summary>
        /// Passed to ZeroCenter, which adjusts the last slot by the summed level means only when
        /// this is true.
        /// </summary>
        private readonly bool _noneOption;
        /// <summary>
        /// The length every added record must have, fixed at construction from the model's coding
        /// with intercept and None setting.
        /// </summary>
        private readonly int _variableCount;
        /// <summary>
        /// Null when the caller gave no ranges; otherwise a private copy keyed by zero-based
        /// attribute index, so later edits to the caller's dictionary do not change results.
        /// </summary>
        private readonly Dictionary<int, (double userMin, double userMax)> _userSpecifiedMinMax;

        #region Members

        /// <summary>
        /// Copies of the added utility vectors, parallel by index to _weights.
        /// </summary>
        private readonly List<double[]> _utilities = new List<double[]>();
        private readonly List<double> _weights = new List<double>();
        /// <summary>
        /// Cached average utilities per scaling method; a missing key means that method has not
        /// been computed since the last AddRecord.
        /// </summary>
        readonly Dictionary<UtilityScalingMethod, double[]> _avgUtilities = new Dictionary<UtilityScalingMethod, double[]>();
        /// <summary>
        /// Null means the average importances must be recomputed; the same holds for
        /// _importancesStdDev.
        /// </summary>
        private double[] _avgImportances;
        readonly Dictionary<UtilityScalingMethod, double[]> _utilitiesStdDev = new Dictionary<UtilityScalingMethod, double[]>();
        private double[] _importancesStdDev;
        #endregion

        /// <summary>
        /// Captures the model, None setting and expected vector length once, so every record and
        /// every cached average uses the same layout.
        /// </summary>
        public UtilityRescaler(IAttributeModel attributeModel, bool noneOption, IDictionary<int, (double, double)> userSpecifiedMinMax = null)
        {
            //Initialize members
            _model = attributeModel;
            _noneOption = noneOption;
            _variableCount = attributeModel.GetCodedParameterCount(coding: Data.VariableCoding.Abstractions.VariableCodingMethod.BetweenZeroAndOne, includeIntercept: true, considerNoneOption: noneOption);
            if (userSpecifiedMinMax != null)
            {
                _userSpecifiedMinMax = new Dictionary<int, (double, double)>(userSpecifiedMinMax);
            }
        }

        /// <summary>
        /// One entry per AddRecord call, so this counts records, not distinct respondents.
        /// </summary>
        public int RespondentCount => _weights.Count;
        public double SumWeights => _weights.Sum();
        /// <summary>
        /// Zero with no records, since the extension is then never called on an empty list.
        /// </summary>
        public double EffectiveSampleSize => _weights.Any() ? _weights.EffectiveSampleSize() : 0;

        #region Rescaling Algorithm

        /// <summary>
        /// Returns a rescaled copy and leaves adUtilities untouched. A method value not matched by
        /// the switch returns the plain copy. Throws when the array length differs from the coded
        /// parameter count for this model and None setting.
        /// </summary>
        public static double[] Rescale(UtilityScalingMethod type, IAttributeModel modelinfo, bool bNoneOption, double[] adUtilities, IDictionary<int, (double, double)> userSpecifiedMinMax = null)
        {

            var variableCount = modelinfo.GetCodedParameterCount(coding: Data.VariableCoding.Abstractions.VariableCodingMethod.BetweenZeroAndOne, includeIntercept: true, considerNoneOption: bNoneOption);
            if (adUtilities.Length != variableCount)
            {
                throw new Exception($"The number of utilities ({adUtilities.Length}) does not match the number of variables expected ({variableCount}).");
            }

            var adNewUtilities = (double[])adUtilities.Clone();
            switch (type)
            {
                case UtilityScalingMethod.ZERO_CENTER:
                    UtilityRescalingMethods.ZeroCenter(modelinfo, bNoneOption, variableCount, ref adNewUtilities);
                    break;

                case UtilityScalingMethod.ZERO_FLOOR:
                    UtilityRescalingMethods.ZeroFloor(modelinfo, ref adNewUtilities);
                    break;

                case UtilityScalingMethod.POINTS:
                    UtilityRescalingMethods.Points(modelinfo, variableCount, ref adNewUtilities);
                    break;

                case UtilityScalingMethod.DIFFS:
                    UtilityRescalingMethods.Diffs(modelinfo, variableCount, userSpecifiedMinMax, ref adNewUtilities);
                    break;

                case UtilityScalingMethod.ZERO_CENTERED_DIFFS:
                    UtilityRescalingMethods.ZeroCenteredDiffs(modelinfo, bNoneOption, variableCount, userSpecifiedMinMax, ref adNewUtilities);
                    break;
            }
            return adNewUtilities;
        }

        /// <summary>
        /// Returns one share per model attribute: each attribute's utility span divided by the sum
        /// of all spans, so the shares add to 1. For example, spans 3 and 1 give 0.75 and 0.25.
        /// Numerical_Interaction attributes add nothing and stay 0 unless every span is zero. The
        /// None slot and the interaction terms past the attribute slots are never read.
        /// </summary>
        public static double[] GetImportances(IAttributeModel model, double[] utilities, IDictionary<int, (double, double)> userSpecifiedMinMax = null)
        {
            var Importances = new double[model.Count];

            double fSumOfImportances = 0;
            int iNumberOfCategorialAttributes = 0;

            for (int iAttribute = 0, iCategoryIndex = 0; iAttribute < model.Count; iAttribute++)
            {
                Importances[iAttribute] = 0;

                // The index walks the coded utilities: one slot per level for categorical and
                // part-worth attributes and one slot for single-coefficient numeric codings.
                if (model.AttributeCodingMethods[iAttribute] == AttributeCodingMethod.Categorical || model.AttributeCodingMethods[iAttribute] == AttributeCodingMethod.Numerical_Part_Worth)
                {
                    // Seeding min and max from the first level's slot keeps the range correct when
                    // all utilities are negative.
                    double fMin = utilities[iCategoryIndex];
                    double fMax = utilities[iCategoryIndex];
                    for (int i = 0; i < model[iAttribute].Count; ++i, ++iCategoryIndex)
                    {
                        fMin = Math.Min(fMin, utilities[iCategoryIndex]);
                        fMax = Math.Max(fMax, utilities[iCategoryIndex]);
                    }

                    Importances[iAttribute] = fMax - fMin;
                    fSumOfImportances += Importances[iAttribute];
                    iNumberOfCategorialAttributes++;
                    continue;
                }

                // Piecewise-linear attributes take their span from the user range instead of the
                // level values. A missing entry aborts, reporting a one-based attribute number.
                if (model.AttributeCodingMethods[iAttribute] == AttributeCodingMethod.Numerical_Piecewise_Linear)
                {
                    if (userSpecifiedMinMax != null  && userSpecifiedMinMax.ContainsKey(iAttribute))
                    {
                        var (min, max) = userSpecifiedMinMax[iAttribute];
                        Importances[iAttribute] = (max - min) * Math.Abs(utilities[iCategoryIndex++]);
                        fSumOfImportances += Importances[iAttribute];
                        iNumberOfCategorialAttributes++;
                    }
                    else
                    {
                        throw new Exception("The user-specifed data is missing for attribute " + (iAttribute + 1));
                    }
                }
                else
                {
                    // Other numeric codings use the range of the level values times the absolute
                    // coefficient; levels 10, 20 and 50 with coefficient -0.5 give 40 × 0.5 = 20.
                    if (model.AttributeCodingMethods[iAttribute] != AttributeCodingMethod.Numerical_Interaction)
                    {
                        double fMin = model[iAttribute][0].Value;
                        double fMax = model[iAttribute][0].Value;
                        for (int i = 0; i < model[iAttribute].Count; ++i)
                        {
                            fMin = Math.Min(fMin, model[iAttribute][i].Value);
                            fMax = Math.Max(fMax, model[iAttribute][i].Value);
                        }

                        Importances[iAttribute] = (fMax - fMin) * Math.Abs(utilities[iCategoryIndex++]);
                        fSumOfImportances += Importances[iAttribute];
                        iNumberOfCategorialAttributes++;
                    }
                }
            }
            // When every span is zero, every entry, interaction attributes included, gets 1
            // divided by the number of attributes that contributed a span.
            if (fSumOfImportances != 0)
            {
                for (int i = 0; i < model.Count; ++i)
                {
                    Importances[i] /= fSumOfImportances;
                }
            }
            else
            {
                for (int i = 0; i < model.Count; ++i)
                {
                    Importances[i] = 1.0 / (double)iNumberOfCategorialAttributes;
                }
            }

            return Importances;
        }

        /// <summary>
        /// Stores a copy of the vector, so later changes to the caller's array do not reach the
        /// stored record. The weight is not checked and enters every sum below as a multiplier.
        /// </summary>
        public void AddRecord(double[] adUtilities, double weight = 1)
        {
            if (adUtilities.Length != _variableCount)
            {
                throw new Exception($"The number of utilities ({adUtilities.Length}) does not match the number of variables expected ({_variableCount}).");
            }

            _utilities.Add((double[])adUtilities.Clone());
            _weights.Add(weight);

            // Indicate averages and standard deviations are outdated.
            if (_avgUtilities.Any() || _avgImportances != null){
                // Clearing both caches together keeps utilities and importances in step with the
                // same set of records.
                _avgUtilities.Clear();
                _utilitiesStdDev.Clear();
                _avgImportances = null;
                _importancesStdDev = null;
            }
        }

        #endregion

        #region GetAverages

        /// <summary>
        /// Rescales each stored record with the chosen method, then forms a weighted mean and
        /// weighted standard deviation per slot. Results are cached per method. The out arrays are
        /// the cached instances, so writing into them alters what later calls return.
        /// </summary>
        public void GetAverageUtilities(UtilityScalingMethod type, out double[] adAvgUtilities, out double[] adStdDeviations)
        {
            // Calculate and cache result if necessary.
            if (!_avgUtilities.ContainsKey(type))
            {
                var adAvgU = new double[_variableCount];
                var adAvgU2 = new double[_variableCount];

                for (var iU = 0; iU < _utilities.Count; ++iU)
                {
                    // Cloned because the rescaling methods rewrite the array in place, and the
                    // stored record must stay raw for other methods.
                    var adNewU = (double[])_utilities[iU].Clone();

                    var fWeight = _weights[iU];

                    switch (type)
                    {
                        //Zero-centered
                        case UtilityScalingMethod.ZERO_CENTER:
                            UtilityRescalingMethods.ZeroCenter(_model, _noneOption, _variableCount, ref adNewU);
                            break;

                        //Zero-based
                        case UtilityScalingMethod.ZERO_FLOOR:
                            UtilityRescalingMethods.ZeroFloor(_model, ref adNewU);
                            break;
                        
                            // 100 points allocated across categorical variables based on original utility range. Conjoint only.
                        case UtilityScalingMethod.POINTS:
                            UtilityRescalingMethods.Points(_model, _variableCount, ref adNewU);
                            break;

                            // Differences between utilities, adjusted to a common scale. Conjoint & CBC
                        case UtilityScalingMethod.DIFFS:
                            UtilityRescalingMethods.Diffs(_model, _variableCount, _userSpecifiedMinMax, ref adNewU);
                            break;

                            // Differences between utilities, with category averages imputed to zero first. CBC only.
                        case UtilityScalingMethod.ZERO_CENTERED_DIFFS:
                            UtilityRescalingMethods.ZeroCenteredDiffs(_model, _noneOption, _variableCount, _userSpecifiedMinMax, ref adNewU);
                            break;
                    }
                    // Weighted sums of values and of squares are all the mean and variance below
                    // need.
                    for (var i = 0; i < _variableCount; ++i)
                    {
                        adAvgU[i] += adNewU[i] * fWeight;
                        adAvgU2[i] += adNewU[i] * adNewU[i] * fWeight;
                    }
                }

                // Calculate the average utilities
                var adAvgUtilities2 = new double[_variableCount];
                var adStdDeviations2 = new double[_variableCount];

                // With no records, or a total weight of zero or less, both arrays stay all zero.
                if (_utilities.Count >= 1)
                {
                    double fTotalWeight = _weights.Sum();
                    if (fTotalWeight > 0)
                    {
                        for (var i = 0; i < _variableCount; ++i)
                        {
                            adAvgUtilities2[i] = adAvgU[i] / fTotalWeight;
                            if (!(adAvgUtilities2[i].IsValid()))
                                adAvgUtilities2[i] = 0;

                            // The variance is (Σw·x² − (Σw·x)²/Σw) / (Σw − mean weight). With
                            // equal weights of 1 the divisor is n − 1: values 2 and 4 give (20 −
                            // 18) / 1 = 2, a deviation of about 1.414. A single record of weight 1
                            // makes the divisor zero, and the IsValid check below then decides
                            // whether 0 is stored.
                            adStdDeviations2[i] = Math.Sqrt((adAvgU2[i] - adAvgU[i] * adAvgU[i] / fTotalWeight) / (fTotalWeight - _weights.Average()));
                            if (!(adStdDeviations2[i].IsValid()))
                                adStdDeviations2[i] = 0;
                        }
                    }
                }

                // Cached even when there are no records, so the zero arrays are reused until
                // AddRecord clears the cache.
                _avgUtilities[type] = adAvgUtilities2;
                _utilitiesStdDev[type] = adStdDeviations2;
            }

            adAvgUtilities = _avgUtilities[type];
            adStdDeviations = _utilitiesStdDev[type];
        }

        /// <summary>
        /// Computes per-record importances from the raw stored utilities with the same span rules
        /// as GetImportances, then weights them as GetAverageUtilities does. No scaling method is
        /// applied here. Multiplying all slots by one positive factor, as Points and Diffs do,
        /// would not change the shares.
        /// </summary>
        public void GetAverageImportances(out double[] adImportances, out double[] adStdDeviations)
        {
            if (_avgImportances == null)
            {
                int attributeCount = _model.Count;
                var adAvgI = new double[attributeCount];
                var adAvgI2 = new double[attributeCount];

                for (var iU = 0; iU < _utilities.Count; ++iU)
                {
                    var adU = (double[])_utilities[iU].Clone();
                    var fWeight = _weights[iU];

                    var adI = new double[attributeCount];
                    double fSumOfImportances = 0;
                    int iNumberOfCategorialAttributes = 0;

                    // Mirrors the loop in GetImportances. Both rely on the same slot layout, so a
                    // change to one must be made in the other.
                    for (int iAttribute = 0, iCategoryIndex = 0; iAttribute < attributeCount; iAttribute++)
                    {
                        adI[iAttribute] = 0;

                        if (_model.AttributeCodingMethods[iAttribute] == AttributeCodingMethod.Categorical || _model.AttributeCodingMethods[iAttribute] == AttributeCodingMethod.Numerical_Part_Worth)
                        {
                            double fMin = adU[iCategoryIndex];
                            double fMax = adU[iCategoryIndex];
                            for (int i = 0; i < _model[iAttribute].Count; ++i, ++iCategoryIndex)
                            {
                                fMin = Math.Min(fMin, adU[iCategoryIndex]);
                                fMax = Math.Max(fMax, adU[iCategoryIndex]);
                            }
                            adI[iAttribute] = fMax - fMin;
                            fSumOfImportances += adI[iAttribute];
                            iNumberOfCategorialAttributes++;
                        }
                        else
                        {
                            if (_model.AttributeCodingMethods[iAttribute] == AttributeCodingMethod.Numerical_Piecewise_Linear)
                            {
                                // A null range dictionary is treated like a missing key and
                                // throws.
                                if (_userSpecifiedMinMax?.ContainsKey(iAttribute) ?? false)
                                {
                                    var (min, max) = _userSpecifiedMinMax[iAttribute];
                                    adI[iAttribute] = (max - min) * Math.Abs(adU[iCategoryIndex++]);
                                    fSumOfImportances += adI[iAttribute];
                                    ++iNumberOfCategorialAttributes;
                                }
                                else
                                {
                                    throw new Exception("The user-specifed data is missing for attribute " + (iAttribute + 1));
                                }
                            }
                            else
                            {
                                if (_model.AttributeCodingMethods[iAttribute] != AttributeCodingMethod.Numerical_Interaction)
                                {
                                    double fMin = _model[iAttribute][0].Value;
                                    double fMax = _model[iAttribute][0].Value;
                                    for (int i = 0; i < _model[iAttribute].Count; ++i)
                                    {
                                        fMin = Math.Min(fMin, _model[iAttribute][i].Value);
                                        fMax = Math.Max(fMax, _model[iAttribute][i].Value);
                                    }
                                    adI[iAttribute] = (fMax - fMin) * Math.Abs(adU[iCategoryIndex++]);
                                    fSumOfImportances += adI[iAttribute];
                                    ++iNumberOfCategorialAttributes;
                                }
                            }
                        }
                    }
                    // Normalizing each record before averaging makes each record's importances sum
                    // to 1. The averaged shares therefore also sum to 1 whenever the total weight
                    // is positive.
                    if (fSumOfImportances != 0)
                    {
                        for (int i = 0; i < attributeCount; ++i)
                        {
                            adI[i] /= fSumOfImportances;
                        }
                    }
                    else
                    {
                        for (var i = 0; i < attributeCount; ++i)
                        {
                            adI[i] = 1.0 / (double)iNumberOfCategorialAttributes;
                        }
                    }


                    for (var i = 0; i < attributeCount; ++i)
                    {
                        adAvgI[i] += adI[i] * fWeight;
                        adAvgI2[i] += adI[i] * adI[i] * fWeight;
                    }
                }

                var adAvgImportances = new double[attributeCount];
                var adStdImportances = new double[attributeCount];

                if (_utilities.Count >= 1)
                {
                    double fTotalWeight = _weights.Sum();
                    if (fTotalWeight > 0)
                    {
                        for (var i = 0; i < attributeCount; ++i)
                        {
                            adAvgImportances[i] = adAvgI[i] / fTotalWeight;
                            if (!(adAvgImportances[i].IsValid()))
                                adAvgImportances[i] = 0;
                            // Same weighted variance formula and divisor as for the utilities.
                            adStdImportances[i] = Math.Sqrt((adAvgI2[i] - adAvgI[i] * adAvgI[i] / fTotalWeight) / (fTotalWeight - _weights.Average()));
                            if (!(adStdImportances[i].IsValid()))
                                adStdImportances[i] = 0;
                        }
                    }
                }

                // Later calls skip the loop until AddRecord resets _avgImportances to null.
                _avgImportances = adAvgImportances;
                _importancesStdDev = adStdImportances;
            }

            adImportances = _avgImportances;
            adStdDeviations = _importancesStdDev;

        }
        #endregion
    }

    /// <summary>
    /// Each method rewrites the caller's array in place; the ref parameter is never reassigned.
    /// Each walks the same layout: one slot per level for Categorical and Numerical_Part_Worth, one
    /// slot for the single-coefficient numeric codings, none for Numerical_Interaction attributes,
    /// and then the interaction terms.
    /// </summary>
    public static class UtilityRescalingMethods
    {
        /// <summary>
        /// Subtracts each categorical or part-worth attribute's level mean so its levels average
        /// zero; [1, 2, 3] has mean 2 and becomes [-1, 0, 1]. Interaction groups with more than one
        /// term are centered the same way. The removed means are summed, and with the None option
        /// they are subtracted from the last slot: a None utility of 5 with removed means 2 and 0.5
        /// becomes 2.5.
        /// </summary>
        public static void ZeroCenter(IAttributeModel model, bool noneOption, int variableCount, ref double[] adUtilities)
        {
            double fAvgIntercept = 0;
            int iUtility = 0;

            for (int iAttribute = 0; iAttribute < model.Count; ++iAttribute)
            {
                var method = model.AttributeCodingMethods[iAttribute];

                // Interactions are not centered here. They are handled after the attributes.
                if (method == AttributeCodingMethod.Numerical_Interaction)
                {
                    continue;
                }

                // Categorical and Numerical Part-Worth?
                if (method == AttributeCodingMethod.Categorical || method == AttributeCodingMethod.Numerical_Part_Worth)
                {
                    // Determine average value
                    double fAvg = 0;
                    for (int i = 0; i < model[iAttribute].Count; ++i, ++iUtility)
                    {
                        fAvg += adUtilities[iUtility];
                    }

                    fAvg /= model[iAttribute].Count;

                    // Rewinds the index to the attribute's first slot so the second pass subtracts
                    // the mean from the same levels.
                    iUtility -= model[iAttribute].Count;

                    // Zero-center
                    for (int i = 0; i < model[iAttribute].Count; ++i, ++iUtility)
                    {
                        adUtilities[iUtility] -= fAvg;
                    }

                    fAvgIntercept += fAvg;

                    continue;
                }

                // Numerical codings with a single utility: step by one.
                if (method == AttributeCodingMethod.Numerical_Linear || method == AttributeCodingMethod.Numerical_Piecewise_Linear || method == AttributeCodingMethod.Numerical_Linear_ASC)
                {
                    iUtility++;
                }
            }

            // Interactions are not centered, but they do have to be added to the "Average Intercept"
            for (int iInteraction = 0; iInteraction < model.Interactions.Count; ++iInteraction)
            {
                // Interaction terms start right after the last attribute slot, and the model gives
                // each interaction's term count.
                int iNumUtilityValues = model.GetInteractionTermCount(iInteraction);

                // A single-term interaction is left unchanged, but its slot is still stepped over
                // below.
                if (iNumUtilityValues > 1)
                {
                    double fAvg = 0;
                    for (int i = 0; i < iNumUtilityValues; ++i)
                    {
                        fAvg += adUtilities[iUtility + i];
                    }
                    fAvg /= iNumUtilityValues;
                    for (int i = 0; i < iNumUtilityValues; ++i)
                    {
                        adUtilities[iUtility + i] -= fAvg;
                    }

                    fAvgIntercept += fAvg;
                }
                // Step by the number corresponding with the attribute type.
                iUtility += iNumUtilityValues;
            }

            // Without the None option the summed means are discarded.
            if (noneOption)
            {
                adUtilities[variableCount - 1] -= fAvgIntercept;
            }
        }

        /// <summary>
        /// Shifts each Categorical attribute, and each interaction with more than one term, so its
        /// smallest utility becomes 0; [2, 5, 3] becomes [0, 3, 1], keeping the level differences.
        /// Part-worth, numeric and None slots are left unchanged.
        /// </summary>
        public static void ZeroFloor(IAttributeModel model, ref double[] adUtilities)
        {
            int iUtility = 0;

            for (int iAttribute = 0; iAttribute < model.Count; ++iAttribute)
            {
                var method = model.AttributeCodingMethods[iAttribute];
                //1. Zero-floor categorical variables
                if (method == AttributeCodingMethod.Categorical)
                {
                    //Determine smallest value
                    double fMin = adUtilities[iUtility];
                    for (int i = 0; i < model[iAttribute].Count; ++i)
                    {
                        fMin = Math.Min(fMin, adUtilities[iUtility + i]);
                    }

                    //Subtract smallest value
                    for (int i = 0; i < model[iAttribute].Count; ++i)
                    {
                        adUtilities[iUtility + i] -= fMin;
                    }
                    // Step by the number corresponding with the attribute type.
                    iUtility += model[iAttribute].Count;

                    continue;
                }
                

                // Other codings are not floored, but the index advances past their utilities as
                // in ZeroCenter: one per level for part-worths, else one.
                if (method == AttributeCodingMethod.Numerical_Part_Worth)
                {
                    iUtility += model[iAttribute].Count;
                    continue;
                }

                if (method == AttributeCodingMethod.Numerical_Linear || method == AttributeCodingMethod.Numerical_Piecewise_Linear || method == AttributeCodingMethod.Numerical_Linear_ASC)
                {
                    // Step by the number corresponding with the attribute type.
                    iUtility++;
                    continue;
                }
            }


             // Interaction terms follow the attribute slots, as in ZeroCenter, so iUtility already
             // points at the first term here.
             for (int iInteraction = 0; iInteraction < model.Interactions.Count; ++iInteraction)
            {
                int iNumUtilityValues = model.GetInteractionTermCount(iInteraction);

                if (iNumUtilityValues > 1)
                {
                    double fMin = adUtilities[iUtility];
                    for (int i = 0; i < iNumUtilityValues; ++i)
                    {
                        fMin = Math.Min(fMin, adUtilities[iUtility + i]);
                    }
                    for (int i = 0; i < iNumUtilityValues; ++i)
                    {
                        adUtilities[iUtility + i] -= fMin;
                    }
                }

                iUtility += iNumUtilityValues;
            }
        }

        /// <summary>
        /// After flooring, multiplies every slot, None and interaction terms included, by 100 ×
        /// (count of non-interaction attributes) / (sum of the floored categorical utilities). For
        /// two categorical attributes floored to [0, 3, 1] and [0, 2], the sum is 6 and the factor
        /// 200/6 ≈ 33.33, giving [0, 100, 33.3] and [0, 66.7]. Numeric attributes raise the count
        /// but add nothing to the sum. A zero sum leaves the factor at 0, so every slot becomes 0.
        /// </summary>
        public static void Points(IAttributeModel model, int variableCount, ref double[] adUtilities)
        {
            ZeroFloor(model, ref adUtilities);

            double fTotalCatUtility = 0;
            double fTotalCatAttributes = 0;

            // The index must step over part-worth and numeric slots so the categorical sums read
            // the right positions.
            for (int iAttribute = 0, iUtility = 0; iAttribute < model.Count; ++iAttribute)
            {
                if (model.AttributeCodingMethods[iAttribute] == AttributeCodingMethod.Categorical)
                {
                    for (int i = 0; i < model[iAttribute].Count; ++i)
                    {
                        // Sum all utilities for categorical attributes
                        fTotalCatUtility += adUtilities[iUtility++];
                    }
                }
                else if (model.AttributeCodingMethods[iAttribute] == AttributeCodingMethod.Numerical_Part_Worth)
                {
                    iUtility += model[iAttribute].Count;
                }
                else if (model.AttributeCodingMethods[iAttribute] != AttributeCodingMethod.Numerical_Interaction)
                {
                    iUtility++;
                }
                if (model.AttributeCodingMethods[iAttribute] != AttributeCodingMethod.Numerical_Interaction)
                {
                    ++fTotalCatAttributes;
                }
            }

            var fMultiplier = 0.0;

            // Scale utilities for each categorical attribute so they total 100
            if (fTotalCatUtility != 0)
            {
                fMultiplier = (100.0 * fTotalCatAttributes) / fTotalCatUtility;
            }

            for (int i = 0; i < variableCount; ++i)
            {
                adUtilities[i] *= fMultiplier;
            }
        }

        /// <summary>
        /// After flooring, sums each attribute's span: the level range for categorical and
        /// part-worth attributes, (max − min) × |coefficient| for piecewise-linear ones using the
        /// user range, and the level-value range × |coefficient| for other numeric codings. Every
        /// slot is then multiplied by 100 × attributes / sum, so the spans average 100. Spans 3 and
        /// 2 over two attributes give a factor of 40 and spans of 120 and 80.
        /// </summary>
        public static void Diffs(IAttributeModel model, int variableCount, IDictionary<int, (double, double)> userSpecifiedMinMax, ref double[] adUtilities)
        {
            ZeroFloor(model, ref adUtilities);

            double fSumOfAttributeDifferences = 0;
            double fSumOfAttributedChosen = 0;

            for (int iAttribute = 0, iUtility = 0; iAttribute < model.Count; ++iAttribute)
            {
                if (model.AttributeCodingMethods[iAttribute] == AttributeCodingMethod.Categorical || model.AttributeCodingMethods[iAttribute] == AttributeCodingMethod.Numerical_Part_Worth)
                {
                    //Determine smallest value
                    double fMin = adUtilities[iUtility];
                    double fMax = adUtilities[iUtility];
                    // The index moves forward inside this loop, one step per level, so no separate
                    // advance follows.
                    for (int i = 0; i < model[iAttribute].Count; ++i)
                    {
                        fMin = Math.Min(fMin, adUtilities[iUtility]);
                        fMax = Math.Max(fMax, adUtilities[iUtility++]);
                    }
                    fSumOfAttributeDifferences += fMax - fMin;
                }
                else if (model.AttributeCodingMethods[iAttribute] == AttributeCodingMethod.Numerical_Piecewise_Linear)
                {
                    if (userSpecifiedMinMax != null && userSpecifiedMinMax.ContainsKey(iAttribute))
                    {
                        var (min, max) = userSpecifiedMinMax[iAttribute];
                        fSumOfAttributeDifferences += (max - min) * Math.Abs(adUtilities[iUtility++]);
                    }
                    else
                    {
                        throw new Exception("The user-specifed data is missing for attribute " + (iAttribute + 1));
                    }
                }
                else
                {
                    if (model.AttributeCodingMethods[iAttribute] != AttributeCodingMethod.Numerical_Interaction)
                    {
                        double fMin = model[iAttribute][0].Value;
                        double fMax = model[iAttribute][0].Value;

                        for (int i = 0; i < model[iAttribute].Count; ++i)
                        {
                            fMin = Math.Min(fMin, model[iAttribute][i].Value);
                            fMax = Math.Max(fMax, model[iAttribute][i].Value);
                        }

                        fSumOfAttributeDifferences += (fMax - fMin) * Math.Abs(adUtilities[iUtility++]);
                    }
                }

                if (model.AttributeCodingMethods[iAttribute] != AttributeCodingMethod.Numerical_Interaction)
                {
                    ++fSumOfAttributedChosen;
                }
            }

            // A zero span sum leaves the factor at 0, so every slot becomes 0.
            var multiplier = 0.0;
            // Scale utilities for each categorical attribute so they total 100
            if (fSumOfAttributeDifferences != 0)
            {
                multiplier = (100.0 * fSumOfAttributedChosen) / fSumOfAttributeDifferences;
            }

            for (int i = 0; i < variableCount; ++i)
            {
                adUtilities[i] *= multiplier;
            }
        }


        /// <summary>
        /// Uses the same span sum and factor as Diffs, but after ZeroCenter instead of ZeroFloor.
        /// Centering does not change any span, so the factor equals that of Diffs for the same
        /// input and only the offsets differ: levels [1, 2, 3] with factor 40 become [-40, 0, 40]
        /// rather than [0, 40, 80]. The None slot, already reduced by the removed means, is scaled
        /// too.
        /// </summary>
        public static void ZeroCenteredDiffs(IAttributeModel model, bool noneOption, int variableCount, IDictionary<int, (double, double)> userSpecifiedMinMax, ref double[] adUtilities)
        {
            ZeroCenter(model, noneOption, variableCount, ref adUtilities);
            double diffSumCatUtility = 0;
            double fTotalCatAttributes = 0;

            for (int iAttribute = 0, iUtility = 0; iAttribute < model.Count; ++iAttribute)
            {
                if (model.AttributeCodingMethods[iAttribute] == AttributeCodingMethod.Categorical || model.AttributeCodingMethods[iAttribute] == AttributeCodingMethod.Numerical_Part_Worth)
                {
                    double fMin = adUtilities[iUtility];
                    double fMax = adUtilities[iUtility];
                    for (int i = 0; i < model[iAttribute].Count; ++i)
                    {
                        fMin = Math.Min(fMin, adUtilities[iUtility]);
                        fMax = Math.Max(fMax, adUtilities[iUtility++]);
                    }
                    diffSumCatUtility += fMax - fMin;
                }
                else
                {
                    if (model.AttributeCodingMethods[iAttribute] == AttributeCodingMethod.Numerical_Piecewise_Linear)
                    {
                        if (userSpecifiedMinMax != null && userSpecifiedMinMax.ContainsKey(iAttribute))
                        {
                            var (min, max) = userSpecifiedMinMax[iAttribute];
                            diffSumCatUtility += (max - min) * Math.Abs(adUtilities[iUtility++]);
                        }
                        else
                        {
                            throw new Exception("The user-specifed data is missing for attribute " + (iAttribute + 1));
                        }
                    }
                    else
                    {
                        if (model.AttributeCodingMethods[iAttribute] != AttributeCodingMethod.Numerical_Interaction)
                        {
                            double fMin = model[iAttribute][0].Value;
                            double fMax = model[iAttribute][0].Value;

                            for (int i = 0; i < model[iAttribute].Count; ++i)
                            {
                                fMin = Math.Min(fMin, model[iAttribute][i].Value);
                                fMax = Math.Max(fMax, model[iAttribute][i].Value);
                            }
                            diffSumCatUtility += (fMax - fMin) * Math.Abs(adUtilities[iUtility++]);
                        }
                    }
                }

                // Numerical_Interaction attributes add no span and are left out of the attribute
                // count, matching Points and Diffs.
                if (model.AttributeCodingMethods[iAttribute] != AttributeCodingMethod.Numerical_Interaction)
                {
                    ++fTotalCatAttributes;
                }
            }

            var multiplier = 0.0;
            
            if (diffSumCatUtility != 0)
            {
                multiplier = (100.0 * fTotalCatAttributes) / diffSumCatUtility;
            }

            // Scale utilities for each categorical attribute so they total 100
            for (int i = 0; i < variableCount; ++i)
            {
                adUtilities[i] *= multiplier;
            }
        }
    }
}
