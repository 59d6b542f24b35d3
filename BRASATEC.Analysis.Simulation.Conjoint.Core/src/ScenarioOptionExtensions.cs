/*
 * Turns a scenario option's text fields into parsed values per attribute, and checks whether those
 * values fall outside the values the attribute may take. When an exercise has enabled conditional
 * price tables, the price attributes are parsed last, in a dependency order from
 * ComputeEvaluationOrder. Each is parsed against the prices of the table rows that match the codes
 * of its other participating attributes, and earlier price results serve as level values for later
 * tables. ToConditionalTuple builds those row keys from text, and the extrapolation checks compare
 * a value with the sorted distinct prices of the matching rows or with base level values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRASATEC.Analysis.ScenarioScript.Core;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Data.VariableCoding.Core;
using BRASATEC.Extensions.Core;
using Attribute = BRASATEC.Data.Conjoint.Attributes.Abstractions.Attribute;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public static class ScenarioOptionExtensions
    {
        /// <summary>
        /// Orders conditional price attributes so that each comes after every other price attribute
        /// its table depends on. Each pass takes all keys whose participating attributes, ignoring
        /// themselves, are no longer unordered keys; participants that are not keys never block.
        /// Example: {3:[1,3], 5:[3,5]} gives 3 on the first pass, since 1 is not a key, and 5 on
        /// the second, so the result is [3,5]. A pass that takes nothing means mutual dependence,
        /// and the method throws.
        /// </summary>
        internal static int[] ComputeEvaluationOrder(Dictionary<int, int[]> priceAttributeInfo)
        {
            var unordered = priceAttributeInfo.Keys.ToList();
            var ordered = new List<int>();
            var toAdd = new List<int>();
            while (unordered.Count > 0)
            {
                toAdd.Clear();
                foreach (var item in unordered)
                {
                    var itemsInInfo = priceAttributeInfo[item];
                    if (!itemsInInfo.Any(x => x != item && unordered.Contains(x)))
                    {
                        toAdd.Add(item);
                    }
                }

                if (toAdd.Count == 0)
                {
                    throw new Exception("There is a cycle in the conditional variables.");
                }
                else
                {
                    ordered.AddRange(toAdd);
                    // Removal waits until the pass ends, so every item in one pass is judged
                    // against the same unordered set.
                    unordered.RemoveAll(v => toAdd.Contains(v));
                }
            }

            return ordered.ToArray();
        }

        /// <summary>
        /// Parses each field with the mapping at the same position, so there must be at least as
        /// many mappings as variables or indexing fails. Blank fields become the N/A value only
        /// when blankIsNA is set.
        /// </summary>
        public static IList<ScenarioOptionValue> ToOptionValues(this ScenarioOption option, IEnumerable<IDictionary<string, double>> labelToValueMappings, CultureInfo locale, bool blankIsNA = false)
        {
            var result = new List<ScenarioOptionValue>();
            var mappings = labelToValueMappings.ToArray();
            for (var i = 0; i < option.Variables.Length; i++)
            {
                result.Add(ScenarioOptionValue.Parse(option.Variables[i], mappings[i], locale, blankIsNA));
            }

            return result;
        }

        /// <summary>
        /// Parses every field for the given exercise, routing conditional price attributes through
        /// their price tables when either price info holds any table, and otherwise using plain
        /// per-attribute label mappings.
        /// </summary>
        public static IList<ScenarioOptionValue> ToOptionValues(this ScenarioOption option, IConjointExerciseSimulationInfo exercise, CultureInfo locale, bool blankIsNA = false)
        {
            if (exercise.ReadOnlyConditionalPriceInfo?.Any() == true
                || exercise.ConditionalPriceInfo?.Any() == true)
            {
                // Maps each enabled price attribute to its participating attributes; when both
                // infos enable the same attribute, the writable ConditionalPriceInfo entry,
                // written second, replaces the read-only one.
                var priceAttributeInfo = new Dictionary<int, int[]>();
                if (exercise.ReadOnlyConditionalPriceInfo != null)
                {
                    foreach (var priceAttribute in exercise.ReadOnlyConditionalPriceInfo.EnabledPriceAttributes)
                    {
                        priceAttributeInfo[priceAttribute] = exercise.ReadOnlyConditionalPriceInfo.GetParticipatingAttributesByPrice(priceAttribute);
                    }
                }

                if (exercise.ConditionalPriceInfo != null)
                {
                    foreach (var priceAttribute in exercise.ConditionalPriceInfo.EnabledPriceAttributes)
                    {
                        priceAttributeInfo[priceAttribute] = exercise.ConditionalPriceInfo.GetParticipatingAttributesByPrice(priceAttribute);
                    }
                }

                var activeAttributes = priceAttributeInfo.Keys;
                if (activeAttributes.Count != activeAttributes.Distinct().Count())
                {
                    throw new Exception("Two conditional price tables are enabled for the same attribute.");
                }

                var result = new ScenarioOptionValue[option.Variables.Length];
                // Non-price attributes are parsed first with their plain level mappings, so their
                // values are ready when price tables need them; price slots stay null until the
                // ordered loop below fills them.
                for (var i = 0; i < exercise.AttributeInfo.Count; i++)
                {
                    if (!activeAttributes.Contains(i))
                    {
                        result[i] = ScenarioOptionValue.Parse(option.Variables[i], exercise.AttributeInfo.GetAttributeLevelLabelValueMapping(i), locale, blankIsNA);
                    }
                }

                var resultsByAttribute = new Dictionary<int, double[]>();
                // The dependency order ensures that a price attribute used inside another table
                // already has its parsed result and its list of row prices in resultsByAttribute.
                var evaluationOrder = ComputeEvaluationOrder(priceAttributeInfo);
                for (var p = 0; p < evaluationOrder.Length; p++)
                {
                    var a = evaluationOrder[p];
                    // A blank price field under blankIsNA becomes the N/A sentinel double.Epsilon
                    // without consulting its table, and it records no row prices in
                    // resultsByAttribute.
                    if (string.IsNullOrEmpty(option.Variables[a]) && blankIsNA)
                    {
                        result[a] = ScenarioOptionValue.Create(double.Epsilon);
                        continue;
                    }

                    var priceTable = exercise.GetConditionalPriceTable(a);
                    var valueLabelMapping = new Dictionary<string, double>();
                    // Collects the parsed values of the table's other participating attributes,
                    // taken in ascending attribute index order.
                    var tupleValues = result
                        .Where((v, i) => priceTable.ParticipatingAttributes
                            .Except(new[] { a })
                            .Contains(i))
                        .ToArray();

                    var hasEvalVariables = false;
                    // If any participant is a range, no single row key exists, so the labels of
                    // all rows are offered, and the first price seen is kept for a repeated label.
                    if (tupleValues.Any(x => x.IsRange))
                    {
                        hasEvalVariables = true;
                        foreach (var (pt_label, pt_value) in priceTable.GetTupleMatches(exercise, null).Values)
                        {
                            if (!valueLabelMapping.ContainsKey(pt_label))
                            {
                                valueLabelMapping[pt_label] = pt_value;
                            }
                        }
                    }
                    else
                    {
                        // Builds the row key: -1 marks the price attribute's own slot, 0 (the
                        // array default) stays where the participant is N/A or has neither value
                        // nor default, and other slots get a level code.
                        var tuple = new int[priceTable.ParticipatingAttributes.Length];
                        var tupleIdx = 0;
                        var valueIdx = 0;
                        foreach (var participatingAttribute in priceTable.ParticipatingAttributes)
                        {
                            if (participatingAttribute == priceTable.PriceAttribute)
                            {
                                tuple[tupleIdx] = -1;
                                tupleIdx++;
                            }
                            else
                            {
                                var value = tupleValues[valueIdx];
                                var doubleValue = double.Epsilon;
                                if (value.Value.HasValue)
                                {
                                    doubleValue = value.Value.Value;
                                }
                                else if (value.Default.HasValue)
                                {
                                    doubleValue = value.Default.Value;
                                }

                                // double.Epsilon is the N/A sentinel, so such participants keep
                                // code 0.
                                if (doubleValue != double.Epsilon)
                                {
                                    var code = 0d;
                                    // A participant that is itself a conditional price attribute
                                    // is coded against the prices of the rows matched for it
                                    // earlier, not against its base level values.
                                    if (resultsByAttribute.ContainsKey(participatingAttribute))
                                    {
                                        code = doubleValue.ToCode(
                                            resultsByAttribute[participatingAttribute]);
                                    }
                                    else
                                    {
                                        code = doubleValue.ToCode(
                                            exercise.AttributeInfo[participatingAttribute].GetLevelValues());
                                    }

                                    // Codes are clamped to the range 1 to level count and rounded
                                    // otherwise; with 5 levels, 0.4 gives 1, 7 gives 5 and 2.6
                                    // gives 3.
                                    if (code <= 1)
                                    {
                                        tuple[tupleIdx] = 1;
                                    }
                                    else if (code >= exercise.AttributeInfo[participatingAttribute].Count)
                                    {
                                        tuple[tupleIdx] = exercise.AttributeInfo[participatingAttribute].Count;
                                    }
                                    else
                                    {
                                        tuple[tupleIdx] = Convert.ToInt32(
                                            Math.Round(code));
                                    }
                                }

                                tupleIdx++;
                                valueIdx++;
                            }
                        }

                        // ToDictionary throws if two matched rows share a label.
                        valueLabelMapping = priceTable.GetTupleMatches(exercise, tuple).Values.ToDictionary(k => k.Item1, v => v.Item2);
                    }

                    // Stored before the N/A entry is added, so an attribute with no matching rows
                    // passes an empty price list to the tables that depend on it.
                    resultsByAttribute[a] = valueLabelMapping.Values.ToArray();
                    if (valueLabelMapping.Count == 0)
                    {
                        // With no matching rows, only 'N/A' is accepted, mapped to the sentinel,
                        // so the field can still be parsed.
                        valueLabelMapping["N/A"] = double.Epsilon;
                    }

                    result[a] = ScenarioOptionValue.Parse(option.Variables[a], valueLabelMapping, locale, blankIsNA);
                    // Any parsed result other than the sentinel means the chosen combination has
                    // no row, so it is rejected; this includes a range, whose missing Value reads
                    // as 0 here.
                    if (valueLabelMapping.Count == 1
                        && valueLabelMapping.Single().Key == "N/A")
                    {
                        if (result[a].Value.GetValueOrDefault() != double.Epsilon)
                        {
                            throw new ArgumentException("The scenario contains a combination that has no corresponding row in the conditional price tables.");
                        }
                    }

                    if (hasEvalVariables && result[a].IsInferredDefault)
                    {
                        // prevent selection of ranges outside of the LUT from occurring during preference generation.
                        result[a].Default = result[a].Values.Min();
                    }
                }

                return result;
            }

            // With no conditional tables, each field is parsed with its own attribute's label
            // mapping.
            return option.ToOptionValues(exercise.AttributeInfo.GetAttributeLevelLabelValueMappings(), locale, blankIsNA);
        }

        /// <summary>
        /// An option is valid when the full conversion, with blanks treated as N/A, throws nothing.
        /// The exception's message becomes the reason, and an empty reason means success.
        /// </summary>
        public static bool IsValid(this ScenarioOption option, int a, IConjointExerciseSimulationInfo exercise, CultureInfo locale, ref string reason)
        {
            reason = string.Empty;
            try
            {
                option.ToOptionValues(exercise, locale, true).ToArray();
                return true;
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Reports whether one attribute's field lies outside the values it may take. Any exception
        /// during conversion or lookup, including one from a row key that could not be built,
        /// yields false rather than propagating.
        /// </summary>
        public static bool IsExtrapolated(this ScenarioOption option, int attribute, IConjointExerciseSimulationInfo exercise, CultureInfo locale)
        {
            try
            {
                var optionValues = option.ToOptionValues(exercise, locale, true).ToArray();
                IList<double> decodedValues = exercise.AttributeInfo[attribute].GetLevelValues();

                var conditionalPriceTable = exercise.GetConditionalPriceTable(attribute);
                if (conditionalPriceTable != null)
                {
                    // The price slot is set to -1 so the key matches rows of any price; the
                    // candidates become the distinct, ascending, non-N/A prices of those rows.
                    var tuple = option.ToConditionalTuple(attribute, exercise, locale);
                    tuple[Array.IndexOf(conditionalPriceTable.ParticipatingAttributes, attribute)] = -1;

                    decodedValues = conditionalPriceTable.GetTupleMatches(exercise, tuple)
                        .Select(x => x.Value.Item2)
                        .Except(new[] { double.Epsilon })
                        .Distinct()
                        .OrderBy(x => x)
                        .ToArray();
                }

                // A range is extrapolated if either end falls outside the candidates; an N/A
                // single value never is.
                if (optionValues[attribute].IsRange)
                {
                    var minExtrapolated = ValueCodeMapping.IsExtrapolatedValue(optionValues[attribute].Values.Min(), decodedValues);
                    var maxExtrapolated = ValueCodeMapping.IsExtrapolatedValue(optionValues[attribute].Values.Max(), decodedValues);

                    return minExtrapolated || maxExtrapolated;
                }

                if (optionValues[attribute].Value.HasValue)
                {
                    if (optionValues[attribute].Value.Value != double.Epsilon)
                    {
                        return ValueCodeMapping.IsExtrapolatedValue(optionValues[attribute].Value.Value, decodedValues);
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the values an attribute may take, given a full row of numeric attribute values.
        /// These are the base level values or, when the attribute has a conditional price table,
        /// the sorted distinct non-N/A prices of the rows matching the other attributes.
        /// </summary>
        public static IList<double> GetLevelValues(this double[] values, int attribute, IConjointExerciseSimulationInfo exercise)
        {
            IList<double> decodedValues = exercise.AttributeInfo[attribute].GetLevelValues();
            var conditionalPriceTable = exercise.GetConditionalPriceTable(attribute);
            if (conditionalPriceTable != null)
            {
                var l = exercise.AttributeInfo;
                var tupleComponents = new List<string>();
                // Each number is turned back into field text so ToConditionalTuple can parse it.
                // The sentinel becomes 'N/A' and the price attribute keeps its number. Other
                // attributes use the first label whose mapped value equals the number exactly, or
                // else the number in invariant form.
                for (var i = 0; i < l.Count; i++)
                {
                    if (values[i] == double.Epsilon)
                    {
                        tupleComponents.Add("N/A");
                    }
                    else if (i == attribute)
                    {
                        tupleComponents.Add(values[i].ToString(CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        var label = exercise.AttributeInfo
                            .GetAttributeLevelLabelValueMapping(i)
                            .FirstOrDefault(x => x.Value == values[i])
                            .Key;

                        if (label != null)
                        {
                            tupleComponents.Add(label);
                        }
                        else
                        {
                            tupleComponents.Add(values[i].ToString(CultureInfo.InvariantCulture));
                        }
                    }
                }

                // Parsing uses the invariant culture to match how the numbers were formatted
                // above.
                var tuple = new ScenarioOption
                {
                    Label = "X",
                    Variables = tupleComponents.ToArray()
                }.ToConditionalTuple(attribute, exercise, CultureInfo.InvariantCulture);

                tuple[Array.IndexOf(conditionalPriceTable.ParticipatingAttributes, attribute)] = -1;

                decodedValues = conditionalPriceTable.GetTupleMatches(exercise, tuple)
                    .Select(x => x.Value.Item2)
                    .Except(new[] { double.Epsilon })
                    .Distinct()
                    .OrderBy(x => x)
                    .ToArray();
            }

            return decodedValues;
        }

        /// <summary>
        /// The N/A sentinel is never extrapolated; any other value is compared with the candidates
        /// from GetLevelValues.
        /// </summary>
        public static bool IsExtrapolated(this double[] values, int attribute, IConjointExerciseSimulationInfo exercise)
        {
            if (values[attribute] == double.Epsilon)
            {
                return false;
            }

            var decodedValues = values.GetLevelValues(attribute, exercise);

            return ValueCodeMapping.IsExtrapolatedValue(values[attribute], decodedValues);
        }

        /// <summary>
        /// True only when the value lies outside the prices of the matching conditional rows but
        /// inside the attribute's base level values. Example: with base levels 10 to 50 and
        /// matching row prices 20 to 30, the result is true for 40 and false for 60. Unlike
        /// GetLevelValues, every number is passed as plain invariant text, with no label lookup.
        /// </summary>
        public static bool IsExtrapolatedDueOnlyToConditionalPrice(this double[] values, int attribute, IConjointExerciseSimulationInfo exercise)
        {
            var conditionalPriceTable = exercise.GetConditionalPriceTable(attribute);
            if (conditionalPriceTable == null)
            {
                return false;
            }

            var tuple = new ScenarioOption
            {
                Label = "X",
                Variables = values.Select(v => v.ToString(CultureInfo.InvariantCulture)).ToArray()
            }.ToConditionalTuple(attribute, exercise, CultureInfo.InvariantCulture);

            tuple[Array.IndexOf(conditionalPriceTable.ParticipatingAttributes, attribute)] = -1;

            var decodedValues = conditionalPriceTable.GetTupleMatches(exercise, tuple)
                .Select(x => x.Value.Item2)
                .Except(new[] { double.Epsilon })
                .Distinct()
                .OrderBy(x => x)
                .ToArray();

            return ValueCodeMapping.IsExtrapolatedValue(values[attribute], decodedValues)
                && !ValueCodeMapping.IsExtrapolatedValue(values[attribute], exercise.AttributeInfo[attribute].GetLevelValues());
        }

        /// <summary>
        /// Builds the row key for a price attribute's enabled table from the option's text, with
        /// one slot per participating attribute. Non-blank single values become level codes and an
        /// N/A value becomes 0. The price slot, blank fields and ranges keep the value set by
        /// Initialize(-1). Returns null if anything fails, such as there being no enabled table for
        /// the attribute.
        /// </summary>
        public static int[] ToConditionalTuple(this ScenarioOption option, int priceAttribute, IConjointExerciseSimulationInfo exercise, CultureInfo locale)
        {
            try
            {
                ConditionalPriceInfo priceInfo = null;
                // The read-only info is checked first, so it wins here if both infos enable the
                // attribute.
                if (exercise.ReadOnlyConditionalPriceInfo?.EnabledPriceAttributes.Contains(priceAttribute) == true)
                {
                    priceInfo = exercise.ReadOnlyConditionalPriceInfo;
                }
                else if (exercise.ConditionalPriceInfo?.EnabledPriceAttributes.Contains(priceAttribute) == true)
                {
                    priceInfo = exercise.ConditionalPriceInfo;
                }

                var idx = priceInfo.IndexOf(t => t.Enabled && t.PriceAttribute == priceAttribute);
                var datapricetable = priceInfo[idx];
                var participatingAttributes = datapricetable.ParticipatingAttributes;
                var tuple = new int[participatingAttributes.Length];
                tuple.Initialize(-1);
                for (var i = 0; i < participatingAttributes.Length; i++)
                {
                    if (participatingAttributes[i] != priceAttribute)
                    {
                        var pattr = participatingAttributes[i];
                        if (!string.IsNullOrWhiteSpace(option.Variables[pattr]))
                        {
                            // Each participant is parsed against its base label mapping, with
                            // blanks allowed.
                            var ov = ScenarioOptionValue.Parse(option.Variables[pattr], exercise.AttributeInfo.GetAttributeLevelLabelValueMapping(pattr), locale, true);
                            if (!ov.IsRange)
                            {
                                var dv = ov.Value.Value;
                                if (dv == double.Epsilon)
                                {
                                    tuple[i] = 0;
                                }
                                else
                                {
                                    // Convert.ToInt32 rounds to the nearest integer with ties to
                                    // even, so a code of 2.5 becomes 2 and 3.5 becomes 4. Unlike
                                    // ToOptionValues, this code is not clamped to the level range.
                                    tuple[i] = Convert.ToInt32(
                                        (dv).ToCode(
                                        exercise.AttributeInfo[pattr].GetLevelValues()));
                                }
                            }
                        }
                    }
                }

                return tuple;
            }
            catch
            {
                return null;
            }
        }
    }
}
