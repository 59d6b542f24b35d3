using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Data.Demographics.Abstractions;
using BRASATEC.Data.VariableCoding.Abstractions;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    /// <summary>
    /// Default <see cref="IRespondentWeightingProvider"/>. This default provider assigns a
    /// singular weight to all provided keys.
    /// </summary>
    internal class DefaultRespondentWeightingProvider : IRespondentWeightingProvider
    {
        /// <summary>
        /// Every respondent gets weight 1, and it is never null.
        /// </summary>
        private readonly Double? _weight = 1.0;

        /// <summary>
        /// Returns the pre-configured static weight.
        /// </summary>
        /// <param name="id">Respondent key (nor used).</param>
        /// <param name="cancellationToken">Cancellation token (not used).</param>
        /// <returns><c>1</c> always returned.</returns>
        public Task<Double?> GetWeightAsync(String id, CancellationToken cancellationToken)
        {
            return Task.FromResult(this._weight);
        }
    }
    
    /// <summary>
    /// Assigns a constant singleton segment to all keys. This is the default segment provider and assigns
    /// all respondents to a constant "Total" segment which can be used or discarded.
    /// </summary>
    internal class DefaultSegmentProvider : ISegmentationProvider
    {
        public async Task<IList<String>> GetSegmentLabelsAsync(CancellationToken cancellationToken)
        {
            // The single segment label lines up with the one-element flag array returned by
            // GetRespSegmentsAsync, and every respondent is in it.
            return await Task.FromResult(new[]{"Total@INTERNAL"});
        }

        public Task<Boolean[]> GetRespSegmentsAsync(String id, CancellationToken cancellationToken)
        {
            return Task.FromResult(new[] { true });
        }
    }

    /// <summary>
    /// Provides some logic evaluation capability for CalvaVel logic expressions. Only
    /// supports current demographic variables participating in the logic expression.
    /// </summary>
    internal static class ScriptLogicEvaluator
    {
        /// <summary>
        /// Private logic configuration.
        /// </summary>
        private class Configuration : CalvaVel.Tools.Visitors.ICalvaVelConfiguration

        {
            /// <summary>
            /// Left unset, these default to false, so Perl, function calls, if statements and HTML
            /// blocks are switched off.
            /// </summary>
            public Boolean EnableUnverifiedPerl { get; }

            public Boolean EnableFunctionCalls { get; }

            public Boolean EnableIfStatements { get; }

            public Boolean EnableHtmlBlocks { get; }
            
            /// <summary>
            /// Enables linkage to external variables.
            /// </summary>
            public Boolean EnableExpandedVariableNames { get; } = true;

            public CalvaVel.Tools.Visitors.OperatorToken EnabledUnaryOperators { get; } = (CalvaVel.Tools.Visitors.OperatorToken) (CalvaVel.Tools.Visitors.OperatorToken.ArithmeticNegate | CalvaVel.Tools.Visitors.OperatorToken.LogicalNot | CalvaVel.Tools.Visitors.OperatorToken.BitwiseNot);

            public CalvaVel.Tools.Visitors.OperatorToken EnabledBinaryOperators { get; } = (CalvaVel.Tools.Visitors.OperatorToken)(CalvaVel.Tools.Visitors.OperatorToken.Addition | CalvaVel.Tools.Visitors.OperatorToken.Subtraction | CalvaVel.Tools.Visitors.OperatorToken.Multiplication | CalvaVel.Tools.Visitors.OperatorToken.Division | CalvaVel.Tools.Visitors.OperatorToken.Modulus | CalvaVel.Tools.Visitors.OperatorToken.Exponential | CalvaVel.Tools.Visitors.OperatorToken.LessThan | CalvaVel.Tools.Visitors.OperatorToken.LessThanEqual | CalvaVel.Tools.Visitors.OperatorToken.Equal | CalvaVel.Tools.Visitors.OperatorToken.NotEqual | CalvaVel.Tools.Visitors.OperatorToken.GreaterThanEqual | CalvaVel.Tools.Visitors.OperatorToken.GreaterThan | CalvaVel.Tools.Visitors.OperatorToken.BitwiseLeftShift | CalvaVel.Tools.Visitors.OperatorToken.BitwiseRightShift | CalvaVel.Tools.Visitors.OperatorToken.BitwiseAnd | CalvaVel.Tools.Visitors.OperatorToken.BitwiseXOr | CalvaVel.Tools.Visitors.OperatorToken.BitwiseOr | CalvaVel.Tools.Visitors.OperatorToken.LogicalAnd | CalvaVel.Tools.Visitors.OperatorToken.LogicalOr);
        }

        /// <summary>
        /// Evaluates a specific logic expression against a provided respondent demographic
        /// dictionary (a respondent's participating demographic dictionary). A NULL value
        /// on a demographic data element is only available for logic processing with the IsDefined
        /// function.
        /// </summary>
        /// <param name="demographics">A respondent based demographic vector where each element contains
        /// a numeric string forced conversion. Any NULL demographic entries are considered undefined.</param>
        /// <param name="logic">A certified calvavel logic statement with all standard function and operator
        /// support (with the exception of unverified PERL code evaluation).</param>
        /// <returns><c>True</c> if logic evaluation matches, <c>False</c> otherwise.</returns>
        public static Boolean IsMatch(IDictionary<String, String> demographics, String logic, CultureInfo locale)
        {
            // Values that parse as numbers in the given locale are bound as doubles. All others
            // are bound as strings, so a comparison's type depends on the data.
            CalvaVel.Tools.Evaluator.Visitors.SymbolValueTable symboltable = new CalvaVel.Tools.Evaluator.Visitors.SymbolValueTable();

            foreach (String key in demographics.Keys)
            {
                Double value;
                // NumberStyles.Number allows thousands separators and signs but not exponents. A
                // value such as "1e3" is stored as a string.
                if (Double.TryParse(demographics[key]
                    , NumberStyles.Number
                    , locale
                    , out value))
                {
                    symboltable.AddVariableValue(key, value);
                }
                else
                {
                    symboltable.AddVariableValue(key, demographics[key]);
                }
            }

            // A fresh evaluator and symbol table are built for each call. Nothing is shared across
            // respondents.
            CalvaVel.Tools.Evaluator.Processor.LogicEvaluator evaluator = new CalvaVel.Tools.Evaluator.Processor.LogicEvaluator(symboltable, new Configuration(), locale);

            return evaluator.Evaluate(logic);
        }
    }
    
	/// <summary>
	/// Default implementation of a data weighting provider.
	/// </summary>
    public class RespondentWeightingProvider : IRespondentWeightingProvider
	{
        private readonly IDemographicProvider _demographics;

	    private readonly String _weightvariable = String.Empty;

        private readonly CultureInfo _locale;

        private readonly DemographicVariable _variable;

        /// <summary>
        /// Define a cached lookup for weights. Data elements can be accessed multiple times through the flow
        /// of analytics, and rather than go fetch from the persistent data source, we will cache after we 
        /// first fetch it and retun that again and again.
        /// </summary>
        private readonly ConcurrentDictionary<String, Double> _cachedweights = new ConcurrentDictionary<string, Double>();

	    private delegate Double? EvaluationHandler(String id);

	    private readonly EvaluationHandler _getweight;

        /// <summary>
        /// Define linkage to our weighting provider.
        /// </summary>
        /// <param name="demographics">Provides weighting values stored in a demographic dimension.</param>
        /// <param name="weightvariable">The demographic based weighting element.</param>
        /// <param name="locale">A defined culture setting.  Needed
        /// because we should be able to convert wieghts in a culture insensitive manner.</param>
        private RespondentWeightingProvider(IDemographicProvider demographics, String weightvariable, CultureInfo locale)
        {
            this._demographics = demographics;
            this._weightvariable = weightvariable;
            this._locale = locale;
            // Single() throws when no demographic variable, or more than one, has this label.
            this._variable = _demographics.DemographicVariables.Where(v => v.Label == _weightvariable).Single();

            if (_variable.VariableType == VariableDataType.Continuous)
            {
                this._getweight = this.GetWeightContinuous;
                return;
            }

            if (_variable.VariableType == VariableDataType.ScriptLogic)
            {
                this._getweight = this.GetWeightContinuousLogic;
                return;
            }

            // Only Continuous and ScriptLogic variables can weight. Any other type fails at
            // construction.
            throw new Exception("Invalid demographic type for this operation.");
        }

        /// <summary>
        /// Returns a respondent weighting provider based on his weighting source.
        /// </summary>
        /// <param name="demographics">An open demographic data provider.</param>
        /// <param name="weightvariable">The demographic based weighting variable.</param>
        /// <param name="locale">A defined culture context for converting respondent
        /// weights into doubles.</param>
        /// <returns>The weighting provider for the given weighting variable.</returns>
        public static IRespondentWeightingProvider Create(IDemographicProvider demographics, String weightvariable, CultureInfo locale)
	    {
	        // A null or empty variable name means unweighted, and every respondent then weighs 1.
	        if (String.IsNullOrEmpty(weightvariable))
	        {
                return new DefaultRespondentWeightingProvider();
	        }

	        return new RespondentWeightingProvider(demographics, weightvariable, locale);
	    }

        /// <summary>
        /// Retrieves the respondent weight.
        /// </summary>
        /// <param name="id">The respondent unique identifier.</param>
        /// <returns>The weight associated with the respondent.</returns>
        public Task<Double?> GetWeightAsync(String id, CancellationToken cancellationToken)
		{
		    Double weight;
		    // Only weights that were actually computed are cached. Null results are recomputed on
		    // every call.
		    if (_cachedweights.TryGetValue(id, out weight))
		    {
                return Task.FromResult<Double?>(weight);
		    }
            
		    // The lookup runs on the calling thread. The cancellation token is not observed.
		    Double? value = _getweight(id);
		    return Task.FromResult(value);
        }

	    /// <summary>
	    /// Returns a weight value based on provided respondent identifier.
	    /// </summary>
	    /// <param name="id">Respondent key.</param>
	    /// <returns>A total weight as a raw Double, NULL if no weight can be returned.</returns>
	    private Double? GetWeightContinuous(String id)
	    {
            Dictionary<String, String> respondent = this._demographics.GetRespondent(id);

            if (respondent == null || !respondent.ContainsKey(_weightvariable))
		    {
                return null;
		    }

		    String value = respondent[_weightvariable];

		    if (String.IsNullOrWhiteSpace(value))
		    {
                return null;
		    }

		    // Blank values give null, but text that is not numeric throws. Callers must tell "no
		    // weight" apart from bad data.
		    if (!value.IsNumber(_locale))
		    {
                throw new Exception($"Respondent '{id}' has a value for the respondent weight " +
                    $"that cannot be converted to a number ({value}).");
		    }

	        Double weight = Convert.ToDouble(value, _locale);
            // The cache is keyed by respondent id and never evicted, so it grows with the
            // respondent count.
            _cachedweights[id] = weight;

            return weight;
		}

        /// <summary>
        /// Returns a weight value based on provided respondent identifier.
        /// </summary>
        /// <param name="id">Respondent key.</param>
        /// <returns>A total weight as a raw Double, NULL if no weight can be returned.</returns>
	    private Double? GetWeightContinuousLogic(String id)
	    {
	        Dictionary<String, String> respondent = this._demographics.GetRespondent(id);

            // The respondent must still have an entry under the weight variable, even though its
            // value is not read here.
            if (respondent == null || !respondent.ContainsKey(_weightvariable))
            {
                return null;
            }

            // With no matching category the weight is 1. When several categories match, the last
            // one in order wins.
            Double weight = 1;
	        foreach (DemographicVariable.Category category in _variable.Categories)
	        {
	            if (ScriptLogicEvaluator.IsMatch(respondent, category.Value, _locale))
	            {
	                // Each category label holds the weight as a number in the locale. Its Value
	                // holds the logic to test.
	                weight = Convert.ToDouble(category.Label, _locale);
	            }
	        }

            _cachedweights[id] = weight;

	        return weight;
	    }
	}
}
