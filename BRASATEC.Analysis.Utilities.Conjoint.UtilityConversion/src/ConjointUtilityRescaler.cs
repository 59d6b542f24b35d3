using BRASATEC.Analysis.Mathematics.Statistics;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Extensions.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Analysis.Utilities.Conjoint.UtilityConversion
{
    /// <summary>
    /// This class encapsulates the logic to convert raw utilities to different rescaled versions of the utilities.
    /// The methods that are available follow the published conversion methods for 
    /// converting attribute values to utility units.
    /// </summary>
    public class ConjointUtilityRescaler : IConjointUtilityRescaler
    {

        // Private and Protected Member Variables
        private readonly List<double[]> _utilities = new List<double[]>();
        /// <summary>
        /// Weights are stored in the same order as _utilities, so index i of one always matches
        /// index i of the other.
        /// </summary>
        private readonly List<double> _weights = new List<double>();
        private readonly IAttributeModel _model;
        private readonly bool _noneOption;
        private readonly int _variableCount;
        private readonly Dictionary<int, (double,double)> _userSpecifiedMinMax;

        /// <summary>
        /// Caches of averaged results keyed by scaling method; AddRecord empties them whenever a
        /// new row arrives.
        /// </summary>
        private readonly Dictionary<ConjointUtilityScalingMethod, double[]> _avgUtilities = 
            new Dictionary<ConjointUtilityScalingMethod, double[]>();
        private readonly Dictionary<ConjointUtilityScalingMethod, double[]> _utilitiesStdDev = 
            new Dictionary<ConjointUtilityScalingMethod, double[]>();
        /// <summary>
        /// Null means the importance averages have not been computed since the last AddRecord.
        /// </summary>
        private double[] _avgImportances;
        private double[] _importancesStdDev;

        /// <summary>
        /// Number of person-level utilities that are currently stored in the rescaler.
        /// </summary>
        public int RespondentCount => _weights.Count;

        /// <summary>
        /// Sum of the weights associated with the person-level specific utilities that are  
        /// currently stored in the rescaler.
        /// </summary>
        public double SumWeights => _weights.Sum();

        /// <summary>
        /// The effective sample size currently stored in the rescaler.
        /// </summary>
        public double EffectiveSampleSize => _weights.Any() ? StatisticalFunctions.EffectiveSampleSize(_weights) : 0;

        /// <summary>
        /// Base constructor for the class.
        /// </summary>
        /// <param name="attributeModel">The attribute model that is associated with 
        /// the utilities that we will be rescaling in this class.</param>
        /// <param name="noneOption">True if the 'NONE' option was included in the original survey, false otherwise.</param>
        /// <param name="userSpecifiedMinMax">If any continuous attributes have been modeled using user-specified
        /// min and max bounds, then this input is required and should contain those bounds.</param>
        public ConjointUtilityRescaler(IAttributeModel attributeModel, bool noneOption, IDictionary<int,(double min,double max)> userSpecifiedMinMax = null)
        {
            _model = attributeModel;
            _noneOption = noneOption;
            // Length every utility row must have, including the trailing 'NONE' term when
            // noneOption is true.
            _variableCount = attributeModel.GetCodedParameterCount(noneOption: noneOption);

            // The bounds are copied so later changes to the caller's dictionary do not alter
            // results. Without bounds, any CONTINUOUS attribute makes Diffs, ZeroCenteredDiffs and
            // the importances throw.
            if (userSpecifiedMinMax != null)
                _userSpecifiedMinMax = new Dictionary<int, (double min, double max)>(userSpecifiedMinMax);
        }
        

        // Public Static Functions
        /// <summary>
        /// This method converts to the raw utilities that fit the model to a different scaling of
        /// the utilities according to the given method <paramref name="type"/>.
        /// </summary>
        /// <param name="type">The type of utility rescaling to perform.</param>
        /// <param name="modelinfo">The attribute model corresponding to the utilities that are 
        /// being rescaled in this method.</param>
        /// <param name="bNoneOption">True if the 'NONE' option was included in the original survey, false otherwise.</param>
        /// <param name="adUtilities">The raw utilities that fit the attribute model.</param>
        /// <param name="userSpecifiedMinMax">If any continuous attributes have been modeled using user-specified
        /// min and max bounds, then this input is required and should contain those bounds.</param>
        /// <returns>A double[] which contains the rescaled utilities based on the given rescaling method.</returns>
        /// <exception cref="Exception">Thrown if the number of utilities supplied does not match the number 
        /// expected based on the attribute model.</exception>
        public static double[] Rescale(ConjointUtilityScalingMethod type, IAttributeModel modelinfo, bool bNoneOption, double[] adUtilities, IDictionary<int, (double min, double max)> userSpecifiedMinMax = null)
        {
            int variableCount = modelinfo.GetCodedParameterCount(noneOption: bNoneOption);

            // Checked up front because the rescaling methods walk the array by attribute layout
            // and would read past its end or leave terms unscaled.
            if (adUtilities.Length != variableCount)
                throw new Exception($"The number of utilities ({adUtilities.Length}) does not match the number of variables expected ({variableCount}).");

            // The caller's array is left untouched because every rescaling method edits the array
            // in place.
            double[] result = (double[])adUtilities.Clone();
                        
            // Raw has no case, so the clone is returned unchanged.
            switch (type)
            {
                case ConjointUtilityScalingMethod.ZeroCentered:
                    ConjointUtilityRescalingMethods.ZeroCenter(modelinfo, bNoneOption, variableCount, ref result);
                    break;
                case ConjointUtilityScalingMethod.ZeroFloored:
                    ConjointUtilityRescalingMethods.ZeroFloor(modelinfo, ref result);
                    break;
                case ConjointUtilityScalingMethod.Points:
                    ConjointUtilityRescalingMethods.Points(modelinfo, variableCount, ref result);
                    break;
                case ConjointUtilityScalingMethod.Diffs:
                    ConjointUtilityRescalingMethods.Diffs(modelinfo, variableCount, userSpecifiedMinMax, ref result);
                    break;
                case ConjointUtilityScalingMethod.ZeroCenteredDiffs:
                    ConjointUtilityRescalingMethods.ZeroCenteredDiffs(modelinfo, bNoneOption, variableCount, userSpecifiedMinMax, ref result);
                    break;
            };
            
            return result;
        }

        /// <summary>
        /// This method calculates the importance values for a given attribute model and a set of 
        /// utilities that fit the attribute model.
        /// </summary>
        /// <param name="model">The attribute model that the utilities have been fit to.</param>
        /// <param name="utilities">The utilities that have been fit to the attribute model.</param>
        /// <param name="userSpecifiedMinMax">If any continuous attributes have been modeled using user-specified
        /// min and max bounds, then this input is required and should contain those bounds.</param>
        /// <returns>A double[] that contains the importance values for each attribute. The array will have the 
        /// same length as the number of attributes in the attribute model.</returns>
        public static double[] GetImportances(IAttributeModel model, double[] utilities, IDictionary<int, (double min, double max)> userSpecifiedMinMax = null)
        {
            // Utilities are laid out attribute by attribute: a SUMMATIVE or DUMMY attribute takes
            // one slot per level, and CONTINUOUS and other non-PRICE codings take one slot each.
            // nIndex tracks that position.
            var result = new double[model.Count];
            double dSum = 0;
            int nCategoricalCount = 0;
            int nIndex = 0;
            for (int i = 0; i < model.Count; i++)
            {
                result[i] = 0;
                // For a summative attribute the importance is the utility range across its levels.
                // For example, utilities -1, 0.5 and 2 give 3.
                if (model.AttributeCodingMethods[i] == AttributeCodingMethod.SUMMATIVE || model.AttributeCodingMethods[i] == AttributeCodingMethod.DUMMY)
                {
                    double dMinUtility = utilities[nIndex];
                    double dMaxUtility = utilities[nIndex];
                    for (int j = 0; j < model[i].Count; j++, nIndex++)
                    {
                        dMinUtility = Math.Min(dMinUtility, utilities[nIndex]);
                        dMaxUtility = Math.Max(dMaxUtility, utilities[nIndex]);
                    }
                    result[i] = dMaxUtility - dMinUtility;
                    dSum += result[i];
                    nCategoricalCount++;
                }
                else if (model.AttributeCodingMethods[i] == AttributeCodingMethod.CONTINUOUS)
                {

                    // A single coefficient is scaled by the user-given span. For example, bounds
                    // 10..30 with coefficient -0.2 give 20 * 0.2 = 4.
                    if (userSpecifiedMinMax != null && userSpecifiedMinMax.ContainsKey(i))
                    {
                        (double min, double max) = userSpecifiedMinMax[i];
                        result[i] = (max - min) * Math.Abs(utilities[nIndex++]);
                        dSum += result[i];
                        nCategoricalCount++;
                    }
                    else
                        throw new Exception($"The user-specifed data is missing for attribute {i + 1}");

                }
                else if (model.AttributeCodingMethods[i] != AttributeCodingMethod.PRICE)
                {
                    // The coefficient is scaled by the span of the level values found in the
                    // model. A negative slope counts the same as a positive one because of
                    // Math.Abs.
                    double dMinValue = model[i][0].Value;
                    double dMaxValue = model[i][0].Value;
                    for (int j = 0; j < model[i].Count; j++)
                    {
                        dMinValue = Math.Min(dMinValue, model[i][j].Value);
                        dMaxValue = Math.Max(dMaxValue, model[i][j].Value);
                    }
                    // PRICE attributes advance no slot in this loop and keep an importance of 0.
                    result[i] = (dMaxValue - dMinValue) * Math.Abs(utilities[nIndex++]);
                    dSum += result[i];
                    nCategoricalCount++;
                }
            }

            // Each importance is divided by the total so the values sum to 1. For example, ranges
            // 3 and 1 become 0.75 and 0.25.
            if (dSum != 0)
            {
                for (int i = 0; i < model.Count; i++)
                    result[i] = result[i] / dSum;
            }
            else
            {
                // When every range is zero, each attribute gets an equal share, and PRICE
                // attributes get one too. With no counted attributes this divides by zero and
                // gives infinity.
                for (int i = 0; i < model.Count; i++)
                    result[i] = 1.0 / nCategoricalCount;
            }

            return result;
        }
        
        //////////////////////////////////////
        // Methods to Aggregate Calculations
        //////////////////////////////////////

        /// <summary>
        /// This method is used to add raw utilities and the corresponding weight of those utilities to 
        /// the current instance of this class. The added utilities then can be used to calculate
        /// other statistics across the person-level data.
        /// </summary>
        /// <param name="adUtilities">The raw utilities that correspond to the given attribute model
        /// used in the constructor.</param>
        /// <param name="weight">The optional weight to associate with the given utilities.
        /// Defaults to 1.0 if not supplied.</param>
        public void AddRecord(double[] adUtilities, double weight = 1.0)
        {

            // Rows of the wrong length are rejected because the aggregate loops index up to
            // _variableCount.
            if (adUtilities.Length != _variableCount)
                throw new Exception($"The number of utilities ({adUtilities.Length}) "+
                    $"does not match the number of variables expected ({_variableCount}).");

            // The row is cloned so that later changes by the caller cannot alter the stored data.
            _utilities.Add((double[])adUtilities.Clone());
            _weights.Add(weight);
            
            // If there's already rescaled rows created, we need to delete those.
            // Because we just changed the underlying data, that rescaled data is 
            // no longer valid!
            if (_avgUtilities.Any() || _avgImportances != null)
            {
                _avgUtilities.Clear();
                _utilitiesStdDev.Clear();
                _avgImportances = null;
                _importancesStdDev = null;
            }
        }

        /// <summary>
        /// This method returns the average rescaled utilities across the 
        /// respondent-level utilities.
        /// </summary>
        /// <param name="type">The method to use to rescale the utilities.</param>
        /// <param name="adAvgUtilities">Out, the average utilities across all draws.</param>
        /// <param name="adStdDeviations">Out, the standard deviations of the 
        /// utilities across all draws.</param>
        public void GetAverageUtilities(ConjointUtilityScalingMethod type, out double[] adAvgUtilities, out double[] adStdDeviations)
        {
            // Results are cached per scaling method until the next AddRecord.
            if (!_avgUtilities.ContainsKey(type))
            {
                var _avgUtils = new double[_variableCount];
                var _sumOfSquares = new double[_variableCount];
                // Raw leaves the utilities as they are.
                for (int i = 0; i < _utilities.Count; i++)
                {
                    // Each row is cloned because the rescaling methods overwrite their input, and
                    // the stored raw rows must stay raw for other scaling methods.
                    double[] old = (double[])_utilities[i].Clone();
                    double weight = _weights[i];

                    switch (type)
                    {
                        case ConjointUtilityScalingMethod.ZeroCentered:
                            ConjointUtilityRescalingMethods.ZeroCenter(_model, _noneOption, _variableCount, ref old);
                            break;
                        case ConjointUtilityScalingMethod.ZeroFloored:
                            ConjointUtilityRescalingMethods.ZeroFloor(_model, ref old);
                            break;
                        case ConjointUtilityScalingMethod.Points:
                            ConjointUtilityRescalingMethods.Points(_model, _variableCount, ref old);
                            break;
                        case ConjointUtilityScalingMethod.Diffs:
                            ConjointUtilityRescalingMethods.Diffs(_model, _variableCount, _userSpecifiedMinMax, ref old);
                            break;
                        case ConjointUtilityScalingMethod.ZeroCenteredDiffs:
                            ConjointUtilityRescalingMethods.ZeroCenteredDiffs(
                                _model, _noneOption, _variableCount, _userSpecifiedMinMax, ref old);
                            break;
                    };
                    
                    for (int j = 0; j < _variableCount; j++)
                    {
                        // These are weighted sums and weighted sums of squares, used for the
                        // one-pass mean and variance below.
                        _avgUtils[j] += old[j] * weight ;
                        _sumOfSquares[j] += old[j] * old[j] * weight ;
                    }
                }

                var _avgUtilsResult = new double[_variableCount];
                var _utilitiesStdDevResult = new double[_variableCount];
                // With no rows or a non-positive total weight, the results stay all zeros.
                if (_utilities.Count >= 1)
                {
                    double sumWeights = _weights.Sum();
                    if (sumWeights > 0)
                    {
                        for (int i = 0; i < _variableCount; i++)
                        {
                            _avgUtilsResult[i] = _avgUtils[i] / sumWeights;
                            if (!_avgUtilsResult[i].IsValid())
                                _avgUtilsResult[i] = 0;

                            // This is a weighted variance, sum(w*x^2) - (sum(w*x))^2/W, divided by
                            // W minus the mean weight. With unit weights that divisor is n-1. For
                            // example, values 1 and 3 give (10 - 8)/1 = 2, so the deviation is
                            // sqrt(2). A single row divides zero by zero, and a tiny negative from
                            // rounding makes Sqrt return NaN. IsValid below turns such results
                            // into 0.
                            _utilitiesStdDevResult[i] = Math.Sqrt((_sumOfSquares[i] - _avgUtils[i] * _avgUtils[i] / sumWeights) / (sumWeights - _weights.Average()));
                            if (!_utilitiesStdDevResult[i].IsValid())
                                _utilitiesStdDevResult[i] = 0;
                        }
                    }
                }

                _avgUtilities[type] = _avgUtilsResult;
                _utilitiesStdDev[type] = _utilitiesStdDevResult;
            }

            adAvgUtilities = _avgUtilities[type];
            adStdDeviations = _utilitiesStdDev[type];
        }

        /// <summary>
        /// This method computes the average importances across the 
        /// respondent-level utilities.
        /// </summary>
        /// <param name="adImportances">Out, an array containing the average 
        /// importances across all draws.</param>
        /// <param name="adStdDeviations">Out, an array containing the standard deviations of the 
        /// importance values across all draws.</param>
        public void GetAverageImportances(out double[] adImportances, out double[] adStdDeviations)
        {
            // Cached until AddRecord clears it. The per-row calculation repeats GetImportances, so
            // both must change together.
            if (_avgImportances == null)
            {
                // Importances have one entry per attribute, not one per coded variable.
                int variableCount = _model.Count;
                var importanceSumOfSquares = new double[variableCount];
                var importanceSums = new double[variableCount];
                for (int i = 0; i < _utilities.Count; i++)
                {
                    double[] utilities = (double[])_utilities[i].Clone();
                    double weight = _weights[i];
                    
                    double dSum = 0;
                    int nCategoricalCount = 0;
                    int nIndex = 0;
                    var importances = new double[_model.Count];
                    for (int j = 0; j < _model.Count; j++)
                    {
                        importances[j] = 0;
                        if (_model.AttributeCodingMethods[j] == AttributeCodingMethod.SUMMATIVE || _model.AttributeCodingMethods[j] == AttributeCodingMethod.DUMMY)
                        {
                            double dMinUtility = utilities[nIndex];
                            double dMaxUtility = utilities[nIndex];
                            for (int k = 0; k < _model[j].Count; k++, nIndex++)
                            {
                                dMinUtility = Math.Min(dMinUtility, utilities[nIndex]);
                                dMaxUtility = Math.Max(dMaxUtility, utilities[nIndex]);
                            }
                            importances[j] = dMaxUtility - dMinUtility;
                            dSum += importances[j];
                            nCategoricalCount++;
                        }
                        else if (_model.AttributeCodingMethods[j] == AttributeCodingMethod.CONTINUOUS)
                        {
                            // This throws for the first CONTINUOUS attribute that has no bounds,
                            // even when other rows have already been processed. No partial result
                            // is cached.
                            if (_userSpecifiedMinMax?.ContainsKey(j) ?? false)
                            {
                                (double min, double max) = _userSpecifiedMinMax[j];
                                importances[j] = (max - min) * Math.Abs(utilities[nIndex++]);
                                dSum += importances[j];
                                nCategoricalCount++;
                            }
                            else
                                throw new Exception($"The user-specifed data is missing for attribute {j + 1}");
                        }
                        else if (_model.AttributeCodingMethods[j] != AttributeCodingMethod.PRICE)
                        {
                            double dMinValue = _model[j][0].Value;
                            double dMaxValue = _model[j][0].Value;
                            for (int k = 0; k < _model[j].Count; k++)
                            {
                                dMinValue = Math.Min(dMinValue, _model[j][k].Value);
                                dMaxValue = Math.Max(dMaxValue, _model[j][k].Value);
                            }
                            importances[j] = (dMaxValue - dMinValue) * Math.Abs(utilities[nIndex++]);
                            dSum += importances[j];
                            nCategoricalCount++;
                        }
                    }

                    // Each row is normalized to sum to 1 before weighting, so every respondent
                    // counts by weight alone, not by the scale of their utilities.
                    if (dSum != 0)
                    {
                        for (int j = 0; j < _model.Count; j++)
                            importances[j] = importances[j] / dSum;
                    }
                    else
                    {
                        for (int j = 0; j < _model.Count; j++)
                            importances[j] = 1.0 / nCategoricalCount;
                    }

                    for (int j = 0; j < variableCount; j++)
                    {
                        importanceSums[j] += importances[j] * weight;
                        importanceSumOfSquares[j] += importances[j] * importances[j] * weight;
                    }
                }


                var importancesResult = new double[variableCount];
                var importancesStdDevResult = new double[variableCount];
                if (_utilities.Count >= 1)
                {
                    double sumWeights = _weights.Sum();
                    if (sumWeights > 0)
                    {
                        for (int i = 0; i < variableCount; i++)
                        {
                            importancesResult[i] = importanceSums[i] / sumWeights;
                            if (!importancesResult[i].IsValid())
                                importancesResult[i] = 0;

                            // This uses the same weighted variance formula and zero fallback as
                            // the utility averages.
                            importancesStdDevResult[i] = Math.Sqrt((importanceSumOfSquares[i] - importanceSums[i] * importanceSums[i] / sumWeights) / (sumWeights - _weights.Average()));
                            if (!importancesStdDevResult[i].IsValid())
                                importancesStdDevResult[i] = 0;
                        }
                    }
                }

                _avgImportances = importancesResult;
                _importancesStdDev = importancesStdDevResult;
            }

            adImportances = _avgImportances;
            adStdDeviations = _importancesStdDev;
        }
    }
}
