/*
 * Holds one parsed scenario field: either a single value, or a range described by its values,
 * value groups and optional increment. It also holds a default used when a range must be reduced
 * to one value. Parse evaluates the field text as a scenario script expression against the
 * attribute's label-to-value mapping and copies the result, while Create wraps a known number.
 * double.Epsilon serves as the numeric form of N/A.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRASATEC.Analysis.ScenarioScript.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public class ScenarioOptionValue
    {
        public const string NotAvailable = "N/A";
        /// <summary>
        /// Settable within the assembly so the conditional-price conversion can narrow an inferred
        /// default to the range's own minimum.
        /// </summary>
        public double? Default { get; internal set; }
        public bool IsInferredDefault { get; internal set; }
        public double? Value { get; private set; }
        public double[][] ValueGroups { get; private set; }

        public double[] Values { get; private set; }

        public double? Increment { get; private set; }

        /// <summary>
        /// Any instance without a single Value counts as a range, including one whose Values were
        /// never set.
        /// </summary>
        public bool IsRange => !Value.HasValue;
        /// <summary>
        /// Instances made by Create keep this initial value; Parse replaces it with the evaluator's
        /// expression type.
        /// </summary>
        public string ExpressionType { get; private set; } = "RANGE";

        private ScenarioOptionValue()
        {
        }

        public static ScenarioOptionValue Create(double value)
        {
            return new ScenarioOptionValue { Value = value };
        }

        /// <summary>
        /// Blank text yields the N/A sentinel when blankisna is set and throws otherwise. Evaluator
        /// errors, and a default given without a value or range, raise
        /// ScenarioOptionValueParseException.
        /// </summary>
        public static ScenarioOptionValue Parse(string field, IDictionary<string, double> labelvalues, CultureInfo locale, bool blankisna = false)
        {
            if (string.IsNullOrWhiteSpace(field))
            {
                if (!blankisna)
                {
                    throw new Exception("A field may not be blank.  A field must contain a valid value or 'N/A'.");
                }

                return Create(double.Epsilon);
            }

            var result = ScenarioScriptExpressionEvaluator.Evaluate(field, labelvalues, locale);
            if (!string.IsNullOrEmpty(result.Error))
            {
                throw new ScenarioOptionValueParseException(result.Error);
            }

            if (result.Default.HasValue)
            {
                if (!result.Value.HasValue && result.Values == null)
                {
                    throw new ScenarioOptionValueParseException($"The field '{field}' contains a default value, but no value or range has been specified.");
                }
            }

            var sov = new ScenarioOptionValue
            {
                ExpressionType = result.ExpressionType
            };

            if (result.Value.HasValue)
            {
                sov.Value = result.Value;
            }

            if (result.Values?.Any() == true)
            {
                sov.ValueGroups = result.ValueGroups;
                sov.Values = result.Values;
            }

            if (result.Increment.HasValue)
            {
                sov.Increment = result.Increment;
            }

            // label values guaranteed to contain at least 'N/A'
            if (result.Default.HasValue)
            {
                sov.Default = result.Default;
                sov.IsInferredDefault = result.IsInferredDefault;
            }
            else if (sov.Values != null)
            {
                // A range without an explicit default gets the smallest mapped label value,
                // flagged as inferred; with labels {'Low':1,'High':3}, the default is 1.
                sov.Default = labelvalues.Values.Min();
                sov.IsInferredDefault = true;
            }

            return sov;
        }
    }

    public class ScenarioOptionValueParseException : Exception
    {
        public ScenarioOptionValueParseException(string message)
            : base(message)
        {
        }
    }
}
