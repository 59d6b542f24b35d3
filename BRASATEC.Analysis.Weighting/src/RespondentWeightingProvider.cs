/*
 * Reads respondent weights from a demographic variable chosen by its label, and caches each parsed
 * weight by respondent id. Create returns the constant-1 default when no label is given; otherwise
 * the constructor finds the single variable with that label and picks an evaluator from its type.
 * GetWeightAsync checks the cache first and otherwise runs that evaluator synchronously, wrapping
 * its result in a completed task. Continuous variables parse the respondent's stored string using
 * the given culture, while logic variables test each category's expression and take the label of
 * the last match as the weight.
 */
using BRASATEC.Analysis.CalvaVelExtensions;
using BRASATEC.Data.Abstractions;
using BRASATEC.Data.Demographics.Abstractions;
using BRASATEC.Extensions.Core;
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Weighting
{
    public class RespondentWeightingProvider : IRespondentWeightingProvider
    {
        private readonly string _weightvariable = String.Empty;
        private readonly IDemographicProvider _demographics;

        /// <summary>
        /// Only non-null weights are stored, so a respondent with no value is read again from the
        /// demographics on every call.
        /// </summary>
        private readonly ConcurrentDictionary<String, Double> _cachedweights = new ConcurrentDictionary<String, Double>();
        private readonly CultureInfo _locale;
        private readonly DemographicVariable _variable;
        private readonly EvaluationHandler _getweight;

        private RespondentWeightingProvider(IDemographicProvider demographics, String weightvariable, CultureInfo locale)
        {
            _demographics = demographics;
            _weightvariable = weightvariable;
            _locale = locale;

            // Single throws if no variable, or more than one, has this label, so construction
            // fails for an unknown or ambiguous label.
            _variable = _demographics.DemographicVariables.Where(v => v.Label == _weightvariable).Single();

            if (_variable.VariableType == VariableType.NumericContinuous)
                _getweight = GetWeightContinuous;
            else if (_variable.VariableType == VariableType.NumericLogic)
                _getweight = GetWeightContinuousLogic;
            else
                throw new Exception("Invalid demographic type for this operation.");
        }

        private delegate Double? EvaluationHandler(String id);

        public static IRespondentWeightingProvider Create(IDemographicProvider demographics, String weightvariable, CultureInfo locale)
        {
            if (String.IsNullOrEmpty(weightvariable))
                return new DefaultRespondentWeightingProvider();

            return new RespondentWeightingProvider(demographics, weightvariable, locale);
        }

        #region IRespondentWeightingProvider Members

        public Task<Double?> GetWeightAsync(String id, CancellationToken cancellationToken)
        {
            if (_cachedweights.TryGetValue(id, out double w))
                return Task.FromResult<Double?>(w);

            return Task.FromResult(_getweight(id));
        }

        #endregion IRespondentWeightingProvider Members

        private Double? GetWeightContinuous(String id)
        {
            var d = _demographics.GetRespondent(id);

            if (d == null || !d.ContainsKey(_weightvariable))
                return null;

            var weight = d[_weightvariable];

            if (String.IsNullOrWhiteSpace(weight))
                return null;

            if (!weight.IsNumber(_locale, false))
                throw new Exception("Respondent '" + id + "' has a value for the respondent weight that cannot be converted to a number (" + weight + ").");

            // The conversion uses the supplied culture's decimal separator, so "1,5" becomes 1.5
            // under a comma-decimal culture such as de-DE.
            double w = Convert.ToDouble(weight, _locale);

            _cachedweights[id] = w;

            return w;
        }

        private Double? GetWeightContinuousLogic(String id)
        {
            var d = _demographics.GetRespondent(id);

            if (d == null || !d.ContainsKey(_weightvariable))
                return null;

            // A respondent who matches no category keeps weight 1; when several categories match,
            // the later one wins because each match overwrites w.
            double w = 1;

            foreach (var c in _variable.Categories)
            {
                if (ScriptLogicEvaluator.IsMatch(d, c.Value, _locale))
                    w = Convert.ToDouble( c.Label, _locale);
            }
   
            _cachedweights[id] = w;

            return w;
        }
    }
}
