/*
 * Collects per-respondent share vectors with weights and turns them into weighted mean shares,
 * standard errors and netted share results. Create or CreateAggregate sets the option count and
 * optional netted groups, Add appends each respondent, and ApplyMultiplier sets per-option
 * adjustment factors. Shares, StandardErrors, SumWeights and EffectiveSampleSize compute their
 * values on first read and cache them. Nothing clears those caches, so all Add and ApplyMultiplier
 * calls must come before the first read. GetNetShareResult combines the shares of a named group of
 * options and derives its standard error with the same weighted formula.
 */
using BRASATEC.Analysis.Mathematics.Statistics;
using BRASATEC.Analysis.Mathematics.Core.Statistics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using SimulationShareEnumerable = System.Collections.Generic.IEnumerable<(double, double[])>;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    public class SimulationShareInfo
    {
        private int _optioncount;
        private bool _computestandarderrors = true;
        /// <summary>
        /// Each entry is (weight, share vector); the array is held by reference, so later changes
        /// the caller makes to it show up here.
        /// </summary>
        readonly List<(double, double[])> _individuals = new ();
        /// <summary>
        /// NaN marks a cached value not yet computed.
        /// </summary>
        private double _sumweights = double.NaN;
        private double _effectivesamplesize = double.NaN;
        private INettedShareInfo _netshareinfo = null;

        private double[] _externaleffectsmultipliers = null;

        private double[] _calculatedshares = null;
        private double[] _calculatedStandardErrors = null;

        public int Count => _individuals.Count();
        public bool UsingRespondentWeights => _individuals.Any(x => x.Item1 != 1.0);
        public double SumWeights {
            get
            {
                if (double.IsNaN(_sumweights))
                {
                    // Summing in ascending order makes the floating-point total independent of the
                    // order respondents were added; the other sums follow the same pattern.
                    _sumweights = _individuals.Select(x => x.Item1).OrderBy(x => x).Sum();
                }
                return _sumweights;
            }
        }
        public double EffectiveSampleSize
        {
            get
            {
                if (double.IsNaN(_effectivesamplesize))
                {
                    // No respondents gives an effective sample size of 0 without calling the
                    // extension.
                    if (!_individuals.Any())
                    {
                        _effectivesamplesize = 0;
                    }
                    else
                    {
                        _effectivesamplesize = _individuals.Select(x => x.Item1).EffectiveSampleSize();
                    }
                }
                return _effectivesamplesize;
            }
        }

        public double[] Shares
        {
            get
            {
                if (_calculatedshares is null)
                {
                    // When SumWeights is not positive, every share stays 0.
                    _calculatedshares = new double[_optioncount];

                    if(this.SumWeights > 0)
                    {
                        for (int i = 0; i < _optioncount; i++)
                        {
                            // Weighted mean per option: weights 1 and 3 with shares 0.2 and 0.6
                            // give (0.2 + 1.8) / 4 = 0.5.
                            _calculatedshares[i] = _individuals.Select(x => x.Item2[i] * x.Item1).OrderBy(x => x).Sum() / SumWeights;
                        }

                        if (_externaleffectsmultipliers is not null)
                        {
                            // Each share is scaled by its multiplier before Normalize is applied;
                            // the multiplier array needs at least _optioncount entries.
                            _calculatedshares = _calculatedshares.Select((s, k) => s * _externaleffectsmultipliers[k]).Normalize();
                        }
                    }
                }
                return _calculatedshares;
            }
        }
        public double[] StandardErrors
        {
            get
            {
                if (_calculatedStandardErrors is null)
                {
                    // This fallback is built fresh on each read and not cached.
                    if (!_computestandarderrors || this._individuals.Count() <= 1)
                    {
                        return Enumerable.Repeat(double.Epsilon, _optioncount).ToArray();
                    }
                    #region Standard error formula
                    double[] sumX = new double[_optioncount],
                        sumXSquared = new double[_optioncount];
                    for(int i = 0; i < _optioncount; i++)
                    {
                        sumX[i] = _individuals.Select(x => x.Item2[i] * x.Item1).OrderBy(x => x).Sum();
                        sumXSquared[i] = _individuals.Select(x => x.Item2[i] * x.Item2[i] * x.Item1).OrderBy(x=>x).Sum();
                    }

                    var sumWeightsSquared = _individuals.Select(x => x.Item1 * x.Item1).OrderBy(x => x).Sum() / this.SumWeights;
                    
                    var csv = new double[_optioncount];
                    for (int i = 0; i < _optioncount; i++)
                    {
                        var t1 = sumX[i] * sumX[i] / this.SumWeights;
                        // Weighted variance (Σw·x² − (Σw·x)²/Σw) / (Σw − Σw²/Σw): two respondents
                        // of weight 1 with shares 0.2 and 0.6 give (0.4 − 0.32) / (2 − 1) = 0.08,
                        // a deviation of about 0.283.
                        csv[i] = (sumXSquared[i] - t1) / (this.SumWeights - sumWeightsSquared);
                        if (csv[i] > 0)
                        {
                            csv[i] = Math.Sqrt(csv[i]);

                        }
                        else
                        {
                            // A zero or negative variance is replaced by double.Epsilon instead of
                            // taking its root.
                            csv[i] = double.Epsilon;
                        }
                    }
                    // The deviation is divided by the square root of EffectiveSampleSize to give
                    // the standard error.
                    _calculatedStandardErrors = csv.Select(s => s / Math.Sqrt(EffectiveSampleSize)).ToArray();
                    if (_externaleffectsmultipliers is not null)
                    {
                        var sumWeightsForCentering = new double[_optioncount];
                        for (int i = 0; i < _optioncount; i++)
                        {
                            sumWeightsForCentering[i] = _individuals.Select(x => x.Item2[i] * x.Item1).OrderBy(x => x).Sum() / this.SumWeights;
                        }
                        var sh = this.Shares;
                        for (int i = 0; i < _calculatedStandardErrors.Length; i++)
                        {
                            // With multipliers, each error is scaled by sqrt(p(1−p) / (q(1−q))),
                            // where p is the adjusted share and q is the unadjusted weighted mean
                            // computed above.
                            _calculatedStandardErrors[i] *= Math.Sqrt(sh[i] * (1 - sh[i]) / (sumWeightsForCentering[i]* (1 - sumWeightsForCentering[i])));
                        }
                    }
                    #endregion
                    // The absolute values are cached, so later reads skip the computation.
                    _calculatedStandardErrors = _calculatedStandardErrors.Select(x => Math.Abs(x)).ToArray();
                }
                return _calculatedStandardErrors;
            }
        }

        public IEnumerable<String> NettedShareLabels { get; private set; }

        public static SimulationShareInfo Create(int optioncount, INettedShareInfo netshares, bool computestandarderrors = true)
        {
            SimulationShareInfo result = new()
            {
                _optioncount = optioncount,
                _computestandarderrors = computestandarderrors,
                _externaleffectsmultipliers = null
            };

            // Netted groups are stored only when netshares has entries; otherwise the labels are
            // an empty array and no group can be looked up.
            if (netshares != null && netshares.Any())
            {
                result._netshareinfo = netshares;
                result.NettedShareLabels = netshares.Keys;
            }
            else
            {
                result.NettedShareLabels = Array.Empty<String>();
            }
            return result;
        }
        public static SimulationShareInfo CreateAggregate(double[] shares, INettedShareInfo netshares)
        {
            // Holds a single respondent of weight 1 with standard errors off, so StandardErrors
            // gives double.Epsilon for each option.
            var result = Create(shares.Length, netshares, false);
            result.Add(shares);
            return result;
        }
        public void Add(double[] shares, double weight = 1.0)
        {
            _individuals.Add((weight, shares));
        }

        public void ApplyMultiplier(double[] adjustments)
        {
            // The array is held by reference and affects only shares not yet cached.
            _externaleffectsmultipliers = adjustments;
        }
        public void GetNetShareResult(String variable, ref double share, ref double stderr)
        {
            int[] options = _netshareinfo[variable];
            // The net share is the sum of the option shares whose index appears in the group.
            share = Shares.Where((x, i) => options.Contains(i)).Sum();
            if (_computestandarderrors && _individuals.Count() > 1)
            {
                var v1 = new List<double>();
                var v2 = new List<double>();
                for(int i = 0; i < _individuals.Count(); i++)
                {
                    double sum = 0d;
                    // Each respondent contributes its share summed over the group's options, and
                    // the StandardErrors variance formula is applied to that sum.
                    foreach (var j in options)
                    {
                        sum += _individuals[i].Item2[j];
                    }
                    v1.Add(sum * _individuals[i].Item1);
                    v2.Add(sum * sum * _individuals[i].Item1);
                }
                var sumV1 = v1.OrderBy(x => x).Sum();
                var sumV2 = v2.OrderBy(x => x).Sum();
                var averageW = _individuals.Select(x => x.Item1 * x.Item1).OrderBy(x => x).Sum() / this.SumWeights;
                var t1 = sumV1 * sumV1 / this.SumWeights;
                double csv = (sumV2 - t1) / (this.SumWeights - averageW);
                if (csv > 0)
                {
                    csv = Math.Sqrt(csv);
                }
                else
                {
                    csv = Double.Epsilon;
                }
                stderr = Math.Abs(csv / Math.Sqrt(this.EffectiveSampleSize));
                if (this._externaleffectsmultipliers is not null)
                {
                    // With multipliers, the error is scaled using the adjusted net share and the
                    // unadjusted weighted mean sumV1 / SumWeights.
                    stderr *= Math.Abs(Math.Sqrt(share * (1 - share) / (sumV1 / this.SumWeights * (1 - share))));
                }
            }
            else
            {
                // With one respondent or standard errors off, the error is double.Epsilon.
                stderr = double.Epsilon;
            }
        }
    }
}
